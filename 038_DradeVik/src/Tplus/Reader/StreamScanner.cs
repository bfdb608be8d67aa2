/*
 * Parses a whole stream by wrapping it in a DataParser with the given, possibly null, settings and
 * scanning it with a new DTCOScanner at the current UTC time.
 */
using System;
using System.IO;
using TachoPlus.Parser;
using GaltaFen.DataContract.Settings;

namespace Tplus.Reader
{
    public class StreamScanner : DTCOScanner
    {

        public ScanData ParseStream(Stream stream,ParserSettings parserSettings=null)
        {
            DataParser parser = new DataParser(stream, parserSettings);
            DTCOScanner scanner = new DTCOScanner();
            return scanner.ParseData(parser, DateTime.UtcNow);
        }

    }
}
