/*
 * Wraps rows from SQL queries about vehicles and their tachograph data in typed accessors, and
 * runs index and trigger maintenance queries. VehicleTechDataViewRow reads a vehicle's columns and
 * decodes its stored techdata blob once, on first access, into VU identification and paired-sensor
 * records. VehicleDayActivityChangesTbl builds a large UNION query that reports, for each vehicle
 * id in a list, where day-activity data starts, ends or breaks within a time range. It wraps each
 * result row in a VehicleDayActivityChangeRow, which classifies the row and formats its
 * identification using the table's database codepage. IndexMaintenance asks SQL Server's catalog
 * views for ALTER statements as text and can run such statements with a long timeout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using GaltaFen.DataContract;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Data;
using BusEnums = GaltaFen.DataContract.TachographBaseTypes.Enums;
using System.Linq;
using TachoPlus.Properties;
using DradeVik.Resources;
using System.Threading;
using System.Linq.Expressions;
using System.Globalization;

namespace DradeVik.Tplus.Data

{
    /// <summary>
    /// Typed view of one row from a vehicle tech data source; most properties read a column and
    /// substitute a default when the value is missing, and the VU and sensor properties decode the
    /// techdata blob on demand.
    /// </summary>
    public class VehicleTechDataViewRow : EntityRow
    {
        /// <summary>
        /// Supplies DbCodepage for VuIdText; only the constructor that takes the table sets it.
        /// </summary>
        private VehicleTechDataViewTbl _sourceTbl;

        /// <summary>
        /// Decoded VU identification and paired sensor records, filled by LoadTechdata; they stay
        /// null when the techdata column is empty.
        /// </summary>
        private VuIdentification _vui;
        private SensorPaired _sp;
        /// <summary>
        /// Set after the first LoadTechdata call so the blob is parsed at most once per row, even
        /// when it is null.
        /// </summary>
        private bool _techdataLoaded = false;

        /// <summary>
        /// Leaves _sourceTbl unset, so on rows built this way VuIdText has no table to get its
        /// codepage from.
        /// </summary>
        public VehicleTechDataViewRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        { }

        /// <summary>
        /// Raw encoded VU tech data; null when the column has no value, which makes every VU and
        /// sensor property fall back to its empty value.
        /// </summary>
        public byte[] Techdata { get { return Def<byte[]>(Row["techdata"], null); } }
        /// <summary>
        /// Selects the decoding format for Techdata; with no value it counts as 1, which
        /// LoadTechdata compares against DataStructureVersion.G1.
        /// </summary>
        public byte Generation { get { return Def<byte>(Row["generation"], 1); } }
        public long Eventsource { get { return Def<long>(Row["eventsource"], 0); } }
        public string Ix_identification { get { return Def<string>(Row["ix_identification"], null); } }
        /// <summary>
        /// A missing date becomes DateTime's default (year 1), not null, so callers cannot tell a
        /// missing value from that date.
        /// </summary>
        public DateTime Validfrom { get { return Def<DateTime>(Row["validfrom"], new DateTime()); } }
        public DateTime Validuntil { get { return Def<DateTime>(Row["validuntil"], new DateTime()); } }
        public string Comment { get { return Def<string>(Row["comment"], null); } }
        public int Hasref { get { return Def<int>(Row["hasref"], 0); } }
        public long Ix_vehicle { get { return Def<long>(Row["ix_vehicle"], 0); } }
        public string Id_chassi { get { return Def<string>(Row["id_chassi"], null); } }
        public string Id_plate { get { return Def<string>(Row["id_plate"], null); } }
        public string Label { get { return Def<string>(Row["label"], null); } }
        public double Odometer { get { return Def<double>(Row["odometer"], 0); } }
        public long Groupid { get { return Def<long>(Row["groupid"], 0); } }
        public string Group_name { get { return Def<string>(Row["group_name"], null); } }
        public short Tachograph_type { get { return Def<short>(Row["tachograph_type"], 0); } }
        public bool Is_activ { get { return Def<bool>(Row["is_activ"], false); } }
        public string T_model { get { return Def<string>(Row["t_model"], null); } }
        public string T_superstructure { get { return Def<string>(Row["t_superstructure"], null); } }
        public string T_startup { get { return Def<string>(Row["t_startup"], null); } }
        public string T_startupkm { get { return Def<string>(Row["t_startupkm"], null); } }
        public DateTime Firstuse { get { return Def<DateTime>(Row["firstuse"], new DateTime()); } }
        public DateTime Lastuse { get { return Def<DateTime>(Row["lastuse"], new DateTime()); } }
        public string Comment1 { get { return Def<string>(Row["comment1"], null); } }
        public DateTime Date_start { get { return Def<DateTime>(Row["date_start"], new DateTime()); } }
        public DateTime Date_end { get { return Def<DateTime>(Row["date_end"], new DateTime()); } }
        public long Lang { get { return Def<long>(Row["lang"], 0); } }
        public long Law { get { return Def<long>(Row["law"], 0); } }
        public long Prop0 { get { return Def<long>(Row["prop0"], 0); } }
        public long Prop1 { get { return Def<long>(Row["prop1"], 0); } }
        public long Prop2 { get { return Def<long>(Row["prop2"], 0); } }
        public long Prop3 { get { return Def<long>(Row["prop3"], 0); } }
        public long Prop4 { get { return Def<long>(Row["prop4"], 0); } }
        public int Tariffmodel { get { return Def<int>(Row["tariffmodel"], 0); } }
        public string Id_fleetnr { get { return Def<string>(Row["id_fleetnr"], null); } }
        public short Vehicle_type { get { return Def<short>(Row["vehicle_type"], 0); } }
        public long Ix_user { get { return Def<long>(Row["ix_user"], 0); } }
        public long Ix_group { get { return Def<long>(Row["ix_group"], 0); } }
        public string Fullpath { get { return Def<string>(Row["fullpath"], null); } }
        public string Parentlist { get { return Def<string>(Row["parentlist"], null); } }
        public int Link_access { get { return Def<int>(Row["link_access"], 0); } }
        public int Inh_tariffmodel { get { return Def<int>(Row["inh_tariffmodel"], 0); } }
        public long Inh_lang { get { return Def<long>(Row["inh_lang"], 0); } }
        public long Inh_law { get { return Def<long>(Row["inh_law"], 0); } }
        public long Inh_prop0 { get { return Def<long>(Row["inh_prop0"], 0); } }
        public long Inh_prop1 { get { return Def<long>(Row["inh_prop1"], 0); } }
        public long Inh_prop2 { get { return Def<long>(Row["inh_prop2"], 0); } }
        public long Inh_prop3 { get { return Def<long>(Row["inh_prop3"], 0); } }
        public long Inh_prop4 { get { return Def<long>(Row["inh_prop4"], 0); } }
        public DateTime Collection_dtime { get { return Def<DateTime>(Row["collection_dtime"], new DateTime()); } }

        /// <summary>
        /// Constructor the row table uses, so that VuIdText can read the table's database codepage.
        /// </summary>
        public VehicleTechDataViewRow(VehicleTechDataViewTbl sourceTbl, SqlConnection sqlc, DataRow row) : base(sqlc, row)
        { _sourceTbl = sourceTbl; }

        /// <summary>
        /// lazy loading of VU tech data with the following information:
        ///     - VuManufacturerName,VuPartNumber,VuSerialNumber,VuSerialManufacturerCode,VuSerialMonthYear,VuSerialNumber,VuApprovalNumber,
        ///     - VuSoftware,VuSoftwareVersion,VuSoftwareInstallationDate,VuManufacturingDate,VuManufacturerAddress,
        ///     - SensorApprovalNumber,SensorPairingDateFirst,SensorSerial,SensorSerialManufacturerCode,SensorSerialMonthYear,SensorSerialNumber
        /// </summary>
        private bool LoadTechdata()
        {
            // The first call does the parsing and later calls reuse _vui and _sp; the flag is set
            // even when there is no blob, so a null blob is not checked again.
            if (!_techdataLoaded)
            {
                // With no blob, _vui and _sp stay null and the method returns false, which the
                // properties below rely on before they touch either field.
                if (Techdata != null)
                {
                    // The generation byte is cast directly to the version enum, so the stored
                    // value must match one of its members.
                    DataStructureVersion dataStructureVersion = (DataStructureVersion)Generation;
                    BsBufferItem tdBuffer = new BsBufferItem(Techdata);
                    // First-generation data holds a single VU identification and a single
                    // sensor-paired record, read one after the other from the same buffer.
                    if (Generation == (byte)DataStructureVersion.G1)
                    {
                        _vui = new VuIdentification(tdBuffer, dataStructureVersion);
                        _sp = new DradeVik.Tplus.TachographBaseTypes.SensorPaired(tdBuffer, dataStructureVersion);
                    }
                    else
                    {
                        // Later generations store arrays of records; only the last record of each
                        // array is kept, and the sensor array is read from the same buffer after
                        // the VU array.
                        _vui = new VuIdentificationRecordArray(tdBuffer, dataStructureVersion).GetLastRecord();
                        _sp = new VuSensorPairedRecordArray(tdBuffer, dataStructureVersion).GetLastRecord();
                    }
                }
                // Marked as loaded whatever the outcome, so a row without a blob does no further
                // work.
                _techdataLoaded = true;
            }
            // True only when a blob exists; every dependent property uses this as its guard before
            // dereferencing _vui or _sp.
            return _techdataLoaded && Techdata != null;
        }
        /// <summary>
        /// Converts the stored identification key into display text using the source table's
        /// codepage.
        /// </summary>
        public string VuIdText { get { return Utils.EventSourceIdentificationUtils.IdToText(Ix_identification, _sourceTbl.DbCodepage); } }
        public bool HasTechdata { get { return LoadTechdata(); } }
        /// <summary>
        /// Each VU and sensor property follows the same pattern: with tech data it returns the
        /// decoded field, without it an empty string, zero, DateTime.MinValue or the enum default.
        /// </summary>
        public string VuApprovalNumber { get { return LoadTechdata() ? _vui.VuApprovalNumber.ToString() : ""; } }
        public string VuManufacturerAddress { get { return LoadTechdata() ? _vui.VuManufacturerAddress.ToString() : ""; } }
        /// <summary>
        /// Unlike the other text properties, this one returns text resource 5974 (with its built-in
        /// default) instead of an empty string, so a display still shows why the values are
        /// missing.
        /// </summary>
        public string VuManufacturerName { get { return LoadTechdata() ? _vui.VuManufacturerName.ToString() : TextResources.GetText(5974, "Keine Technischen Daten vorhanden"); } }
        /// <summary>
        /// Dates fall back to DateTime.MinValue here, while the plain column dates above fall back
        /// to new DateTime(); both give the same value.
        /// </summary>
        public DateTime VuManufacturingDate { get { return LoadTechdata() ? _vui.VuManufacturingDate : DateTime.MinValue; } }
        public string VuPartNumber { get { return LoadTechdata() ? _vui.VuPartNumber.ToString() : ""; } }
        public string VuSerial { get { return LoadTechdata() ? _vui.VuSerialNumber.ToString() : ""; } }
        /// <summary>
        /// The serial's manufacturer code is cast to the enum of the other contract namespace;
        /// numeric values have to match between the two enums.
        /// </summary>
        public BusEnums.ManufacturerCode VuSerialManufacturerCode { get { return LoadTechdata() ? (BusEnums.ManufacturerCode)_vui.VuSerialNumber.ManufacturerCode : default(BusEnums.ManufacturerCode); } }
        /// <summary>
        /// Formats MonthYear as at least four digits with leading zeros, e.g. 312 becomes "0312".
        /// </summary>
        public string VuSerialMonthYear { get { return LoadTechdata() ? _vui.VuSerialNumber.MonthYear.ToString("0000") : ""; } }
        public uint VuSerialNumber { get { return LoadTechdata() ? _vui.VuSerialNumber.SerialNumber : 0; } }
        public string VuSoftware { get { return LoadTechdata() ? _vui.VuSoftwareIdentification.ToString() : ""; } }
        public string VuSoftwareVersion { get { return LoadTechdata() ? _vui.VuSoftwareIdentification.VuSoftwareVersion.ToString() : ""; } }
        public DateTime VuSoftwareInstallationDate { get { return LoadTechdata() ? (DateTime)_vui.VuSoftwareIdentification.VuSoftInstallationDate : DateTime.MinValue; } }
        public string SensorApprovalNumber { get { return LoadTechdata() ? _sp.SensorApprovalNumber.ToString() : ""; } }
        public DateTime SensorPairingDateFirst { get { return LoadTechdata() ? _sp.SensorPairingDateFirst : DateTime.MinValue; } }
        public string SensorSerial { get { return LoadTechdata() ? _sp.SensorSerialNumber.ToString() : ""; } }
        public BusEnums.ManufacturerCode SensorSerialManufacturerCode { get { return LoadTechdata() ? (BusEnums.ManufacturerCode)_sp.SensorSerialNumber.ManufacturerCode : default(BusEnums.ManufacturerCode); } }
        public string SensorSerialMonthYear { get { return LoadTechdata() ? _sp.SensorSerialNumber.MonthYear.ToString("0000") : ""; } }
        public uint SensorSerialNumber { get { return LoadTechdata() ? _sp.SensorSerialNumber.SerialNumber : 0; } }
    }

    /// <summary>
    /// Read-only table of day-activity change rows for a list of vehicles; the whole result comes
    /// from the single query built in BuildSelect.
    /// </summary>
    public class VehicleDayActivityChangesTbl : EntityReadonlyTable<VehicleDayActivityChangeRow>
    {
        /// <summary>
        /// Loaded once when the table is built and used by each row's IdentificationText.
        /// </summary>
        internal int DbCodepage { get; private set; }
        public VehicleDayActivityChangesTbl(SqlConnection sqlc, string vehicleIds, DateTime from, DateTime to)
            : base(sqlc, BuildSelect(vehicleIds, from, to))
        {
            // Runs after the base constructor has executed the select, as a separate call on the
            // same connection.
            DbCodepage = Dss.DssBase.LoadDbCodepage(sqlc, null);
        }

        /// <summary>
        /// Normalises a comma-separated id list before it is placed in the SQL text: each entry
        /// must parse as a long, and blank entries are dropped. Example: " 12, ,007 " becomes
        /// "12,7", while "12,x" throws ArgumentException. A null list stays null.
        /// </summary>
        private static string ToIdList(string vehicleIds)
        {
            if (vehicleIds == null)
                return null;
            List<string> ids = new List<string>();
            foreach (string part in vehicleIds.Split(','))
            {
                string s = part.Trim();
                if (s.Length == 0)
                    continue;
                long id;
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, and the
                // invariant culture makes parsing the same on any machine.
                if (!long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    throw new ArgumentException("invalid vehicle id list", "vehicleIds");
                // The id is written back from the parsed number, so only digits and an optional
                // minus sign reach the query text.
                ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Builds one UNION query that returns, for each listed vehicle, setup rows and rows where
        /// its day-activity data changes between from and to. Rows with the listed lock value 112
        /// or 111 are left out of the gap checks and only appear in the plate end and plate start
        /// branches, which select exactly those values.
        /// </summary>
        static string BuildSelect(string vehicleIds, DateTime from, DateTime to)
        {
            // Each {n} in the format string that takes vehicleIds receives this normalised list.
            vehicleIds = ToIdList(vehicleIds);
            string fds = EntityRow.ToSQLDateString(from);
            string tos = EntityRow.ToSQLDateString(to);
            // Branches: flag 0 lists vehicles with no event source (the left join on 1=0 only
            // supplies null a.* columns so the union shapes match); flags 1–4 give one row per
            // event source with a code for what data exists, 4 if it has activity on the start
            // day; 5/6 mark the day after or before a missing day; 11/12 mark plate lock rows;
            // 21/31 mark the first and last days next to a gap; 22/32 mark days whose lock differs
            // from the adjacent VU day. UNION removes duplicate rows. Example with from=1st,
            // to=10th and data on days 1–3 and 6–10: flag 31 on day 3, flag 5 with day_change 4,
            // flag 6 with day_change 5, flag 21 on day 6. The argument list must line up with
            // placeholders {0}–{54} in order, and the ORDER BY puts the null day_change rows first
            // for each event source.
            return string.Format(
@"
                --- 0 no eventsource
                select v.ix_vehicle as eventsource, null as day_change
                ,0 as flag_gap
                ,cast(255 as tinyint) as enum_lock_change 
                ,v.id_plate as ix_identification
                ,a.odo_start as odo
                ,a.*
                from t_vehicles v
                left outer join v_vehicle_day_activities a on 1=0 -- dummy (catalog) join
                where not exists (select * from t_evntsources_ids ei where ei.eventsource = v.ix_vehicle)
                and v.ix_vehicle in ({0}) 
                union
                --- 1 no data, 2 has vu data, 3 has disk data, 4 data at start
                select ei.eventsource, null as day_change
                ,case when a.eventsourceid is not null then 4 else -- start with vu data
	                case when ei.ix_identification like 'TACHODISCS%' and exists (select * from t_references r where ei.ix_identification = r.source_id) then 3 else -- has disk data
                       case when ei.ix_identification not like 'TACHODISCS%' and ei.hasref > 0 then 2 else -- has vu data
                         1 end end end as flag_gap
                ,cast(coalesce(a.enum_lock, 255) as tinyint) as enum_lock_change 
                ,ei.ix_identification
                ,a.odo_start as odo
                ,a.*
                from t_evntsources_ids ei
                left outer join v_vehicle_day_activities a on a.vehicleid = ei.eventsource and a.eventsourceid = ei.ix_identification and a.day_date =  {1} 
                    and a.enum_lock not in ({2},{3})
                where ei.eventsource in ({4}) 
                union
                -- gap start (no data), day_activities of day before 
                select a.vehicleid as eventsource, dateadd(d,1,a.day_date) as day_change
                ,5 as flag_gap 
                ,cast(255 as tinyint) as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_end as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({5},{6})
                and a.vehicleid in ({7}) 
                and a.day_date >= {8} and a.day_date < {9}
                and not exists( select * from v_vehicle_day_activities a2 where a2.vehicleid = a.vehicleid
		                and dateadd(d,1,a.day_date) = a2.day_date
		                and a2.enum_lock not in ({10},{11})
                )
                union
                -- gap end (no data), day_activities of next day
                select a.vehicleid as eventsource, dateadd(d,-1,a.day_date) as day_change
                ,6 as flag_gap 
                ,cast(255 as tinyint) as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_start as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({12},{13})
                and a.vehicleid in ({14}) 
                and a.day_date > {15} and a.day_date <= {16}
                and not exists( select * from v_vehicle_day_activities a2 where a2.vehicleid = a.vehicleid
		                and dateadd(d,-1,a.day_date) = a2.day_date
		                and a2.enum_lock not in ({17},{18})
                )
                union
                -- plate end
                select a.vehicleid as eventsource, dateadd(d,-1,a.day_date) as day_change
                ,11 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_end as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock = {19}
                and a.vehicleid in ({20}) 
                and a.day_date >= {21} and a.day_date <= {22}
                union
                -- plate start
                select a.vehicleid as eventsource, dateadd(d,1,a.day_date) as day_change
                ,12 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_start as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock = {23}
                and a.vehicleid in ({24}) 
                and a.day_date >= {25} and a.day_date <= {26}
                union
                -- data start, first after gap
                select a.vehicleid as eventsource, a.day_date as day_change
                ,21 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_start as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({27},{28})
                and a.vehicleid in ({29}) 
                and a.day_date > {30} and a.day_date <= {31}
                and not exists( select * from v_vehicle_day_activities a2 where a2.vehicleid = a.vehicleid
		                and dateadd(d,-1,a.day_date) = a2.day_date
		                and a2.enum_lock not in ({32},{33})
                )
                union
                -- first after eventsource lock state change
                select a.vehicleid as eventsource, a.day_date as day_change
                ,22 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_start as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({34},{35})
                and a.vehicleid in ({36}) 
                and a.day_date > {37} and a.day_date <= {38}
                and exists ( select * from t_vu_day_activities a2 where a2.eventsourceid = a.eventsourceid
		                and dateadd(d,-1,a.day_date) = a2.day_date 
		                and a.enum_lock != a2.enum_lock
		                and a2.enum_lock not in ({39},{40})
                )
                union
                -- data end, last before gap
                select a.vehicleid as eventsource, a.day_date as day_change
                ,31 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_end as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({41},{42})
                and a.vehicleid in ({43}) 
                and a.day_date >= {44} and a.day_date < {45}
                and not exists( select * from v_vehicle_day_activities a2 where a2.vehicleid = a.vehicleid
		                and dateadd(d,1,a.day_date) = a2.day_date
		                and a2.enum_lock not in ({46},{47})
                )
                union
                -- last before eventsource lock state change
                select a.vehicleid as eventsource, a.day_date as day_change
                ,32 as flag_gap 
                ,a.enum_lock as enum_lock_change 
                ,a.eventsourceid as ix_identification, a.odo_end as odo, a.*
                from v_vehicle_day_activities a
                where a.enum_lock not in ({48},{49})
                and a.vehicleid in ({50}) 
                and a.day_date >= {51} and a.day_date < {52}
                and exists ( select * from t_vu_day_activities a2 where a2.eventsourceid = a.eventsourceid
		                and dateadd(d,1,a.day_date) = a2.day_date 
		                and a.enum_lock != a2.enum_lock
		                and a2.enum_lock not in ({53},{54})
                )
                order by eventsource,day_change,flag_gap,odo
            ", vehicleIds
        , fds, // start time of controlled operation
        111, 112
        , vehicleIds
        , 111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , 111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , 112
        , vehicleIds
        , fds, tos, // controlled time range
        111
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , 111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , 111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        , 111, 112
        , vehicleIds
        , fds, tos, // controlled time range
        111, 112
        );
        }

        /// <summary>
        /// Creates the row through its (table, connection, row) constructor so that each row can
        /// reach DbCodepage; a null DataRow gives null.
        /// </summary>
        protected override VehicleDayActivityChangeRow Wrap(DataRow r)
        { if (r != null) return (VehicleDayActivityChangeRow)Activator.CreateInstance(typeof(VehicleDayActivityChangeRow), this, Connection, r); else return null; }

    }

    /// <summary>
    /// One change row from VehicleDayActivityChangesTbl: the base type supplies the day activity
    /// columns, and this type adds the synthetic columns of the union query and groups flag_gap
    /// into start, end, single and init kinds.
    /// </summary>
    public class VehicleDayActivityChangeRow : VehicleDayActivitieRow
    {
        private VehicleDayActivityChangesTbl _sourceTbl;

        public VehicleDayActivityChangeRow(VehicleDayActivityChangesTbl sourceTbl, SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        { _sourceTbl = sourceTbl; }

        /// <summary>
        /// True for the gap, data and state start kinds; IsEnd and IsSingle cover the matching end
        /// kinds and the two plate kinds.
        /// </summary>
        public bool IsStart { 
            get { 
                switch ( GapChange ) 
                {
                    case GapChangeType.GapStart:
                    case GapChangeType.DataStart:
                    case GapChangeType.StateStart:
                        return true;
                    default:
                        return false;
                }
            } 
        }
        public bool IsEnd { 
            get { 
                switch ( GapChange ) 
                {
                    case GapChangeType.GapEnd:
                    case GapChangeType.DataEnd:
                    case GapChangeType.StateEnd:
                        return true;
                    default:
                        return false;
                }
            } 
        }
        public bool IsSingle { 
            get {
                switch ( GapChange ) 
                {
                    case GapChangeType.PlateEnd:
                    case GapChangeType.PlateStart:
                        return true;
                    default:
                        return false;
                }
            } 
        }
        /// <summary>
        /// Init covers every other kind, including the NoEventsource default and the
        /// per-event-source rows whose day_change is null.
        /// </summary>
        public bool IsInit { get { return !IsSingle && !IsEnd && !IsStart; } }

        public string IdentificationText { get { return Utils.EventSourceIdentificationUtils.IdToText(Ix_identification, _sourceTbl.DbCodepage); } }
        /// <summary>
        /// Builds a new registration identification from the ASCII bytes of Ix_identification on
        /// every access; Source does the same from Source_id.
        /// </summary>
        public DradeVik.Tplus.TachographBaseTypes.VehicleRegistrationIdentification Identification { get { return new DradeVik.Tplus.TachographBaseTypes.VehicleRegistrationIdentification(new BsBufferItem(ASCIIEncoding.ASCII.GetBytes(Ix_identification))); } }
        public DradeVik.Tplus.TachographBaseTypes.VehicleRegistrationIdentification Source { get { return new DradeVik.Tplus.TachographBaseTypes.VehicleRegistrationIdentification(new BsBufferItem(ASCIIEncoding.ASCII.GetBytes(Source_id))); } }

        /// <summary>
        /// Reads the query's eventsource column, which holds the vehicle id in every branch of the
        /// union.
        /// </summary>
        public long IxVehicle { get { return Def<long>(Row["eventsource"], 0); } }
        /// <summary>
        /// is null on missing data
        /// </summary>
        public DateTime? Day_change { get { return Def<DateTime?>(Row["day_change"], null); } }
        /// <summary>
        /// flag_gap is converted straight into GapChangeType, so the numbers in the query must
        /// match that enum's values; a missing value gives NoEventsource.
        /// </summary>
        public GapChangeType GapChange { get { return Def<GapChangeType>(Row["flag_gap"], GapChangeType.NoEventsource); } }
        /// <summary>
        /// 255 matches the value the query casts in for rows that have no lock of their own.
        /// </summary>
        public GaltaFen.DataContract.Calendar.LockLevelTypes LockChange { get { return Def<GaltaFen.DataContract.Calendar.LockLevelTypes>(Row["enum_lock_change"], (GaltaFen.DataContract.Calendar.LockLevelTypes)255); } }
        public string Ix_identification { get { return Def<string>(Row["ix_identification"], null); } }
        public int Odo { get { return Def<int>(Row["odo"], 0); } }

        public override string ToString()
        {
            // Debug text: date (or " x " when there is none), vehicle id with identification text,
            // change kind, lock and odometer.
            return string.Format("{0} {1}({2}) {3} {4} odo {5}", ShortDate(Day_change), IxVehicle, IdentificationText, GapChange, Lock, Odo);
        }
        string ShortDate(DateTime? dt)
        {
            return dt.HasValue ? dt.Value.ToShortDateString() : " x ";
        }
    }

    /// <summary>
    /// Runs catalog queries that return ready-made ALTER statements as text, plus helpers that
    /// execute such text on the connection it is given.
    /// </summary>
    internal class IndexMaintenance
    {
        internal SqlConnection Connection { get; private set; }
        internal IndexMaintenance(SqlConnection connection) { this.Connection = connection; }



        /// <summary>
        /// disabled triggers, driver definition triggers (part of sp_fill) and some times t_evntsources_ids
        /// </summary>
        /// <returns></returns>
        internal async System.Threading.Tasks.Task<List<string>> GetDisabledTriggerList(CancellationToken cancellationToken)
        {
            // Produces one "alter table … enable trigger …" statement per disabled trigger on a
            // table or view (parent_class 1), so the caller can re-enable them by executing each
            // line.
            string sql = "SELECT  'alter table ' +  object_name(parent_id) + ' enable trigger ' + name " +
                        "FROM sys.triggers where is_disabled = 1 and parent_class = 1";
            return await ExecuteGetListCommand(sql, cancellationToken);
        }

        /// <summary>
        /// Lists REORGANIZE statements for indexes whose fragmentation lies in (minPercent,
        /// maxPercent] and that span more than pageCount pages. With the defaults, an index 20%
        /// fragmented over 5000 pages is listed, but one 40% fragmented is not.
        /// </summary>
        internal async System.Threading.Tasks.Task<List<string>> GetIndicesToReorganize(CancellationToken cancellationToken, int minPercent = 5, int maxPercent = 30, int pageCount = 1000)
        {
            // i.type > 0 leaves heaps out; the physical stats function scans every index in the
            // current database, which can take long on large databases.
            string sql = string.Format(@"
                SELECT 'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(s.object_id) + '].[' + object_name(s.object_id) + '] REORGANIZE;' as stm,
	                s.avg_fragmentation_in_percent, page_count
	                FROM sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s 
	                INNER JOIN sys.indexes AS i ON s.object_id = i.object_id and s.index_id = i.index_id 
	                where i.type > 0 and s.avg_fragmentation_in_percent > {0}  and s.avg_fragmentation_in_percent <= {1} and page_count > {2}
	                order by s.avg_fragmentation_in_percent desc
            ", minPercent, maxPercent, pageCount);

            return await ExecuteGetListCommand(sql, cancellationToken);
        }

        /// <summary>
        /// Same selection as for reorganizing but with no upper bound, so its result also contains
        /// every index that GetIndicesToReorganize lists.
        /// </summary>
        internal async System.Threading.Tasks.Task<List<string>> GetIndicesToRebuild(CancellationToken cancellationToken, int minPercent = 5, int pageCount = 1000)
        {
            // Rebuilds offline, so each statement blocks access to its table while it runs.
            string sql = string.Format(@"
	            SELECT 'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(s.object_id) + '].[' + object_name(s.object_id) + '] REBUILD WITH (ONLINE=OFF);' as stm,
	            s.avg_fragmentation_in_percent, page_count,*
	            FROM sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s 
	            INNER JOIN sys.indexes AS i ON s.object_id = i.object_id and s.index_id = i.index_id 
	            where i.type > 0 and s.avg_fragmentation_in_percent > {0} and page_count > {1}
	            order by s.avg_fragmentation_in_percent desc
            ", minPercent, pageCount);

            return await ExecuteGetListCommand(sql, cancellationToken);
        }

        internal async System.Threading.Tasks.Task<List<string>> GetDisabledIndices(CancellationToken cancellationToken)
        {
            // Starts from sys.indexes and outer-joins the stats, so disabled indexes are still
            // listed even when the stats function returns no row for them.
            string sql = @"
	            SELECT 'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(i.object_id) + '].[' + object_name(i.object_id) + '] REBUILD WITH (ONLINE=OFF);' as stm,
	            s.avg_fragmentation_in_percent, page_count,*
	            FROM sys.indexes AS i 
	            LEFT OUTER JOIN sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s ON s.object_id = i.object_id and s.index_id = i.index_id 
	            where i.type > 0 and i.is_disabled = 1
	            order by s.avg_fragmentation_in_percent desc
            ";
            return await ExecuteGetListCommand(sql, cancellationToken);
        }

        /// <summary>
        /// Runs a query and collects the first column of each row as a string; the other selected
        /// columns only serve the ORDER BY and are ignored.
        /// </summary>
        private async System.Threading.Tasks.Task<List<string>> ExecuteGetListCommand(string command, CancellationToken cancellationToken)
        {
            List<string> result = new List<string>();
            using (SqlCommand comm = Connection.CreateCommand())
            {
                comm.CommandText = command;
                using (SqlDataReader r = await comm.ExecuteReaderAsync(cancellationToken))
                {
                    // Rows are read synchronously once the reader has been opened asynchronously,
                    // and the cancellation token is not checked while reading.
                    while (r.Read())
                        result.Add(r.GetString(0));
                    r.Close();
                }
                return result;
            }
        }

        /// <summary>
        /// Runs one statement and returns the affected row count as reported by
        /// ExecuteNonQueryAsync.
        /// </summary>
        internal async System.Threading.Tasks.Task<int> ExecuteNonQueryCommand(string commandText, System.Threading.CancellationToken ct)
        {
            using (SqlCommand comm = Connection.CreateCommand())
            {
                // Long timeout because index rebuilds can run for many minutes; list queries keep
                // SqlCommand's default timeout.
                comm.CommandTimeout = 1800; // 30 min
                comm.CommandText = commandText;
                return await comm.ExecuteNonQueryAsync(ct);
            }
        }

        /// <summary>
        /// Same long timeout as ExecuteNonQueryCommand, returning the first column of the first
        /// row.
        /// </summary>
        async System.Threading.Tasks.Task<object> ExecuteScalarCommand(string commandText, CancellationToken ct)
        {
            using (SqlCommand comm = Connection.CreateCommand())
            {
                comm.CommandTimeout = 1800; // 30 min
                comm.CommandText = commandText;
                return await comm.ExecuteScalarAsync(ct);
            }
        }

    }
}
