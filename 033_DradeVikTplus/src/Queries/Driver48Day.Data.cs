/*
 * Loads one driver's posted day shifts and activity detail rows from SQL Server for a range of
 * days in one timezone, and maps driver rows into a display object.
 * DriverDayActivitiesPostdateShifts.Load runs a single query that joins the driver tree with
 * posted shifts and fills Shifts. DriverDayActivityDetailsLoader.Load runs three steps in order: a
 * balance update through ClientAdapter, then a read of the detail rows into a sorted set, then a
 * walk over that set to derive Bookings, the times where activities start. DriverItem copies one
 * driver row into properties and derives display values from them.
 */
using System; 
using System.Data; 
using System.Collections.Generic; 
using System.Data.SqlClient; 
using System.Linq; 
using DradeVik.Tplus; 
using DradeVik.Tplus.Data; 
using GaltaFen.DataContract; 
using GaltaFen.DataContract.TachoGroups; 
using DradeVik.Tplus.Entities; 
using DradeVik.Tplus.Entities.Org; 
using System.Threading.Tasks; 
using DradeVik.Tplus.Server; 

namespace DradeVik.Tplus.Queries
{
	/// <summary>
	/// Class holding piece of daily activities data, used for display
	/// </summary>
	public class DriverDayActivitiesPostdateShifts  
	{
		/// <summary>
		/// Group (actually) drivers day activity details in Driver48Day screen
		/// </summary>	
		public List<DriverDayActivitiesPostdateShiftRow> Shifts { get; set; } = new List<DriverDayActivitiesPostdateShiftRow>();
        
		/// <summary>
		/// Stores the filters that Load binds as query parameters; the other header fields stay
		/// unset until Load reads a row.
		/// </summary>
		public DriverDayActivitiesPostdateShifts(long idDriver, DateTime dayFrom, DateTime dayTo, int timezone)
		{
            IdDriver = idDriver;
            DayFrom = dayFrom;
            DayTo = dayTo;
            TimeZone = timezone;
		}
        
        public string PersonalId
        {
            get; set;
        }

        public long IdDriver { get; set; }

		public int TimeZone { get; set; }

        public string Name { get; set; }
        
		public string FirstName{ get; set; }

		public DateTime StartCalculation { get; set; }

		public long IdGroup { get; set; }

		public DateTime DayTo { get; set; }

		public DateTime DayFrom { get; set; }

