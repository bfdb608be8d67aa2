/*
 * Serializable block of speed samples starting at StartTime, with a per-minute maximum and
 * average, and a ToString that renders all of it on one line.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

#nullable enable
namespace GaltaFen.DataContract.Infringements
{
    [Serializable]
    [DataContract]
    public class SpeedAverage
    {
        [DataMember] public DateTime StartTime { get; set; }

        [DataMember] public byte MinuteMax { get; set; }

        [DataMember] public byte MinuteAverage { get; set; }

        [DataMember] public byte[] Speeds { get; set; }

        public override string ToString()
        {
            var spd = new StringBuilder(120);

            // Speeds must be non-null here; each byte is formatted with " 00", so 5 and 120 become
            // " 05" and " 120".
            foreach (var spdByte in Speeds)
            {
                spd.Append(spdByte.ToString(" 00"));
            }

            return $"{StartTime:yyyyMMdd HH:mm:ss.fff} Max: {MinuteMax:00} Avg: {MinuteAverage:00} Speeds:{spd}";
        }
    }
}
