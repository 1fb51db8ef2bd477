using System;
using System.ComponentModel;

namespace GalviDex.Base
{
    public struct WTConst
    {
        // --- lanrinor root path and other fixed path ---
        public const string GalviDex_root = "C:\\Program Files\\LanriNor";

        // --- file names and extensions ---
        public const string LanriNorExeName = "LanriNor.exe";
        /// <summary>
        /// File names are joined with install or data directories elsewhere, so they carry no path.
        /// </summary>
        public const string LanriNorName = "LanriNor.mde";
        public const string LanriNorDBName = "WTData.mdb";
        public const string LanriNorCatalogName = "WTData";
        public const string WinNCDBName = "WinData.mdb";
        public const string WinNCCatalogName = "WNCData";
        public const string LanriNorSystemDBName = "system.mdw";

        public const string WTLangDBName = "WTLang.mdb";
        public const string WTLangJsonName = "WTLang.json";

        /// <summary>
        /// External tools are named relative to the install directory, because they ship beside it
        /// and are not found through the registry.
        /// </summary>
        public const string WTReportingAppPath = "WT-Reporting\\WT-Reporting.exe"; // hardcoded because WT-Reporting is an external app
        public const string WTReportingStiSettingsName = "WT-Reporting.Sti.Settings.xml";

        public const string WTExpertsAppPath = "WTExperts.exe"; // hardcoded because WT-Experts is an external app
        public const string WTProcessAppPath = "WT-Process.exe"; // hardcoded because WT-Process is an external app        
        public const string WTRCToolApp = "RCTool.exe";
        public const string WTShape = "WTShape.exe";
        public const string WTDXFGenerator = "WTDxfGenerator.exe";
        public const string WTPresettingTool = "WTPresettingTool.exe";
        public const string WTDBCompact = "WT-DBCompact.exe";

        public const string DxDashboardApp = "DxDashboardApp.exe"; // hardcoded because WT-DxDashboardApp is an external app

        public const string DBManagerDirName = "DBManager";
        public const string DBManagerAppName = "DBManager.exe";

        public const string WTIniFileName = "WTCFG.INI";

        public const string DXFExtension = ".dxf";

        // DBMeta file name in DBManager directory
        public const string DBMETA_FILE_RELPATH = "DBManager\\LanriNor_dbdef.xml";   


        // Portals
        public const string PortalDirName = "Portals";
        public const string PortalXmlFileName = "Portal.xml";

        /// <summary>
        /// This is relative to a hive, unlike the HKEY-prefixed roots below. It is opened with a
        /// registry base key, not a full path.
        /// </summary>
        public const string PortalRegistryKey = "SOFTWARE\\LanriNor\\Portals";

        public const string PortalRegistryDirValueName = "InstallDir";


        // WinNC
        public const string WinNCName = "WinNC.mde";

        public const string PluginsRelDir = "Plugins";   // relative path to searching plugins

        // default account
        public const string DEFAULT_USERID = "Admin";
        public const string DEFAULT_ROLEID = "Admins";
        public const string DEFAULT_UROLEID = "Users";

        // --- W I N   T O O L ---

        // bases of rgistry keys
        public const string HKCU_RegistryKey = "HKEY_CURRENT_USER";
        public const string HKLM_RegistryKey = "HKEY_LOCAL_MACHINE";
        public const string HKU_RegistryKey = "HKEY_USERS";

        // partial registry paths
        public const string C_GalviDex_RegistryRootKey = "Software\\LanriNor";
        /// <summary>
        /// Full paths start with the hive name, so they are meant for APIs that parse a full key
        /// path such as Registry.GetValue.
        /// </summary>
        public const string C_GalviDex_SystemWideRegistryRoot = "HKEY_LOCAL_MACHINE\\" + C_GalviDex_RegistryRootKey;

        public const string C_GalviDex_RegistryRoot = "HKEY_CURRENT_USER\\" + C_GalviDex_RegistryRootKey;
        public const string WTTech_RegistryRoot = C_GalviDex_RegistryRoot + "\\WT-Tech";
        public const string WTProcess_RegistryRoot = C_GalviDex_RegistryRoot + "\\WT-Process";
        public const string WTToolExport_RegistryRoot = C_GalviDex_RegistryRoot + "\\WT-ToolExport";
        public const string WTToolExportTemp_RegistryRoot = C_GalviDex_RegistryRoot + "\\WT-ToolExport\\Settings\\Temp";
        public const string LanriNor_RegistryRoot = C_GalviDex_RegistryRoot + "\\LanriNor";
        public const string WTReporting_RegistryRoot = C_GalviDex_RegistryRoot + "\\WT-Reporting";
        public const string WTReportingReports_RegistryRoot = WTReporting_RegistryRoot + @"\Reports";
        public const string WT_SearchLib_RegistryRoot = C_GalviDex_RegistryRoot + @"\WT-SearchLib";

        public const string LanriNorApp_RegistryKey = "WTAppPath";
        public const string WTInstallDir_RegistryKey = "WTInstallDir";

        // registry for WinNC
        public const string WinNC_RegistryRoot = C_GalviDex_RegistryRoot + "\\WinNC";

        // registry for WT license mode
        public const string WTLicenseMode_RegistryKey = "WTCompactMode";

        // registry values for winapp specific settings
        public const string WTAppSettings_RegistryRoot = LanriNor_RegistryRoot + "\\Settings";
        public const string WTTemp_RegistryRoot = LanriNor_RegistryRoot + "\\Settings\\Temp";

