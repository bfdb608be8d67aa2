/*
 * Holds the data types for a driver-rules evaluation: timed activities, periods with kilometre
 * readings and infringements whose texts come from a DriverRoules instance, plus per-driver daily
 * supplement records stored in SQL tables. Activities, periods and infringements sort by start
 * time through IComparable, and periods can also be sorted by kilometre through a comparer.
 * DriverSupplements builds SQL text and runs it through the DataStoreService singleton to test,
 * write and delete rows in t_driver_supplement, to remove disk references after confirmation and
 * to mark a year matrix. DaysSupplements.Load must run before its indexer or setSupplement,
 * because it fixes the first day and adds one DaySupplement per day, which the indexer reaches by
 * day offset.
 */
using System;
using System.Collections;
using DradeVik.Resources;

namespace DradeVik.Tplus.Roules
{
	/// <summary>
	/// Summary description for Activity.
	/// </summary>
	public class TraficActivity:IComparable
	{
		/// <summary>
		/// Activity kinds with explicit values 0x00 to 0x0D; None is zero, so an activity made with
		/// the parameterless constructor starts as None.
		/// </summary>
		public enum enumActivity
		{
			None=0x00,
			Paus=0x01,
			Work=0x02,
            Drive = 0x03,
            NoCardPaus = 0x04,
            NoCardDrive = 0x05,
            Standby = 0x06,
            StandbyTeam = 0x07,
            SimplifiedDrive = 0x08,
            SimplifiedPause = 0x09,
            SimplifiedNothing = 0x0A,
            TimeOverlap = 0x0B,
            TeamDriver = 0x0C,
            TeamCoDriver = 0x0D
		}

		/// <summary>
		/// Neither ActivityIn nor TraficActivityCollection.Set copies these source fields or
		/// ActivityId, so the copies they produce leave them unset or unchanged.
		/// </summary>
		public byte[] IxEventSource;
		public String EventSourceName;
		public string ActivityId;
		public enumActivity Activity;
		public DateTime Start;
		public DateTime End;
		/// <summary>
		/// Not computed in this class; callers fill it, and TraficActivityCollection.Set copies it
		/// along with Activity, Start and End.
		/// </summary>
		public TimeSpan TimeToNext;
		
