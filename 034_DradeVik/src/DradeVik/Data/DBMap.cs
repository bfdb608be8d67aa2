using System;

namespace DradeVik.Data
{
    /// <summary>
    /// Maps an entity class, property or constructor parameter to a database, table and column.
    /// The reflection readers (033 SqlComponents/SelectionRule, 014 DBCreator/ArchiveView) read
    /// Schema, Table, Column and Constraint; Constraint carries index and key hints such as
    /// "PRIMARY, AUTOINCREMENT_0_1", "UNIQUE" or "REFERENCES t_actuators#ix_actuator".
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class DBMap : Attribute
    {
        public DBMap(string dbName, string tableName, string columnName = null, string indexName = null)
        {
            Schema = dbName;
            Table = tableName;
            Column = columnName;
            Constraint = indexName;
        }

        public string Schema { get; }
        public string Table { get; }
        public string Column { get; }
        public string Constraint { get; }
    }
}
