/*
 * Holds tariffs, report columns, tariff periods and the tariff-to-period links as related tables
 * in one DataSet, and writes or refetches them in dependency order. The constructor builds each
 * table after the tables it relates to. Save pushes deletions child-first, then inserts and
 * updates parent-first. Reload clears and refills the tables in the same spirit. Each nested table
 * class exposes its columns by name and sets defaults for new rows.
 */
using System;
using System.Data;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Sets
{
    public class TariffPeriodSet : TariffSet
    {
        private ReportcolumnsTable _reportcolumns;

        public TariffPeriodSet(String connectionString) : base(connectionString)
        {
            // Assigned before any table is built, since each table receives this set as its
            // parent.
            _ds = new DataSet();

            Tariffs = new TariffsTable(this);
            _reportcolumns = new ReportcolumnsTable(this);
            Tariffperiods = new TariffperiodsTable(this);
            TariffTariffperiods = new TariffTariffperiodsTable(this);
        }

        /// <summary>
        /// Parents are written before the tables that reference them, so new ids exist before link
        /// rows point to them; deleted child rows go first, so their parents can be deleted. The
        /// result is the total number of rows affected.
        /// </summary>
        public override int Save()
        {
            int result = TariffTariffperiods.UpdateDeleted() + Tariffperiods.UpdateDeleted();
            result += Tariffs.Update();
            result += _reportcolumns.Update();

            result += Tariffperiods.Update();
            result += TariffTariffperiods.Update();
            return result;
        }

        public override int Reload()
        {
            // Link and period rows are cleared before the report columns and tariffs they
            // reference.
            TariffTariffperiods.Table.Clear();
            Tariffperiods.Table.Clear();
            _reportcolumns.Table.Clear();
            Tariffs.Table.Clear();

            int result = 0;

            // Refilled parent-first, in the same order Save writes. The result is the sum of the
            // counts the Load calls return.
            result += Tariffs.Load();
            result += _reportcolumns.Load();

            result += Tariffperiods.Load();
            result += TariffTariffperiods.Load();
            return result;
        }

        public ReportcolumnsTable Reportcolumns
        {
            get { return _reportcolumns; }
        }

        public TariffperiodsTable Tariffperiods { get; private set; }
        public TariffTariffperiodsTable TariffTariffperiods { get; private set; }

        /// <summary>
        /// Report column rows. The properties look columns up by name on each access, so a column
        /// the table lacks gives null.
        /// </summary>
        public class ReportcolumnsTable : TariffSet.TableBase
        {
            public DataColumn Id
            {
                get { return Table.Columns["id"]; }
            }


            public DataColumn Label
            {
                get { return Table.Columns["label"]; }
            }

            public DataColumn AdditionBalance
            {
                get { return Table.Columns["addition_balance"]; }
            }           

            public ReportcolumnsTable(TariffSet parent) : base(parent, "t_reportcolumns", "order by label")
            {
                // New rows start with the flag off instead of DBNull.
                AdditionBalance.DefaultValue = false;
            }
        }

        /// <summary>
        /// Time-of-day periods, each tied to a report column through ReportcolumnRelation.
        /// </summary>
        public class TariffperiodsTable : TariffSet.TableBase
        {
            private DataRelation _reportcolumnRelation;

            public DataColumn Id
            {
                get { return Table.Columns["id"]; }
            }

            public DataColumn Label
            {
                get { return Table.Columns["label"]; }
            }

            public DataColumn ReportcolumnId
            {
                get { return Table.Columns["reportcolumnid"]; }
            }

            public DataColumn Weekdays
            {
                get { return Table.Columns["weekdays"]; }
            }

            public DataColumn Activity
            {
                get { return Table.Columns["activity"]; }
            }

            public DataColumn FromMinute
            {
                get { return Table.Columns["from_minute"]; }
            }

            public DataColumn ToMinute
            {
                get { return Table.Columns["to_minute"]; }
            }

            public DataColumn Factor
            {
                get { return Table.Columns["factor"]; }
            }

            public System.Data.DataRelation ReportcolumnRelation
            {
                get
                {
                    return _reportcolumnRelation;
                }
            }
            public TariffperiodsTable(TariffPeriodSet parent) : base(parent, "t_tariffperiods", "order by label")
            {
                // Needs parent.Reportcolumns to exist already, which the set constructor ensures
                // by creating it first.
                _reportcolumnRelation = AddRelation(parent, parent.Reportcolumns.Id, ReportcolumnId);
                ReportcolumnId.DefaultValue = 0;
                // 62 is 2+4+8+16+32, so bits 1 to 5 are set and bits 0 and 6 are clear.
                Weekdays.DefaultValue = 62; // Mo,Di,Mi,Do,Fr
                Activity.DefaultValue = GaltaFen.DataContract.TachoGroups.ActivityMap.All;
                Factor.DefaultValue = 1;
                Label.DefaultValue = "";
                // The default span from 0 to 1440 is 24 * 60 minutes, the whole day.
                FromMinute.DefaultValue = 0;
                ToMinute.DefaultValue = 1440;
            }
        }

        /// <summary>
        /// Link rows pairing tariffs with periods. No sort clause is given.
        /// </summary>
        public class TariffTariffperiodsTable : TariffSet.TableBase
        {
            public DataColumn TariffId
            {
                get { return Table.Columns["tariffid"]; }
            }

            public DataColumn TariffperiodId
            {
                get { return Table.Columns["tariffperiodid"]; }
            }

            public DataRelation TariffRelation { get; private set; }
            public DataRelation TariffperiodRelation { get; private set; }

            public TariffTariffperiodsTable(TariffPeriodSet parent) : base(parent, "t_tariff_tariffperiods", "")
            {
                // Both relations point at tables the set constructor builds earlier, so this table
                // has to be created last.
                TariffRelation = AddRelation(parent, parent.Tariffs.Id, TariffId);
                TariffperiodRelation = AddRelation(parent, parent.Tariffperiods.Id, TariffperiodId);
            }
        }
    }
}