		/// <summary>
		/// Subtracts after removing the seconds component of each end, so the result counts minute
		/// boundaries crossed: 10:00:50 to 10:02:10 gives 10:02 minus 10:00, which is 2 minutes,
		/// not 1 min 20 s. Two times inside the same minute give zero, and so does End at or before
		/// Start.
		/// </summary>
		public TimeSpan Duration 
		{
			get 
			{
				if (End > Start)
				{
					return (End.AddSeconds(-(double)End.Second) - Start.AddSeconds(-(double)Start.Second));
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}

		public TraficActivity()
		{
		}

		public TraficActivity(enumActivity activity,DateTime start , DateTime end)
		{
			Activity = activity;
			Start = start;
			End = end;
		}

		/// <summary>
		/// Compares Start only, so activities with equal starts compare as equal and their relative
		/// order after an ArrayList sort is not fixed; o must be a TraficActivity or the cast
		/// throws InvalidCastException.
		/// </summary>
		public int CompareTo(object o)
		{
			return this.Start.CompareTo(((TraficActivity)o).Start);
		}

		/// <summary>
		/// Returns a new activity of the same kind clipped to region's bounds and leaves this and
		/// region unchanged. For example, 08:00–12:00 clipped to 09:00–11:00 gives 09:00–11:00.
		/// Without overlap, such as 08:00–09:00 against 10:00–11:00, Start becomes 10:00 and End
		/// 09:00, so the last step sets End to Start and the result has zero length.
		/// </summary>
		public TraficActivity ActivityIn(TraficActivity region)
		{
			TraficActivity act = new TraficActivity(this.Activity,this.Start,this.End);

			//assert region and activity are overlapping;
			//check for Overlapping Start
			if (region.Start > act.Start)
			{
				act.Start = region.Start;
			}
			//check for Overlapping End
			if (region.End < act.End)
			{
				act.End = region.End;
			}
			//check for Overlapping Start and Overlapping End --> no Overlapping
			if (act.Start > act.End)
			{
				act.End = act.Start;
			}
			return act;
		}
	}

	/// <summary>
	/// Summary description for ActivityCollection.
	/// </summary>
	public class TraficActivityCollection : CollectionBase
	{
		
		public TraficActivityCollection()
		{
		}

		/// <summary>
		/// Sorts through TraficActivity.CompareTo, so the list ends up ordered by Start; every item
		/// must be a TraficActivity for the comparison to work.
		/// </summary>
		public void Sort()
		{
			InnerList.Sort();
		}

		public void Add(TraficActivity activity)
		{
			InnerList.Add(activity);
		}

		/// <summary>
		/// An index outside the list returns null instead of throwing, so callers can test for null
		/// rather than checking Count first.
		/// </summary>
		public TraficActivity Get(int index)
		{
			if (index >= 0 && index < InnerList.Count)
			{
				return (TraficActivity)(InnerList[index]);
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Overwrites Activity, Start, End and TimeToNext on the object already stored at index
		/// instead of storing tract itself, so every other holder of that object sees the new
		/// values; an index outside the list is ignored without an error.
		/// </summary>
		public void Set(int index, TraficActivity tract)
		{
			if (index >= 0 && index < InnerList.Count)
			{
				((TraficActivity)(InnerList[index])).Activity=tract.Activity;
				((TraficActivity)(InnerList[index])).Start=tract.Start;
				((TraficActivity)(InnerList[index])).End=tract.End;
				((TraficActivity)(InnerList[index])).TimeToNext=tract.TimeToNext;
			}
		}
	}

	/// <summary>
	/// Summary description for Activity.
	/// </summary>
	public class PeriodActivity:IComparable
	{
		public string Name;
		/// <summary>
		/// Set by the slot constructor, where 1 puts the duration into InsertedDuration, 2 puts it
		/// into CoDriverInsertedDuration, and any other value leaves both zero.
		/// </summary>
		public int Slot;
		public bool Marked;
		public bool NoEnd;
		public bool NoStart;
		public bool EndOverlap;
		public bool StartOverlap;
		public bool EndKmOverlap;
		public bool StartKmOverlap;
		public bool DiskTeam;





		/// <summary>
		/// Effective bounds; both filling constructors start them equal to Start and End.
		/// EffDuration is computed from these, Duration from Start and End.
		/// </summary>
		public DateTime EffStart;
		public DateTime EffEnd;
		public TimeSpan InsertedDuration;
		public TimeSpan CoDriverInsertedDuration;



		public DateTime Start;
		public DateTime End;
		/// <summary>
		/// Zero when End is at or before Start, so a period never reports a negative length;
		/// EffDuration applies the same rule to the effective bounds.
		/// </summary>
		public TimeSpan Duration 
		{
			get 
			{
				if (End > Start)
				{
					return (End - Start);
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}

		public TimeSpan EffDuration 
		{
			get 
			{
				if (EffEnd > EffStart)
				{
                    return (EffEnd - EffStart);
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}

		public int KmAnfang;
		public int KmEnde;
		public int EffKm;
		/// <summary>
		/// KmEnde minus KmAnfang, with a KmEnde of -1 giving 0 whatever KmAnfang holds; for
		/// example, readings 120400 and 120650 give 250.
		/// </summary>
		public int Km 
		{
			get 
			{
				if (KmEnde == -1)
					return 0;
				return (KmEnde-KmAnfang);
			}
		}

		public TimeSpan Drive;
		public TimeSpan Work;
		public TimeSpan Pause;


        public PeriodActivity()
        {
        }
        /// <summary>
        /// Constructor for kilometre-based periods: copies the bounds into the effective bounds,
        /// counts the whole Duration as inserted and stores Km in EffKm. EffKm is a field, so it
        /// keeps the value from construction and does not follow later changes to KmAnfang or
        /// KmEnde.
        /// </summary>
        public PeriodActivity(DateTime start, DateTime end, string name, int kmAnfang, int kmEnde)
        {
            this.Start = start;
            this.End = end;
            this.EffStart = start;
            this.EffEnd = end;
            this.InsertedDuration = this.Duration;
            this.Name = name;
            this.KmAnfang = kmAnfang;
            this.KmEnde = kmEnde;
            EffKm = this.Km;
        }

        /// <summary>
        /// For example, a two-hour period with slot 2 gets InsertedDuration zero and
        /// CoDriverInsertedDuration two hours; the kilometre fields stay 0, so Km is 0.
        /// </summary>
        public PeriodActivity(DateTime start, DateTime end, string name,int slot)
        {
            this.Start = start;
            this.End = end;
            this.EffStart = start;
            this.EffEnd = end;
            this.Name= name;
            this.Slot=slot;
            this.InsertedDuration = (slot == 1)? this.Duration: TimeSpan.Zero;
            this.CoDriverInsertedDuration = (slot == 2) ? this.Duration : TimeSpan.Zero;
        }

		/// <summary>
		/// Compares Start only; PeriodActivityCollection.Sort uses it, and PeriodActivityKmComparer
		/// uses it as the last tie-breaker.
		/// </summary>
		public int CompareTo(object o)
		{
			return this.Start.CompareTo(((PeriodActivity)o).Start);
		}
	}

	/// <summary>
	/// Comparer for ArrayList.Sort that orders periods by kilometre readings instead of by time.
	/// </summary>
	public class PeriodActivityKmComparer : IComparer
	{
		///<summary>
		/// Compares two parameters x and y of type PeriodActivity and returns an integer to represent their relative order
		///</summary>
		public int Compare(object x, object y)
		{
            // The exact type check rejects subclasses of PeriodActivity as well as other types,
            // and a null argument fails at GetType before any ArgumentException is raised.
            if (typeof(PeriodActivity) != x.GetType())
			{
				throw new ArgumentException("wrong parameter type", "x");
			}
            if (typeof(PeriodActivity) != y.GetType())
			{
				throw new ArgumentException("wrong parameter type", "y");
			}

			//do the comparison with the correct type
            return InnerCompare((PeriodActivity)x , (PeriodActivity)y);
		}

		///<summary>
		/// do the comparison.
		///</summary>
        protected virtual int InnerCompare(PeriodActivity x, PeriodActivity y)
        {
            // Compares start kilometre, then end kilometre, then start time. For example, 100–150
            // sorts before 100–200, and two periods with equal readings fall back to
            // PeriodActivity.CompareTo.
            int ret = x.KmAnfang.CompareTo(y.KmAnfang);
            if (ret == 0)
                ret = x.KmEnde.CompareTo(y.KmEnde);
            if (ret == 0)
                ret = x.CompareTo(y);
            return ret;
        }
	}

	/// <summary>
	/// Summary description for PeriodActivityCollection.
	/// </summary>
	public class PeriodActivityCollection : CollectionBase
	{
		
		public PeriodActivityCollection()
		{
		}

		/// <summary>
		/// Orders by Start through PeriodActivity.CompareTo.
		/// </summary>
		public void Sort()
		{
			InnerList.Sort();
		}
        /// <summary>
        /// Orders by kilometre readings instead; both sorts reorder the same inner list in place,
        /// so the most recent call decides the order.
        /// </summary>
        public void SortKm()
        {
            InnerList.Sort(new PeriodActivityKmComparer());
        }
        public void Add(PeriodActivity activity)
		{
			InnerList.Add(activity);
		}

		/// <summary>
		/// An index outside the list returns null instead of throwing.
		/// </summary>
		public PeriodActivity Get(int index)
		{
			if (index >= 0 && index < InnerList.Count)
			{
				return (PeriodActivity)(InnerList[index]);
			}
			else
			{
				return null;
			}
		}
	}

    /// <summary>
    /// Summary description for Infringement.
    /// </summary>
    public class Infringement : IComparable
    {
        public enum InfringementType
        {
            None = 0x00,
            DailyInfringement = 0x01,
            WeeklyInfringement = 0x02,
            WorkLaw = 0x03,
            SpeedInfringement = 0x04,
            AnalogDisk = 0x05,
            Technical = 0x06,
            Warning = 0x07,
            Information = 0x08,
            Explanation=0x09,
            Debug=0x0A
        }
        public InfringementType Type;
        /// <summary>
        /// Selects the texts fetched from DriverRoules and decides which arguments ShortText passes
        /// to the format string.
        /// </summary>
        public int Number;
        public DateTime Start;
        public DateTime End;

        public DateTime PeriStart;
        public DateTime PeriEnd;
        public DateTime Peri2Start;
        public DateTime Peri2End;


        public TimeSpan Overtime;
        public TimeSpan Overtime2;
        public TimeSpan Overtime3;
        public TimeSpan Overtime4;
        public int Count;
        public TimeSpan firstMoreThan9h;
        public TimeSpan secondMoreThan9h;
        public DateTime DrivingPeriStart = DateTime.MinValue;
        public TimeSpan BigPausTime = TimeSpan.Zero;



        public bool TeamFlag = false;
        public bool CombinedTrafficFlag = false;
        public bool OutOfScope = false;
        public bool Drived = false;
        public bool BlindOut = false;

        public float Over;
        public DateTime WrfortnightStart;
        public DateTime WrfortnightEnd;
        public TimeSpan WrMax1;
        public TimeSpan WrMax2;
        //this variable used in addionalText to show extra info like pause before WR or rechenregel used
        public string addionalText;

        /// <summary>
        /// Only the seven-argument constructor creates an Amount (0, 0, noKind); items built with
        /// the other constructors keep null here until a caller sets it.
        /// </summary>
        public DradeVik.Tplus.Wrc.Countries.InfriCountries.InfriAmount Amount;
        public DradeVik.Tplus.Wrc.Core.desTrafficActivityCollection compSolution;

        public int message;
        /// <summary>
        /// Display flag only; Infringements.clearShowDetail resets it on every item.
        /// </summary>
        private bool showDetail = false;
        /// <summary>
        /// Source of the short, long and article texts; ShortText, LongText and ArticleText all
        /// call into it, so the DriverRoules given to the constructor has to be non-null for them
        /// to work.
        /// </summary>
        private DriverRoules _roule;
        public  bool ShowDetail
        {
            get { return showDetail; }
            set { showDetail=value; }
        }
        public TimeSpan Duration
        {
            get
            {
                if (End > Start)
                {
                    return (End - Start);
                }
                else
                {
                    return TimeSpan.Zero;
                }
            }
        }
        /// <summary>
        /// Chooses format arguments by Number: 4 and 8 get Overtime in total minutes and Count, 21
        /// and 23 get addionalText and Over, 22 gets addionalText only, and every other number gets
        /// Overtime formatted by DriverRoules.FormatTimeSpan and Count. If formatting throws, for
        /// example because the template refers to more arguments than were passed, the unformatted
        /// template is returned.
        /// </summary>
        public string ShortText
        {
            get
            {
                try
                {
                    if (Number == 4 || Number == 8)
                        return string.Format(_roule.ShortText(Number),this.Overtime.TotalMinutes,this.Count);
                    else if (Number == 21)
                    {
                        return string.Format(_roule.ShortText(Number), this.addionalText, this.Over);
                    }
                    else if (Number == 22)
                    {
                        return string.Format(_roule.ShortText(Number), this.addionalText);
                    }
                    else if (Number == 23)
                    {
                        return string.Format(_roule.ShortText(Number),this.addionalText,this.Over);
                    }
                    else 
                        return string.Format(_roule.ShortText(Number),DriverRoules.FormatTimeSpan(this.Overtime),this.Count);
                }
                catch
                {
                    return _roule.ShortText(Number);
                }
            }
        }
        /// <summary>
        /// Non-empty only when TeamFlag is set and Number is 5 or 6; the text comes from
        /// TextResources, with the German fallback string used when no resource text is given.
        /// </summary>
        public string FlagsText
        {
            get
            {
                string ft = "";
                if (this.TeamFlag)
                {
                    if (Number == 5 || Number == 6)
                        ft += TextResources.GetText(1936, "eventuell Team");
                }

                return ft;
            }
        }
        /// <summary>
        /// Time of day only, ending in a colon and a space so a description can follow;
        /// DateTimeText does the same with day, month and two-digit year added.
        /// </summary>
        public string TimeText
        {
            get
            {
                return string.Format("{0:HH:mm} - {1:HH:mm}: ", Start, End);
            }
        }
        public string DateTimeText
        {
            get
            {
                return string.Format("{0:dd.MM.yy HH:mm} - {1:dd.MM.yy HH:mm}: ", Start, End);
            }
        }
        public string LongText
        {
            get
            {
                return _roule.LongText(Number);
            }
        }
        public string ArticleText
        {
            get
            {
                return _roule.ArticleText(Number);
            }
        }
        /// <summary>
        /// Starts empty rather than null; CompareTo calls DriverLabel.CompareTo, so setting it to
        /// null makes comparisons involving this item throw.
        /// </summary>
        public string DriverLabel = string.Empty;
 
        public Infringement(DriverRoules roule)
        {
            _roule=roule;
        }

        public Infringement(DriverRoules roule, InfringementType type, int number, DateTime start, DateTime end, TimeSpan overtime, int count)
            : this(roule)
        {
            Type = type;
            Number = number;
            Start = start;
            End = end;
            Overtime = overtime;
            Count = count;
            Amount = new DradeVik.Tplus.Wrc.Countries.InfriCountries.InfriAmount(0, 0, DradeVik.Tplus.Wrc.Countries.InfriCountries.infriKind.noKind);
        }


        /// <summary>
        /// Leaves Overtime and Count at zero and Amount null.
        /// </summary>
        public Infringement(DriverRoules roule, InfringementType type, int number, DateTime start, DateTime end)
            : this(roule)
        {
            Type = type;
            Number = number;
            Start = start;
            End = end;
            Overtime = TimeSpan.Zero;
            Count = 0;
        }

        /// <summary>
        /// Orders by Start, then by DriverLabel using the current culture's string comparison, then
        /// by Number. For example, two infringements at 08:00 with the same label sort number 3
        /// before number 7.
        /// </summary>
        public int CompareTo(object o)
        {
            int res=0;

            res=this.Start.CompareTo(((Infringement)o).Start);
            if (res == 0)
            {
                res = this.DriverLabel.CompareTo(((Infringement)o).DriverLabel);
            }
            if (res == 0)
            {
                res = this.Number.CompareTo(((Infringement)o).Number);
            }
            return res;
        }
    }

    /// <summary>
    /// Summary description for InfringementCollection.
    /// </summary>
    public class Infringements : CollectionBase
    {

        public Infringements()
        {
        }

        public void Sort()
        {
            InnerList.Sort();
        }

        public void Add(Infringement infringement)
        {
            InnerList.Add(infringement);
        }

        public Infringement Get(int index)
        {
            if (index >= 0 && index < InnerList.Count)
            {
                return (Infringement)(InnerList[index]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike TraficActivityCollection.Set, this replaces the stored reference with infri. The
        /// arguments come as item then index, and an index outside the list is ignored.
        /// </summary>
        public void Set(Infringement infri, int index)
        {
            if (index >= 0 && index < InnerList.Count)
            {
                InnerList[index] = infri;
            }
        }

        /// <summary>
        /// Walks up to Count, which CollectionBase takes from the inner list, and resets ShowDetail
        /// on each item.
        /// </summary>
        public void clearShowDetail() {
            for (int i = 0; i < this.Count; i++)
            {
                ((Infringement)InnerList[i]).ShowDetail = false;
            }
        }
    }
}

namespace DriverSupplement
{
    using System;
    using System.Drawing;
    using System.Collections;
    using DradeVik.Tplus;
    using System.Data.SqlClient;
    using System.Data;
    using DradeVik.Resources;
    using DradeVik.Tplus.Archive;
    using DradeVik.Tplus.Entities;
    using DradeVik.Tplus.Entities.Collections;
    using DradeVik.Tplus.Roules;
    using System.Windows.Forms;
    using DradeVik.Tplus.Entities.Org.Extensions;


    /// <summary>
    /// Summary description for DriverSupplements.
    /// </summary>

    public class DriverSupplements
    {

        /// <summary>
        /// Created empty; it holds no days until DaysSupplements.Load is called on it.
        /// </summary>
        public DaysSupplements DaysSuppl;
        public DriverSupplements()
        {
            this.DaysSuppl = new DaysSupplements();
        }
        /// <summary>
        /// Checks if a supplement exists in a period of time
        /// </summary>
        public bool ExistsSupplement(Int64 driver, DateTime fromDate, DateTime toDate)
        {
            String sSql;
            // Visits each day from fromDate to toDate inclusive and stops at the first one that
            // has a row for this driver. When the two bounds differ, Saturdays and Sundays are
            // skipped, so a supplement stored only on a weekend is not found; a range with
            // identical bounds is checked even on a weekend, and fromDate after toDate returns
            // false.
            for (DateTime actDate = fromDate; actDate <= toDate; actDate = actDate.AddDays(1))
            {
                if (fromDate != toDate && (actDate.DayOfWeek == DayOfWeek.Saturday || actDate.DayOfWeek == DayOfWeek.Sunday))
                {
                    continue;
                }
                sSql = String.Format("SELECT * FROM t_driver_supplement WHERE ix_driver={0} AND date_d='{1:yyyyMMdd}';", driver, actDate);

                // Each day gets a new command on the shared connection of the DataStoreService
                // singleton; disposing the command leaves the connection itself untouched.
                DataStoreService dbService;
                dbService = DataStoreService.GetInstance();
                SqlCommand command = new SqlCommand(sSql, dbService.getSqlConnection());
                // ExecuteScalar returns null only when no row matches, so any matching row counts
                // as an existing supplement.
                if (command.ExecuteScalar() != null)
                {
                    command.Dispose();
                    return true;
                }
                command.Dispose();
            }
            return false;
        }



        /// <summary>
        /// For each day in the range, replaces the driver's supplement of the given type with one
        /// row holding code, mode, value and remark. Weekends are skipped under the same rule as
        /// ExistsSupplement. Rows of other types on the same day stay, because the DELETE filters
        /// on type as well as driver and date.
        /// </summary>
        public void setFromTo(Int64 driver, DateTime fromDate, DateTime toDate, SupplementsCategory type, int code, DradeVik.Tplus.Entities.Org.Extensions.SupplementModes mode, string vValue, string remark)
        {
            String sSql2;

            for (DateTime actDate = fromDate; actDate <= toDate; actDate = actDate.AddDays(1))
            {
                if (fromDate != toDate && (actDate.DayOfWeek == DayOfWeek.Saturday || actDate.DayOfWeek == DayOfWeek.Sunday))
                {
                    continue;
                }
                // The DELETE for this driver, day and type is sent before the INSERT, so the new
                // row takes the place of the old one instead of adding a second row.
                sSql2 = String.Format("DELETE FROM t_driver_supplement WHERE ix_driver={0} AND date_d='{1:yyyyMMdd}' AND type={2} ", driver, actDate, (int)type);
                DataSet dataSet1 = new DataSet();
                dataSet1.Tables.Add("Query2");
                dataSet1.Tables[0].Columns.Add("mode", typeof(System.Int32));      //supplementmode
                DataStoreService.GetInstance().RetrieveCommand(sSql2, dataSet1);
                // The placeholders are numbered out of order: {5} is the driver and {6} the date,
                // matching the column list. Single quotes in value and remark are doubled so the
                // text stays inside its SQL string literals.
                sSql2 = String.Format("INSERT t_driver_supplement (ix_driver, date_d, type,code,mode,value,remarks) VALUES ({5}, '{6:yyyyMMdd}', {0}, {1}, {2}, '{3}', '{4}')",
                    (int)type,
                    code,
                    (int)mode,
                    vValue.Replace("'", "''"),
                    remark.Replace("'", "''"),
                    driver,
                    actDate);
                DataStoreService.GetInstance().ExecNonQuerySql(sSql2);
               
            }
        }

        /// <summary>
        /// Removes every supplement row of the driver, of all types, from fromDate through toDate
        /// inclusive in one statement; unlike setFromTo, weekends are not skipped.
        /// </summary>
        public void deleteFromTo(Int64 driver, DateTime fromDate, DateTime toDate)
        {
            String sSql2;
            sSql2 = string.Format("DELETE FROM t_driver_supplement WHERE ix_driver={0} AND date_d>='{1:yyyyMMdd}' AND date_d<='{2:yyyyMMdd}'", driver, fromDate, toDate);
            DataStoreService.GetInstance().ExecNonQuerySql(sSql2);
        }
        /// <summary>
        /// Deletes the analog disks of a driver in a period after confirmation.
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        public void deleteDiskFromTo(Int64 driver, DateTime fromDate, DateTime toDate)
        {
            String sSql;
            DataSet dataSet;
            // Finds the distinct references linked through t_events to this driver's
            // identifications, limited to two reftype values and to a firstdtime within the range;
            // the upper bound is 23:59:59 on toDate, so the whole last day is included.
            sSql = string.Format("SELECT DISTINCT  ix_reference, firstdtime,lastdtime FROM t_references LEFT JOIN t_events ON ix_reference = t_events.reference LEFT JOIN t_actuators_ids ON t_events.eventsourceid = t_actuators_ids.ix_identification WHERE t_actuators_ids.actuator={0} AND (reftype = 33 OR reftype =244) AND (firstdtime>='{1:yyyyMMdd}') AND (firstdtime<='{2:yyyyMMdd 23:59:59}')", driver, fromDate, toDate);
            dataSet = new DataSet();
            dataSet.Tables.Add("Query");
            dataSet.Tables[0].Columns.Add("ix_reference", typeof(System.Int64));
            dataSet.Tables[0].Columns.Add("firstdtime", typeof(System.DateTime));
            dataSet.Tables[0].Columns.Add("lastdtime", typeof(System.DateTime));
            DataStoreService.GetInstance().RetrieveCommand(sSql, dataSet);
            string msg;
            // Each reference is confirmed with its own OK/Cancel box, so the method blocks on the
            // user and has to run where a message box can be shown; Cancel skips only that
            // reference.
            foreach (DataRow dRow in dataSet.Tables[0].Rows)
            {
                msg = TextResources.GetText(1392, "Tachoscheibe von {0:dd.MM.yyyy HH:mm} bis {1:dd.MM.yyyy HH:mm} löschen?", (DateTime)(dRow["firstdtime"]), (DateTime)(dRow["lastdtime"]));
                if (MessageBox.Show(msg,
                                 TextResources.GetText(1393, "L Ö S C H E N ? ? ?"), MessageBoxButtons.OKCancel) 
                    == DialogResult.OK)
                {
                    long reference = (long)dRow["ix_reference"];
                    // The events are removed before the reference they point to; both statements
                    // use the ix_reference value read from the row.
                    sSql = string.Format("DELETE FROM t_events  WHERE reference={0}", reference);
                    DataStoreService.GetInstance().ExecNonQuerySql(sSql);

                    sSql = string.Format("DELETE FROM t_references  WHERE ix_reference={0}", reference);
                    DataStoreService.GetInstance().ExecNonQuerySql(sSql);
                }
            }
           
        }
        /// <summary>
        /// Marks the supplement codes and colors for each driver and day
        /// </summary>
        /// <param name="matrix">The DrawMatrix</param>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <param name="driver">The driver, negative for all active drivers</param>
        /// <param name="group">The group</param>
        public void fillYearMatixData(DrawMatrix matrix, DateTime fromDate, DateTime toDate, Int64 driver, String group)
        {
            string shortText;
            string sSql, tableName, drivers;
            tableName = "t_driver_supplement";
            // The driver column is aliased to driver so that both query variants fill the same
            // DataSet column.
            drivers = " t_driver_supplement.ix_driver AS driver";
            sSql = "SELECT" + drivers + ", date_d,type,code,mode,value,remarks";
            sSql += " FROM " + tableName;
            sSql += " WHERE date_d>='{0:yyyyMMdd}' AND date_d<='{1:yyyyMMdd}' AND ix_driver={2}";
            String fromTables;
            fromTables = tableName;
            String sSql1;
            sSql1 = "SELECT" + drivers + ", date_d,type,code,mode,value,remarks";
            sSql1 += " FROM " + fromTables + " JOIN t_drivers ON (t_drivers.ix_driver = t_driver_supplement.ix_driver AND t_drivers.is_activ = 1)";
            sSql1 += " WHERE date_d>='{0:yyyyMMdd}' AND date_d<='{1:yyyyMMdd}'";

            String sSql2;
            // The single-driver query is built first and replaced when driver is negative by the
            // query over active drivers, which joins t_drivers on is_activ = 1. With a non-empty
            // group it filters group_name with LIKE, so % and _ in group act as wildcards.
            sSql2 = String.Format(sSql, fromDate, toDate, driver);
            if (driver < 0)
            {
                sSql2 = String.Format(sSql1, fromDate, toDate);
                if (group != null && group.Length > 0)
                {
                    sSql2 += string.Format(" AND t_drivers.group_name LIKE '{0}'", group.Replace("'","''"));
                }
            }
            DataSet dataSet1 = new DataSet();
            dataSet1.Tables.Add("Query");
            dataSet1.Tables[0].Columns.Add("driver", typeof(System.Int64));  //ixdriver
            dataSet1.Tables[0].Columns.Add("date_d", typeof(System.DateTime));      //date
            dataSet1.Tables[0].Columns.Add("type", typeof(System.Int32));      //type
            dataSet1.Tables[0].Columns.Add("code", typeof(System.Int32));      //code
            dataSet1.Tables[0].Columns.Add("mode", typeof(System.Int32));      //supplementmode
            dataSet1.Tables[0].Columns.Add("value", typeof(System.String));    //value
            dataSet1.Tables[0].Columns.Add("remarks", typeof(System.String));    //remarks

            DataStoreService.GetInstance().RetrieveCommand(sSql2, dataSet1);


            DriverSupplementTyps styps = new DriverSupplementTyps();
            // Only absence and work rows produce a short code; any other type leaves shortText
            // empty, and that row is skipped. When several rows fall on one day, their codes are
            // appended, each followed by a space, so X then Y gives "X Y ", and the colour of the
            // row processed last wins.
            foreach (DataRow dRow in dataSet1.Tables[0].Rows)
            {
                shortText = "";
                Color shortColor = System.Drawing.Color.White;
                if ((SupplementsCategory)dRow["type"] == SupplementsCategory.SupplementAbcence)
                {
                    shortText = styps.GetShort(SupplementsCategory.SupplementAbcence, (int)dRow["code"]);
                    shortColor = styps.GetColor(SupplementsCategory.SupplementAbcence, (int)dRow["code"]);
                }
                if ((SupplementsCategory)dRow["type"] == SupplementsCategory.SupplementWork)
                {
                    shortText = styps.GetShort(SupplementsCategory.SupplementWork, (int)dRow["code"]);
                    shortColor = styps.GetColor(SupplementsCategory.SupplementWork, (int)dRow["code"]);
                }
                if (shortText != "")
                {
                    DayData dd = matrix[(Int64)dRow["driver"]][(DateTime)dRow["date_d"]];
                    dd.SupplementCodes = dd.SupplementCodes + shortText + " ";
                    matrix[(Int64)dRow["driver"]][(DateTime)dRow["date_d"]].SupplementColor = shortColor;
                }
            }
        }

    }

    /// <summary>
    /// Holds one DaySupplement per calendar day from _fromDate onward in day order, so a date maps
    /// to a list position by its day offset.
    /// </summary>
    public class DaysSupplements : CollectionBase
    {
        public Boolean Selfdirver;
        private DateTime _fromDate;
        private DateTime _toDate;
        public TimeSpan WeeklyTargetTime = TimeSpan.Zero;
        /// <summary>
        /// MaxValue until Load reads the driver row; Load then always replaces it with a real date.
        /// </summary>
        public DateTime StartDateCalculation = DateTime.MaxValue;
        public TimeSpan StartSaldoOvertime = TimeSpan.Zero;
        public TimeSpan StartSaldoLawOvertime = TimeSpan.Zero;
        public TimeSpan StartSaldoVacation = TimeSpan.Zero;

        public DaysSupplements()
        {
            _fromDate = DateTime.MinValue;
            _toDate = DateTime.MinValue;
        }

        /// <summary>
        /// Reads the driver's settings, moves the range back to the calculation start, adds one
        /// entry per day, and then overlays supplement rows and vehicle and kilometre data from
        /// card events. The collection has to be empty beforehand, because the indexer counts
        /// offsets from list position 0, which is the new first day only if nothing was added
        /// earlier.
        /// </summary>
        public void Load(Int64 driver, DateTime from, DateTime to, EventsCollection events)
        {
            string sSql;
            sSql = string.Format("SELECT selfDriver,start_calculation,target_time,saldo_intern,saldo_law,saldo_vacation FROM t_drivers WHERE ix_driver={0}", driver);
            DataSet dataSet1;
            dataSet1 = new DataSet();
            dataSet1.Tables.Add("Query");
            dataSet1.Tables[0].Columns.Add("selfDriver", typeof(System.Int32));
            dataSet1.Tables[0].Columns.Add("start_calculation", typeof(System.DateTime));
            dataSet1.Tables[0].Columns.Add("target_time", typeof(System.Double));
            dataSet1.Tables[0].Columns.Add("saldo_intern", typeof(System.Double));
            dataSet1.Tables[0].Columns.Add("saldo_law", typeof(System.Double));
            dataSet1.Tables[0].Columns.Add("saldo_vacation", typeof(System.Double));
            DataStoreService.GetInstance().RetrieveCommand(sSql, dataSet1);
            // Rows[0] throws IndexOutOfRangeException when no t_drivers row has this id.
            DataRow row = dataSet1.Tables[0].Rows[0];
            if (row["target_time"] != System.DBNull.Value)
            {
                // Stored in seconds, so 144000 becomes 40 hours; the three saldo columns below use
                // the same unit.
                WeeklyTargetTime = TimeSpan.FromSeconds((double)row["target_time"]);
            }
            if (row["start_calculation"] != System.DBNull.Value)
            {
                StartDateCalculation = (DateTime)row["start_calculation"];
            }
            // A missing date and a date before 1 January 1990 both fall back to 1 January of the
            // year of to.
            if (row["start_calculation"] == System.DBNull.Value || StartDateCalculation < new DateTime(1990, 1, 1))
            {
                StartDateCalculation = new DateTime(to.Year, 1, 1);
            }
            if (row["saldo_intern"] != System.DBNull.Value)
            {
                StartSaldoOvertime = TimeSpan.FromSeconds((double)row["saldo_intern"]);
            }
            if (row["saldo_law"] != System.DBNull.Value)
            {
                StartSaldoLawOvertime = TimeSpan.FromSeconds((double)row["saldo_law"]);
            }
            if (row["saldo_vacation"] != System.DBNull.Value)
            {
                StartSaldoVacation = TimeSpan.FromSeconds((double)row["saldo_vacation"]);
            }
            Selfdirver = false;
            if (row["selfDriver"] != System.DBNull.Value && (int)row["selfDriver"] > 0)
            {
                Selfdirver = true;
            }

            // The range only ever moves earlier, so every day from the calculation start is
            // present; in that case from also loses its time part through Date.
            if (StartDateCalculation < from)
            {
                from = StartDateCalculation.Date;
            }


            DaySupplement ds = null;
            // For example, from Monday 00:00 to Wednesday 00:00 gives three entries. Each entry
            // starts with the driver's opening saldo values, not a running balance.
            for (DateTime dt = from; dt <= to; dt = dt.AddDays(1))
            {
                ds = new DaySupplement();
                ds.SaldoOvertime = StartSaldoOvertime;
                ds.SaldoLawOvertime = StartSaldoLawOvertime;
                this.InnerList.Add(ds);
            }
            _fromDate = from;
            _toDate = to;
            DriverSupplementTyps styps = new DriverSupplementTyps();
            sSql = string.Format("SELECT date_d,type,code,mode,value,remarks FROM t_driver_supplement WHERE ix_driver={0} AND date_d>='{1:yyyyMMdd}'  AND date_d<='{2:yyyyMMdd}' ORDER BY date_d", driver, _fromDate, _toDate);
 
            dataSet1 = new DataSet();
            dataSet1.Tables.Add("Query");
            dataSet1.Tables[0].Columns.Add("date_d", typeof(System.DateTime));      //date
            dataSet1.Tables[0].Columns.Add("type", typeof(System.Int32));      //type
            dataSet1.Tables[0].Columns.Add("code", typeof(System.Int32));      //code
            dataSet1.Tables[0].Columns.Add("mode", typeof(System.Int32));      //supplementmode
            dataSet1.Tables[0].Columns.Add("value", typeof(System.String));    //value
            dataSet1.Tables[0].Columns.Add("remarks", typeof(System.String));    //remarks
            DataStoreService.GetInstance().RetrieveCommand(sSql, dataSet1);

            // Each row writes into the day entry's fields. On a day with both work and absence
            // rows, Comment ends with the remarks of whichever row comes last in the date order.
            foreach (DataRow dRow in dataSet1.Tables[0].Rows)
            {
                DateTime dtDay = (DateTime)dRow["date_d"];
                SupplementsCategory type = (SupplementsCategory)dRow["type"];
                if (type == SupplementsCategory.SupplementWork)
                {
                    // The value text is parsed by DriverRoules.ParseTimeSpan, and mode is read as
                    // an int and cast to SupplementModes.
                    this[dtDay].WorkTime = DriverRoules.ParseTimeSpan((string)dRow["value"]);
                    this[dtDay].WorkCode = (int)dRow["code"];
                    this[dtDay].WorkString = styps.GetLText(type, (int)dRow["code"]);
                    this[dtDay].WorkMode = (DradeVik.Tplus.Entities.Org.Extensions.SupplementModes )(int)dRow["mode"];
                    this[dtDay].Comment = (string)dRow["remarks"];
                }
                if (type == SupplementsCategory.SupplementAbcence)
                {
                    this[dtDay].AbsenceTime = DriverRoules.ParseTimeSpan((string)dRow["value"]);
                    this[dtDay].AbsenceCode = (int)dRow["code"];
                    this[dtDay].AbsenceString = styps.GetLText(type, (int)dRow["code"]);
                    this[dtDay].AbsenceMode = (DradeVik.Tplus.Entities.Org.Extensions.SupplementModes)(int)dRow["mode"];
                    this[dtDay].Comment = (string)dRow["remarks"];
                }
                if (type == SupplementsCategory.SupplementExpence)
                {
                    this[dtDay].Comment = (string)dRow["remarks"];
                }
            }
            //Kilometer from Events
            if (events != null)
            {
                // Insertion events set KmStart and withdrawal events set KmEnd on the day of the
                // event's local time. Value is split on ';' into at most three parts: the first is
                // read as the kilometre reading and the second as the vehicle. With several events
                // on one day, the last one processed wins.
                foreach (Event evt in events)
                {
                    if (evt.EventSubType == EventSubtypes.RegisterInsertion)
                    {
                        string[] ein = evt.Value.Split(new char[] { ';' }, 3);
                        try
                        {
                            // The vehicle text is padded with spaces, cut to 17 characters and
                            // trimmed at the end, so "ABC" stays "ABC" and a longer text loses
                            // everything after character 17. The outer catch covers a missing
                            // second part or an event day outside the range (a null entry) and
                            // leaves that day unchanged; an unparsable first part sets the reading
                            // to 0.
                            this[evt.DateTime.ToLocalTime()].Vehicle = (ein[1] + "                   ").Substring(0, 17).TrimEnd(null);
                            try
                            {
                                this[evt.DateTime.ToLocalTime()].KmStart = Convert.ToInt32(ein[0]);
                            }
                            catch
                            {
                                this[evt.DateTime.ToLocalTime()].KmStart = 0;
                            }
                        }
                        catch
                        { }
                    }
                    if (evt.EventSubType == EventSubtypes.RegisterWithdrawal)
                    {
                        string[] ein = evt.Value.Split(new char[] { ';' }, 3);
                        try
                        {
                            this[evt.DateTime.ToLocalTime()].Vehicle = (ein[1] + "                   ").Substring(0, 17).TrimEnd(null);
                            try
                            {
                                this[evt.DateTime.ToLocalTime()].KmEnd = Convert.ToInt32(ein[0]);
                            }
                            catch
                            {
                                this[evt.DateTime.ToLocalTime()].KmEnd = 0;
                            }
                        }
                        catch
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Daysupplement into day.
        /// </summary>
        /// <param name="day">Day</param>
        /// <param name="dsuppl">DaySupplement</param>
        public bool setSupplement(DateTime day, DaySupplement dsuppl)
        {
            // Stores dsuppl by reference at the day's offset from _fromDate, replacing that entry,
            // and returns false for days after _toDate. The offset truncates TotalDays, so a day 2
            // days and 18 hours after _fromDate uses index 2.
            if (day > _toDate)
            {
                return false;
            }
            else
            {
                int index = (int)(day - _fromDate).TotalDays;
                this.InnerList[index] = dsuppl;
            }
            return true;
        }

        /// <summary>
        /// Index operator for the DayDupplements in a period.
        /// </summary>
        public DaySupplement this[DateTime day]
        {
            get
            {
                // Uses the whole days between day and _fromDate, so 3 days 14:30 after _fromDate
                // gives index 3. A time less than a day before _fromDate also gives 0, and dates
                // outside the list return null instead of throwing.
                int index = (day - _fromDate).Days;
                if (index < 0 || index >= InnerList.Count)
                {
                    return null;
                }
                return ((DaySupplement)InnerList[index]);
            }
        }
    }
    /// <summary>
    /// Per-day record filled by DaysSupplements.Load; kmDriven is derived from the two readings
    /// taken from card events.
    /// </summary>
    public class DaySupplement
    {
        /// <summary>
        /// Summary description for DaySupplement.
        /// </summary>
        public int WorkCode;
        public int AbsenceCode;
        public int ExpenceMarks;
        public TimeSpan WorkTime;
        public DradeVik.Tplus.Entities.Org.Extensions.SupplementModes WorkMode;
        public DradeVik.Tplus.Entities.Org.Extensions.SupplementModes AbsenceMode;
        public TimeSpan AbsenceTime;
        public float ExpenceValue;
        /// <summary>
        /// Load sets both balances to the driver's opening values on every day; nothing in this
        /// class accumulates them.
        /// </summary>
        public TimeSpan SaldoOvertime;
        public TimeSpan SaldoLawOvertime;
        public string Comment;

        public string Vehicle;
        /// <summary>
        /// Zero unless KmEnd is above a non-zero KmStart; for example, 50200 to 50480 gives 280,
        /// while a KmStart of 0 gives 0 whatever KmEnd holds.
        /// </summary>
        public int kmDriven
        {
            get
            {
                if (this.KmEnd > this.KmStart && this.KmStart != 0)
                    return this.KmEnd - this.KmStart;
                else
                    return 0;
            }
        }
        public string WorkString;
        public string AbsenceString;
        public int KmStart;
        public int KmEnd;

    }    
}
