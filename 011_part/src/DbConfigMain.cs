/*
 * Routes the command-line arguments to one of three paths: printing help, installing an addon, or
 * configuring the database through a form. The first two attach to the parent process's console so
 * their output reaches the launching terminal. Only the addon installer sets a non-zero exit code;
 * the form path always ends with 0.
 */
using System;
using System.Runtime.InteropServices;
using TachoPlus.DbConfigLib.Forms;

class DbConfigMain
{
    /// <summary>
    /// Win32 value that tells AttachConsole to use the parent process's console.
    /// </summary>
    private const int ATTACH_PARENT_PROCESS = -1;

    [DllImport("kernel32.dll")]
    static extern bool AttachConsole(int dwProcessId);

    /// <summary>
    /// The result of AttachConsole is ignored, so a failure to attach is not reported.
    /// </summary>
    static void AttachConsole()
    {
        AttachConsole(ATTACH_PARENT_PROCESS);
    }

    [STAThread]
    static int Main(string[] args)
    {
        var arguments = new DradeVik.Tplus.Application.Arguments(args);
        int returnCode = 0;

        // Help and addon installation run in the console without opening the form
        if (arguments["help"] != null)
        {
            AttachConsole();
            PrintHelp();
        }
        else if (TachoPlus.DbConfigLib.DbTmaps.InstallAddon.IsInstallAddonArgumentPresent(arguments))
        {
            AttachConsole();
            returnCode = TachoPlus.DbConfigLib.DbTmaps.InstallAddon.Install(arguments);
        }
        else
        {
            // Convert.ToBoolean turns a null string into false, so an absent "user" argument
            // passes true. Any text other than "true" or "false" throws a FormatException.
            DbConfigForm frmConfig = new DbConfigForm(arguments["host"],
                !Convert.ToBoolean(arguments["user"]), true, null);

            if (arguments["showAllConfig"] != null)
            {
                frmConfig.ShowAllConfiguration = true;
            }

            if (arguments["supportermode"] != null)
            {
                frmConfig.SupporterMode = true;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.DoEvents();

            // A missing "silent" argument converts to false and shows the form. Silent mode saves
            // without starting a message loop.
            if (Convert.ToBoolean(arguments["silent"]))
            {
                frmConfig.Save();
                frmConfig.Close();
                frmConfig.Dispose();
            }
            else
            {
                System.Windows.Forms.Application.Run(frmConfig);
            }
        }
        // The exit code is stored in Environment.ExitCode and also returned from Main.
        Environment.ExitCode = returnCode;
        return returnCode;
    }

    static void PrintHelp()
    {
        Console.WriteLine(
            "DbConfig - Database configuration and addon installer for TachoPlus.\r\n" +
            " arguments:\r\n" +
            " [-showAllConfig] Allow create/edit multiple database connections \r\n" +
            " [-silent] Run without showing any GUI\r\n" +
            " [-host:sss] sss = Tries to get the configuration for the specified host\r\n" +
            " [-user] if specified edits the configuration for All Users\r\n" +
            " \r\n" +
            " [-supporterMode] will show buttons to do specific fixes, like fixing GNSS events\r\n" +
            TachoPlus.DbConfigLib.DbTmaps.InstallAddon.GetHelpText() + "\r\n");
    }
}