		public async Task<bool> Load(string	connectionString)
		{

			string sql = "";

			// The subquery finds the vehicle label for each shift. It takes the first event the
			// server returns whose actuator belongs to the driver and whose time lies strictly
			// between the shift's start and end, then maps that event's source to a vehicle. If no
			// event matches, vehicleLabel is NULL. The left join on a2 pairs each shift with the
			// same driver's row for the previous day in the same timezone.
			sql = @"select *,
		(select label from t_vehicles where ix_vehicle =
			(select eventsource from t_evntsources_ids where id=
				(select top 1 (eventsource_id) from t_events_base base
				where base.actuator_id in (select id from t_actuators_ids where actuator = dr.ix_driver) 
				and base.edatetime > a.start_date and base.edatetime < a.end_date))) as vehicleLabel		
        from v_drivers_tree dr
        inner join v_driver_day_shifts_post a  on dr.ix_driver = a.id_driver and dr.ix_user = 0 and dr.link_access = -1
        left outer join v_driver_day_shifts_post a2 on a.id_driver = a2.id_driver and a.day_date = dateadd(d,1,a2.day_date) and a.timezone = a2.timezone                
                    ";
			// Both day bounds are inclusive. Only the date parts are bound, so a DayFrom that
			// carries a time of day still includes that whole day.
			sql += @" where a.day_date >= @fromDayDate and a.day_date <= @toDayDate and dr.ix_driver = @driverId and a.timezone = @timezone		
            ";

			using (var wrapper = new SqlCommandWrapper (sql, connectionString))
			{
				SqlCommand sqlcmd = wrapper.Command;

				// 600 seconds, which is ten minutes.
				sqlcmd.CommandTimeout = 600;
				sqlcmd.Parameters.AddWithValue("@fromDayDate", DayFrom.Date);
				sqlcmd.Parameters.AddWithValue("@toDayDate", DayTo.Date);
				sqlcmd.Parameters.AddWithValue("@driverId", IdDriver);
				sqlcmd.Parameters.AddWithValue("@timezone", TimeZone);
             
				using (var reader = await sqlcmd.ExecuteReaderAsync(CommandBehavior.SingleResult).ConfigureAwait(true))
				{
					// Each row is one shift. The driver header fields are overwritten on every
					// row, so afterwards they hold the last row's values. If no row matches, they
					// keep their constructor or default values.
					while (reader.Read())
					
					{
						IdDriver = reader.GetFieldValue<long>("ix_driver");
						PersonalId = reader.GetFieldValue<string>("id_personal");
						Name = reader.GetFieldValue<string>("surname");
						FirstName = reader.GetFieldValue<string>("fname");
						StartCalculation = reader.GetFieldValue<DateTime>("start_calculation");
						IdGroup = reader.GetFieldValue<long>("groupid");

						DriverDayActivitiesPostdateShiftRow actRow = new DriverDayActivitiesPostdateShiftRow()
						{
                            
							ShiftStart = reader.GetFieldValue<DateTime> ("start_date"),

							ShiftEnd = reader.GetFieldValue<DateTime> ("end_date"),

							ShiftDuration = reader.GetFieldValue<int> ("mt_shift"),

							Drive = reader.GetFieldValue<int> ("mt_drive"),

							Work = reader.GetFieldValue<int> ("mt_work"),

							StandBy = reader.GetFieldValue<int> ("mt_standby"),

							VehicleLabel = reader.GetFieldValue<string> ("vehicleLabel")
						};


						Shifts.Add(actRow);

					}

				}                
			}                
			// Returns true whether or not any shift was found; query failures surface only as
			// exceptions.
			return true;
		}
	}


	
	/// <summary>
	/// Holds one driver's activity detail rows for a day range and timezone, plus the booking times
	/// derived from them. ActivityDetails and Bookings stay null until Load has run.
	/// </summary>
	public class DriverDayActivityDetailsLoader 
	{
        public DriverDayActivityDetailsLoader (string connectionString, long idDriver, DateTime dayFrom, DateTime dayTo, int timezone, string personalId)
		{
            _connectionString = connectionString;
            IdDriver = idDriver;
            DayFrom = dayFrom;
            DayTo = dayTo;
            TimeZone = timezone;
            PersonalId = personalId;
        }

        /// <summary>
        /// Command timeout in seconds, used only by the details query.
        /// </summary>
        private const int Timeout5Min = 300;
        
        public long IdDriver { get; set; }

        internal int TimeZone { get; set; }
        internal DateTime DayFrom { get; set; }
        internal DateTime DayTo { get; set; }
        
        /// <summary>
        /// Group (actually) drivers day activity details in Driver48Day screen
        /// </summary>	
        public SortedSet<DriverDayActivityDetailsRow> ActivityDetails { get; set; }
        public SortedSet<DateTime> Bookings { get; set; }
        public string PersonalId { get; set; }

        /// <summary>
        /// Set once in the constructor and used by both UpdateDriver and load. The other class
        /// instead receives its connection string as an argument to Load.
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// The order matters. The ClientAdapter update finishes before the details query runs, and
        /// BuildBookingList iterates ActivityDetails, so it must come after load.
        /// </summary>
        public async  Task Load(string timezoneinfoid, UpdateInfo statusInfo = null)
        {
            await UpdateDriver(statusInfo, timezoneinfoid);

            await load();

            BuildBookingList();
        }

