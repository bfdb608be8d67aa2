/*
 * Carries one service log entry and names its table and columns. The column constants equal the
 * property names, so a rename on either side must be copied to the other.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Enums;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ServiceLog
    {
        public const string TableName = "t_service_log";

        public const string IdColumn = "Id";

        public const string CustomerDatabaseIdColumn = "CustomerDatabaseId";

        public const string CreatedUtcColumn = "CreatedUtc";

        public const string ServiceTypeColumn = "ServiceType";

        public const string LogTypeColumn = "LogType";

        public const string InfoColumn = "Info";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public Guid CustomerDatabaseId { get; set; }

        /// <summary>
        /// CreatedUtc is a plain DateTime, and nothing here forces its Kind to Utc.
        /// </summary>
        [DataMember]
        public DateTime CreatedUtc { get; set; }

        [DataMember] 
        public ServiceType ServiceType { get; set; }

        [DataMember] 
        public LogType LogType { get; set; }

        [DataMember] 
        public string Info { get; set; }
    }
}
