/*
 * Turns parsed command-line switches into the settings object used by InstallAddon.
 * InstallAddon.ParseConnectionStringArguments later fills in defaults and may write back into
 * ConnectionString and IntegratedWindowsUser.
 */
using DradeVik.Tplus.Application;

namespace TachoPlus.DbConfigLib.DbTmaps
{
    public class InstallAddonArguments
    {
        public bool DoCreateAddonConfigStub { get; set; }
        public string PathToConfigStub { get; set; }
        public bool DoInstall { get; set; }
        public string PathToAddonFileOrDirectory { get; set; }
        public string PathToLogFile { get; set; }

        public string ConnectionString { get; set; }
        public bool Integrated { get; set; }
        public string IntegratedWindowsUser { get; set; }
        public bool? SaIntegrated { get; set; }
        public string SaUserId { get; set; }
        public string SaUserPassword { get; set; }

        /// <summary>
        /// Null means no version check was requested.
        /// </summary>
        public int? DbTmapsCheckVersion { get; set; }

        public bool IsSqlServerVersionSmaller2008 { get; set; }
        public bool IsSqlServerVersionSmaller2012 { get; set; }
        public bool IsSqlServerLocal { get; set; }


        /// <summary>
        /// Switches that only need to be present become true whatever their value. A
        /// -DbTmapsCheckVersion value that is not an integer becomes 1. For -conn, -sa_uid and
        /// -sa_pwd the value "true" is ignored and the property stays null, so defaults apply.
        /// -integrated keeps its value as the Windows user, and "true" is resolved to the current
        /// user later. SaIntegrated is true only for the exact text "true", false for any other
        /// value, and null when the switch is absent.
        /// </summary>
        public static InstallAddonArguments GetInstallerFromCommandLineArguments(Arguments cmdArgs)
        {
            var args = new InstallAddonArguments();
            args.DbTmapsCheckVersion = null;
            if (cmdArgs["DbTmapsCheckVersion"] != null)
            {
                if (int.TryParse(cmdArgs["DbTmapsCheckVersion"], out int result))
                {
                    args.DbTmapsCheckVersion = result;
                }
                else
                {
                    args.DbTmapsCheckVersion = 1;
                }

            }

            if (cmdArgs["IsSqlServerVersionSmaller2008"] != null)
            {
                args.IsSqlServerVersionSmaller2008 = true;
            }

            if (cmdArgs["IsSqlServerVersionSmaller2012"] != null)
            {
                args.IsSqlServerVersionSmaller2012 = true;
            }

            if (cmdArgs["IsSqlServerLocal"] != null)
            {
                args.IsSqlServerLocal = true;
            }

            if (cmdArgs["CreateAddonConfigStub"] != null)
            {
                args.DoCreateAddonConfigStub = true;
                args.PathToConfigStub = cmdArgs["CreateAddonConfigStub"];
            }
            else
            {
                args.DoCreateAddonConfigStub = false;
            }

            if (cmdArgs["installAddon"] != null)
            {
                args.DoInstall = true;
                args.PathToAddonFileOrDirectory = cmdArgs["installAddon"];
            }
            else
            {
                args.DoInstall = false;
            }

            args.PathToLogFile = cmdArgs["log"];

            if (cmdArgs["conn"] != null && cmdArgs["conn"] != "true")
            {
                args.ConnectionString = cmdArgs["conn"];
            }

            if (cmdArgs["integrated"] != null)
            {
                args.Integrated = true;
                args.IntegratedWindowsUser = cmdArgs["integrated"];
            }
            else
            {
                args.Integrated = false;
            }

            if (cmdArgs["sa_integrated"] != null)
            {
                args.SaIntegrated = cmdArgs["sa_integrated"].Equals("true");
            }

            if (cmdArgs["sa_uid"] != null && cmdArgs["sa_uid"] != "true")
            {
                args.SaUserId = cmdArgs["sa_uid"];
            }

            if (cmdArgs["sa_pwd"] != null && cmdArgs["sa_pwd"] != "true")
            {
                args.SaUserPassword = cmdArgs["sa_pwd"];
            }
            return args;
        }
    }

}
