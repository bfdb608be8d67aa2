using System;

namespace DradeVik.Data
{
    /// <summary>
    /// Maps an entity class, property or constructor parameter to a database table or column:
    /// schema (database) name, table name, optional column name and optional constraint text
    /// ("PRIMARY, AUTOINCREMENT_0_1", "UNIQUE", "REFERENCES t_table#ix_column").
    /// Read by reflection in SelectionRule/DataRelation (033) and by the DDL generator (014).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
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
