/*
 * Holds the SQL connection, data store service and transaction that derived classes share; the
 * protected parameterless constructor lets a subclass create the object first and assign these
 * settable properties afterwards.
 */
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus
{
    public class ConnectionBase
    {
        public ConnectionBase(SqlConnection connection, DataStoreService datastoreservice, IDbTransaction transaction)
        {
            Connection = connection;
            DataStoreService = datastoreservice;
            Transaction = transaction;
        }

        protected ConnectionBase()
        {
        }

        public SqlConnection Connection { get; set; }
        public DataStoreService DataStoreService { get; set; }
        public IDbTransaction Transaction { get; set; }
    }
}
