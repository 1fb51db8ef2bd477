/*
 * Holds application-wide static state: the main and LanriNor data providers, the shared
 * WTLanguage, the Ninject kernel, search and dashboard hooks, and a startup timer. The synchronous
 * initialisers check a database path and build the LanriNor provider after waiting for its links.
 * They then switch to the provider for the "WTData" link when asked, open that connection, store
 * both providers and load the language for WTLangAppId. WTLangAppId must therefore be set before
 * IniWTL runs. The kernel is created once by InitNinject, must exist before GetInstance is used,
 * and is cleared by DisposeNinject so it can be created again.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base.UI;
using GalviDex.Base.Data;
using GalviDex.Base.UI.Search;
using NLog;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;
using Ninject.Parameters;

namespace GalviDex.Base
{
    // DrabeRel: Manages the WTLanguage and the WTDataProvider of the application.

    public class DrabeRel
    {
        /// <summary>
        /// The logger is named after the declaring type found through reflection, so every entry
        /// written here is tagged with DrabeRel's type.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// IniWTL reads this value, so it must be set first; InitializeSynchronous sets it itself,
        /// while InitializeArbitraryDBSynchronous relies on an earlier call.
        /// </summary>
        public static string WTLangAppId;
        public static int WTUserId;
        /// <summary>
        /// Each synchronous initialiser replaces this; it holds either the linked "WTData" provider
        /// or the LanriNor provider itself.
        /// </summary>
        public static WTDataProvider WTDP { get; set; } = null;
        private static readonly object WTLangMTLock = new object();
        private static WTLanguage _WTLang;
        /// <summary>
        /// Getter and setter lock the same object, so a read on one thread never interleaves with a
        /// write on another.
        /// </summary>
        public static WTLanguage WTLang
        {
            get { lock (WTLangMTLock) { return _WTLang; } }
            set { lock (WTLangMTLock) { _WTLang = value; } }
        }

        /// <summary>
        /// The protected setter means only this class or a subclass can assign the main form.
        /// </summary>
        public static WTForm MainAppForm { get; protected set; }
        
        public static IDXSearchLocator DxSearchLocator;
        public static IDXDashboardDataProvider DxDashboardDataProvider;

        /// <summary>
        /// The timer starts when the type is first initialised, so it measures from the first use
        /// of DrabeRel.
        /// </summary>
        public static readonly WTStopWatch AppTimer = WTStopWatch.GetRunning("STARTUP_TIME", true, NLogLevel.Trace);

        public static WTDataProvider LanriNorDataProvider;

        /// <summary>
        /// Returns a path to help file lanrinor.chm which must be located in the LanriNor directory
        /// </summary>
        public static string HelpFile => Path.Combine(WTIO.DrabeRelRootDirectory, "lanrinor.chm");

        /// <summary>
        /// Common initialization for all kinds of DrabeRel: the language application id is set
        /// </summary>
        protected static void InitializeAppContext(string user, string langAppId)
        {
            WTLangAppId = langAppId;
        }

        /// <summary>
        /// When retrieveConnectionFromLink is false, the returned provider and the out provider are
        /// the same object; any exception propagates to callers, which wrap it in
        /// DrabeRelException.
        /// </summary>
        private static WTDataProvider InitializeWTDataProvider(string dbPath, bool retrieveConnectionFromLink, out WTDataProvider lanriNorDataProvider)
        {
            // connection should be opened (if connection string is being retrieved from other data source)
            lanriNorDataProvider = InitializeLanriNorDataProvider(dbPath);
            // The LanriNor provider is always created first because the linked provider is obtained
            // from it.
            WTDataProvider connection = retrieveConnectionFromLink
                ? lanriNorDataProvider.GetInstanceForLink("WTData")
                : lanriNorDataProvider;
            // Only the returned connection is opened here.
            connection.OpenConnection();
            return connection;
        }

        /// <summary>
        /// Always follows the "WTData" link, and does not assign WTDP or LanriNorDataProvider or
        /// load the language.
        /// </summary>
        public static WTDataProvider InitializeDefaultWTDataProvider()
        {
            string dbPath = WTIO.LanriNorMDEPath;
            // The empty-path check comes first so its message differs from the later failure,
            // which names the path.
            if (string.IsNullOrEmpty(dbPath))
                throw new DrabeRelException($"Error! The database could not be found by the default LanriNor.mde path because it's empty. Check if LanriNor is installed properly.");
            WTDataProvider lanriNorDataProvider;
            try
            {
                lanriNorDataProvider = InitializeWTDataProvider(dbPath, true, out lanriNorDataProvider);
            }
            catch (Exception ex)
            {
                // Any failure, including a failed open, is wrapped with the original kept as the
                // inner exception.
                throw new DrabeRelException($"Error! The database could not be found by the default LanriNor.mde path ({dbPath}). Check if LanriNor is installed properly.", ex);
            }

            return lanriNorDataProvider;
        }

        /// <summary>
        /// Initiates a synchronous connection.
        /// </summary>
        protected static void InitializeSynchronous(string appId, string langAppId, bool retrieveConnectionFromLink = false)
        {
            // Set before anything else so that IniWTL below reads this id.
            WTLangAppId = langAppId;

            string dbPath = WTIO.LanriNorMDEPath;

            if (string.IsNullOrEmpty(dbPath))
            {
                DrabeRelException e = new DrabeRelException($"Error! The database could not be found by the default LanriNor.mde path because it's empty. Check if LanriNor is installed properly.");
                throw e;
            }

            try
            {
                WTDP = InitializeWTDataProvider(dbPath, retrieveConnectionFromLink, out var lanriNorDataProvider);
                // Kept so the LanriNor database provider stays reachable even when WTDP points at
                // the linked data source.
                LanriNorDataProvider = lanriNorDataProvider;
            }
            catch (Exception ex)
            {
                string msg = "An error has occured when initializing the datasource and establishing the connection synchronously";
                // Logs before rethrowing, so the error is recorded even if a caller swallows the
                // DrabeRelException.
                log.Error(msg + ":{0}", ex);
                DrabeRelException e = new DrabeRelException(msg, ex);
                throw e;
            }

            // Reached only after a successful connect; if connecting fails, WTLang keeps its
            // previous value.
            IniWTL();
            // WinForms requires this call before the first window is created; otherwise it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
        }

        /// <summary>
        /// Initiates a synchronous connection to an arbitrary database
        /// </summary>
        protected static void InitializeArbitraryDBSynchronous(string arbitraryDBPath, bool retrieveConnectionFromLink = false)
        {
            // Same steps as InitializeSynchronous, but with the given path instead of
            // WTIO.LanriNorMDEPath, and WTLangAppId is left unchanged.
            if (string.IsNullOrEmpty(arbitraryDBPath))
            {
                DrabeRelException e = new DrabeRelException("Error! The database could not be found for the specified path because an empty path is provided.");
                throw e;
            }

            try
            {
                WTDP = InitializeWTDataProvider(arbitraryDBPath, retrieveConnectionFromLink, out var lanriNorDataProvider);
                LanriNorDataProvider = lanriNorDataProvider;
            }
            catch (Exception ex)
            {
                string msg =
                    "An error has occured when initializing the datasource and establishing the connection synchronously";
                log.Error(msg + ":{0}", ex);
                DrabeRelException e = new DrabeRelException(msg, ex);
                throw e;
            }

            // Uses whatever WTLangAppId holds at this moment.
            IniWTL();
            Application.SetCompatibleTextRenderingDefault(false);
        }

        public static WTDataProvider InitializeLanriNorDataProvider(string dbPath)
        {
            // Blocks until Startup reports this database's links as actualized, so getLinkSource
            // and GetInstanceForLink see current links.
            Startup.WaitForAccessLinksActualized(dbPath);
            WTDataProvider lanriNorDataProvider = WTDataProvider.GetInstance(dbPath);
            log.Debug($"Connection opened, underlying datasource = '{lanriNorDataProvider.getLinkSource("WTData")}'");
            return lanriNorDataProvider;
        }

        /// <summary>
        /// Initiates the WTLanguage instance.
        /// </summary>
        private static readonly object WTLangLock = new object();
        /// <summary>
        /// The outer lock serialises the whole GetInstance-and-assign step; the WTLang setter then
        /// also takes WTLangMTLock.
        /// </summary>
        private static void IniWTL()
        {
            lock (WTLangLock)
            {
                WTLang = WTLanguage.GetInstance(WTLangAppId);
            }
        }

        /// <summary>
        /// Check whether the license supports WTRC on this machine
        /// </summary>
        public static bool IsWTRCEnabled => (WTLicenseProxy.IsToolLibraryLicenseValid || WTLicenseProxy.IsCNCArchiveLicenseValid) && WTLicenseProxy.IsRCToolLicenseValid;

        #region Ninject
        public static KernelBase Kernel { get; private set; }

        /// <summary>
        /// Kernel must already have been created by InitNinject.
        /// </summary>
        public static T GetInstance<T>(params IParameter[] parameters) => Kernel.Get<T>(parameters);

        public static void InitNinject(params INinjectModule[] modules)
        {
            // A second call without DisposeNinject throws rather than replacing the kernel and its
            // bindings.
            if (Kernel != null)
            {
                throw new InvalidOperationException("NInject kernel has been initialized already");
            }
            // With AllowNullInjection off, a binding that yields null causes an activation error
            // instead of injecting null.
            Kernel = new StandardKernel(new NinjectSettings { AllowNullInjection = false }, modules);
        }

        protected static void DisposeNinject()
        {
            if (Kernel != null)
            {
                // Disposing and then nulling the kernel lets InitNinject be called again later.
                Kernel.Dispose();
                Kernel = null;
            }
        }
        #endregion

        /// <summary>
        /// Checks if the Form exists by its Name
        /// </summary>
        /// <param name="formName">Form Name</param> 
        public static bool IsFormLoaded(string formName) => Application.OpenForms.Cast<Form>().Any(f => f.Name == formName);

        public DrabeRel()
        {

        }
    }
}
