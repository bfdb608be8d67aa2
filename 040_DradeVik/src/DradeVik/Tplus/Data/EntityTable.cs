/*
 * Extends the read-only table into one whose rows can be added, changed and written back. The
 * constructor reads the schema first, picks the value and display columns, and lets
 * SqlCommandBuilder produce delete, update and insert commands unless the caller will supply them.
 * It then prepares identity handling and only after that fills the rows. Update sends pending
 * changes through the adapter after pointing all four commands at the select command's connection,
 * optionally inside a transaction. New rows come from NewItem or CloneOrNew and join the table
 * only through Add or InsertAt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections;

namespace DradeVik.Tplus.Data {
    public class EntityTable<T> : EntityReadonlyTable<T>
    where T : EntityRow {

        protected EntityTable(SqlConnection sqlc, string table, string cond, string orderby = null):this(sqlc, DelimJoin("select * from " + table, cond, " where ")+" "+orderby , false) 
        {}

        protected EntityTable(SqlConnection sqlConnection, string sql, bool leaveWriteCommandsToCaller = false)
            :this(new SqlDataAdapter(sql, sqlConnection), leaveWriteCommandsToCaller)
        { }

        protected EntityTable(SqlCommand selectCommand, bool leaveWriteCommandsToCaller = false)
            : this(new SqlDataAdapter(selectCommand), leaveWriteCommandsToCaller)
        { }

        protected EntityTable(SqlDataAdapter dbAdapter, bool leaveWriteCommandsToCaller = false)
            : base(new DataTable())
        {

            // Store
            this.DbAdapter = dbAdapter;
            // Replaced by 600 below when the write commands are built.
            this.DbAdapter.SelectCommand.CommandTimeout = 300;

            // Fill schema only
            DbAdapter.FillSchema(Table, SchemaType.Source);

            // Setup Key and Label
            if (Table.PrimaryKey != null && Table.PrimaryKey.Length == 1) {
                // Only a single-column key becomes ValueMember; with no key or a compound key it
                // stays null, and so does DisplayMember when there is no label column.
                _valueMember = Table.PrimaryKey[0].ColumnName;
            }

            if (Table.Columns.Contains("label")) {
                _displayMember = "label";
            }
            else {
                _displayMember = _valueMember;
            }


            // Build Commands
            if (!leaveWriteCommandsToCaller) {
                // The builder derives the commands from the select and the schema, and the clones
                // keep working after it is disposed. With leaveWriteCommandsToCaller set, the
                // caller must supply all three commands, since RefreshAdapterConnections and
                // Update use each of them.
                using (var cmdBuilder = new SqlCommandBuilder(this.DbAdapter)) {
                    this.DbAdapter.DeleteCommand = cmdBuilder.GetDeleteCommand().Clone();
                    this.DbAdapter.UpdateCommand = cmdBuilder.GetUpdateCommand().Clone();
                    this.DbAdapter.InsertCommand = cmdBuilder.GetInsertCommand().Clone();
                }
                this.RefreshAdapterConnections(this.DbAdapter);

                this.DbAdapter.SelectCommand.CommandTimeout = 600;
                this.DbAdapter.DeleteCommand.CommandTimeout = 600;
                this.DbAdapter.UpdateCommand.CommandTimeout = 600;
                this.DbAdapter.InsertCommand.CommandTimeout = 600;
            }

            // Allow return oif Scope-Identity only on single Primary Keys
            if (Table.PrimaryKey != null && Table.PrimaryKey.Length == 1 && Table.PrimaryKey[0].AutoIncrement) {
                if (DbAdapter.InsertCommand != null) {
                    // Selecting SCOPE_IDENTITY with FirstReturnedRecord writes the key the server
                    // made back into the inserted row.
                    DbAdapter.InsertCommand.CommandText += "; select SCOPE_IDENTITY() as " + Table.PrimaryKey[0].ColumnName;
                    DbAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
                }

                // update Seed and Step to reflect actual state
                Table.PrimaryKey[0].AutoIncrementSeed = -1;
                // New rows then get -1, -2 and so on as temporary keys until the returned identity
                // replaces them; these stay apart from stored keys as long as those are positive.
                Table.PrimaryKey[0].AutoIncrementStep = -1;
            }

            // Return Result
            this.ClearAndFill();

        }


        /// <summary>
        /// Points every command at one connection, by default the select command's; all four
        /// commands must exist.
        /// </summary>
        public void RefreshAdapterConnections(SqlDataAdapter adapter, SqlConnection connection = null) {
            if (connection == null) {
                connection = adapter.SelectCommand.Connection;
            }
            adapter.SelectCommand.Connection = connection;
            adapter.DeleteCommand.Connection = connection;
            adapter.UpdateCommand.Connection = connection;
            adapter.InsertCommand.Connection = connection;
        }

        /// <summary>
        /// The base Load is not used; rows are read by ClearAndFill at the end of the constructor.
        /// </summary>
        protected override int Load() {
            return 0;
        }

        protected int ClearAndFill() {
            this.Table.Clear();
            return DbAdapter.Fill(Table);
        }

        public int Update() {
            RefreshAdapterConnections(DbAdapter);
            return DbAdapter.Update(Table);
        }

        /// <summary>
        /// The transaction is set on all four commands for the write and removed afterwards, so
        /// later plain Update calls run without it.
        /// </summary>
        public int Update(SqlTransaction tran, int updateBatchSize = 1) 
        {
            RefreshAdapterConnections(DbAdapter);

            DbAdapter.UpdateCommand.Transaction = tran;
            DbAdapter.InsertCommand.Transaction = tran;
            DbAdapter.DeleteCommand.Transaction = tran;
            DbAdapter.SelectCommand.Transaction = tran;

            int cnt = UpdateLocal(Table, DbAdapter, updateBatchSize);

            DbAdapter.UpdateCommand.Transaction = null;
            DbAdapter.InsertCommand.Transaction = null;
            DbAdapter.DeleteCommand.Transaction = null;
            DbAdapter.SelectCommand.Transaction = null;

            return cnt;
        }

        protected static int UpdateLocal(DataTable table, SqlDataAdapter dbAdapter, int updateBatchSize = 1)
        {
            int cnt = 0;

            // A batch cannot return a row for each insert, so an insert that reads back the
            // identity forces a batch size of 1; a requested 50 becomes 1.
            dbAdapter.UpdateBatchSize = (dbAdapter.InsertCommand.UpdatedRowSource == UpdateRowSource.FirstReturnedRecord || dbAdapter.InsertCommand.UpdatedRowSource == UpdateRowSource.Both) ? 1 : updateBatchSize;

            if (dbAdapter.InsertCommand.Connection.DataSource != null)
            {
                cnt += dbAdapter.Update(table);
            }
            else
            {
                cnt += dbAdapter.Update(table);
            }
            return cnt;
        }

        private static int BulkUpdate(DataTable inserted, SqlCommand insertCommand) {
            using (var bcp = new SqlBulkCopy(insertCommand.Connection, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.CheckConstraints, insertCommand.Transaction)) {
                bcp.DestinationTableName = inserted.TableName;
                foreach (SqlParameter Params in insertCommand.Parameters)
                    bcp.ColumnMappings.Add(Params.SourceColumn, Params.SourceColumn);
                bcp.WriteToServer(inserted);
                return inserted.Rows.Count;
            }
        }



        /// <summary>
        /// t.Row must be a row of this table that is not yet in Rows, such as one from NewItem; a
        /// new wrapper of the same row is returned.
        /// </summary>
        public T Add(T t) {
            this.Table.Rows.Add(t.Row);
            return Wrap(t.Row);
        }

        public T InsertAfter(T t, T posref) {
            if (posref == null) {
                return Add(t);
            }
            // A posref that is not in the table has index -1, so t goes to position 0.
            return this.InsertAt(t, this.Table.Rows.IndexOf(posref.Row) + 1);
        }

        public T InsertAt(T t, T posref) {
            if (posref == null) {
                return Add(t);
            }
            return this.InsertAt(t, Table.Rows.IndexOf(posref.Row));
        }
        public T InsertAt(T t, int pos) {
            Table.Rows.InsertAt(t.Row, pos);
            return Wrap(t.Row);
        }

        public void Remove(T t) {
            Table.Rows.Remove(t.Row);
        }

        public void Clear() {
            if (this.UseDefaultView) {
                ((IList)this.Table.DefaultView).Clear();
            } else {
                this.Table.Rows.Clear();
            }
        }

        public virtual T NewItem() {
            // The row has this table's schema but stays out of Rows until Add or InsertAt puts it
            // there.
            DataRow row = this.Table.NewRow();
            return Wrap(row);
        }

        public T CloneOrNew(T refrow) {

            T t = NewItem();
            if (refrow != null) {
                foreach (DataColumn col in this.Table.Columns) {
                    // Copies every column except a single auto-increment key, which keeps the
                    // temporary value NewRow gave it; the copy is not added to the table.
                    if (Table.PrimaryKey == null || Table.PrimaryKey.Length != 1 || !Table.PrimaryKey[0].AutoIncrement || col != Table.PrimaryKey[0])
                        t.Row[col] = refrow.Row[col];
                }
            }
            return t;
        }


    }
}
