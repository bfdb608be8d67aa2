using System;
using System.Runtime.Serialization;
using System.Text;

namespace GaltaFen.DataContract.Logging
{
    /// <summary>
    /// One audit log entry. The constants are the database column names, and each property's
    /// summary names its column.
    /// </summary>
    public class LogEntity
    {
        //DB relevant columns
        public const string IdColumn = "id";
        public const string DateCreatedColumn = "date_created";
        public const string LoggedByUserIdColumn = "logged_by_user_id";
        public const string LoggedByUserNameColumn = "logged_by_user_name";
        public const string LoggedByWinUserNameColumn = "logged_by_win_user_name";
        public const string AffectedDriverIdColumn = "affected_driver_id";
        public const string AffectedVehicleIdColumn = "affected_vehicle_id";
        public const string AffectedUserIdColumn = "affected_user_id";
        public const string AffectedGroupIdColumn = "affected_group_id";
        public const string AffectedEntityNameColumn = "affected_entity_name";
        public const string AffectedEntityTypeColumn = "affected_entity_type";
        public const string TypeColumn = "type";
        public const string LevelColumn = "level";
        public const string ActionColumn = "action";
        public const string ModuleColumn = "module";
        public const string CommentColumn = "comment";

        /// <summary>
        /// <para>Id</para>
        /// <para>db column: id</para>
        /// </summary>
        [DataMember]
        public Int64 Id { get; set; }

        /// <summary>
        /// <para>Date Created</para>
        /// <para>db column: date_created</para>
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// <para>Logged By User Id</para>
        /// <para>db column: logged_by_user_id</para>
        /// </summary>
        [DataMember]
        public Int64? LoggedByUserId { get; set; }

        /// <summary>
        /// <para>Logged my User Name.</para>
        /// <para>db column: logged_by_user_name</para>
        /// </summary>
        [DataMember]
        public string LoggedByUserName { get; set; }

        /// <summary>
        /// <para>Log by Windows user name</para>
        /// <para>db column: logged_by_win_user_name</para>
        /// </summary>
        [DataMember]
        public string LoggedByWinUserName { get; set; }

        /// <summary>
        /// <para>Affected Driver Id</para>
        /// <para>db column: affected_driver_id</para>
        /// </summary>
        [DataMember]
        public Int64? AffectedDriverId { get; set; }
        /// <summary>
        /// Returns the entity name when a driver id is set or the entity type is Driver, otherwise
        /// "". A null AffectedEntityType never matches, so only the id can select the name then.
        /// </summary>
        public string AffectedDriverName => AffectedDriverId.HasValue || AffectedEntityType == EntityType.Driver ? AffectedEntityName : "";

        /// <summary>
        /// <para>Affected vehicle Id</para>
        /// <para>db column: affected_vehicle_id</para>
        /// </summary>
        [DataMember]
        public Int64? AffectedVehicleId { get; set; }
        /// <summary>
        /// Same rule for vehicles: the name shows when the vehicle id is set or the type is
        /// Vehicle.
        /// </summary>
        public string AffectedVehicleName => AffectedVehicleId.HasValue || AffectedEntityType == EntityType.Vehicle ? AffectedEntityName : "";

        /// <summary>
        /// <para>Affected User Id</para>
        /// <para>db column: affected_user_id</para>
        /// </summary>
        [DataMember]
        public Int64? AffectedUserId { get; set; }
        /// <summary>
        /// Same rule for users: the name shows when the user id is set or the type is User.
        /// </summary>
        public string AffectedUserName => AffectedUserId.HasValue || AffectedEntityType == EntityType.User ? AffectedEntityName : "";

        /// <summary>
        /// <para>Affected Group Id</para>
        /// <para>db column: affected_group_id</para>
        /// </summary>
        [DataMember]
        public Int64? AffectedGroupId { get; set; }
        /// <summary>
        /// Same rule for groups. Several of these four names can return the same AffectedEntityName
        /// at once.
        /// </summary>
        public string AffectedGroupName => AffectedGroupId.HasValue || AffectedEntityType == EntityType.Group ? AffectedEntityName : "";

        /// <summary>
        /// <para>Affected Entity Name</para>
        /// <para>db column: affected_entity_name</para>
        /// </summary>
        [DataMember]
        public string AffectedEntityName { get; set; }

        /// <summary>
        /// <para>Affected Entity Type</para>
        /// <para>db column: affected_entity_type</para>
        /// </summary>
        [DataMember]
        public EntityType? AffectedEntityType { get; set; }

        /// <summary>
        /// <para>Log Type</para>
        /// <para>db column: type</para>
        /// </summary>
        [DataMember]
        public LogTypes Type { get; set; }

        /// <summary>
        /// <para>Log Level</para>
        /// <para>db column: level</para>
        /// </summary>
        [DataMember]
        public LogLevel Level { get; set; }

        /// <summary>
        /// <para>Log Action</para>
        /// <para>db column: action</para>
        /// </summary>
        [DataMember]
        public LogAction Action { get; set; }

        /// <summary>
        /// <para>Module</para>
        /// <para>db column: module</para>
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// <para>Comment</para>
        /// <para>db column: comment</para>
        /// </summary>
        [DataMember]
        public string Comment { get; set; }


        /// <summary>
        /// Writes the entry as one line separated by ';'. The field order here defines the column
        /// order of the CSV output.
        /// </summary>
        public string ToCsvString()
        {
            var strBuilder = new StringBuilder();

            // Null nullable ids and null strings append nothing, which leaves an empty field
            // between separators. For example, a null LoggedByUserId gives "5;…;;name".
            strBuilder.Append(this.Id);
            strBuilder.Append(";");
            // DateCreated is formatted with the current culture, so the text depends on the thread
            // culture.
            strBuilder.Append(this.DateCreated);
            strBuilder.Append(";");
            strBuilder.Append(this.LoggedByUserId);
            strBuilder.Append(";");
            strBuilder.Append(this.LoggedByUserName);
            strBuilder.Append(";");
            strBuilder.Append(this.AffectedDriverId);
            strBuilder.Append(";");
            strBuilder.Append(this.AffectedVehicleId);
            strBuilder.Append(";");
            strBuilder.Append(this.AffectedUserId);
            strBuilder.Append(";");
            strBuilder.Append(this.AffectedGroupId);
            strBuilder.Append(";");
            strBuilder.Append(EscapeCsv(this.AffectedEntityName));
            strBuilder.Append(";");
            // Enum values are written by name.
            strBuilder.Append(this.AffectedEntityType);
            strBuilder.Append(";");
            strBuilder.Append(this.Type);
            strBuilder.Append(";");
            strBuilder.Append(this.Level);
            strBuilder.Append(";");
            strBuilder.Append(this.Action);
            strBuilder.Append(";");
            strBuilder.Append(EscapeCsv(this.Module));
            strBuilder.Append(";");
            strBuilder.Append(EscapeCsv(this.Comment));

            return strBuilder.ToString();
        }

        private static string EscapeCsv(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
