/*
 * Models driver licence checks: a check record, a response reporting the last and next due check,
 * and a per-driver configuration with a check interval. LicenseChecks keeps its stamp as a Base64
 * string and derives from it a byte array and an unsigned 64-bit number.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.Serialization;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    [DataContract]
    public class LicenseChecks
    {
        #region Constuctor
        public LicenseChecks() { }
        #endregion

        #region Properties

        [DataMember(Name = "Id")]
        public long Id { get; set; }

        /// <summary>
        /// Driver, Customer and ChangedBy have no DataMember attribute, so a data contract
        /// serializer leaves them out. The same holds for the two derived stamp properties.
        /// </summary>
        public Driver Driver { get; set; }
        public Customer Customer { get; set; }

        [DataMember(Name = "Rfid")]
        public string Rfid { get; set; }

        [DataMember(Name = "Type")]
        public LicenseChecksTypes Type { get; set; }

        [DataMember(Name = "Remarks")]
        public string Remarks { get; set; }

        public Object ChangedBy { get; set; }

        [DataMember(Name = "DateCreation")]
        public DateTimeOffset DateCreation { get; set; }

        /// <summary>
        /// The stamp is decoded again on every read and returns a new array each time. A null or
        /// empty string yields null, and text that is not valid Base64 throws FormatException.
        /// </summary>
        public virtual byte[] TimeStamp
        {
            get
            {
                if (!string.IsNullOrEmpty(StampBase64))
                    return Convert.FromBase64String(StampBase64);
                return null;
            }
        }
        /// <summary>
        /// The bytes are reversed and BitConverter.ToUInt64 reads the first eight of the result, so
        /// on a little-endian machine the stamp is read as big-endian. Example: the bytes 00 00 00
        /// 00 00 00 00 01 give 1. Fewer than eight bytes throws, and for longer arrays only the
        /// last eight original bytes count. Each call decodes the Base64 string more than once.
        /// </summary>
        public virtual ulong TimeStampInt
        {
            get
            {
                if (TimeStamp != null && TimeStamp.Length > 0)
                    return BitConverter.ToUInt64(TimeStamp.Reverse().ToArray(), 0);
                return 0;
            }
        }

        [DataMember(Name = "Stamp")]
        public string StampBase64 { get; set; }
        #endregion
    }

    public class LicenseChecksResponseModel
    {
        public Driver Driver { get; set; }
        public Customer Customer { get; set; }
        public string Rfid { get; set; }
        public string Remarks { get; set; }
        public DateTimeOffset DateCreation { get; set; }
        public DateTimeOffset LastCheck { get; set; }
        public DateTimeOffset NextDueCheck { get; set; }
        public int CheckInterval { get; set; }
        public string Message { get; set; }
    }

    public class LicenseChecksConfig
    {
        public long Id { get; set; }
        public Driver Driver { get; set; }
        public Customer Customer { get; set; }
        /// <summary>
        /// Here Rfid and Stamp are raw byte arrays, whereas LicenseChecks carries Rfid as a string
        /// and its stamp as Base64.
        /// </summary>
        public byte[] Rfid { get; set; }
        public int CheckInterval { get; set; }
        public DateTimeOffset DateCreation { get; set; }
        public byte[] Stamp { get; set; }
    }
}