        /// <summary>
        /// Walks the detail rows in the SortedSet's order and records the DateTimeFull of rows
        /// where a new activity begins. Because Bookings is a SortedSet, equal times collapse into
        /// one entry.
        /// </summary>
        private void BuildBookingList()
        {
            Bookings = new SortedSet<DateTime>();

            // The row that the next row is compared against. It stays null until the first row
            // carrying an AllActivities bit appears.
            DriverDayActivityDetailsRow currentRecord = null;

            foreach (var act in ActivityDetails)
            {
                // looking for first activity in a sequence
                if (currentRecord == null)
                {

                    // We need to create reference time for all but not for country group
                    if ((act.FlagActivity & ActivityDetailFlags.AllActivities) > 0)
                    {
                        // A Ferry row becomes the current record but adds no time when it comes
                        // first.
                        if (act.FlagActivity != ActivityDetailFlags.Ferry) // no reference time creation for Ferry markers. That are treated in pairs
                            Bookings.Add(act.DateTimeFull);
                        currentRecord = act;
                    }
                }
                else
                {
                    // On this way is logic not 100% secure. Theoreticaly it is possible that
                    // next state can be place in different vehicle at the end of day because the "day carry" feature allowed to have two driver records at the end od day 
                    // from to two different vehicles
                    // So it is necessary to check the vehicle too.

                    // now looking for transition - beggining of next activity
                    if ((currentRecord != null)
                        && (currentRecord.FlagActivity & ActivityDetailFlags.AllActivities) > 0
                        && (currentRecord.FlagActivity == ActivityDetailFlags.Unchanged || currentRecord.FlagActivity == ActivityDetailFlags.AttributesOnly || currentRecord.FlagActivity == ActivityDetailFlags.Ferry) // when there is songle tacho record for more than one activity time i allow to show this with every other
                        && act.MtDuration > 0)
                    {
                        // Reached when the current record is Unchanged, AttributesOnly or Ferry.
                        // Any following row with a positive MtDuration is then booked, whatever
                        // its flag. Rows with zero duration fall through to the second test.
                        Bookings.Add(act.DateTimeFull);
                        currentRecord = act;
                    }
                    else // end of currentrecord, records with no transition
                    if ((currentRecord != null)
                        && (currentRecord.FlagActivity & ActivityDetailFlags.AllActivities) > 0
                        && ((act.FlagActivity != ActivityDetailFlags.Unchanged
                                && act.FlagActivity != ActivityDetailFlags.AttributesOnly
                                && act.FlagActivity != ActivityDetailFlags.Ferry) // I allow for BorderCrossing Attribute here!
                            || act.FlagActivity == ActivityDetailFlags.Ferry))
                    {

                            // Reached when the first test failed and the new row is neither
                            // Unchanged nor AttributesOnly; Ferry passes through either side of
                            // the condition. For example, a row that is not one of the three flags
                            // followed by an Unchanged row adds nothing and keeps the earlier
                            // current record.
                            Bookings.Add(act.DateTimeFull);
                            currentRecord = act;

                    }

                }
            }
        }

        async Task<int> UpdateDriver(UpdateInfo statusInfo, string timezoneinfoid)
        {
            using (SqlConnectionWrapper wrapper = new SqlConnectionWrapper(_connectionString))
            {
                // IdDriver is a long, so the interpolated filter contains only digits. The method
                // returns whatever count ClientAdapter reports, and the connection wrapper is
                // disposed afterwards.
                var n = await ClientAdapter.UpdateDBDriverSaldoAsync(wrapper.Connection, $" where ix_user = 0 and ix_driver={IdDriver}", false, statusInfo, false, timezoneinfoid, false);

                return n;
            }
        }

        async Task<bool> load()
		{
            // A fresh set is built on each call, so repeated loads do not accumulate rows.
            ActivityDetails = new SortedSet<DriverDayActivityDetailsRow>();
            
            // mt_from and the event ids are among the grouped columns. That makes min(mt_from)
            // equal to mt_from, and sum(mt_duration) merges only rows that are identical in every
            // grouped column. Within each day, rows come out ordered by start minute.
            string sql = @"                
            select id_driver, id_event, id_event_end, day_date, min(mt_from) as mt_from , sum(mt_duration) as mt_duration, flag_activity
                , timezone, eventsource_id
            from t_driver_day_activity_details 
            where day_date >= @fromDayDate and day_date <= @toDayDate and id_driver = @driverId and timezone = @timezone		
            group by timezone, id_driver, day_date ,flag_activity, mt_from, id_event, id_event_end, eventsource_id
            order by timezone, id_driver, day_date, min(mt_from)";

            using (var wrapper = new SqlCommandWrapper(sql, _connectionString))
            {
                wrapper.Command.CommandTimeout = Timeout5Min;
                wrapper.Command.Parameters.AddWithValue("@driverId", IdDriver);
                wrapper.Command.Parameters.AddWithValue("@fromDayDate", DayFrom.Date);
                wrapper.Command.Parameters.AddWithValue("@toDayDate", DayTo.Date);
                wrapper.Command.Parameters.AddWithValue("@timezone", TimeZone);

                using (var reader = await wrapper.Command.ExecuteReaderAsync(CommandBehavior.SingleResult))
                {
                    // Column ordinals are resolved once, before the loop, rather than once per
                    // row.
                    int day_dateCol = reader.GetOrdinal("day_date");
                    int flagActivityCol = reader.GetOrdinal("flag_activity");
                    int id_driverCol = reader.GetOrdinal("id_driver");
                    int id_eventCol = reader.GetOrdinal("id_event");
                    int id_event_endCol = reader.GetOrdinal("id_event_end");
                    int mt_durationCol = reader.GetOrdinal("mt_duration");
                    int mt_fromCol = reader.GetOrdinal("mt_from");
                    int eventsource_idCol = reader.GetOrdinal("eventsource_id");

                    while (reader.Read())
                    {
                        // The explicit SqlInt32 and SqlInt64 casts throw SqlNullValueException on
                        // a NULL column. eventsource_id is read as a nullable int because
                        // DbUpdateTable adds it as a nullable column.
                        DriverDayActivityDetailsRow actRow = new DriverDayActivityDetailsRow()
                        {
                            DayDate = reader.GetDateTime(day_dateCol),
                            FlagActivity = (ActivityDetailFlags)(int)reader.GetSqlInt32(flagActivityCol),
                            IdDriver = (long)reader.GetSqlInt64(id_driverCol),
                            IdEvent = (long)reader.GetSqlInt64(id_eventCol),
                            IdEventEnd = (long)reader.GetSqlInt64(id_event_endCol),
                            MtDuration = (int)reader.GetSqlInt32(mt_durationCol),
                            MtFrom = (int)reader.GetSqlInt32(mt_fromCol),
                            EventsourceId = reader.GetFieldValue<int?>(eventsource_idCol, default(int?))
                        };

                        ActivityDetails.Add(actRow);
                    }
                }
            }
            return true;
		}

