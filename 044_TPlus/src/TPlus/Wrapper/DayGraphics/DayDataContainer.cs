/*
 * Holds one header collection and an array of per-day collections, together with a lock for
 * readers and writers of this data.
 */
using GaltaFen.DataContract.DayGraphics;
using System.Threading;

namespace TPlus.Wrapper.DayGraphics
{
    public class DayDataContainer
    {
        public DayDataCollection DayDataHeader { get; set; }

        public DayDataCollection[] DaysData { get; set; }

        /// <summary>
        /// The lock is created once per instance and cannot be replaced, so every caller shares the
        /// same lock.
        /// </summary>
        public ReaderWriterLockSlim DayDataLock { get; } = new ReaderWriterLockSlim();
    }
}
