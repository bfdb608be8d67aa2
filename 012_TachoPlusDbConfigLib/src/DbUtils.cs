/*
 * Declares two enums: an upgrade status where Locked and Incompatible are negative, and SQL Server
 * error numbers given named constants.
 */
using System.Security.Principal;
using System.Data.SqlClient;
using System.Web;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using TachoPlus.Properties;
using System.Windows.Forms;
using TachoPlus.DbConfigLib._7zip;

namespace TachoPlus.DbConfigLib
{
    public enum DbUpgradeStatus
    {
        Locked = -2,
        Incompatible = -1,
        NeedsUpdate = 0,
        OK = 1
    }

    public enum SqlServerErrorCodes
    {
        DB_NOT_FOUND = 4060,
        LOGIN_FAILED_FOR_USER = 18456
    }
}
