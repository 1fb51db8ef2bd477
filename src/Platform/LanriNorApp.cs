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
    public class LanriNorApp : WTTechApplication
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static WTAppArguments Arguments { get; private set; }
        public static WTEntities.Workstation Workstation { get; private set; }
        public static bool IsMultiSiteMode { get; set; }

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
                var arguments = ArgumentParser.Parse<WTAppArguments>(args);
                if (arguments == null)
                    return 0;

                if (!Start(arguments))
                    return 1;
                RunMainWindow(MainAppForm);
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
        /// False when no user logs on.
        /// </summary>
        protected static bool Start(WTAppArguments arguments)
        {
            Arguments = arguments;
            InitializeAppContext(Arguments.user, WTLanguage.WTTECH_APPCODE);
            InitializeSynchronous(nameof(LanriNorApp), WTLanguage.WTTECH_APPCODE, true);
            log.Info($"Database: {WTDP}, language: {WTLang?.AppName}");

            var localSettings = LocalSettings.GetInstance();
            WTLicenseProxy.LicenseProxy = new WiBuLicenseProxy();
            InitNinject(new Business.BusinessModule(), new UserAccess.AccessProviderModule());
            DxSearchLocator = new Search.DXSearchLocator();
            DxDashboardDataProvider = WTEntities.DXDashboardDataProvider.Instance;
            WTForm.EntityBrowserLocator = new Search.EntityBrowserLocatorService();
            new PluginsLoader().LoadPluginTypes(typeof(WTPlugins.ICustomDataControl));

            appUser = LogOn(localSettings);
            if (appUser == null)
                return false;
            WTUserId = appUser.AppUserId;
            localSettings.PreviousUser = appUser.Name;
            TempSettings.GetInstance().UserName = appUser.Name;
            TempSettings.GetInstance().WTGUID = Guid.NewGuid().ToString();
            AppUserSettings.GetInstance().ReRead(WTDP, appUser.AppUserId);
            AppUserSelections.GetInstance().ReRead(WTDP, appUser.AppUserId);
            WTEntities.Site.FixSavedSiteNr();
            Workstation = WTEntities.Workstation.GetCurrentWorkstation(WTEntities.Site.CurrentNr);
            log.Info($"User {appUser.Name} logged on at {Workstation?.Name}, site {WTEntities.Site.CurrentNr}");

            var mainForm = new frmMain();
            WTForms.MainAppForm = mainForm;
            MainAppForm = mainForm;
            return true;
        }

        /// <summary>
        /// Runs the main window until it is closed. Under Mono an exception thrown in a timer's tick
        /// leaves Application.Run instead of reaching Application.ThreadException: it is reported the
        /// same way, and the window runs on unless the report ended the program.
        /// </summary>
        protected static void RunMainWindow(Form mainForm)
        {
            do
            {
                try
                {
                    Application.Run(mainForm);
                    return;
                }
                catch (Exception e)
                {
                    Application.OnThreadException(e);
                }
            } while (!mainForm.IsDisposed);
        }

        /// <summary>
        /// The user named by -u, or the previous one: after a Windows logon (UseWinLogon) the user
        /// of that name; otherwise the logon dialog asks for the password unless it is empty.
        /// </summary>
        private static WTEntities.AppUser LogOn(LocalSettings localSettings)
        {
            string name = Arguments.user ?? localSettings.PreviousUser;
            if (localSettings.UseWinLogon)
            {
                using (var winLogon = new WinUserLogonForm(name ?? Environment.UserName, 3, true, new DummyFormTranslator()))
                {
                    winLogon.ShowDialog();
                    if (!winLogon.IsLogonSuccessful)
                        throw new DrabeRelException($"Windows logon failed: {winLogon.ErrorMessage}");
                    return WTEntities.AppUser.GetUserByName(WTDP, winLogon.UserName.Trim());
                }
            }

            var user = string.IsNullOrWhiteSpace(name) ? null : WTEntities.AppUser.GetUserByName(WTDP, name.Trim());
            if (user != null && user.IsPasswordValid(string.Empty))
                return user;
            using (var logon = new frmLogon(WTDP, name, 3))
                return logon.ShowDialog() == DialogResult.OK ? logon.LoggedOnUser : null;
        }

        protected static void Shutdown()
        {
            log.Info("Shutting down");
            if (appUser != null)
            {
                // After the pending window save, whether it succeeded or not.
                ((IAsyncResult)StorableWindow.PendingSave).AsyncWaitHandle.WaitOne();
                AppUserSettings.GetInstance().WriteToDB(WTDP, appUser.AppUserId);
                AppUserSelections.GetInstance().WriteToDB(WTDP, appUser.AppUserId);
            }
            DisposeNinject();
            WTDP?.CloseConnection();
            LanriNorDataProvider?.CloseConnection();
            NLog.LogManager.Shutdown();
        }
    }
}
