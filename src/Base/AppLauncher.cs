using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using NLog;

namespace GalviDex.Base
{
    /// <summary>
    /// Generic base class for launching console executables with parameters
    /// </summary>
    public class AppLauncher
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A null appPath means the application root directory. An empty string is kept as it is.
        /// Launchers that override AppPath ignore this value.
        /// </summary>
        public AppLauncher(string appPath = null)
        {
            AppPath = appPath ?? WTIO.DrabeRelRootDirectory;
        }
        /// <summary>
        /// Path of external assembly to launch
        /// </summary>
        public virtual string AppPath { get; protected set; }
        /// <summary>
        /// Helper static function to launch an external executable and return after it exits
        /// </summary>
        /// <param name="appPath">Path to executable to launch</param>
        /// <param name="cmdLine">Command line parameters to launch executable with</param>
        /// <param name="waitForExit">If true, wait for the external executable to exit, otherwsie return immediatelly</param>
        /// <returns>Exit code of external executable after it exits</returns>
        public static int Launch(string appPath, string cmdLine, bool waitForExit, bool runAsAccessApp)
        {
            int exitCode;
            using (Process appLaunch = new Process())
            {
                try
                {
                    // Environment variables such as %ProgramFiles% are expanded before use. A null
                    // or empty path is left unchanged, and the failure it causes is wrapped below.
                    appPath = !string.IsNullOrEmpty(appPath) ?
                        Environment.ExpandEnvironmentVariables(appPath) :
                        appPath;

                    // Shell execution lets FileName be a document or database file opened by its
                    // associated program, not only an .exe.
                    appLaunch.StartInfo.UseShellExecute = true;
                    appLaunch.StartInfo.CreateNoWindow = false; //do not hide cmd window so that command line parameters can be initially displayed there

                    appLaunch.StartInfo.FileName = appPath;
                    appLaunch.StartInfo.Arguments = cmdLine;
                    // The working directory is the executable's own folder, so relative paths used
                    // by the launched program resolve there. For a bare name such as "SqlCmd.exe"
                    // this is an empty string.
                    appLaunch.StartInfo.WorkingDirectory = Path.GetDirectoryName(appPath);

                    //launch "real" execution with command prompt and after a successfull command execution exit
                    if (runAsAccessApp)
                        appLaunch.StartInfo.Arguments = "/cmd " + appLaunch.StartInfo.Arguments;

                    log.Info("Starting '{0}' within working directory '{1}'{2}{3}",
                        appPath, appLaunch.StartInfo.WorkingDirectory,
                        runAsAccessApp ? " as Access application" : "",
                        waitForExit ? " and waiting for exit" : "");
                    appLaunch.Start();
                    if (waitForExit)
                        appLaunch.WaitForExit();

                }
                catch (Exception ex)
                {
                    // Any start failure, including a missing file, surfaces as
                    // DrabeRelException with the path. Callers that check
                    // AppFileExists first avoid this.
                    throw new DrabeRelException(
                        "WTAppLauncher: an error has occured when trying to launch '" + appPath + "', see inner exception for details",
                        ex);
                }

                // Without waiting, the process is usually still running, so 0 is returned; 0
                // therefore does not mean success. With shell execution no process may be
                // associated, and HasExited then throws; that case also yields 0.
                try
                {
                    log.Info("Process launch finished, Process.HasExited={0}, returning ExitCode={1}(0x{1:x})",
                             appLaunch.HasExited,
                             appLaunch.HasExited ? appLaunch.ExitCode : 0);
                    //set exit code only already exited
                    return exitCode = appLaunch.HasExited ? appLaunch.ExitCode : 0;
                }
                catch (InvalidOperationException ioe)
                {
                    log.Info("Process launch finished, InvalidOperationException: {0}",
                        ioe.Message);
                    return exitCode = 0;
                }
            }
        }
        /// <summary>
        /// Launches defined executable with defined parameters
        /// </summary>
        /// <param name="cmdLineBase">Initial command line to append command line specified by the CmdLine property</param>
        /// <param name="waitForExit">If true, wait for exit of the launched executable, otherwise return immediatelly after launch</param>
        /// <returns>Exit code of launched executable after it exits</returns>
        public int LaunchApp(string cmdLineBase = "", bool waitForExit = true)
        {
            // Same argument order as LaunchWTApp: the base arguments, a space, then CmdLine. A
            // null CmdLine adds nothing.
            return Launch(AppPath, cmdLineBase + " " + CmdLine, waitForExit, IsAccessApplication);
        }
        protected bool IsAccessApplication
        {
            // Access files are detected by a case-sensitive extension check, so "x.MDB" does not
            // count. When it matches, Launch prefixes "/cmd" to the arguments.
            get { return AppPath.EndsWith(".mdb") || AppPath.EndsWith(".mde"); }
        }
        /// <summary>
        /// This tests the effective AppPath, including overrides. A bare file name is checked
        /// against the current directory, not the search path.
        /// </summary>
        public bool AppFileExists => File.Exists(AppPath);

        /// <summary>
        /// Command line parameters for launched executable
        /// </summary>
        /// <remarks>
        /// It is defined as virtual auto property with cmd line parameters not passed in the constructor for the reason that
        /// derived classes can derive virtual getter to overridden for the result of a method and/or for manipulation of the
        /// base class cmd line parameters before returning them
        /// </remarks>
        public virtual string CmdLine { get; set; }
    }
}
