/*
 * Declares the telematic data contracts: a setting text/value pair, a telematic plan, a
 * per-database plan count, and a tacho file descriptor. TelematicPlan splits its members into
 * those sent through DataContractSerializer and those marked IgnoreDataMember, which stay local to
 * the process. TelematicTachoFile sets its identifying members only in its constructors or during
 * deserialization.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Telematic.Enums;

namespace GaltaFen.DataContract.Telematic
{
    [Serializable]
    [DataContract]
    public class SettingType
    {
        [DataMember]
        public String Text { get; set; }

        /// <summary>
        /// Value is an Int16 (-32768 to 32767), unlike the UInt16 Value of the vehicle type.
        /// </summary>
        [DataMember]
        public Int16 Value { get; set; }
    }

    [Serializable]
    [DataContract]
    public class TelematicPlan
    {
        /// <summary>
        /// CustomerDatabaseId, UserToken and ConnectionString have column constants even though
        /// they are left out of the contract. OverrideNextExecution is serialized but has no column
        /// constant.
        /// </summary>
        public const string TableName = "t_telematic_plan";
        public const string IdColumn = "Id";
        public const string NameColumn = "Name";
        public const string TelematicTypeColumn = "TelematicType";
        public const string ConfigurationJsonColumn = "ConfigurationJson";
        public const string IsEnabledColumn = "IsEnabled";
        public const string IsExecutingColumn = "IsExecuting";
        public const string NextExecutionColumn = "NextExecution";
        public const string CustomerDatabaseIdColumn = "CustomerDatabaseId";
        public const string UserTokenColumn = "UserToken";
        public const string ConnectionStringColumn = "ConnectionString";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public TelematicType TelematicType { get; set; }

        /// <summary>
        /// TelematicTypeStr is computed from TelematicType through Enum.GetName, which returns null
        /// when the value is not a defined member.
        /// </summary>
        [DataMember]
        public string TelematicTypeStr
        {
            get { return Enum.GetName(typeof(TelematicType), TelematicType); }
            // The empty private setter lets the serializer assign the member during
            // deserialization. The incoming value is thrown away, so the string always follows
            // TelematicType.
            private set { }
        }

        [DataMember]
        public string ConfigurationJson { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public bool IsExecuting { get; set; }

        [DataMember]
        public DateTime? NextExecution { get; set; }

        [DataMember]
        public bool OverrideNextExecution { get; set; }

        /// <summary>
        /// The members marked IgnoreDataMember never appear in serialized output. After
        /// deserialization they keep their default values, so the caller must fill them in.
        /// </summary>
        [IgnoreDataMember]
        public Guid CustomerDatabaseId { get; set; }

        [IgnoreDataMember]
        public String UserToken { get; set; }

        [IgnoreDataMember]
        public String ConnectionString { get; set; }

        [IgnoreDataMember]
        public DirectoryInfo LoadingFolder { get; set; }

        [IgnoreDataMember]
        public DirectoryInfo LoadedFolder { get; set; }

        [IgnoreDataMember]
        public DirectoryInfo ErrorFolder { get; set; }

        [IgnoreDataMember]
        public long DefaultDriverGroupId { get; set; }

        [IgnoreDataMember]
        public long DefaultVehicleGroupId { get; set; }
    }

    [Serializable]
    [DataContract]
    public class TelematicPlanAmount
    {
        /// <summary>
        /// Here CustomerDatabaseId is a DataMember, whereas TelematicPlan excludes it.
        /// </summary>
        [DataMember]
        public Guid CustomerDatabaseId { get; set; }

        [DataMember]
        public Int32 Amount { get; set; }
    }

    /// <summary>
    /// There is no parameterless constructor. DataContractSerializer creates the object without
    /// calling a constructor and still sets the private-setter members.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TelematicTachoFile
    {
        /// <summary>
        /// Members with private setters can only be set by the constructors below.
        /// </summary>
        [DataMember]
        public String FileName { get; private set; }

        [DataMember]
        public String FilePath { get; private set; }

        [DataMember]
        public Int64 FileSize { get; private set; }

        [DataMember]
        public String Token { get; private set; }

        [DataMember]
        public DateTime LastWriteTimeUtc { get; private set; }

        /// <summary>
        /// The two group ids have public setters, so they can be set after the five-argument
        /// constructor runs.
        /// </summary>
        [DataMember]
        public Int64 DefaultDriverGroupId { get; set; }

        [DataMember]
        public Int64 DefaultVehicleGroupId { get; set; }

        /// <summary>
        /// This overload leaves both group ids at 0, and the userToken argument is stored as Token.
        /// </summary>
        public TelematicTachoFile(string fileName, string filePath, long fileSize, DateTime lastWriteTimeUtc, string userToken)
        {
            FileName = fileName;
            FilePath = filePath;
            FileSize = fileSize;
            Token = userToken;
            LastWriteTimeUtc = lastWriteTimeUtc;
        }

        /// <summary>
        /// This overload sets the same five members and also both default group ids.
        /// </summary>
        public TelematicTachoFile(string fileName, string filePath, long fileSize, DateTime lastWriteTimeUtc, string userToken, long defaultDriverGroupId, long defaultVehicleGroupId)
        {
            FileName = fileName;
            FilePath = filePath;
            FileSize = fileSize;
            Token = userToken;
            LastWriteTimeUtc = lastWriteTimeUtc;
            DefaultDriverGroupId = defaultDriverGroupId;
            DefaultVehicleGroupId = defaultVehicleGroupId;
        }
    }
}
