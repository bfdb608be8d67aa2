/*
 * An open SQL Server connection with an optional transaction, for a using block. Built from a
 * connection string it opens its own connection, and with an isolation level other than
 * Unspecified it also begins its own transaction. CommitAndClose commits that transaction and
 * closes the connection; Dispose without a commit rolls the transaction back. A connection or a
 * transaction handed in belongs to the caller: it is used, never committed, rolled back or closed.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus
{
    public class SqlConnectionWrapper : IDisposable
    {
        private readonly bool _ownsConnection;
        private readonly bool _ownsTransaction;
        private bool _done;

        public SqlConnection Connection { get; private set; }
        public SqlTransaction Transaction { get; private set; }

        public SqlConnectionWrapper(string connectionString, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
            : this(connectionString, null, isolationLevel)
        {
        }

        /// <summary>
        /// With a transaction, its connection is used; otherwise a connection is opened from
        /// connectionString.
        /// </summary>
        public SqlConnectionWrapper(string connectionString, SqlTransaction transaction, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
        {
            if (transaction != null)
            {
                Connection = transaction.Connection;
                Transaction = transaction;
                return;
            }
            Connection = new SqlConnection(connectionString);
            _ownsConnection = true;
            Connection.Open();
            if (isolationLevel != IsolationLevel.Unspecified)
            {
                Transaction = Connection.BeginTransaction(isolationLevel);
                _ownsTransaction = true;
            }
        }

        /// <summary>
        /// Works on the caller's connection (opened here if it is closed) and transaction; without
        /// a transaction and with an isolation level other than Unspecified it begins its own.
        /// </summary>
        public SqlConnectionWrapper(SqlConnection connection, SqlTransaction transaction, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
        {
            Connection = connection;
            if (Connection.State == ConnectionState.Closed)
            {
                Connection.Open();
            }
            Transaction = transaction;
            if (transaction == null && isolationLevel != IsolationLevel.Unspecified)
            {
                Transaction = Connection.BeginTransaction(isolationLevel);
                _ownsTransaction = true;
            }
        }

        /// <summary> Commits the wrapper's own transaction and closes its own connection.</summary>
        public void CommitAndClose()
        {
            if (_done) return;
            if (_ownsTransaction && Transaction != null)
            {
                Transaction.Commit();
                Transaction.Dispose();
            }
            _done = true;
            if (_ownsConnection)
            {
                Connection.Close();
                Connection.Dispose();
            }
        }

        /// <summary> Rolls back the wrapper's own transaction when it was not committed, and closes its own connection.</summary>
        public void Dispose()
        {
            if (_done) return;
            _done = true;
            if (_ownsTransaction && Transaction != null)
            {
                try
                {
                    if (Transaction.Connection != null)
                    {
                        Transaction.Rollback();
                    }
                }
                finally
                {
                    Transaction.Dispose();
                }
            }
            if (_ownsConnection)
            {
                Connection.Dispose();
            }
        }
    }
}