        /// <summary>
        /// {0} is filled with string.Format, for example with a user id, so a literal brace in a
        /// value would break the path.
        /// </summary>
        public const string WTAppUserSelections_RegistryRoot = LanriNor_RegistryRoot + "\\Selections\\{0}";

        public const string WTUserSettingsTemp_RegistryRoot = LanriNor_RegistryRoot + "\\Settings\\Temp";
        /// <summary>
        /// The same {0} user placeholder is used, giving one subkey per user.
        /// </summary>
        public const string WTUserSettings_RegistryRoot = LanriNor_RegistryRoot + "\\Settings\\Users\\{0}";  // registry values for specific user

        /// <summary>
        /// The trailing backslash lets callers append a value name directly.
        /// </summary>
        public const string WT_DataPaths_RegistryRoot = LanriNor_RegistryRoot + "\\Paths\\";

        // user specific settings in user key        
        public static readonly string WindowsUser = Environment.OSVersion.Platform == PlatformID.Win32NT ? System.Security.Principal.WindowsIdentity.GetCurrent()?.User?.ToString() : null; //A path base for watching changes by other parts of LanriNor (no SID off Windows)
        /// <summary>
        /// A user's HKCU content is also visible under HKEY_USERS\&lt;SID&gt;, so watching here
        /// sees writes from other processes.
        /// </summary>
        public const string WindowReqWatcherUsersRegistryRoot = HKU_RegistryKey;   // The HKEY_USERS hive is monitored for changes done by other parts of the software (e.g. WinNC LanriNorCCItf)
        /// <summary>
        /// If the SID is null this path starts with a backslash and points at no user's key.
        /// </summary>
        public static readonly string WindowReqWatcherUsersRegistryPath = WindowsUser + "\\" + C_GalviDex_RegistryRootKey + "\\LanriNor\\WindowReq"; 

        // Lanrinor specific constants 

        // various unit converter constants
        public const float WTmmPerInch = 25.4f;
        /// <summary>
        /// Feet and meters convert by multiplying or dividing by this factor, for example 2 m *
        /// 3.28084 = 6.56168 ft.
        /// </summary>
        public const float WTfeetPerMeter = 3.28084f;       

        // floating point accurancy constants
        public const float FloatEpsilon = 0.0001f;

        // OLE object specifc
        public const int WTOLE_BLOBMaxSize = 256000;

        public const int MAX_CATALOGS = 100;
        private const string WT_RC_KEY_NAME = "RevisionTracking";
        private const string WNC_RC_KEY_NAME = "RevisionTracking";        

        /// <summary>
        /// A new instance is built on each read, so callers cannot share or change a stored value.
        /// </summary>
        public static DateTime DATETIME_MIN_VALUE { get { return new DateTime(1900, 1, 1); } }
        public static DateTime DATETIME_MAX_VALUE { get { return new DateTime(2999, 12, 31); } }

        public static readonly string CrLf = System.Environment.NewLine;

        // --- Operation benchmarking specific sonstants ---
        public const long OPERATION_TIME_THRESHOLD = 3000;       // above value long-run operation                

        /// <summary>
        /// One millisecond is 10,000 ticks of 100 ns each, so 3000 ms equals 30,000,000 ticks.
        /// </summary>
        public const int DATETIME_TICKS_IN_MS = 10000;

        /// <summary>
        /// These are custom numeric format strings, for example 12.5 prints as "12.50" and 1.2 as
        /// "1.200".
        /// </summary>
        public const string PRICE_FORMAT = "0.00";
        public const string WEIGHT_FORMAT = "0.000";

        /// <summary>
        /// Any value below zero cannot be a real owner number, so it can mark an unused slot.
        /// </summary>
        public const int UNUSED_OWNERNR = -1;               // value for unused ownernr in ownernr based sets

        // --- License mode specific constants ---
        public const int MaxNewToolsForCompact = 20;         // max number of new tools for compact mode
        public const int MaxToolsForCompact = 200;          // max number of tools for compact mode     

        // --- Online(PDF) help file name ---
        public const string HelpFileName = "lanrinor.chm";


        // --- Multiparameter Report specific constants ---

        public const string MACRO_PREFIX = "$(";
        /// <summary>
        /// A macro is written as $(Name), with this prefix and suffix around the name.
        /// </summary>
        public const string MACRO_SUFFIX = ")";


        // --- Taptronic specific constants ---
        public const short cWTDinNorm = 0;
        /// <summary>
        /// The codes are consecutive from 0, so they can index arrays sized by cWTDinFields.
        /// </summary>
        public const short cWTDinFSJ = 1;
        public const short cWTDinFSN = 2;
        public const short cWTDinFBJ = 3;
        public const short cWTDinFBN = 4;
        public const short cWTDinBNJ = 5;
        public const short cWTDinBNN = 6;
        public const short cWTDinBGN = 7;
        public const short cWTDinMMX = 8;
        public const short cWTDinMHX = 9;
        public const short cWTDinMFX = 10;
        public const short cWTDinMZX = 11;
        public const short cWTDinMWX = 12;
        public const short cWTDinSPJ = 13;
        public const short cWTDinSKJ = 14;
        public const short cWTDinDDJ = 15;
        /// <summary>
        /// This equals the count of the codes above; it must grow if a new code is added.
        /// </summary>
        public const short cWTDinFields = 16;               // fields for input

        // Timeout value(in milliseconds) for jetcomacte mdb syncronizations and check-ins
        public const int MdbSyncTimeout = 6000;
    }
}
