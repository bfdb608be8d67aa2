/*
 * Keeps a per-driver, per-timezone lock as a row in t_driver_day_activity_status: GetLock claims
 * the row and stores the stamp the database returns, and each later call finds the row by that
 * stamp. Any update that outputs a new stamp replaces the held one, so a null _stamp means the
 * lock is not held or has been lost to another writer. Refresh keeps the claim alive by renewing
 * `updated`, SetToStamp and ReleaseLock record a to_stamp, and Dispose releases the lock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Server
{       
    public class DriverLock : IDisposable
    {
        SqlConnection _sqlc;
        long _id_driver;
        int _timezone;
        /// <summary>
        /// Null means no lock is held; every method but GetCurrentToStamp and GetLockProgress
        /// checks it first and returns false or does nothing.
        /// </summary>
        byte[] _stamp;

        public DriverLock(SqlConnection sqlc, long id_driver, int timezone)
        {
            _sqlc = sqlc;
            _id_driver = id_driver; _timezone = timezone;
        }

        /// <summary>
        /// timeout is in seconds: a row still locked is taken over once DATEADD(s, timeout,
        /// updated) &lt; GETDATE(), e.g. timeout 60 with updated at 10:00:00 lets another caller
        /// claim it from 10:01:01. A locked row that is not stale matches neither branch, so the
        /// batch selects no stamp.
        /// </summary>
        public bool GetLock(int timeout)
        {
            // A held stamp is re-verified rather than claimed again, so a second GetLock cannot
            // create or overwrite the row.
            if (_stamp != null)
                return CheckLock(); // we already have the lock.. 

            string sqlCmdText = String.Format(@"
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
				",
                _id_driver, _timezone, timeout);

            // Serializable isolation together with UPDLOCK makes the existence checks and the
            // following update or insert act as one step against other callers of this batch.
            SqlTransaction sqlTran = _sqlc.BeginTransaction(IsolationLevel.Serializable);
            SqlCommand sqlCmd = new SqlCommand(sqlCmdText, _sqlc, sqlTran);
            sqlCmd.CommandTimeout = 300;
            // The stamp is the row's rowversion after the write; later calls find the row only
            // by this value.
            try
            {
                _stamp = sqlCmd.ExecuteScalar().Def<byte[]>();
            }
            catch
            {
                // Disposing the uncommitted transaction rolls it back before the exception is
                // rethrown.
                sqlTran.Dispose();
                sqlCmd.Dispose();
                throw;
            }
            sqlTran.Commit();
            sqlTran.Dispose();
            sqlCmd.Dispose();
            // The commit happens first, so CheckLock reads the committed row by the new stamp.
            return _stamp != null && CheckLock();
        }

        public bool ReleaseLock()
        {
            if (_stamp == null)
                return false;

            // OUTPUT returns a stamp only when a row still carries the held stamp, so false means
            // another writer changed the row since. The held stamp is dropped in either case.
            SqlCommand sqlCmd = new SqlCommand("update t_driver_day_activity_status set locked = 0, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp", _sqlc);
            sqlCmd.CommandTimeout = 300;
            sqlCmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = _stamp;
            bool ret = sqlCmd.ExecuteScalar().Def<byte[]>() != null;
            _stamp = null;
            return ret;
        }

        public bool ReleaseLock(byte[] toStamp)
        {
            if (_stamp == null)
                return false;

            // Same as ReleaseLock(), but also stores toStamp on the row while unlocking it.
            SqlCommand sqlCmd = new SqlCommand("update t_driver_day_activity_status set locked = 0, to_stamp = @to_stamp, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp", _sqlc);
            sqlCmd.CommandTimeout = 300;
            sqlCmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = _stamp;
            sqlCmd.Parameters.Add("@to_stamp", SqlDbType.Binary, 8).Value = toStamp;
            var ret = sqlCmd.ExecuteScalar().Def<byte[]>() != null;
            _stamp = null;
            return ret;
        }

        /// <summary>
        /// Keeps the lock; the row's new stamp replaces the held one, and a failed match leaves
        /// _stamp null, which means the lock is lost.
        /// </summary>
        public bool SetToStamp(byte[] toStamp)
        {
            if (_stamp == null)
                return false;

            SqlCommand sqlCmd = new SqlCommand("update t_driver_day_activity_status set to_stamp = @to_stamp, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp", _sqlc);
            sqlCmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = _stamp;
            sqlCmd.Parameters.Add("@to_stamp", SqlDbType.Binary, 8).Value = toStamp;
            _stamp = sqlCmd.ExecuteScalar().Def<byte[]>();
            return _stamp != null;
        }

        public byte[] GetCurrentToStamp()
        {
            // Reads by driver and timezone rather than by stamp, so it works without holding the
            // lock.
            SqlCommand sqlCmd = new SqlCommand(string.Format("select to_stamp from t_driver_day_activity_status  where  id_driver = {0} and  timezone = {1}", _id_driver, _timezone), _sqlc);
            sqlCmd.CommandTimeout = 300;
            return sqlCmd.ExecuteScalar().Def<byte[]>();
        }

        public bool CheckLock()
        {
            if (_stamp == null)
                return false;

            SqlCommand sqlCmd = new SqlCommand("select stamp from t_driver_day_activity_status where stamp = @stamp", _sqlc);
            sqlCmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = _stamp;
            // When found, the value read equals the held stamp. Otherwise _stamp becomes null and
            // later calls treat the lock as gone.
            _stamp = sqlCmd.ExecuteScalar().Def<byte[]>();
            return _stamp != null;
        }

        /// <summary>
        /// Runs inside the caller's transaction. It sets locked = 1 and renews `updated`, which
        /// keeps other callers' stale-timeout test in GetLock false. A null progress is stored as
        /// an empty string.
        /// </summary>
        public bool Refresh(string progress, SqlTransaction tran)
        {
            if (_stamp == null)
                return false;

            SqlCommand sqlCmd = new SqlCommand("update t_driver_day_activity_status set progress = @progress, locked = 1, updated = GETDATE() OUTPUT inserted.stamp WHERE stamp = @stamp", _sqlc);
            sqlCmd.CommandTimeout = 300;
            sqlCmd.Parameters.AddWithValue("@progress", progress ?? String.Empty);
            sqlCmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = _stamp;
            sqlCmd.Transaction = tran;
            _stamp = sqlCmd.ExecuteScalar().Def<byte[]>();
            return _stamp != null;
        }

        public string GetLockProgress()
        {
            SqlCommand sqlCmd = new SqlCommand(String.Format("select progress from t_driver_day_activity_status where id_driver = {0} and  timezone = {1}", _id_driver, _timezone), _sqlc);
            sqlCmd.CommandTimeout = 300;
            // Returns an empty string when there is no row or no progress.
            return sqlCmd.ExecuteScalar().Def<String>(String.Empty);
        }
        public void Dispose()
        {
            ReleaseLock();
        }
    }
}
