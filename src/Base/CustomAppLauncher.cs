using System;
using System.Reflection;
using NLog;

namespace GalviDex.Base
{
    //having a custom launcher with path to executable(previously : WTToolBase path but calculated and thus unreliable)
    //and optional parameters lead to one launcher class for each synchronization process of the WTVA part 1. (API calls)
    //and part 2. (Entity File modificaiton). Hence instantiate with neccessary paths for the respective applications
    //with optional command line switch for entity to deal with

    /// <summary>
    /// General launcher for LanriNorController-related entity applications
    /// </summary>
    public class CustomAppLauncher : AppLauncher
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CustomAppLauncher(string appPath)
            : base(appPath)
        {
        }
        /// <summary>
        /// A missing executable is logged as an error and skipped, not thrown.
        /// </summary>
        public void LaunchApp(bool waitForExit = true)
        {
            if (AppFileExists)
                LaunchApp("", waitForExit);
            else log.Error(AppPath + " is not found, skipping execution");
        }
    }
    /// <summary>
    /// Launcher for DXF Generator
    /// </summary>
    public class DXFGeneratorLauncher : CustomAppLauncher
    {
        private readonly string ConnString;

        public DXFGeneratorLauncher(string appPath, string connString) : base(appPath)
        {
            ConnString = connString;
        }
        public override string CmdLine 
        {
            // The connection string is passed unquoted. The setter throws, so CmdLine cannot be
            // assigned.
            get => "/ConnString:" + ConnString;
            set => throw new NotSupportedException();
        }
    }
    // Derived NIPE-entity launchers as those are expected to correspond to methods defined in the base class to define their CMD line arguments;
    // see comment of the CmdLine property in the base AppLauncher class

    /// <summary>
    /// Represents WT launchers of apps doing NL, Tool, Job, CutData, and WT nesting data data processing
    /// </summary>
    public class CustomEntityAppLauncher : CustomAppLauncher
    {
        private readonly int? EntityNr;
        private readonly string Path;
        /// <summary>
        /// Subclasses must override this. The base getter throws, but only when EntityNr is set,
        /// because CmdLine reads EntityName only then.
        /// </summary>
        protected virtual string EntityName => throw new NotSupportedException("EntityName must be defined explicitly");

        /// <summary>
        /// Protected, so only entity subclasses can be created. A null path means WTDataPaths.Temp.
        /// </summary>
        protected CustomEntityAppLauncher(string appPath, int? entityNr = null, string path = null)
            : base(appPath)
        {
            EntityNr = entityNr;
            Path = path ?? WTDataPaths.Temp;
        }
        public override string CmdLine
        {
            // Example: tool number 12 with path C:\t gives " /Tool:12 /Path:C:\t"; with a null
            // number it gives only " /Path:C:\t".
            get { return (EntityNr == null ? "" : $" /{EntityName}:{EntityNr}") + " /Path:" + Path; }
            set => throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Launcher for tool-related operations
    /// </summary>
    public class CustomToolAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName => "Tool";

        public CustomToolAppLauncher(string appPath, int? toolNr, string path = null)
            : base(appPath, toolNr, path)
        {
        }
    }
    /// <summary>
    /// Launcher for job-related operations
    /// </summary>
    public class CustomJobAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName => "Job";

        public CustomJobAppLauncher(string appPath, int? jobID, string path = null)
            : base(appPath, jobID, path)
        {
        }
    }
    /// <summary>
    /// Launcher for cutdata-related operations
    /// </summary>
    public class CustomCutDataAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName => "CutData";

        public CustomCutDataAppLauncher(string appPath, int? CutDataNr, string path = null)
            : base(appPath, CutDataNr, path)
        {
        }

    }
    /// <summary>
    /// Launcher for duplo-related operations
    /// </summary>
    public class CustomDuploAppLauncher : CustomEntityAppLauncher
    {
        protected override string EntityName => "Duplo";

        public CustomDuploAppLauncher(string appPath, int? duploId, string path = null)
            : base(appPath, duploId, path)
        {
        }
    }
}
