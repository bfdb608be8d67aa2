/*
 * Collects DBMap-mapped properties, join relations, value constraints and sort orders, then
 * renders them as a parameterised SQL Server SELECT and as empty DataSet schemas to receive the
 * results. Elements must be added first, directly or through AddRelation, because constraints and
 * orders are checked against the tables already in the model; the first element's table becomes
 * the FROM table. PrepareCommand builds the select list and joins, then appends the WHERE clause
 * from compound and simple constraints sharing one @PAR numbering, then ORDER BY. PrepareDataSet
 * yields one DataTable per table linked by the relations, while PrepareSingleTable yields one flat
 * table.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using DradeVik.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;

using GaltaFen.DataContract;

namespace DradeVik.Tplus.Data
{
    internal class SelectionRule
    {
        #region data structures
        /// <summary>
        /// Maps a column name to the CLR type of the property mapped to it; because the indexer
        /// casts, a missing key yields null.
        /// </summary>
        private class ColumnsModel : System.Collections.Specialized.ListDictionary
        {
            internal new Type this[string key]
            {
                get
                {
                    return (Type)base[key];
                }
            }

        }

        /// <summary>
        /// Maps a table name to its ColumnsModel and keeps a separate list of table names in the
        /// order they were first added.
        /// </summary>
        private class TablesModel : System.Collections.Specialized.ListDictionary
        {
            internal new ColumnsModel this[string key]
            {
                get
                {
                    return (ColumnsModel)base[key];
                }
            }

            internal void Add(string tabl, ColumnsModel col)
            {
                // The name list grows only for a new table, so TablesNames holds no duplicates;
                // base.Add itself throws ArgumentException for a key already present.
                if (!_tabs.Contains(tabl))
                {
                    _tabs.Add(tabl);
                }

                base.Add(tabl, col);
            }

            internal string[] TablesNames
            {
                get
                {
                    // Returns an empty array, not null, when no table has been added.
                    return (string[])_tabs.ToArray(Type.GetType("System.String"));
                }
            }

            private ArrayList _tabs = new ArrayList();
        }

        /// <summary>
        /// Table/column schema of the selection, filled by AddElement and read when building
        /// DataSets and when checking constraint tables.
        /// </summary>
        private class DataModel
        {
            TablesModel _tables;

            internal DataModel()
            {
                _tables = new TablesModel();
            }

            internal TablesModel Tables
            {
                get
                {
                    return _tables;
                }
            }

            /// <summary>
            /// Adding an existing table/column pair does nothing; otherwise the table entry is
            /// created on first use and the column is recorded with the property's type.
            /// </summary>
            internal void Add(string tabl, string colName, Type sysType)
            {   
                if (Contains(tabl, colName))
                    return;

                ColumnsModel cm = new ColumnsModel();
                
                if (_tables[tabl] == null)
                {
                    _tables.Add(tabl, cm);
                }
                
                // Reread from the dictionary so that an existing table's ColumnsModel is used
                // instead of the fresh one created above.
                cm = _tables[tabl];

                if (!cm.Contains(colName))
                {
                    cm.Add(colName, sysType);
                }
            }

            internal bool Contains(string tblName, string colName)
            {
                return (_tables[tblName] != null && _tables[tblName].Contains(colName));
            }

            internal bool ContainsTable(string tblName)
            {
                return (_tables[tblName] != null);
            }

        }
        #endregion
        #region attributes

        /// <summary>
        /// Mapped properties in insertion order; they become the SELECT list, and AddElement keeps
        /// them unique.
        /// </summary>
        private ArrayList _dataElems = new System.Collections.ArrayList();
        /// <summary>
        /// DataRelation instances; each one becomes one JOIN and one DataSet relation.
        /// </summary>
        private ArrayList _relations = new ArrayList();
        /// <summary>
        /// Simple ValueConstraint entries, joined by AND after any compound constraints.
        /// </summary>
        private ArrayList _constraints = new ArrayList();
        /// <summary>
        /// ValueConstraintCompound entries; each one is rendered as a single parenthesised group.
        /// </summary>
        private ArrayList _constraintsComp = new ArrayList();
        private ArrayList _orders = new ArrayList();
        private Hashtable _formatElems = new Hashtable();
        /// <summary>
        /// Table of the first mapped element added, used as the FROM table.
        /// </summary>
        private string _baseTable = string.Empty;
        private string _name = string.Empty;
        private DataModel _model = new DataModel();

        #endregion
        #region constructors

        internal SelectionRule()
        {
            _name = "";
        }

        internal SelectionRule(string name)
            : this()
        {
            _name = name;
        }

        #endregion

        internal string Name
        {
            get { return _name; }
        }

        internal string[] TableNames
        {
            get { return _model.Tables.TablesNames; }
        }

        internal void AddOrderBy(PropertyInfo propInfo)
        {
            AddOrderBy(propInfo, false);
        }

        /// <summary>
        /// Throws ArgumentException unless an element from the property's table has already been
        /// added.
        /// </summary>
        internal void AddOrderBy(PropertyInfo propInfo, bool desc)
        {
            CheckTableInSelection(propInfo);

            _orders.Add(new Order(propInfo, desc));
        }

        /// <summary>
        /// A null relation or one already listed is ignored. Each side is added as an element only
        /// if absent, which avoids the duplicate exception from AddElement. The left side is added
        /// first, so it becomes the base table of an empty selection.
        /// </summary>
        internal void AddRelation(DataRelation rel)
        {
            if (rel != null && !_relations.Contains(rel))
            {
                if (!_dataElems.Contains(rel.Left))
                {
                    AddElement(rel.Left);
                }

                if (!_dataElems.Contains(rel.Right))
                {
                    AddElement(rel.Right);
                }

                _relations.Add(rel);
            }
        }

        /// <summary>
        /// The value is later bound as a parameter; when a string property is compared with
        /// equality, the comparison is rendered as LIKE.
        /// </summary>
        internal void AddConstraintOnVal(PropertyInfo propInfo, object propValue, Comparison op)
        {
            CheckTableInSelection(propInfo);
            _constraints.Add(new ValueConstraint(propInfo, propValue, op));
        }

        internal void AddCompoundValConstraint(ValueConstraint left, ValueConstraint right, JunctionBool junction)
        {
            AddCompoundValConstraint(new ValueConstraintCompound(left, right, junction));
        }
        /// <summary>
        /// Every part's table must already be in the selection, otherwise ArgumentException is
        /// thrown; because all checks run before the add, nothing is stored when one part fails.
        /// </summary>
        internal void AddCompoundValConstraint(ValueConstraintCompound constrComp)
        {
            for (int i = 0; i < constrComp.Count; i++)
            {
                ValueConstraint c = constrComp[i];
                CheckTableInSelection(c.Property);
            }

            _constraintsComp.Add(constrComp);
        }

        /// <summary>
        /// Adds every public property of the entity's type. Properties without DBMap are skipped,
        /// and a property already present throws.
        /// </summary>
        internal void AddElements(IEntity entity)
        {
            System.Reflection.PropertyInfo[] props = entity.GetType().GetProperties();
            
            foreach (PropertyInfo p in props)
            {
                AddElement(p);
            }
        }

        /// <summary>
        /// Properties without DBMap are ignored, and a repeated property throws
        /// DuplicatedElementException. Only the first DBMap attribute is used.
        /// </summary>
        internal void AddElement(System.Reflection.PropertyInfo propInfo)
        {
            DBMap[] dbMaps = propInfo.GetCustomAttributes(typeof(DBMap), true) as DBMap[];

            if (dbMaps.Length < 1)
                return;

            if (_dataElems.Contains(propInfo))
            {
                throw new DuplicatedElementException(propInfo.DeclaringType.FullName + "#" + propInfo.Name + " is already added");
            }
            
            // An empty model means this is the first mapped element, so its table becomes the FROM
            // table.
            if (_model.Tables.TablesNames==null || _model.Tables.TablesNames.Length <1)
            {
                _baseTable = dbMaps[0].Table;
            }

            _dataElems.Add(propInfo);
            
            _model.Add(dbMaps[0].Table, dbMaps[0].Column, propInfo.PropertyType);
        }

        /// <summary>
        /// Builds one empty table for a flat result. With a single table, it is named after that
        /// table. With several tables, it is named 'query_join' and its columns are prefixed as
        /// Table_Column, e.g. Orders_CustomerId. With no elements added, tables[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal DataSet PrepareSingleTable()
        {
            DataSet ds = new DataSet(Name);

            string[] tables = _model.Tables.TablesNames;

            if (tables.Length > 1)
                ds.Tables.Add("query_join");
            else
                ds.Tables.Add(tables[0]);

            for (int i = 0; i < tables.Length; i++)
            {
                ColumnsModel cm = _model.Tables[tables[i]];
                foreach (string s in cm.Keys)
                {
                    string colName;
                    if (tables.Length > 1)
                        colName = tables[i] + "_" + s;
                    else
                        colName = s;

                    // A column name that is already present is skipped, so a repeated name does
                    // not make Columns.Add throw.
                    if (ds.Tables[0].Columns[colName] == null)
                    {
                        Type sysType = GetTypeForDataTable(cm[s]);

                        ds.Tables[0].Columns.Add(colName, sysType);
                        global::Trace.TRACE(1, "  PrepareDataSet  col: " + colName + " " + sysType.FullName);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Maps property types to DataTable column types: byte[] and char[] become string, object
        /// becomes byte[], and an enum becomes its underlying type, e.g. an int-based enum becomes
        /// Int32. Other types pass through unchanged.
        /// </summary>
        private Type GetTypeForDataTable(Type sysType)
        {
            if (sysType == typeof(byte[]) || sysType == typeof(char[]))
                sysType = typeof(string);
            else if (sysType == typeof(object))
                sysType = typeof(byte[]);
            else if (sysType.IsEnum)
                sysType = Enum.GetUnderlyingType(sysType);

            return sysType;
        }

        /// <summary>
        /// Builds one empty DataTable per table in first-use order, then one
        /// System.Data.DataRelation per DataRelation, created without constraints.
        /// </summary>
        internal DataSet PrepareDataSet()
        {

            DataSet ds = new DataSet(Name);

            string[] tables = _model.Tables.TablesNames;

            for (int i = 0; i < tables.Length; i++)
            {
                ds.Tables.Add(tables[i]);

                ColumnsModel cm = _model.Tables[tables[i]];
                foreach (string s in cm.Keys)
                {
                    if (ds.Tables[tables[i]].Columns[s] == null)
                    {
                        Type sysType = GetTypeForDataTable(cm[s]);

                        ds.Tables[tables[i]].Columns.Add(s, sysType);
                    }
                }
            }

            DBMap dbRight;
            DBMap dbLeft;
            System.Data.DataColumn colRight;
            System.Data.DataColumn colLeft;
            System.Data.DataRelation rel;
            foreach (DataRelation dr in _relations)
            {
                dbRight = Util.GetDBMap(dr.Right);
                dbLeft = Util.GetDBMap(dr.Left);
                // The parent column comes from the Left property's mapping and the child column
                // from the Right property's. Both tables exist because AddRelation added both
                // properties as elements.
                colRight = ds.Tables[dbLeft.Table].Columns[dbLeft.Column];
                colLeft = ds.Tables[dbRight.Table].Columns[dbRight.Column];
                rel = new System.Data.DataRelation(dr.Name, colRight, colLeft, false);
                ds.Relations.Add(rel);
            }

            return ds;
        }

        /// <summary>
        /// Precondition for orders and constraints: the property's table must already hold at least
        /// one selected column.
        /// </summary>
        private void CheckTableInSelection(System.Reflection.PropertyInfo propInfo)
        {
            if (!(_model.ContainsTable(Util.GetTableName(propInfo))))
                throw new ArgumentException("Parent of " + propInfo.Name + " is not in the selection collection");
        }

        internal SqlCommand PrepareCommand(SqlConnection connection, bool distinct)
        {
            return PrepareCommand(connection, distinct, false);
        }
        internal SqlCommand PrepareCommand(SqlConnection connection, bool distinct, bool singleTable)
        {
            int counter;
            StringBuilder sql = BuildSqlCommand(distinct, singleTable, out counter);

            int cConstrNbr = _constraintsComp.Count;
            int constrNbr = _constraints.Count;

            // counter is reset so that WHERE parameters are numbered from @PAR0 regardless of how
            // many columns were selected.
            if ((cConstrNbr > 0) || (constrNbr > 0))
            {
                sql.Append(" WHERE ");
                counter = 0;
            }

            // The command is created from the partial text, and CommandText is replaced at the end
            // once constraints and ORDER BY have been appended; the timeout is 300 seconds.
            SqlCommand cmd = new SqlCommand(sql.ToString(), connection);
            cmd.Parameters.Clear();
            cmd.CommandTimeout = 300;

            // Compound constraints go first; they update cConstrNbr and counter, which
            // SimpleConstraints needs for its AND link and its parameter names.
            CompoundConstraints(sql, cmd, ref cConstrNbr, ref counter);

            SimpleConstraints(sql, cmd, constrNbr, cConstrNbr, ref counter);

            OrderBy(sql);

            cmd.CommandText = sql.ToString();
            return cmd;
        }

        /// <summary>
        /// Produces 'SELECT [DISTINCT] cols FROM base' plus one join per relation; counter ends as
        /// the number of selected columns.
        /// </summary>
        private StringBuilder BuildSqlCommand(bool distinct, bool singleTable, out int counter)
        {
            StringBuilder sql = new StringBuilder();
            DBMap[] dbElems;

            string[] columns = new string[_dataElems.Count];
            counter = 0;
            foreach (PropertyInfo p in _dataElems)
            {
                dbElems = p.GetCustomAttributes(typeof(DBMap), true) as DBMap[];

                if (dbElems == null)
                    continue;

                // Aliases columns as Table_Column only for a flat result with joins, so that
                // equally named columns from different tables stay distinct, e.g. Orders.Id as
                // Orders_Id.
                if (singleTable && _relations.Count > 0)
                {
                    columns[counter++] = dbElems[0].Table + "." + dbElems[0].Column + " as " + dbElems[0].Table + "_" + dbElems[0].Column;
                }
                else
                {
                    columns[counter++] = dbElems[0].Table + "." + dbElems[0].Column;
                }
            }

            sql.Append("SELECT " + (distinct ? "DISTINCT " : "") + String.Join(", ", columns));
            sql.Append(" FROM " + _baseTable);
            // Each relation joins the Right property's table on the Right column, the relation's
            // operator, then the Left column. None, or any other kind besides Right and Left,
            // gives a plain JOIN.
            foreach (DataRelation dr in _relations)
            {
                dbElems = dr.Right.GetCustomAttributes(typeof(DBMap), true) as DBMap[];
                if (dbElems == null)
                    continue;

                switch(dr.RelationJoin)
                {
                    case RelationJoin.Right:
                        sql.Append(" RIGHT JOIN ");
                        break;

                    case RelationJoin.Left:
                        sql.Append(" LEFT JOIN ");
                        break;

                    default:
                        sql.Append(" JOIN ");
                        break;
                }
                
                sql.Append(dbElems[0].Table);
                sql.Append(" ON (" + dbElems[0].Table + "." + dbElems[0].Column);
                sql.Append(DradeVik.Tplus.Utils.StringUtils.GetOperation(dr.Operation));
                dbElems = dr.Left.GetCustomAttributes(typeof(DBMap), true) as DBMap[];
                sql.Append(dbElems[0].Table + "." + dbElems[0].Column + ")");
            }

            return sql;
        }

        private void CompoundConstraints(StringBuilder sql, SqlCommand command, ref int cConstrNbr, ref int counter)
        {
            // Compoud constraints
            if (cConstrNbr > 0)
            {
                string[] ccon = new string[cConstrNbr];
                int i = 0;

                foreach (ValueConstraintCompound constrCompoud in _constraintsComp)
                {
                    string[] parts = new string[constrCompoud.Count];
                    for (int j = 0; j < constrCompoud.Count; j++)
                    {
                        ValueConstraint vc = constrCompoud[j];
                        string op = DradeVik.Tplus.Utils.StringUtils.GetOperation(vc.Operation);
                        // Equality on a string property becomes LIKE, so pattern characters in the
                        // bound value take effect.
                        if ("=".Equals(op) && vc.Property.PropertyType == typeof(string))
                            op = " LIKE ";
                        
                        parts[j] = string.Format("{0}.{1} {2} {3}{4}", vc.DbMap.Table, vc.DbMap.Column, op, "@PAR", counter);
                        Util.AddParameter(command, "@PAR" + counter.ToString(), vc.ConstVal, vc.Property.PropertyType);
                        counter++;
                    }
                    ccon[i++] = "(" + String.Join(constrCompoud.Junction == JunctionBool.Or ? " OR " : " AND ", parts) + ")";
                }

                // Groups are joined with AND when more than two parameters have been used in
                // total, otherwise with a space. For example, a single two-part compound such as
                // (A = @PAR0 OR B = @PAR1) leaves counter at 2.
                if(counter >2)
                    sql.Append(String.Join(" AND ", ccon));
                else
                    sql.Append(String.Join(" ", ccon));
                cConstrNbr = counter;
            }
        }

        private void SimpleConstraints(StringBuilder sql, SqlCommand command, int constrNbr, int cConstrNbr, ref int counter)
        {
            // Single constraints
            if (constrNbr > 0)
            {
                string[] cons = new string[constrNbr];
                if (cConstrNbr > 0)
                    sql.Append(" AND ");

                foreach (ValueConstraint vc in _constraints)
                {
                    string op = DradeVik.Tplus.Utils.StringUtils.GetOperation(vc.Operation);
                    if ("=".Equals(op) && vc.Property.PropertyType == typeof(string))
                        op = " LIKE ";

                    // The index counter - cConstrNbr starts at 0, while the name uses the
                    // pre-incremented counter. With no compounds, the first name is @PAR1; after
                    // two compound parameters, it is @PAR3.
                    cons[counter - cConstrNbr] = "(" +
                        vc.DbMap.Table + "." + vc.DbMap.Column + op +
                        "@PAR" + (++counter) + ")";
                    Util.AddParameter(command, "@PAR" + counter.ToString(), vc.ConstVal, vc.Property.PropertyType);
                }
                
                sql.Append(String.Join(" AND ", cons));
            }
        }

        /// <summary>
        /// Properties of type object are skipped. String properties sort on CAST(... AS
        /// VARCHAR(30)), so only their first 30 characters decide the order.
        /// </summary>
        private void OrderBy(StringBuilder sql)
        {
            // Order by
            if (_orders.Count > 0)
            {
                // emitted counts only entries actually written, so a skipped first entry still
                // lets the next one open ORDER BY.
                int emitted = 0;
                for (int i = 0; i < _orders.Count; i++)
                {
                    Order o = (Order)_orders[i];
                    if (o.Property.PropertyType == typeof(System.Object))
                        continue;
                    
                    string colName = o.ColName;
                    if(o.Property.PropertyType == typeof(string))
                        colName = String.Format("CAST({0} AS VARCHAR(30))", o.ColName);
                    // Only the first emitted order entry emits ORDER BY; the rest are appended
                    // with commas.
                    if (emitted++ < 1)
                        sql.Append(String.Format(" ORDER BY {0} {1}", colName, (o.Descending ? "DESC" : "ASC")));
                    else
                        sql.Append(String.Format(", {0} {1}", colName, (o.Descending ? "DESC" : "ASC")));
                }
            }

        }

    }
}
