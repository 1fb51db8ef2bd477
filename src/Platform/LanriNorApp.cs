using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Components;

namespace GalviDex.Platform
{
    /// <summary>
    /// The application: starts logging, error handling, the database and language, the settings,
    /// the licence proxy, the kernel, the logon and the main window, and shuts them down in order.
    /// </summary>
    public class LanriNorApp : DrabeRel
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static WTAppArguments Arguments { get; private set; }

        [STAThread]
        public static int Main(string[] args)
        {
            WTNLogger.ConfigureDefault();
            WTNLogger.ConfigureForLanriNor();
            log.Info($"Starting {ApplicationProperties.ProductTitle}, log configuration: {WTNLogger.Origin}");

            Application.EnableVisualStyles();
            var exceptionHandler = new WTAppExceptionHandler("An unexpected error has occurred.");
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += exceptionHandler.OnUIThreadException;
            AppDomain.CurrentDomain.UnhandledException += exceptionHandler.OnNonUIThreadException;

            try
            {
                Arguments = ArgumentParser.Parse<WTAppArguments>(args);
                if (Arguments == null)
                    return 0;

                Start();
                Application.Run(MainAppForm);
                return 0;
            }
            catch (Exception e)
            {
                log.Error("The start failed: {0}", e);
                WTAppExceptionHandler.ProcessException(e, "LanriNor could not be started.", true);
                return 1;
            }
            finally
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Everything up to the main window; the window is left in MainAppForm for Application.Run.
        /// </summary>
        protected static void Start()
        {
            InitializeAppContext(Arguments.user, WTLanguage.WTTECH_APPCODE);
            InitializeSynchronous(nameof(LanriNorApp), WTLanguage.WTTECH_APPCODE, true);
            log.Info($"Database: {WTDP}, language: {WTLang?.AppName}");

            LocalSettings.GetInstance();
            WTLicenseProxy.LicenseProxy = new WiBuLicenseProxy();

            var mainForm = new frmMain();
            WTForms.MainAppForm = mainForm;
            MainAppForm = mainForm;
        }

        protected static void Shutdown()
        {
            log.Info("Shutting down");
            DisposeNinject();
            WTDP?.CloseConnection();
            LanriNorDataProvider?.CloseConnection();
            NLog.LogManager.Shutdown();
        }
    }
}
