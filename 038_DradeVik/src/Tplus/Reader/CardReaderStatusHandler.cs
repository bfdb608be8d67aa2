/*
 * Declares the callback shapes for receiving scanned data and smart card status changes.
 */
using System.Collections.Concurrent;
using DradeVik.Tplus.Entities;
using TachoPlus.Licensing;
using TachoPlus.SmartCardApi;

namespace Tplus.Reader
{
    public delegate void DataScanned(TachoPlus.Parser.ScanData scanData);

    public delegate void CardReaderStatusHandler(ScStatus status);
    
}
