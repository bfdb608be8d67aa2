/*
 * Describes one report column by index and name, with its value both as a double and as whole
 * minutes, and whether it was added to a balance.
 */
using System;
using GaltaFen.DataContract;
using System.Runtime.Serialization;


namespace GaltaFen.DataContract.Calendar
{
    [Serializable()]
    [DataContract()]
    public class ReportColumnInfo
    {
        [DataMember()]
        public int ColumnIndex { get; set; }

        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        ///  sszeg rtke
        /// </summary>
        [DataMember()]
        public double Value { get; set; }

        /// <summary>
        ///  sszeg rtke percekben
        /// </summary>
        [DataMember()]
        public int ValueMinutes { get; set; }

        /// <summary>
        /// Value and ValueMinutes are set separately; nothing here derives one from the other, so
        /// the producer keeps them consistent.
        /// </summary>
        [DataMember()]
        public bool AddedToBalance { get; set; }

    }
}
