/*
 * Wraps a schedule DataRow that links a model, by id_timamodel, to a week from a validfrom date
 * on. It carries an overlap-handling value, four action-disable flags and a work-target
 * multiplier. The same columns are exposed both as raw shorts and as Tima enum types. The static
 * helpers return the first row of TimaschedulesTbl queries for a model around a given day.
 */
namespace DradeVik.Tplus.Data
{
    using System;

    public class TimascheduleRow : EntityRow
    {
        public long Id_timamodel
        {
            get => 
                Def<long>(this.Row["id_timamodel"], 0L);
            set => 
                this.Row["id_timamodel"] = value;
        }

        /// <summary>
        /// The setter passes the date through ToSQLDate before storing it.
        /// </summary>
        public DateTime Validfrom
        {
            get => 
                Def<DateTime>(this.Row["validfrom"], new DateTime());
            set => 
                this.Row["validfrom"] = ToSQLDate(value);
        }

        public string Label
        {
            get => 
                Def<string>(this.Row["label"], null);
            set => 
                this.Row["label"] = value;
        }

        public long Id_timaweek
        {
            get => 
                Def<long>(this.Row["id_timaweek"], 0L);
            set => 
                this.Row["id_timaweek"] = value;
        }

        public short Enum_timaoverlaphandling
        {
            get => 
                Def<short>(this.Row["enum_timaoverlaphandling"], 0);
            set => 
                this.Row["enum_timaoverlaphandling"] = value;
        }

        /// <summary>
        /// Same column as Minworkactiondisable below, which reads it as an ActionMap.
        /// </summary>
        public short Flag_minworkactiondisable
        {
            get => 
                Def<short>(this.Row["flag_minworkactiondisable"], 0);
            set => 
                this.Row["flag_minworkactiondisable"] = value;
        }

        public short Flag_minpauseactiondisable
        {
            get => 
                Def<short>(this.Row["flag_minpauseactiondisable"], 0);
            set => 
                this.Row["flag_minpauseactiondisable"] = value;
        }

        public short Flag_mindayworkactiondisable
        {
            get => 
                Def<short>(this.Row["flag_mindayworkactiondisable"], 0);
            set => 
                this.Row["flag_mindayworkactiondisable"] = value;
        }

        public short Flag_maxdayworkactiondisable
        {
            get => 
                Def<short>(this.Row["flag_maxdayworkactiondisable"], 0);
            set => 
                this.Row["flag_maxdayworkactiondisable"] = value;
        }

        /// <summary>
        /// Falls back to 0x3e8, which is 1000, when the column is null, rather than to 0 like the
        /// other shorts.
        /// </summary>
        public short Worktargetmultiplier
        {
            get => 
                Def<short>(this.Row["worktargetmultiplier"], 0x3e8);
            set => 
                this.Row["worktargetmultiplier"] = value;
        }

        /// <summary>
        /// Typed view of the enum_timaoverlaphandling column also exposed as
        /// Enum_timaoverlaphandling; writes cast back to short.
        /// </summary>
        public DradeVik.Tplus.Common.Tima.TimaOverlapHandling Timaoverlaphandling
        {
            get => 
                (DradeVik.Tplus.Common.Tima.TimaOverlapHandling) Def<short>(this.Row["enum_timaoverlaphandling"], 0);
            set => 
                this.Row["enum_timaoverlaphandling"] = (short) value;
        }

        /// <summary>
        /// Reads the flag column as a short and casts it to ActionMap; the setter stores the map
        /// cast to int.
        /// </summary>
        public DradeVik.Tplus.Common.Tima.ActionMap Minworkactiondisable
        {
            get => 
                (DradeVik.Tplus.Common.Tima.ActionMap) Def<short>(this.Row["flag_minworkactiondisable"], 0);
            set => 
                this.Row["flag_minworkactiondisable"] = (int) value;
        }

        public DradeVik.Tplus.Common.Tima.ActionMap Minpauseactiondisable
        {
            get => 
                (DradeVik.Tplus.Common.Tima.ActionMap) Def<short>(this.Row["flag_minpauseactiondisable"], 0);
            set => 
                this.Row["flag_minpauseactiondisable"] = (int) value;
        }

        public DradeVik.Tplus.Common.Tima.ActionMap Mindayworkactiondisable
        {
            get => 
                (DradeVik.Tplus.Common.Tima.ActionMap) Def<short>(this.Row["flag_mindayworkactiondisable"], 0);
            set => 
                this.Row["flag_mindayworkactiondisable"] = (int) value;
        }

        public DradeVik.Tplus.Common.Tima.ActionMap Maxdayworkactiondisable
        {
            get => 
                (DradeVik.Tplus.Common.Tima.ActionMap) Def<short>(this.Row["flag_maxdayworkactiondisable"], 0);
            set => 
                this.Row["flag_maxdayworkactiondisable"] = (int) value;
        }

        public TimascheduleRow(System.Data.SqlClient.SqlConnection sqlc, System.Data.DataRow row) : base(sqlc, row)
        {
        }

        /// <summary>
        /// Loads the week referenced by Id_timaweek over this row's connection.
        /// </summary>
        public TimaweekRow RetreiveTimaweek() => 
            new TimaweeksTbl(base.Connection, this.Id_timaweek).GetFirstItem();

        /// <summary>
        /// Returns the first row of the TimaschedulesTbl query for the model and day, built with
        /// its flag argument set to true.
        /// </summary>
        public static TimascheduleRow RetreiveFor(System.Data.SqlClient.SqlConnection sqlc, long id_timamodel, DateTime day) => 
            new TimaschedulesTbl(sqlc, id_timamodel, day, true).GetFirstItem();

        /// <summary>
        /// Returns the first row of TimaschedulesTbl.RetreiveAbove for the model and day.
        /// </summary>
        public static TimascheduleRow RetreiveNext(System.Data.SqlClient.SqlConnection sqlc, long id_timamodel, DateTime day) => 
            TimaschedulesTbl.RetreiveAbove(sqlc, id_timamodel, day).GetFirstItem();
    }
}
