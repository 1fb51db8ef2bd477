/*
 * Builds the command lines for programs started through WTAppLauncher: an expert instance, an
 * export variant of it, a shape parser and a tool presetting program. Each class keeps its
 * settings in fields set by its constructor and overrides CmdLine. The inherited launch methods
 * append CmdLine after a caller-given prefix and a space. The export launcher extends the expert
 * line through base.CmdLine instead of replacing it. The presetting launcher waits for its program
 * and turns a nonzero exit code into a localized error message box.
 */
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// Generic expert launcher
    /// </summary>
    public class WTExpertAppLauncher : WTAppLauncher
    {
        private readonly string TypeName;
        public WTExpertAppLauncher(string appPath, string typeName = "WTExperts.NET")
            : base(appPath)
        {
            TypeName = typeName;
        }
        /// <summary>
        /// Replaces the /dbpath, /culture and /user switches of WTAppLauncher completely. The
        /// constructor passes no database path, so DBPath becomes WTIO.LanriNorMDEPath, and it
        /// fills both /Application and /Database.
        /// </summary>
        public override string CmdLine
        {
            get { return " /Application:\"" + DBPath + "\" /Instance:" + TypeName + " /Database:" + DBPath; }
        }
    }
    /// <summary>
    /// Expert export launcher
    /// </summary>
    public class WTExportAppLauncher : WTExpertAppLauncher
    {
        private readonly string ExportPath;
        public WTExportAppLauncher(string appPath, string typeName, string exportPath)
            : base(appPath, typeName)
        {
            ExportPath = exportPath;
        }
        public override string CmdLine
        {
            // Builds on the expert line, so with type "T" and export path "C:\out" the result is
            // the expert switches followed by /Path:"C:\out".
            get { return base.CmdLine + " /Path:\"" + ExportPath + "\""; }
        }
    }
    /// <summary>
    /// Shape launcher
    /// </summary>
    public class WTShapeAppLauncher : WTAppLauncher
    {
        private readonly string TypeName;

        //settings for the shape dxf parsing behaviour
        private readonly string ShapePath;
        private readonly bool IgnoreCustomShape;
        private readonly bool SkipRunOfAppByFileExtension;

        private string IgnoreCustomShapeCmdParam
        {
            get { return IgnoreCustomShape ? " /IgnoreCustomShape" : ""; }
        }
        private string SkipRunOfAppByFileExtensionCmdParam
        {
            get { return SkipRunOfAppByFileExtension ? " /SkipRunOfAppByFileExtension" : ""; }
        }

        public WTShapeAppLauncher(string expertFileName, string typeName, string shapePath, bool ignoreCustomShape = false, bool skipRunOfAppByFileExtension = false)
            : base(expertFileName)
        {
            TypeName = typeName;
            ShapePath = shapePath;
            IgnoreCustomShape = ignoreCustomShape;
            SkipRunOfAppByFileExtension = skipRunOfAppByFileExtension;
        }
        public override string CmdLine
        {
            // Each flag adds its switch only when true; for example ignoreCustomShape true and
            // skipRunOfAppByFileExtension false give " /Instance:T /Path:p /IgnoreCustomShape".
            get { return " /Instance:" + TypeName + " /Path:" + ShapePath + IgnoreCustomShapeCmdParam + SkipRunOfAppByFileExtensionCmdParam; }
        }
        /// <summary>
        /// Does nothing when the file at AppPath is missing, and does not wait for exit, so the
        /// caller continues while the shape program runs.
        /// </summary>
        public void LaunchApp()
        { 
            if (AppFileExists)
                LaunchApp("", false);
        }
    }
    /// <summary>
    /// LanriNor launcher for WT tool that performs tool presetting
    /// </summary>
    public class WTPresettingAppLauncher : WTAppLauncher
    {
        private int CurrentNr { get; set; }
        private PresettingCallType callType { get; set; }
        private string PresetFileDef { get; set; }

        /// <summary>
        /// Plain concatenation with no separator added; presetFileDef "Mill" gives PresetDefs
        /// followed directly by "WTPS-Mill.xml".
        /// </summary>
        private string FullPresetFileDef => WTDataPaths.PresetDefs + "WTPS-" + PresetFileDef + ".xml";

        /// <summary>
        /// Constructor for presetting launcher planned to use after an event (post tool transfer)
        /// </summary>
        /// <param name="currentNr"></param>
        /// <param name="presetFileDef"></param>
        /// <param name="presettingCallType"></param>
        public WTPresettingAppLauncher(int currentNr = 0, string presetFileDef = "", PresettingCallType presettingCallType = PresettingCallType.ToolList)
            : base(Path.Combine(WTIO.DrabeRelRootDirectory, "WTPresettingTool.exe"))
        {
            CurrentNr = currentNr;
            callType = presettingCallType;
            PresetFileDef = presetFileDef;
        }

        /// <summary>
        /// With call type Tool and number 12 the line starts "-t 12 -PresetFormat", followed by the
        /// preset file and the folder of DBPath. DBPath is the MDE path here, since the constructor
        /// passes no database path.
        /// </summary>
        public override string CmdLine
        {
            get
            {
                // Only the Tool call type uses "-t"; every other type uses "-l". LanriNorAppPath is
                // the folder that contains the database file.
                return (callType == PresettingCallType.Tool ? "-t " : "-l ") +
                    $"{CurrentNr} -PresetFormat \"{FullPresetFileDef}\" -LanriNorAppPath \"{Path.GetDirectoryName(DBPath)}\"";
            }
        }
        /// <summary>
        /// Uses the protected overload with an empty user and waitForExit true, so the value
        /// returned is the program's real exit code rather than the 0 given for a still-running
        /// process. Zero means success; any other value, including -1 and positive codes, picks a
        /// message below.
        /// </summary>
        public void LaunchWithErrorRep()
        {
            int exitCode = LaunchWTApp("", "", true);

            if (exitCode != 0)
            {
                WTLanguage lang = WTLanguage.GetInstance("WTPS");
                // The switch has a default branch, so this placeholder is always replaced.
                string ExitCodeMsg = "Error";
                switch (exitCode)
                {
                    case -2:
                        ExitCodeMsg = string.Format(lang.GetMsgSafe(2, "Preset definition\n{0}\n not found!"), FullPresetFileDef);
                        break;
                    case -3:
                        ExitCodeMsg = string.Format(lang.GetMsgSafe(3, "Preset definition reading error!\n({0})"), FullPresetFileDef);
                        break;
                    case -4:
                        ExitCodeMsg = lang.GetMsgSafe(4, "Presetting output error!");
                        break;
                    case -5:
                        ExitCodeMsg = lang.GetMsgSafe(5, "DB access error!");
                        break;
                    case -6:
                        ExitCodeMsg = lang.GetMsgSafe(6, "DB data error!");
                        break;
                    case -7:
                        ExitCodeMsg = lang.GetMsgSafe(7, "Postprocessing command error!");
                        break;
                    default:
                        ExitCodeMsg = lang.GetMsgSafe(1, "Undefined general error!");
                        break;
                }
                WTForms.ShowErrorMessageBox(ExitCodeMsg);
            }
        }
    }
}
