using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TachoPlus.DbConfigLib
{
    /// <summary>
    /// A path on a mapped network drive (Z:\...) as its UNC path (\\server\share\...), which the
    /// database server, running under another account, can reach.
    /// </summary>
    public static class MappedDriveResolver
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// The UNC path of path; success tells whether the drive was a mapped one. Other paths (and
        /// every path off Windows) come back as they are.
        /// </summary>
        public static string ResolveToUNC(string path, out bool success)
        {
            success = false;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
                return path;

            var remoteName = new StringBuilder(512);
            int length = remoteName.Capacity;
            if (WNetGetConnection(path.Substring(0, 2), remoteName, ref length) != 0)
                return path;

            success = true;
            return Path.Combine(remoteName.ToString(), path.Substring(2).TrimStart('\\'));
        }
    }
}
