/*
 * Loads the driver rows the current user may see from v_drivers_tree into a DataTable, and offers
 * static helpers for counts, access checks, surname initials, filter lists, a to-do query and
 * saving drivers. Each instance constructor builds a SQL where-fragment and passes it to
 * LoadDriverSet. LoadDriverSet always adds the current user's id, adds an activity condition
 * unless inactive rows are requested, and then fills _tblDriver. DelimJoin joins the optional
 * fragments throughout. GetFilter builds a DriverSet internally and turns its rows into
 * EntityFilter entries through DriverItem.
 */
namespace DradeVik.Tplus.Data {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Entities.Org;

	public class DriverSet
    {
		/// <summary>
		/// Holds the table from the last LoadDriverSet call and stays null until a load has filled
		/// it.
		/// </summary>
		private System.Data.DataTable _tblDriver;

		public System.Data.DataRowCollection Rows
		{
			get 
			{ 
				// Before any load, this returns the rows of a new empty table, so callers can read
				// Count as 0 without a null check.
				if (_tblDriver != null)
				{
					return _tblDriver.Rows;
				}
				else
				{
					return new DataTable("empty").Rows;
				}
			}
		}

		public DriverSet(long groupid, bool includeInactive, string condition)
		{
			// Group 0 also matches rows whose ix_group is null. For example, groupid 0 with
			// condition "x" gives "(ix_group = 0 or ix_group is null) AND x".
			if (groupid == 0)
			{
				LoadDriverSet(DelimJoin("(ix_group = 0 or ix_group is null)", condition, " AND "), includeInactive);
			}
			else
			{
				LoadDriverSet(DelimJoin(string.Format("ix_group = {0}", groupid), condition, " AND "), includeInactive);
			}
		}

		public DriverSet(string firstchar, bool includeInactive)
		{
			// Single quotes in firstchar are doubled so the value stays inside the SQL string
			// literal, e.g. "O'" becomes "O''".
			LoadDriverSet(
				string.Format("upper(substring(surname,1,1)) = '{0}' ", firstchar.Replace("'", "''")),
				includeInactive);
		}

		public DriverSet(string firstchar, bool includeInactive, string condition)
		{
			LoadDriverSet(
				DelimJoin(string.Format("upper(substring(surname,1,1)) = '{0}' ", firstchar.Replace("'", "''")), condition, " AND "),
				includeInactive);
		}

		public DriverSet(string cond)
		{
			// Takes a raw where-fragment and always excludes inactive rows.
			LoadDriverSet(cond, false);
		}

