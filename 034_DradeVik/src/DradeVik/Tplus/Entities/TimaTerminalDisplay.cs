/*
 * Holds one terminal display entry: id, name, message, terminal type and a byte-array stamp.
 * String constants give the column name for each property.
 */
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using System;

namespace DradeVik.Tplus.Entities
{
    public class TimaTerminalDisplay
    {
        /// <summary>
        /// The constants pair one to one with the properties below. The Type property maps to the
        /// column type_terminal.
        /// </summary>
        public const string IdColumnName = "id";
        public const string NameColumnName = "name";
        public const string MessageColumnName = "message";
        public const string TypeColumnName = "type_terminal";
        public const string StampColumnName = "stamp";

        public long Id { get; set; }
        public String Name { get; set; }
        public String Message { get; set; }
        public TimaTerminalType Type { get; set; }
        public byte[] Stamp { get; set; }
    }
}
