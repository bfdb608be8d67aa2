using System.Data.SqlClient;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The Tima terminal displays (t_timaterminaldisplay, DradeVik.Tplus.Entities.TimaTerminalDisplay).
    /// Only the upgrader's table step is here.
    /// </summary>
    public static class TimaTerminalDisplayLoader
    {
        /// <summary>
        /// Adds the row version (TimaTerminalDisplay.Stamp), by which a terminal sees a changed display.
        /// </summary>
        public static void AddStampColumn(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_timaterminaldisplay') AND name = '{TimaTerminalDisplay.StampColumnName}')
                    ALTER TABLE t_timaterminaldisplay ADD {TimaTerminalDisplay.StampColumnName} timestamp NOT NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }
    }
}
