/*
 * Loads time-rule rows from t_timaroules, each paired with a flag_actiondisable value from
 * t_timarouleexceptions, and exposes their columns as typed properties. The table constructors
 * select rules by day id. When the driver index is positive, they join that driver's exceptions
 * for one day; otherwise flag_actiondisable is 0. TimaDriverDayRouleRow then masks a rule's action
 * bits with its disable bits to decide Warn and Correct.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Common.Tplusworld.Function;

using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Data
{
    public class TimaDriverDayRoulesTbl : EntityReadonlyTable<TimaDriverDayRouleRow>
    {
        /// <summary>
        /// Loads rules with id_timaday above 102, together with exceptions for any positive driver
        /// dated after 19700101. A rule with several matching exceptions appears once for each
        /// exception.
        /// </summary>
        public TimaDriverDayRoulesTbl(SqlConnection sqlc)
            : base(sqlc, "\tselect tr.*, tre.flag_actiondisable\tfrom t_timaroules tr left outer join t_timarouleexceptions tre on tre.id_timaroule = tr.id and tre.id_driver > 0 and  tre.day > '19700101' where tr.id_timaday > 102")
        {
        }

        /// <summary>
        /// Loads the rules of one day id, joined with ix_driver's exceptions for that day when
        /// ix_driver is positive.
        /// </summary>
        internal TimaDriverDayRoulesTbl(SqlConnection sqlc, long idTimaday, long ix_driver, DateTime day)
			: base(sqlc, BuildJoin(ix_driver, day, " where tr.id_timaday = " + (idTimaday).ToString()))
        {
        }
        /// <summary>
        /// Works like the single-id constructor but accepts two day ids at once.
        /// </summary>
        public TimaDriverDayRoulesTbl(SqlConnection sqlc, long idTimaday, long idTimaday2, long ix_driver, DateTime day)
			: base(sqlc, BuildJoin(ix_driver, day, " where tr.id_timaday in ( " + idTimaday.ToString() + "," + idTimaday2.ToString() + ") "))
		{
		}
		internal TimaDriverDayRoulesTbl(TimadayRow timaday, long ix_driver, DateTime day)
			: this(timaday.Connection, timaday.Id, ix_driver, day)
		{
		}

		/// <summary>
		/// With a positive driver, the left join keeps every rule and takes flag_actiondisable only
		/// from that driver's exception for the day, written as yyyyMMdd. Rules without a matching
		/// exception get NULL there. Otherwise no exceptions are joined, and
		/// ActionFlags.DBActionMapSort comes before enum_type in the ordering.
		/// </summary>
		private static string BuildJoin(long ix_driver, DateTime day, string cond)
		{
			if(ix_driver > 0)
			{ 
				return string.Format(@"select tr.*, tre.flag_actiondisable from t_timaroules tr 
				    left outer join t_timarouleexceptions tre on tre.id_timaroule = tr.id and tre.id_driver = {1} and  tre.day = N'{0}'
                    {2} order by enum_type", day.ToString("yyyyMMdd"), ix_driver, cond);
			}
			else
				return string.Format(@"select tr.*, 0 as flag_actiondisable from t_timaroules tr 
                    {0} order by {1}, enum_type", cond, ActionFlags.DBActionMapSort);
        }
    }

    public class TimaDriverDayRouleRow : EntityRow
    {
        public delegate string RouleTypeDescProviderType(TimaRouleTypes type);
        /// <summary>
        /// Shared by all rows. It stays null until a caller sets RouleTypeDescProvider, and until
        /// then RouleTypeDesc returns a fixed placeholder text.
        /// </summary>
        static RouleTypeDescProviderType _rouleTypeDescProvider = null;

        public string RouleTypeDesc
        {
            get
            {
                if (_rouleTypeDescProvider != null)
                    return _rouleTypeDescProvider(Type);
                else
                    return "** no roule type info provider set **";
            }
        }
		public static RouleTypeDescProviderType RouleTypeDescProvider 
		{ 
			get { return _rouleTypeDescProvider; }
			set { _rouleTypeDescProvider = value; }
		}

        public TimaDriverDayRouleRow(SqlConnection sqlc, DataRow row)
            : base(sqlc, row)
        {
        }

        public long Id { get { return Def<long>(Row["id"], 0); } }

        public long Id_timaday { get { return Def<long>(Row["id_timaday"], 0); } }
        public string Label { get { return Def<string>(Row["label"], null); } }
        public int Mt_from { get { return Def<int>(Row["mt_from"], 0); } }
        public int Mt_to { get { return Def<int>(Row["mt_to"], 0); } }
        public int Mt_limit { get { return Def<int>(Row["mt_limit"], 0); } }

        public short Enum_type { get { return Def<short>(Row["enum_type"], 0); } }
        public int Flag_action { get { return Def<int>(Row["flag_action"], 0); } }
        public double Actionmultiplier { get { return Def<double>(Row["actionmultiplier"], 0d); } }
        public string Message { get { return Def<string>(Row["message"], null); } }
        public int Idcounter { get { return Def<int>(Row["idcounter"], 0); } }
        public double Countermultiplier { get { return Def<double>(Row["countermultiplier"], 0d); } }
        public DateTime Firstused { get { return Def<DateTime>(Row["firstused"], new DateTime()); } }
        public int Flag_actiondisable { get { return Def<int>(Row["flag_actiondisable"], 0); } }

        internal ActionMap Action { get { return (ActionMap)Def<int>(Row["flag_action"], 0); } }
        /// <summary>
        /// Actionmasked keeps only the action bits that are not disabled: Action 0b0110 with
        /// Actiondisable 0b0010 gives 0b0100.
        /// </summary>
        internal ActionMap Actiondisable { get { return (ActionMap)Def<int>(Row["flag_actiondisable"], 0); } }
        /// <summary>
        /// (Action &amp; ~Actiondisable)
        /// </summary>
        internal ActionMap Actionmasked { get { return Action & ~Actiondisable; } }

        /// <summary>
        /// The setter writes the type into enum_type as an int, while the getter reads it back
        /// through a short.
        /// </summary>
        public TimaRouleTypes Type { get { return (TimaRouleTypes)Def<short>(Row["enum_type"], 0); } set { Row["enum_type"] = (int)value; } }

        public string SFrom { get { return ToHHMM(Mt_from); } }
        public string STo { get { return ToHHMM(Mt_to); } }
        public string SLimit { get { return ToHHMM(Mt_limit); } }

        /// <summary>
        /// Warn and Correct test only the masked bits, so a disable bit turns the matching flag
        /// off. Exception is true whenever any disable bit is set.
        /// </summary>
        public bool Warn { get { return ActionFlags.AnyFlagSet(Actionmasked, ActionMap.Warn); } }
        public bool Correct { get { return ActionFlags.AnyFlagSet(Actionmasked, ActionMap.Correct); } }
        public bool Exception { get { return Actiondisable != 0; } }

    }
}