		/// <summary>
		/// Returns the number of rows loaded. Because the user clause is always added, the where
		/// clause is never empty, even when cond is null or empty.
		/// </summary>
		public int LoadDriverSet(string cond, bool includeInactive)
		{
			cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");

			if (!includeInactive)
			{
				cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
			}

			// Rows are grouped on the listed columns and link_access is reduced with min, so a
			// driver reached through several tree rows appears once, carrying its lowest
			// link_access. refcount is a correlated count of t_actuators_ids and t_references rows
			// for that driver.
			string cmd = string.Format(@" 
				select	
					substring(surname,1,80) as surname,
					substring(fname,1,80) as fname,
					substring(id_personal,1,80) as id_personal,
					date_end, ix_driver, is_activ,
					date_b, 
					(SELECT COUNT(*) 
						FROM t_actuators_ids LEFT JOIN t_references 
						ON ix_identification = source_id 
						WHERE actuator = ix_driver AND (reftype = 1 OR reftype = 33)
					) AS refcount,
					date_b, 
					min(link_access) as link_access
				from v_drivers_tree where {0}
				group by
					substring(surname,1,80),
					substring(fname,1,80),
					substring(id_personal,1,80),
					date_end, ix_driver, is_activ,
					date_b
				", cond);

			SqlDataAdapter dap = new SqlDataAdapter();
			DataSet ds = new DataSet();

			dap.SelectCommand = new SqlCommand(cmd, DataStoreService.GetInstance().getSqlConnection());
			dap.Fill(ds);

			// Fill creates the result table, and Tables[0] is the first result set.
			_tblDriver = ds.Tables[0];
			return _tblDriver.Rows.Count;
		}

		/// <summary>
		/// cond is appended directly after the last join, so a non-empty cond must bring its own
		/// where keyword. The query returns one row per driver identification.
		/// </summary>
		public static DataSet TodoList(string cond)
		{
			SqlDataAdapter dap = new SqlDataAdapter();
			DataSet ds = new DataSet();

			// lastgapend is the earliest reference start that lies inside no other reference and
			// comes after some reference's end. lastgapstart is the latest reference end that lies
			// inside no other reference and comes before some reference's start. The having clause
			// keeps only groups whose date_end is more than one day after the last collection
			// time. When there is no collection, datediff yields null and the group is dropped.
			string cmd = @"
				select substring(d.surname,1,30) as label1, substring(d.fname,1,30) as label2, 
					a.ix_identification,
					max(r.lastdtime) as lastevent,
					min(r.firstdtime) as firstevent,
					(	
						select max(r1.collection_dtime) from t_references r1 
						where r1.source_id = a.ix_identification  and r1.reftype = 1
					) as lastcollection,
					(	
						select min(r2.firstdtime) from t_references r2 
						where r2.source_id = a.ix_identification  and r2.reftype = 1  and r2.lastdtime > '19700101'
						and not exists (select * from t_references r22 where r22.source_id = r2.source_id and r22.reftype = 1  
											and r22.lastdtime > '19700101' and r2.firstdtime > r22.firstdtime and r2.firstdtime < r22.lastdtime)
						and exists (select * from t_references r23 where r23.source_id = r2.source_id and r23.reftype = 1  
											and r23.lastdtime > '19700101' and r2.firstdtime > r23.lastdtime)
					) as lastgapend,
					(
						select max(r3.lastdtime) from t_references r3
						where r3.source_id = a.ix_identification   and r3.reftype = 1 and r3.lastdtime > '19700101'
						and not exists (select * from t_references r32 where r32.source_id = r3.source_id  and r32.reftype = 1  
											and r32.lastdtime > '19700101' and r3.lastdtime > r32.firstdtime and r3.lastdtime < r32.lastdtime)
						and exists (select * from t_references r33 where r33.source_id = r3.source_id  and r33.reftype = 1  
											and r33.lastdtime > '19700101' and r3.lastdtime < r33.firstdtime)
					) as lastgapstart
				from v_drivers_tree d
					inner join t_actuators_ids a on d.ix_driver = a.actuator 
					left outer join t_references r on r.source_id = a.ix_identification and r.reftype = 1 and r.lastdtime > '19700101'
			" + cond +
				" group by " + 
				"	substring(d.surname,1,30), " +
				"	substring(d.fname,1,30), " +
				"	d.date_end, " +
				"	a.ix_identification " +
				" having datediff( day," +
				"( " +
				"		select max(r1.collection_dtime) from t_references r1 " +
				"		where r1.source_id = a.ix_identification  and r1.reftype = 1" +
				"	), d.date_end ) > 1 " +
				"";

			dap.SelectCommand = new SqlCommand(cmd, DataStoreService.GetInstance().getSqlConnection());
			dap.Fill(ds);

			return ds;
		}

		public static int ActiveDriverCount()
		{
			// Counts all of t_drivers with no user restriction. GetFilter compares this count
			// against the licence limit.
			return Count(" where is_activ = 1 ");
		}

		public static int DriverCount()
		{
			return Count("");
		}

		public static bool CanAccess(long ix_driver)
		{
			// True when at least one v_drivers_tree row links the current user to the driver.
			string cmd = "select count(*) as n from v_drivers_tree where ix_user = " + Credential.UserId + " and ix_driver = " + ix_driver;

			SqlConnection con = DataStoreService.GetInstance().getSqlConnection();
			SqlCommand cm = new SqlCommand(cmd, con);
			return (int)cm.ExecuteScalar() > 0;
		}

		private static int Count(string where)
		{
			// The where argument must be empty or begin with "where". The table and its n column
			// are added before retrieval, and the value is read back as a string and parsed with
			// int.Parse.
			string cmd = "select count(*) as n from t_drivers " + where;

			DataSet ds = new DataSet();
			ds.Tables.Add("Query");
			ds.Tables[0].Columns.Add("n");
			DataStoreService.GetInstance().RetrieveCommand(cmd, ds);
			return int.Parse((string)ds.Tables[0].Rows[0]["n"]);
		}

		/// <summary>
		/// Returns the availalbe first characters of driver surnames.
		/// </summary>
		/// <param name="includeInactive">Whether inactive drivers are to be included in the results.</param>
		/// <param name="cond">The condition that the results must satisfy.</param>
		/// <returns>Returns the string array of the first characters that meet the requirements.</returns>
		public static string[] GetAtoZ(bool includeInactive, string cond)
		{
			// Applies the same user and activity restrictions as LoadDriverSet, so the initials
			// match the rows that DriverSet(firstchar, includeInactive, cond) would load.
			cond = DelimJoin(cond, "ix_user = " + Credential.UserId, " and ");

			if (!includeInactive)
			{
				cond = DelimJoin(cond, "(is_activ = 1 OR link_access > -1)", " and ");
			}

			string cmd = string.Format("select distinct upper(substring(surname,1,1)) as atoz from v_drivers_tree where {0} order by atoz", cond);

			DataSet ds = new DataSet();
			ds.Tables.Add("Query");
			ds.Tables[0].Columns.Add("atoz");
			DataStoreService.GetInstance().RetrieveCommand(cmd, ds);

			string[] rc = new string[ds.Tables[0].Rows.Count];
			for (int i = 0; i < rc.Length; i++)
			{
				rc[i] = ds.Tables[0].Rows[i]["atoz"] as string;
			}
			return rc;
		}

		public static EntityFilter[] GetFilter(string cond, string allName, string nolicName, string cond2)
		{
			// Either condition may be null or empty; DelimJoin adds AND only when both are
			// present.
			return GetFilter(DelimJoin (cond, cond2, " AND "), allName, nolicName);
		}

		public static EntityFilter[] GetFilter(string cond, string allName, string nolicName)
		{
			if (nolicName != null)
			{
				// When nolicName is given and active drivers exceed the licensed number, a single
				// entry (0, nolicName) is returned in place of the drivers.
				if (ActiveDriverCount() > Licenses.LicenceUtils.Licenceing.getNumberOfDrivers())
				{
					EntityFilter[] rcL = new EntityFilter[1];
					rcL[0] = new EntityFilter(0, nolicName);
					return rcL;
				}
			}
			// The single-argument constructor is used, so inactive drivers are excluded.
			System.Data.DataRowCollection rc = new DradeVik.Tplus.Data.DriverSet(cond).Rows;
			if (rc.Count == 0)
			{
				// With no rows, the result is empty even when allName is given.
				return new EntityFilter[0];
			}

			int alln = 0;
			if (allName != null && allName.Length > 0)
			{
				alln++;
			}

			// For example, 3 rows with allName "All" give 4 entries: (0, "All") at index 0 and the
			// drivers at 1 to 3.
			EntityFilter[] retvals = new EntityFilter[rc.Count + alln];
			if (alln > 0)
			{
				retvals[0] = new EntityFilter(0, allName);
			}

			for (int i = 0; i < rc.Count; i++)
			{
				DriverItem itm = new DriverItem(rc[i]);
				retvals[i + alln] = new EntityFilter(itm.IxDriver, itm.LongName);
			}
			return retvals;
		}

		public static byte[] convert(string cardId)
		{
			// Null or empty input yields an empty array. Otherwise the string is UTF-8 encoded,
			// and convert(byte[]) reverses this.
			if (cardId != null && cardId.Length > 0)
			{
				return System.Text.Encoding.UTF8.GetBytes(cardId);
			}

			return new byte[0];
		}

		public static string convert(byte[] cardId)
		{
			if (cardId != null && cardId.Length > 0)
			{
				return System.Text.Encoding.UTF8.GetString(cardId);
			}

			return "";
		}

		public static Driver ReadDriver(long ixDriver)
		{
			return DataStoreService.GetInstance().RetrieveDriverByPK(ixDriver);
		}

		public static Driver SaveDriver(Driver driver) 
		{
			// Without the DriverWrite role, nothing is stored and a new Driver is returned.
			if (!Credential.CheckMsg(Credential.Role.DriverWrite)) {
				return new Driver();
			}

			DataStoreService dss = DataStoreService.GetInstance();

			// When IsNotNull is false, an actuator is first built from the card id, name and
			// validity dates, stored for MainApp.Organisation, and attached to the driver.
			if (!driver.IsNotNull)
			{
				Entities.Organisation org = MainApp.Organisation;
				Entities.Actuator act = new Entities.Actuator();
				act.IdentityNumber = driver.CurrentCardID;
				act.Name = driver.SurName + " " + driver.FirstName;
				act.CurrentIdentification.ValidFrom = driver.StartDate;
				act.CurrentIdentification.ValidUntil = driver.EndDate;
				
				act = dss.StoreActuator(act, org);
				driver.Actuator = act;
			}
            driver = dss.StoreDriver(driver, null);
			// A positive IxDriver triggers a re-read by primary key so the caller gets the stored
			// state; otherwise StoreDriver's result is returned as is.
			if (driver.IxDriver > 0) {
				driver = dss.RetrieveDriverByPK(driver.IxDriver);
			}
			return driver;
		}

		private static string DelimJoin(string first, string second, string delim)
		{
			// Null is treated as empty, and delim is inserted only when both sides are non-empty.
			// For example, ("a", "", " and ") gives "a", and ("a", "b", " AND ") gives "a AND b".
			if (first == null)
			{
				first = "";
			}
			if (second == null)
			{
				second = "";
			}
			if (first.Length > 0 && second.Length > 0)
			{
				return first + delim + second;
			}
			return first + second;
		}
	}
}
