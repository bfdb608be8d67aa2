/*
 * Holds a lock on one driver and timezone row in t_driver_day_activity_status, and after taking it
 * finds the row only by its rowversion stamp. GetLock takes the lock or inserts the row and keeps
 * the returned stamp. CheckLock, Refresh, SetToStamp and ReleaseLock then find the row by that
 * stamp, and each one replaces or clears the held stamp from its result. Refresh sets the row
 * locked again and moves updated forward, so GetLock's expiry test does not treat the lock as
 * stale. Dispose releases the lock.
 */
using System;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Server
{
	public class DriverLock: IDisposable
	{
		private SqlConnection _sqlc;
		private long _id_driver;
		private int _timezone;
		/// <summary>
		/// Rowversion of the locked row while the lock is held; null before GetLock succeeds, after
		/// the lock is lost and after a release.
		/// </summary>
		byte[] _stamp;

		public DriverLock(SqlConnection sqlc, long id_driver, int timezone)
		{
			_sqlc = sqlc;
			_id_driver = id_driver;
			_timezone = timezone;
		}

		/// <summary>
		/// Returns true only when a stamp is obtained and still matches the row. timeout is in
		/// seconds: a locked row whose updated value is older than timeout seconds counts as free.
		/// For example, timeout 600, updated 10:00 and now 10:11 lets this caller take the row. A
		/// locked, recent row makes the batch select nothing, so no stamp is kept and false is
		/// returned.
		/// </summary>
		public bool GetLock(int timeout)
		{
			if (_stamp != null)
				return CheckLock();

			string q = String.Format(@"
						IF EXISTS (select * from t_driver_day_activity_status with(UPDLOCK) where  id_driver = {0} and  timezone = {1} and (locked = 0 or DATEADD(s, {2}, updated) < GETDATE()))
						BEGIN
							update t_driver_day_activity_status set id_driver = {0}, timezone = {1}, locked = 1, updated = GETDATE()
								WHERE id_driver = {0} and  timezone = {1} 
							SELECT stamp from t_driver_day_activity_status where id_driver = {0} and  timezone = {1}
						END
						ELSE IF NOT EXISTS (select * from t_driver_day_activity_status where  id_driver = {0} and  timezone = {1})
						BEGIN
							INSERT INTO t_driver_day_activity_status (id_driver, timezone, locked)VALUES ({0},{1},1);
							SELECT stamp from t_driver_day_activity_status where id_driver = {0} and  timezone = {1}
						END
				", _id_driver, _timezone, timeout);

			// Serializable isolation together with UPDLOCK holds the locks taken by the EXISTS
			// checks until commit, so the check and the following update or insert act as one
			// step.
			SqlTransaction tran = _sqlc.BeginTransaction(System.Data.IsolationLevel.Serializable);
			SqlCommand cmd = new SqlCommand(q, _sqlc, tran);
			cmd.CommandTimeout = 300; // sec

			// The row's new rowversion is taken as the stamp. Later calls find the lock by this
			// stamp, so any other write to the row makes it stale.
			try
			{
				_stamp = Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null);
			}
			catch
			{
				// Disposing the uncommitted transaction rolls it back before the error is
				// rethrown.
				tran.Dispose();
				cmd.Dispose();
				throw;
			}

			tran.Commit();
			tran.Dispose();
			cmd.Dispose();

			// After the commit, the new stamp is checked once more against the table.
			return (_stamp != null && CheckLock());
		}

		/// <summary>
		/// Clears the locked flag on the row that matches the held stamp and returns whether a row
		/// matched. The held stamp is dropped either way, so a later GetLock starts afresh.
		/// </summary>
		public bool ReleaseLock()
		{
			if (_stamp == null)
				return false;

			string q = "update t_driver_day_activity_status set locked = 0, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp";

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.CommandTimeout = 300; // sec
			cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = _stamp;

			// The result is null when no row matched the stamp.
			bool ret = (Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null) != null);
			_stamp = null;

			return ret;
		}

		/// <summary>
		/// Works as ReleaseLock() does, and also writes toStamp into to_stamp in the same update.
		/// </summary>
		public bool ReleaseLock(byte[] toStamp)
		{
			if (_stamp == null)
				return false;

			string q = "update t_driver_day_activity_status set locked = 0, to_stamp = @to_stamp, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp";

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.CommandTimeout = 300; // sec
			cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = _stamp;
			cmd.Parameters.Add("@to_stamp", System.Data.SqlDbType.Binary, 8).Value = toStamp;

			bool ret = (Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null) != null);
			_stamp = null;

			return ret;
		}

		public bool SetToStamp(byte[] toStamp)
		{
			if (_stamp == null)
				return false;

			string q = "update t_driver_day_activity_status set to_stamp = @to_stamp, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp";

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = _stamp;
			cmd.Parameters.Add("@to_stamp", System.Data.SqlDbType.Binary, 8).Value = toStamp;

			// The update changes the rowversion, so the new stamp must replace the held stamp or
			// the next stamp-based call would miss the row.
			_stamp = Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null);

			return (_stamp != null);
		}

		/// <summary>
		/// Reads to_stamp by driver and timezone rather than by stamp, so it needs no held lock.
		/// </summary>
		public byte[] GetCurrentToStamp()
		{
			string q = String.Format("select to_stamp from t_driver_day_activity_status" +
				"  where " +
				" id_driver = {0} and  timezone = {1}", _id_driver, _timezone);

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.CommandTimeout = 300; // sec

			return Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null);
		}

		/// <summary>
		/// If any other write has changed the rowversion, the held stamp is replaced by the empty
		/// result and the lock counts as lost.
		/// </summary>
		public bool CheckLock()
		{
			if (_stamp == null)
				return false;

			string q = "select stamp from t_driver_day_activity_status where stamp = @stamp";

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = _stamp;

			_stamp = Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null);

			return (_stamp != null);
		}

		/// <summary>
		/// Stores progress, with null written as an empty string, sets locked again and renews
		/// updated, which restarts the expiry window that GetLock measures. tran lets the update
		/// join the caller's transaction.
		/// </summary>
		public bool Refresh(string progress, SqlTransaction tran)
		{
			if (_stamp == null)
				return false;

			string q = "update t_driver_day_activity_status set progress = @progress, locked = 1, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp";

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.CommandTimeout = 300; // sec
			cmd.Parameters.AddWithValue("@progress", (object)progress ?? string.Empty);
			cmd.Parameters.Add("@stamp", System.Data.SqlDbType.Binary, 8).Value = _stamp;
			cmd.Transaction = tran;

			_stamp = Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), (byte[])null);

			return (_stamp != null);
		}

		/// <summary>
		/// Reads progress by driver and timezone without needing the lock.
		/// </summary>
		public string GetLockProgress()
		{
			string q = String.Format("select progress from t_driver_day_activity_status" +
				" where " +
				"id_driver = {0} and  timezone = {1}", _id_driver, _timezone);

			SqlCommand cmd = new SqlCommand(q, _sqlc);
			cmd.CommandTimeout = 300; // sec

			return Tplus.Data.EntityRow.Def(cmd.ExecuteScalar(), string.Empty);
		}

		/// <summary>
		/// ReleaseLock() returns at once without a database call when no stamp is held.
		/// </summary>
		public void Dispose()
		{
			ReleaseLock();
		}


	}
}