        public static void DbUpdateTable(SqlCommand sqlCmd)
        {
            // Adds the nullable eventsource_id column only when it is missing, so running it again
            // changes nothing.
            string sql =
            @"
                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'eventsource_id' AND Object_ID = Object_ID(N'[t_driver_day_activity_details]'))
                BEGIN
                    ALTER TABLE [t_driver_day_activity_details] ADD eventsource_id INT NULL
                END";

            // This overwrites any CommandText already set on the caller's command. The caller must
            // supply a command with an open connection.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

    }
 
	/// <summary>
	/// Összetett entity.
	/// </summary>
	public class DriverItem 
	{
		/// <summary>
		/// Direct casts such as those for ix_driver, StampByte, is_activ, refcount and link_access
		/// throw if the column is DBNull. Text columns read through Convert.ToString become an
		/// empty string on DBNull.
		/// </summary>
		public DriverItem(DataRow row)
		{
            this.SurName = Convert.ToString(row["surname"]);
            this.FirstName = Convert.ToString(row["fname"]);
            this.IxDriver = (long)row["ix_driver"];
            // A DBNull UniqueId becomes Guid.Empty, not null, even though the property is
            // nullable.
            this.UniqueId = row["UniqueId"] is DBNull ? Guid.Empty : (Guid)row["UniqueId"];
            this.StampByte = (byte[])row["StampByte"];
            this.IsActive = (bool)row["is_activ"];
            this.PersonalID = Convert.ToString(row["id_personal"]);
            // A missing end date becomes MaxValue, so LongName then appends no date.
            this.EndDate = row["date_end"] as DateTime? ?? DateTime.MaxValue;
            this.DateBirth = row["date_b"] as DateTime? ?? DateTime.MinValue;
            this.ReferenceCount = (int)row["refcount"];
            this.DiscCount = (int)row["disccount"];
            this.IsReadOnly = false;
            this.LinkAccess = (int)row["link_access"];
            this.Groupid = (long)row["groupid"];
            this.Fullpath = (string)row["fullpath"];
            this.Email = row["email"] is System.DBNull ? string.Empty : (string)row["email"];
            this.Mobile = row["mobile"] is System.DBNull ? string.Empty : (string)row["mobile"];
            this.LastCollectionDateTime = row["lastCollectionDateTime"] as DateTime?;
            // If id_card is DBNull, the as cast yields null. GetCardIdAndCountry splits the value
            // into the two get-only card properties, which this constructor alone assigns.
            string cardid = row["id_card"] as string;
            string cardidCountry;
            NationNumeric nationNum;
            DradeVik.Tplus.Entities.ActuatorsIdentifications.GetCardIdAndCountry(cardid, out cardidCountry, out nationNum);
            this.CardID = cardidCountry;
            this.CardIdNation = nationNum;
		}

		/// <summary>
		/// default initialization
		/// </summary>
		public DriverItem()
		{
            // Uses the same fallbacks as the row constructor, so LongName shows no end date.
            // SurName stays null here.
            this.EndDate = DateTime.MaxValue;
            this.DateBirth = DateTime.MinValue;
		}
		
