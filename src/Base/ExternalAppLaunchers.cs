using System.IO;
using System.Reflection;
using NLog;

namespace GalviDex.Base
{
    /// <summary>
    /// Lanrinor specialized launcher for LanriNor applications
    /// </summary>
    public class WTAppLauncher : AppLauncher
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Path to Access database used (currently both MDB and MDE are possible)
        /// </summary>
        protected string DBPath;

        /// <summary>
        /// Name of logged on LanriNor user
        /// </summary>
        protected string UserID;

        /// <summary>
        /// Current LanriNor UI language
        /// </summary>
        protected string Culture;

        //(LanriNor)launchers have to set the AppPath to the derived values of the launched applications with the according setters
        protected WTAppLauncher() : this("", null) { }

        /// <summary>
        /// Constructor of LanriNor functionality launcher
        /// </summary>
        /// <param name="appPath">Path of external (LanriNor) assembly to launch, also used as the "current" LanriNor assembly</param>
        /// <param name="dbPath">path of database to open with LanriNor functionality assembly (default is LanriNorMDEPath)</param>
        public WTAppLauncher(string appPath, string dbPath = null) : base(appPath)
        {
            // When no database path is given, the launcher falls back to WTIO.LanriNorMDEPath.
            DBPath = dbPath ?? (WTIO.LanriNorMDEPath);
        }
        /// <summary>
        /// Launches the functionality assembly
        /// </summary>
        /// <param name="cmdLineBase">Command line parameters to pass before the Lanrinor-specific command line parameters</param>
        /// <param name="userId">LanriNor user name of currently logged on user</param>
        /// <returns>Exit code of lanrinor executable</returns>
        public virtual int LaunchWTApp(string cmdLineBase, string userId)
        {
            return LaunchWTApp(cmdLineBase, userId, true);
        }
        /// <summary>
        /// UserID is stored before launching because the CmdLine getter reads it while the command
        /// line is built.
        /// </summary>
        protected int LaunchWTApp(string cmdLineBase, string userId, bool waitForExit)
        {
            UserID = userId;
            // cmdLineBase comes first, then a space, then CmdLine. CmdLine itself starts with a
            // space, so the two parts are separated by two spaces.
            return Launch(AppPath, cmdLineBase + " " + CmdLine, waitForExit, IsAccessApplication);
        }
        public override string CmdLine
        {
            // Culture stays null unless a derived class sets it, so the current UI culture is used
            // by default. Only the database path is quoted, so culture and user must not contain
            // spaces.
            get { return string.Format(" /dbpath:\"{0}\" /culture:{1} /user:{2}", DBPath, Culture ?? WTLanguage.CURRENT_UICULTURE, UserID); }
        }
    }
    /// <summary>
    /// Launcher for external stock applications of a storage place
    /// </summary>
    public class ExternalStockAppLauncher : AppLauncher
    {
        private readonly string UPlace;
        private readonly string U1;
        private readonly string U2;
        private readonly string U3;
        private readonly string U4;
        private readonly string UNr;
        private readonly string mid;
        private readonly string UID;
        private readonly string Amount;
        private readonly string ActionType;

        /// <summary>
        /// Null arguments other than _UPlace are stored as empty strings. The switch is then still
        /// emitted, but with no value, e.g. "/UNr" alone.
        /// </summary>
        public ExternalStockAppLauncher(string _UPlace, string _U1 = "", string _U2 = "", string _U3 = "", string _U4 = "", string _UNr = "", string _MID = "", string _UID = "", string _Amount = "", string _ActionType = "")
            : base(null)
        {
            UPlace = _UPlace;
            U1 = _U1 ?? "";
            U2 = _U2 ?? "";
            U3 = _U3 ?? "";
            U4 = _U4 ?? "";
            UNr = _UNr ?? "";
            mid = _MID ?? "";
            UID = _UID ?? "";
            Amount = _Amount ?? "";
            ActionType = _ActionType ?? "";
        }

        /// <summary>
        /// The executable is chosen by storage place. For example, UPlace "A" resolves to WTXSA.exe
        /// in the application root directory.
        /// </summary>
        public override string AppPath => Path.Combine(WTIO.DrabeRelRootDirectory, "WTXS" + UPlace + ".exe");
        /// <summary>
        /// Each value is glued to its switch without a separator or quotes. For example, U1 "3" and
        /// Amount "10" give "/L3 ... /Amount10", so values must not contain spaces.
        /// </summary>
        public override string CmdLine =>
            "/L" + U1 + " /R" + U2 + " /P" + U3 + " /T" + U4 + " /UNr" + UNr + " /MID" + mid + " /UID" + UID + " /Amount" + Amount + " /ActionType" + ActionType;
    }
}
