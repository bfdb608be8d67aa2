/*
 * Loads the result of one select statement into a DataTable and shows its rows as a read-only list
 * of typed row objects. The constructors build a SqlDataAdapter from a query text or a command,
 * set a 300 second timeout and call Load, which clears the table and fills it. Each read, whether
 * by index, search or enumeration, wraps the DataRow in a new T through Wrap. Two reads of one row
 * therefore give different objects, and IndexOf and Contains compare the Row instead.
 * UseDefaultView decides whether Count, the indexer, enumeration and IndexOf go through the
 * table's default view or straight over its rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DradeVik.Tplus.Data {
    /// <summary>
    /// T needs a public constructor taking a SqlConnection and a DataRow, as Wrap creates it by
    /// reflection with those two arguments.
    /// </summary>
    public class EntityReadonlyTable<T> : IList<T>, IList 
        where T : EntityRow {

        private SqlDataAdapter _dbAdapter = null;
        private DataTable _table;

        /// <summary>
        /// Both stay null unless a derived class sets them.
        /// </summary>
        protected string _valueMember;
        protected string _displayMember;

        public string ValueMember {
            get { return _valueMember; }
        }

        public string DisplayMember {
            get { return _displayMember; }
        }

        /// <summary>
        /// Only the select command's connection is read or set here; a table built from a
        /// DataTable has none until an adapter is set.
        /// </summary>
        public SqlConnection Connection {
            get { return _dbAdapter?.SelectCommand.Connection; }
            set { _dbAdapter.SelectCommand.Connection = value; }
        }

        public DataTable Table {
            get { return _table; }
        }

        public SqlDataAdapter DbAdapter {
            get { return _dbAdapter; }
            set { _dbAdapter = value; }
        }

        /// <summary>
        /// When true, the default view's sort and row filter decide which rows are seen and in what
        /// order.
        /// </summary>
        private bool _useDefaultView = false;

        public bool UseDefaultView {
            get { return this._useDefaultView; }
            set { this._useDefaultView = value; }
        }

        /// <summary>
        /// Does not create an adapter or load rows; the caller fills the table itself.
        /// </summary>
        protected EntityReadonlyTable(DataTable table) {
            this._table = table;
        }

        /// <summary>
        /// Builds "select * from table where cond orderby"; a null or empty cond drops the where,
        /// so table v with cond and orderby null gives "select * from v ". orderby is appended as
        /// given, so it must carry its own order by keywords.
        /// </summary>
        protected EntityReadonlyTable(SqlConnection sqlc, string table, string cond, string orderby)
            : this(sqlc, DelimJoin("select * from " + table, cond, " where ") + " " + orderby) {
        }

        protected EntityReadonlyTable(SqlConnection sqlc, string sql) {
            _table = new DataTable();
            _dbAdapter = new SqlDataAdapter(sql, sqlc);
            _dbAdapter.SelectCommand.CommandTimeout = 300;
            this.Load();
        }

        protected EntityReadonlyTable(SqlCommand selectCommand) {
            _table = new DataTable();
            _dbAdapter = new SqlDataAdapter(selectCommand);
            _dbAdapter.SelectCommand.CommandTimeout = 300;
            this.Load();
        }


        /// <summary>
        /// Virtual and run from the constructors, so an override runs before the derived
        /// constructor's body; Fill returns the number of rows it added.
        /// </summary>
        protected virtual int Load() {
            // Clear data first
            this._table.Clear();

            // Load Table
            return _dbAdapter.Fill(_table);
        }


        // Table Props
        public int Count {
            get {
                if (!this._useDefaultView) {
                    return this._table.Rows.Count;
                } else {
                    return this._table.DefaultView.Count;
                }
            }
        }

        /// <summary>
        /// Setting always throws; i counts in view order when UseDefaultView is set.
        /// </summary>
        public T this[int i] {
            get {
                return Wrap(this._useDefaultView
                    ? this._table.DefaultView[i].Row
                    : this._table.Rows[i]);
            }
            set {
                throw new ReadOnlyException();
            }
        }

        public T GetFirstItem() {
            if (this.Count > 0) {
                return this[0];
            } else {
                return null;
            }
        }

        /// <summary>
        /// The view lookup needs the view to be sorted on the key columns; a key that is not
        /// there gives null, as the table lookup does.
        /// </summary>
        public T FindItem(params object[] key) {
            // Rows.Find needs the table to have a primary key.
            int i;
            return Wrap(this._useDefaultView
                ? ((i = this._table.DefaultView.Find(key)) < 0 ? null : this._table.DefaultView[i].Row)
                : this._table.Rows.Find(key));
        }

        public IEnumerator<T> GetEnumerator() {
            if (_useDefaultView) {
                foreach (DataRowView r in _table.DefaultView) {
                    yield return Wrap(r.Row);
                }
            } else {
                foreach (DataRow r in _table.Rows) {
                    yield return Wrap(r);
                }
            }
        }

        /// <summary>
        /// A null row gives default(T), which is null for a class. The new item shares the row, so
        /// changes made through it change the table.
        /// </summary>
        protected virtual T Wrap(DataRow r) {
            if (r != null) {
                return (T)Activator.CreateInstance(typeof(T), Connection, r);
            } else {
                return default(T);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }





        /// <summary>
        /// Compares rows, not wrapper objects, since each read builds a new wrapper; in view mode
        /// the view is copied into a list on each call.
        /// </summary>
        public int IndexOf(T item) {
            return this._useDefaultView
                ?this._table.DefaultView.Cast<DataRowView>().ToList().FindIndex(v => v.Row == item.Row)
                :this._table.Rows.IndexOf(item.Row);
        }

        public void Insert(int index, T item) {
            throw new ReadOnlyException("Insert() not supported");
        }

        public void RemoveAt(int index) {
            throw new ReadOnlyException("RemoveAt() not supported");
        }


        #region IList Member

        /// <summary>
        /// A value that is not a T returns 0 and changes nothing; a T goes on to Add(T), which
        /// throws ReadOnlyException.
        /// </summary>
        public int Add(object value) {
            T t = value as T;
            if (t != null) {
                this.Add(t);
                return 1;
            }
            else {
                return 0;
            }
        }

        public bool Contains(object value) {
            return this.Contains(value as T);
        }

        public int IndexOf(object value) {
            return this.IndexOf(value as T);
        }

        public void Insert(int index, object value) {
            this.Insert(index, value as T);
        }

        public bool IsFixedSize {
            get {
                return this.IsReadOnly;
            }
        }

        public void Remove(object value) {
            this.Remove(value as T);
        }

        object IList.this[int index] {
            get {
                return this[index];
            }
            set {
                throw new ReadOnlyException();
            }
        }

        #endregion

        #region ICollection<T> Member

        public void Add(T item) {
            throw new ReadOnlyException("Add() not supported");
        }

        /// <summary>
        /// Unlike the other write members it does not throw but passes the clear on to the view or
        /// to the row collection.
        /// </summary>
        public void Clear() {
            if (this._useDefaultView) {
                ((IList)this._table.DefaultView).Clear();
            } else {
                this._table.Rows.Clear();
            }
        }

        public bool Contains(T item) {
            // Searches the list the table gives as IListSource, which is its default view,
            // whatever UseDefaultView says, and matches on the row.
            return ((IListSource)this._table).GetList().Cast<DataRowView>().Any(v => v.Row == item.Row);
        }

        public void CopyTo(T[] array, int arrayIndex) {
            // Writes Count items starting at arrayIndex; the array must have room for all of them
            // or the write throws.
            for (int i = 0; i < Count; i++) {
                array[i + arrayIndex] = this[i];
            }
        }

        public bool IsReadOnly {
            get {
                return this._table.Rows.IsReadOnly;
            }
        }

        public bool Remove(T item) {
            throw new ReadOnlyException("Remove() not supported");
        }

        #endregion

        #region ICollection Member

        public void CopyTo(Array array, int index) {
            this.CopyTo(array as T[], index);
        }

        public bool IsSynchronized {
            get {
                return this._useDefaultView
                    ? ((ICollection)this._table.DefaultView).IsSynchronized
                    : this._table.Rows.IsSynchronized;
            }
        }

        public object SyncRoot {
            get {
                return this._useDefaultView
                    ? ((ICollection)this._table.DefaultView).SyncRoot
                    : this._table.Rows.SyncRoot;
            }
        }

        #endregion


        /// <summary>
        /// Joins the parts with delim only when both are non-empty, with null counting as empty;
        /// ("a", "b", " where ") gives "a where b" and ("a", null, " where ") gives "a".
        /// </summary>
        protected internal static string DelimJoin(string a, string b, string delim) {
            if (a == null) a = "";
            if (b == null) b = "";
            if (a.Length > 0 && b.Length > 0)
                return a + delim + b;
            else
                return a + b;
        }

    }

}
