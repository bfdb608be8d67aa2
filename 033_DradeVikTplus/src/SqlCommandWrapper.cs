/*
 * Gives a ready SqlCommand bound to the connection and transaction that the base
 * SqlConnectionWrapper sets up. Every constructor runs a base constructor first and then Init.
 * Init reads the base's Connection and Transaction, so the base must set both before the command
 * is built. CommitAndClose and Dispose dispose the command before calling the base versions.
 */
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus
{
    public class SqlCommandWrapper : SqlConnectionWrapper
    {
        public SqlCommand Command { get; set; }

        public SqlCommandWrapper(string commandText, string connectionString, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
            : base(connectionString, isolationLevel)
        {
            Init(commandText);
        }
        public SqlCommandWrapper(string commandText, string connectionString, SqlTransaction transaction, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
            : base(connectionString, transaction, isolationLevel)
        {
            Init(commandText);
        }
        public SqlCommandWrapper(string commandText, SqlConnection connection, SqlTransaction transaction, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
            : base(connection, transaction, isolationLevel)
        {
            Init(commandText);
        }
        /// <summary> On the caller's connection, without a transaction.</summary>
        public SqlCommandWrapper(string commandText, SqlConnection connection)
            : this(commandText, connection, null)
        {
        }
        /// <summary>
        /// On an open connection without a transaction: one of the given isolation level is begun
        /// (and committed by CommitAndClose).
        /// </summary>
        public SqlCommandWrapper(string commandText, SqlConnection connection, IsolationLevel level)
            : this(commandText, connection, null, level)
        {
        }

        private void Init(string commandText)
        {
            this.Command = this.Connection.CreateCommand();
            // SqlClient will not execute a command whose Transaction differs from the one pending
            // on its connection, so the command takes the base's transaction.
            this.Command.Transaction = Transaction;
            this.Command.CommandText = commandText;
            // CommandTimeout is in seconds, so a statement may run for up to five minutes.
            this.Command.CommandTimeout = 300;
        }

        public void CommitAndClose()
        {
            Command.Dispose();
            base.CommitAndClose();
        }

        public void Dispose()
        {
            Command.Dispose();
            base.Dispose();
        }
    }
}
