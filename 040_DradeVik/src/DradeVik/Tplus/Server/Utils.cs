/*
 * Static helpers that copy one layout-defined object's fields into another through unmanaged
 * memory, parse enum names tolerantly, and send debug text to the client when running inside SQL
 * Server's CLR.
 */
using System;
using System.Runtime.InteropServices;

using Microsoft.SqlServer.Server;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Server
{
    public static class Utils
    {
        /// <summary>
        /// Copies y's fields into x by marshalling y into an unmanaged buffer of T's marshal size
        /// and reading it back into x. T needs a sequential or explicit layout for Marshal.SizeOf
        /// to succeed. x keeps its identity, so existing references see the new values.
        /// </summary>
        public static void ReplaceObject<T>(T x, T y) where T: class
        {
            if (x == null)
                throw new ArgumentNullException(nameof(x));
            if (y == null)
                throw new ArgumentNullException(nameof(y));

            var size = Marshal.SizeOf(typeof(T));
            var hold = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(y, hold, false);
                try
                {
                    Marshal.PtrToStructure(hold, x);
                }
                finally
                {
                    // Frees memory that StructureToPtr allocated for reference fields such as
                    // strings.
                    Marshal.DestroyStructure(hold, typeof(T));
                }
            }
            finally
            {
                // The buffer is freed whether or not the marshal calls succeed.
                Marshal.FreeHGlobal(hold);
            }
        }

        /// <summary>
        /// Spaces become underscores, then an exact name match is tried, then a case-insensitive
        /// one; for example, "night shift" matches a member NIGHT_SHIFT. On failure, result is
        /// default(T) and false is returned.
        /// </summary>
        public static bool EnumTryParse<T>(string strType, out T result)
        {
            string strTypeFixed = strType.Replace(' ', '_');
            if (Enum.IsDefined(typeof(T), strTypeFixed))
            {
                result = (T)Enum.Parse(typeof(T), strTypeFixed, true);
                return true;
            }
            else
            {
                foreach (string value in Enum.GetNames(typeof(T)))
                {
                    if (value.Equals(strTypeFixed, StringComparison.OrdinalIgnoreCase))
                    {
                        result = (T)Enum.Parse(typeof(T), value);
                        return true;
                    }
                }
                result = default(T);
                return false;
            }
        }

        /// <summary>
        /// Does nothing outside a SQL CLR context. Inside one, RAISERROR at severity 10 WITH NOWAIT
        /// sends "caller:txt" to the client immediately.
        /// </summary>
        public static void WriteLineDebug(string txt, string caller)
        {
            if (SqlContext.IsAvailable)
            {
                var cmd = new SqlCommand("RAISERROR(@msg,10,1) WITH NOWAIT");
                cmd.Parameters.Add("@msg", SqlDbType.NVarChar, -1).Value = $"{caller}:{txt}";
                SqlContext.Pipe.ExecuteAndSend(cmd);
            }
        }
    }
}
