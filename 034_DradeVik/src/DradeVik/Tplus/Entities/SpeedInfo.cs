using System;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Speedinformation class extended by event timestamp
    /// </summary>
    public class SpeedInfo : IComparable<SpeedInfo>
    {
        /// <summary>
        /// Type of speed information
        /// </summary>
        public SpeedInfoType SpeedType { get; set; }

        /// <summary>
        /// Timestamp of event
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Speed information
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="speedType">Type of speed information</param>
        /// <param name="time">Timestamp of event</param>
        /// <param name="value">Speed information</param>
        public SpeedInfo(SpeedInfoType speedType, DateTime time, byte value)
        {
            SpeedType = speedType;
            Time = time;
            Value = value;
        }

        /// <summary>
        /// Compare function used by Sort method. Entry with next smallest DateTime value is smaller. 
        /// DateTime equality is determined seconds fraction.
        /// </summary>
        /// <param name="other">SpeedInfo object to compare with.</param>
        /// <returns>Return value of DateTime.CompareTo method of Time attribute. If zero, the compare value of 
        /// SpeedType is returned.</returns>
        public int CompareTo(SpeedInfo other)
        {
            var result = Time.CompareTo(other.Time);
            if (result == 0)
            {
                result = ((byte)SpeedType).CompareTo((byte)other.SpeedType);
            }
            return result;
        }

        /// <summary>
        /// Converting class information to human readable text
        /// </summary>
        /// <returns>Human readable text</returns>
        public override string ToString()
        {
            // The time keeps milliseconds so that samples inside the same second can still be told
            // apart in logs.
            return Time.ToString("dd.MM.yyyy HH:mm:ss.fff") + " " + Value.ToString() + " Km/h" + SpeedType.ToString();
        }
    }
}
