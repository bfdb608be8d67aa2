/*
 * Wraps one vehicle row from a query result as a read-only object with derived display values. The
 * DataRow constructor copies each column into fields and maps database nulls to defaults. The
 * other two constructors run VehicleItemSet for a vehicle and user, then pass its first row to the
 * DataRow constructor. LongName, the plate formatter and Stamp compute their values from those
 * fields each time they are read.
 */
using DradeVik.Tplus.Entities.Org;
using System;
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Data;
using System.Linq;


namespace DradeVik.Tplus.Queries
{
    public class VehicleItem
    {
        long ixVehicle;
        string labelling;
        string regNumber;
        bool isActive;
        bool isReadOnly;
        DateTime endDate;
        DateTime startDate;
        DateTime? _lastCollectionDateTime;
        int linkAccess;
        string id_fleetnr;
        long goupid;
        string fullpath;
        int referenceCount;

        public Guid? UniqueId { get; set; }

        public VehicleItem(DataRow row)
        {
            labelling = (string)row["label"];
            string reg = row["id_plate"] as string ?? "";
            // Trims spaces, tabs, line breaks and a few control characters from both ends of the
            // plate. A null plate becomes an empty string first.
            regNumber = reg.Trim(' ', '\t', '\0', '\x01', '\n', '\r', '\b');
            ixVehicle = (long)row["ix_vehicle"];
            isActive = (bool)row["is_activ"];
            linkAccess = (int)row["link_access"];
            id_fleetnr = (string)row["id_fleetnr"];
            // A database null becomes Guid.Empty, so this constructor always leaves UniqueId
            // non-null.
            UniqueId = row["UniqueId"] is   System.DBNull ? Guid.Empty : (Guid)row["UniqueId"];
            // A missing end date becomes DateTime.MaxValue. GetLongNameFromLabel then leaves it
            // out of the display name, because it is not before 2199-12-31.
            endDate = row["date_end"] as DateTime? ?? DateTime.MaxValue; // Nullable when "no end date"
            startDate = row["date_start"] as DateTime? ?? DateTime.MinValue;
            _lastCollectionDateTime = row["lastCollectionDateTime"] as DateTime?; // Nullable when no collection
            StampByte = row["stamp"] as byte[];
            referenceCount = (int)row["refcount"];
            isReadOnly = false;
            goupid = (long)row["groupid"];
            GroupName = (string)row["GroupName"];
            GroupParentId = row["GroupParentId"] != DBNull.Value ? (Int64?)row["GroupParentId"] : null;
            fullpath = (string)row["fullpath"];
            // CountryOfEstablishment stays null when the column is null.
            if(row["country_establishment"] != DBNull.Value)
                CountryOfEstablishment = (NationNumeric)(byte)row["country_establishment"];
        }

        /// <summary>
        /// Reading Rows[0] throws if VehicleItemSet returns no rows for this vehicle and user.
        /// </summary>
        public VehicleItem(Vehicle vehicle, long userid, SqlConnection conn) : this(new VehicleItemSet(vehicle.IxVehicle, userid, conn).Rows[0])
        {
        }

        public VehicleItem(long vehicleId, long userid, SqlConnection conn) : this(new VehicleItemSet(vehicleId, userid, conn).Rows[0])
        {
        }

        public long IxVehicle { get => ixVehicle; }
        public string Labelling { get => labelling; }

        public string RegistrationNumber
        {
            get => regNumber; 
        }
        public NationNumeric? CountryOfEstablishment { get; private set; }
        public bool IsActive { get => isActive;  }
        public DateTime StartDate { get => startDate; }
        public DateTime EndDate { get => endDate; }
        public DateTime? LastCollectionDateTime { get => _lastCollectionDateTime; }
        public bool IsReadOnly { get => isReadOnly;  }
        public long Groupid { get => goupid; }
        internal long? GroupParentId { get; set; }
        internal string GroupName { get; set; }
        public string Fullpath { get => fullpath; }
        public string Id_fleetnr { get => id_fleetnr; }

        public string LongName
        {
            get
            {
                return GetLongNameFromLabel(labelling, Id_fleetnr, endDate, referenceCount);
            }
        }
        public string GetPlateNumberFromRegistrationNumber()
        {
            string result;
            // The first character is read as a NationNumeric code. If that code is defined and the
            // string is longer than two characters, the text from index 2 on is shown with the
            // nation name in brackets. The checked cast throws OverflowException for a first
            // character above 255.
            if (regNumber?.Length > 2 && Enum.IsDefined(typeof(NationNumeric), checked((byte)regNumber[0])))
                result = string.Format("{0} ({1})", regNumber.Substring(2, regNumber.Length - 2), (NationNumeric)(checked((byte)regNumber[0])));
            else
                result = regNumber;
            return result;
        }

        /// <summary>
        /// For example, label "Truck", fleet number "12", end date MaxValue and reference count 0
        /// give "Truck [12] ***".
        /// </summary>
        internal static string GetLongNameFromLabel(string text, string idFleetnr, DateTime endDate, int referenceCount)
        {
            if (idFleetnr?.Length > 0)
                text = text + " [" + idFleetnr + "]";

            if (endDate < new DateTime(2199, 12, 31))
            {
                text = text + "  - " + endDate.ToShortDateString();
            }

            if (referenceCount == 0)
                text += " ***";

            return text;
        }

        public int ReferenceCount { get => referenceCount; }
        public int LinkAccess { get => linkAccess; }
        /// <summary>
        /// Takes the first character when the label is longer than one character, otherwise returns
        /// the whole label. An empty label stays empty.
        /// </summary>
        public string Alpha { get => labelling.Length > 1 ? labelling.Substring(0, 1) : labelling; }

        public static string ColumnNameOf(string prpName)
        {
            // Resolves a Vehicle property by name and returns its column name through Util.
            return Util.GetColumnName(typeof(Vehicle).GetProperty(prpName));
        }

       public byte[] StampByte { get; set; }

        /// <summary>
        /// Reverses the stamp bytes before reading them as a 64-bit integer, so the first stored
        /// byte becomes the most significant on little-endian machines. StampByte must be non-null
        /// and at least 8 bytes long.
        /// </summary>
        public long Stamp => BitConverter.ToInt64(StampByte.Reverse().ToArray(), 0);
    }

}
