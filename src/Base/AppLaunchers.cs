using System;
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// General launcher for arbitrary application (assumed by the associated file name)
    /// </summary>
    public class GenericAppLauncher : AppLauncher
    {
        /// <summary>
        /// The file is opened by its associated program through shell execution. CmdLine stays null
        /// unless the caller sets it.
        /// </summary>
        public GenericAppLauncher(string associatedFile)
            : base(associatedFile)
        { }
    }
    /// <summary>
    /// Lanrinor launcher for DBManager application
    /// </summary>
    public class DBManagerAppLauncher : AppLauncher
    {
        /// <summary>
        /// An empty path is kept rather than replaced by the application root (only null is
        /// replaced), so a derived class must set AppPath itself.
        /// </summary>
        public DBManagerAppLauncher(string dbManagerPath = "")
            : base(dbManagerPath)
        {
        }
    }
    /// <summary>
    /// LanriNor specific launcher for DBManager application
    /// </summary>
    public class WTDBManagerAppLauncher : DBManagerAppLauncher
    {
        /// <summary>
        /// Action to be launched in DBManager
        /// </summary>
        private string _action;
        /// <summary>
        /// Only "relink", "upgrade" and "clear" are accepted, compared case-sensitively. Anything
        /// else, including null, throws and leaves the previous action in place.
        /// </summary>
        public string Action
        {
            get { return _action; }
            set
            {
                if (value == "relink" || value == "upgrade" || value == "clear")
                    _action = value;
                else
                    throw new ArgumentException("Wrong value for DBManager action requested: " + value);
            }
        }
        /// <summary>
        ///  Flag for quite run of LanriNor (DBManager start indicators supress, that is).
        /// </summary>
        public bool RunQuiet;
        /// <summary>
        /// Path of DBManager application
        /// </summary>
        private static string DBManagerPath
        {
            // Resolves to <application root>\DBManager\DBManager.exe.
            get { return Path.Combine(Path.Combine(WTIO.DrabeRelRootDirectory, "DBManager"), "DBManager.exe"); }
        }
        #region generic action constructor and CmdLine getter
        /// <summary>
        /// Constructor for arbitrary DBManager action
        /// </summary>
        /// <param name="action"></param>
        /// <param name="runQuiet"></param>
        public WTDBManagerAppLauncher(string action, bool runQuiet) : base("")
        {
            // AppPath is replaced here because base only received an empty string. Assigning
            // Action validates it, so an invalid action makes the constructor throw.
            AppPath = DBManagerPath;
            Action = action;
            RunQuiet = runQuiet;
        }
        /// <summary>
        /// Command line command #parameters for DBmanager (bit odd syntax IMO, but works)
        /// </summary>
        public override string CmdLine =>
            string.Format("--wt \"{0}\" --action {1}{2}",
                WTIO.LanriNorMDEPath, Action, RunQuiet ? " -q" : "");
        #endregion generic action constructor and CmdLine getter

        /// <summary>
        /// Launch Relink action of DBManager application outside of DBManager launch or update
        /// </summary>
        /// <param name="runQuiet"></param>
        public static void Relink(string source = "", bool runQuiet = true, string execAppPathOnSuccess = "")
        { var LN = new WTDBManagerAppLauncher("relink", runQuiet);
            // source and execAppPathOnSuccess must not be null because .Length is read on them.
            // Empty ones are dropped, e.g. only " --log" remains. The launch does not wait, so the
            // exit code is not observed.
            LN.LaunchApp(
                (source.Length > 0 ? "--source \"" + source + "\"" : "") + " " +
                (execAppPathOnSuccess.Length > 0 ? "--exec \"" + execAppPathOnSuccess + "\"" : "") +
                " --log", false); }

        /// <summary>
        /// Upgrade passes --debuglog, whereas relink and clear pass --log. It also returns without
        /// waiting.
        /// </summary>
        public static void Upgrade(bool runQuiet = true)
        { var LN = new WTDBManagerAppLauncher("upgrade", runQuiet);
            LN.LaunchApp("--debuglog", false);
        }

        /// <summary>
        /// Returns right after starting DBManager. Any failure inside DBManager is not reported
        /// back here.
        /// </summary>
        public static void Clear(bool runQuiet = true)
        { var LN = new WTDBManagerAppLauncher("clear", runQuiet);
            LN.LaunchApp("--log", false); }
    }
    /// <summary>
    /// Generic launcher for SQL datatabase command line tool
    /// </summary>
    public class SQLCmdApplauncher : AppLauncher
    {
        // Sqlcmd command line tool and auth strings
        public const string MSSQL_CommandLineTool = "SqlCmd.exe";
        protected string ServerName;
        protected string DataBaseName;
        protected bool UseTrustedConnection;
        protected string UserId;
        protected string Password;

        /// <summary>
        /// By default this targets database WTData on the local server with Windows authentication.
        /// AppPath is the bare tool name, so the shell has to find SqlCmd.exe.
        /// </summary>
        public SQLCmdApplauncher(string serverName = "(local)", string dbName = "WTData", bool useTrustedConnection = true, string userId = "", string password = "")
            : base(MSSQL_CommandLineTool) {
            ServerName = serverName; DataBaseName = dbName; UseTrustedConnection = useTrustedConnection; UserId = userId; Password = password;
        }
        /// <summary>
        /// SQLCmd authentication string. 
        /// <see href="https://learn.microsoft.com/en-us/sql/tools/sqlcmd/sqlcmd-utility?view=sql-server-ver16">See for parameters</see>
        /// </summary>
        protected string AuthString => UseTrustedConnection ? " -E" : $" -U {UserId} -P {Password}";

        /// <summary>
        /// Escapes a name for use inside a bracketed SQL identifier
        /// </summary>
        protected static string QuoteIdentifier(string name) => (name ?? "").Replace("]", "]]");

        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL string literal
        /// </summary>
        protected static string QuoteLiteral(string value) => (value ?? "").Replace("'", "''");
    }
    /// <summary>
    /// LanriNor specific launcher for SQL datatabase command line tool for backup operations
    /// </summary>
    public class WTSQLCmdBackupAppLauncher : SQLCmdApplauncher
    {
        /// <summary>
        /// Auto property of backup operation target file
        /// </summary>
        public string BackupFilePath { get; protected set; }

        /// <summary>
        /// backupFilePath must not be null because .Length is read on it. An empty value gets a new
        /// temporary .bak path. SQL Server resolves the disk path on the server machine.
        /// </summary>
        public WTSQLCmdBackupAppLauncher(string serverName = "(local)", string dbName = "WTData", bool useTrustedConnection = true, string userId = "", string password = "", string backupFilePath = "")
            : base(serverName, dbName, useTrustedConnection, userId, password) {
            if (backupFilePath.Length == 0)
                BackupFilePath = WTIO.GetTempFilePath("bak");
            else BackupFilePath = backupFilePath;
        }
        /// <summary>
        /// Command line input to SQLCmd to perform database backup
        /// </summary>
        public override string CmdLine =>  
            $"{AuthString} -b -S \"{ServerName}\" -Q \"BACKUP DATABASE [{QuoteIdentifier(DataBaseName)}] TO DISK='{QuoteLiteral(BackupFilePath)}'\"";
    }
    /// <summary>
    /// LanriNor specific launcher for SQL datatabase command line tool for restore operations
    /// </summary>
    public class WTSQLCmdRestoreAppLauncher : WTSQLCmdBackupAppLauncher
    {
        /// <summary>
        /// Shares all fields with the backup launcher; only CmdLine differs. Pass the path of the
        /// backup file to read.
        /// </summary>
        public WTSQLCmdRestoreAppLauncher(string serverName = "(local)", string dbName = "WTData", bool useTrustedConnection = true, string userId = "", string password = "", string backupFilePath = "")
            : base(serverName, dbName, useTrustedConnection, userId, password, backupFilePath) { }

        /// <summary>
        /// Command line input to SQLCmd to perform database restore
        /// </summary>
        public override string CmdLine =>
            $"{AuthString} -b -S \"{ServerName}\" -Q \"RESTORE DATABASE [{QuoteIdentifier(DataBaseName)}] FROM DISK='{QuoteLiteral(BackupFilePath)}'\"";
    }

}