		/// <summary>
		/// Initializálás DataRow alapján.
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="driver"></param>
		/// <param name="conn"></param>
		public DriverItem(long userid, DradeVik.Tplus.Entities.Org.Driver driver, SqlConnection conn) :
		    this(userid, driver.IxDriver, conn)
		{          
		}		

		/// <summary>
		/// Initializálás DataRow alapján.
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="ixDriver"></param>
		/// <param name="conn"></param>
		public DriverItem(long userid, long ixDriver,  SqlConnection conn) :
		this(new DriverItemSet(userid, ixDriver, conn).Rows[0])
		{
		}
		#region Members of Driver

		internal DateTime EndDate  { get; set; }
		
		public DateTime DateBirth { get; set; }
		/// <summary>
		/// ix_Driver
		/// (long)
		/// </summary>
		public long IxDriver { get; set; }

		/// <summary>
		/// UniqueId
		/// (Guid)
		/// </summary>
		public Guid? UniqueId { get; set; }

		/// <summary>
		/// StampByte
		/// (byte[])
		/// </summary>
		public byte[] StampByte { get; set; }

        /// <summary>
        /// Concurrency check 
        /// </summary>
        public long Stamp => BitConverter.ToInt64(StampByte.Reverse().ToArray(), 0);

        /// <summary>
        /// SurName
        /// (string)
        /// </summary>
        public string SurName { get; set; }

		/// <summary>
		/// FirstName
		/// (string)
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// isActiv
		/// (bool)
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// If the driver has no MEMORY and ARCHIVE data, only TACHO. So even in case of reactivation any tacho collect can be controlled timely.
		/// </summary>
		public bool IsTachographOnly { get { return ReferenceCount > 0 && DiscCount == 0; } }

		/// <summary>
		/// Only the row constructor assigns this, and it sets it to false.
		/// </summary>
		public bool IsReadOnly { get; private set; }

 
		public int LinkAccess { get; set; }

		public long Groupid { get; set; }

		/// <summary>
		/// fullgroup path
		/// </summary>
		public string Fullpath { get; set; }


		public string Email { get; set; }

		public string Mobile { get; set; }

		/// <summary>
		/// CardCountryCode with dergree '
		/// </summary>
		public string CardID { get; }

		public NationNumeric CardIdNation { get; }

		/// <summary>
		/// Returns the first letter of SurName, or "?" when SurName is empty. A null SurName, which
		/// only the parameterless constructor leaves, throws NullReferenceException.
		/// </summary>
		public string Alpha
		{
			get 
			{
				if (SurName.Length > 0)
					return SurName.Substring(0, 1);
				else
					return "?";
			}
		}

		public string PersonalID { get; set; }

		public int ReferenceCount { get; set; }

		/// <summary>
		/// Valid discs count
		/// </summary>
		internal int DiscCount { get; set; }

		internal DateTime? LastCollectionDateTime { get; set; }

		/// <summary>
		/// string Uniwue
		/// </summary>
		public string LongName
		{
			get
			{
				// Example: SurName "A", FirstName "B", PersonalID "7", EndDate at its MaxValue
				// default, IxDriver 5 and ReferenceCount 0 give "A B [7] ***".
				string result = SurName + " " + FirstName;
				if (!string.IsNullOrEmpty(PersonalID))
				{
					result += " [" + PersonalID + "]";
				}

				// Only an end date earlier than the cutoff is shown, formatted in the current
				// culture's short date pattern.
				if (EndDate < new DateTime(2199, 12, 31))
				{
					result += "  - " + EndDate.ToShortDateString();
				}

				// The " ***" marker is added only for a stored driver (IxDriver above zero) whose
				// ReferenceCount is zero.
				if (IxDriver > 0 && ReferenceCount == 0)
					result += " ***";

				return result;
			}
		}				 
		#endregion		  
        
	    /// <summary>
		/// Returns the column name for table [t_drivers_lookup] of specified property
		/// </summary>
		/// <param name="prpName">Property name</param>
		/// <returns>Column name</returns>
		public static string ColumnNameOf(string prpName)
		{
			// Reflects on Entities.Org.Driver, not on DriverItem. GetProperty returns null for a
			// name that class does not declare.
			System.Reflection.PropertyInfo prpInfo = typeof(DradeVik.Tplus.Entities.Org.Driver).GetProperty(prpName);
			return DradeVik.Tplus.Data.Util.GetColumnName (prpInfo);
		}
	                   }
}
