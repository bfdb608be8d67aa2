/*
 * Caches the user-defined properties (t_props) and their values (t_prop_values) in one DataSet,
 * and writes edits back through adapters whose commands SqlCommandBuilder derives from the select
 * statements. The table accessors load the data lazily on first use. Save and the SqlException
 * path both end with the cache matching what was last read or written.
 */
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Queries
{
    public class PropSet
    {
        /// <summary>
        /// Caps how many rows of t_props are selected with ix_prop above 0.
        /// </summary>
        public const int NUSERPROPS = 5;



        private DataSet _dataSet;
        private string _connectionString;

        /// <summary>
        /// Values with ix_prop_value 0 or below are left out. The rest are ordered by prop, then
        /// name.
        /// </summary>
        private const string PropsValuesSql = "select ix_prop_value,prop,name from t_prop_values where ix_prop_value > 0 order by prop,name";

        private static string GetPropsSql() { return "select top " + NUSERPROPS + " ix_prop,name from t_props where ix_prop > 0"; }

        public PropSet(string connectionString)
        {
            _dataSet = new DataSet();
            _connectionString = connectionString;
        }

   
        public void Load()
        {
            // Clear removes the rows but keeps the table definitions, so the fills below refill
            // the same tables.
            _dataSet.Clear();
            using (var conn = new SqlConnection(_connectionString))
            {
                using (var propValAdapter = new SqlDataAdapter(PropsValuesSql, conn))
                {
                    propValAdapter.Fill(_dataSet, "t_prop_values");
                }
                using (var propsAdapter = new SqlDataAdapter(GetPropsSql(), conn))
                {
                    propsAdapter.Fill(_dataSet, "t_props");
                }
            }
        }


        /// <summary>
        /// Writes deleted prop values first, then props, then the remaining prop values. Returns the rows changed, or -1 when SQL Server error
        /// 547 (a foreign key conflict) rejects a delete; then the data is reloaded so the edits
        /// are dropped.
        /// </summary>
        public int Save()
        {
            try
            {
                using (var conn = new SqlConnection(_connectionString))
                {
                    SqlDataAdapter propValAdapter = new SqlDataAdapter(PropsValuesSql, conn);
                    SqlDataAdapter propsAdapter = new SqlDataAdapter(GetPropsSql(), conn);

                    // The builders are not used directly, but they supply the insert, update and
                    // delete commands that Update needs on each adapter.
                    SqlCommandBuilder b1 = new SqlCommandBuilder(propValAdapter);
                    SqlCommandBuilder b2 = new SqlCommandBuilder(propsAdapter);

                    // The first Update sends only the value rows in Deleted state. Update accepts
                    // those rows, so the third Update sends only the remaining inserted and
                    // modified values.
                    return propValAdapter.Update(_dataSet.Tables["t_prop_values"].Select(null, null, DataViewRowState.Deleted))
                        + propsAdapter.Update(_dataSet, "t_props") + propValAdapter.Update(_dataSet, "t_prop_values");
                }
            }
            catch (SqlException ex)
            {
                // The cache is reloaded for any SqlException, so pending edits are discarded
                // whether the method then returns -1 or rethrows.
                Load();
                if (ex.Number == 547) //foreign key conflict, delete could not be perfomed
                    return -1;
                throw;
            }
            finally
            {
                // This runs on every exit, so after a successful write any rows still marked as
                // changed are accepted too.
                _dataSet.AcceptChanges();
            }
        }

        public DataSet DataSet
        {
            get { CheckLoad(); return _dataSet; }
        }

        /// <summary>
        /// Table with props
        /// </summary>
        public DataTable Props
        {
            get { CheckLoad(); return _dataSet.Tables["t_props"]; }
        }

        /// <summary>
        /// Table with prop values
        /// </summary>
        public DataTable PropValues
        {
            get  { CheckLoad(); return _dataSet.Tables["t_prop_values"]; }
        }

        /// <summary>
        /// ix_prop is unboxed as long, so the column must be bigint. A row without that column
        /// throws.
        /// </summary>
        public long GetKey(DataRow propRow)
        {
            return (long)propRow["ix_prop"];
        }

        /// <summary>
        /// Loads only while the DataSet has no tables. Once Load has created them, the accessors
        /// reuse the cache, and a refresh needs an explicit Load call.
        /// </summary>
        private void CheckLoad()
        {
            if (_dataSet.Tables.Count < 1)
                Load();
        }
    }

}
