/*
 * Serializable record holding a table name and a table version as character arrays. DBMap
 * attributes map it to the t_versions table, and the name column is marked with the PRIMARY index.
 */
using System;
using DradeVik.Data;

namespace DradeVik.Tplus.Entities
{
    [Serializable()]
    [DBMap("tplus", "t_versions", null)]
    public class SysTable
    {
        char[] _tblName;
        char[] _tblVersion;

        [DBMap(dbName: "tplus_sys", tableName: "t_versions", columnName: "tbl_name", indexName: "PRIMARY")]
        public char[] Table
        {
            // The getter returns the stored array itself, so a caller that changes its elements
            // changes this record too.
            get { return _tblName; }
            set { _tblName = value; }
        }
        [DBMap(dbName: "tplus_sys", tableName: "t_versions", columnName: "tbl_version")]
        public char[] Version
        {
            get { return _tblVersion; }
            set { _tblVersion = value; }
        }
    }
}
