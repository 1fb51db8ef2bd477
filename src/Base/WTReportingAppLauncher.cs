/*
 * Starts the reporting program without waiting, then saves its full command line under a
 * current-user registry value.
 */
using System.IO;
using Microsoft.Win32;

namespace GalviDex.Base
{
    /// <summary>
    /// LanriNor Reporting launcher
    /// </summary>
    public class WTReportingAppLauncher : WTAppLauncher
    {
        public WTReportingAppLauncher()
            : base(Path.Combine(WTIO.DrabeRelRootDirectory, @"WT-Reporting\WT-Reporting.exe"))
        { }

        public override int LaunchWTApp(string cmdLineBase, string userId)
        {
            // Returns 0 unless the program had already exited when Launch checked it.
            int exitCode = LaunchWTApp(cmdLineBase, userId, false);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\LanriNor\\WT-Reporting", "CommandLine", cmdLineBase + " " + CmdLine);
            return exitCode;
        }
    }
}
