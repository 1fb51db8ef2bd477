/*
 * Looks up translated captions, tooltips and numbered messages by application, object and name
 * through a provider shared by every instance. Each instance stores its application name and loads
 * its entries on construction. The first instance also reads the "LanguageIdentification" entry to
 * set the UI culture. Lookups for another application are passed to a pooled instance for that
 * name. Message helpers turn numbers or enum values into three-digit names, fall back to defaults,
 * and expand escaped line breaks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ADODB;
using System.Threading;
using System.Windows.Forms;
using NLog;
using GalviDex.Base.Annotations;

namespace GalviDex.Base
{
    public class WTLanguage : IWTLanguage
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Captured once when the type is initialized, so a later change to the thread culture is
        /// not reflected here.
        /// </summary>
        public static string CURRENT_UICULTURE = Thread.CurrentThread.CurrentUICulture.Name;

        private const string DEFAULT_CULTURE = "en-US";
        /// <summary>
        /// Built on first use only: design mode gets a dummy provider; otherwise a JSON source is
        /// used if it exists, else the MDB source, and either is wrapped in a cached provider after
        /// passing through the override hook.
        /// </summary>
        private static readonly Lazy<IWTLangEntriesProvider> defaultEntriesProviderLazy = new Lazy<IWTLangEntriesProvider>(() =>
        {
            if (WTForms.IsDesignMode)
                return new DummyEntriesProvider();

            var jsonDS = new JsonWTLangDataSource(WTIO.WTLangJsonPath);
            IWTLangDataSource ds = jsonDS.Exists ? jsonDS : new MdbWTLangDataSource(WTIO.WTLangPath);

            return new WTDictCachedEntriesProvider(ApplyWTLangDataSourceOverride(ds));
        });

        /// <summary>
        /// Makes the culture setup run for the first initialized instance only; later instances
        /// return early.
        /// </summary>
        private static volatile bool isUICultureInitialized = false;

        private static readonly Dictionary<string, string> LanguageTags = new Dictionary<string, string>
        {
            {"CN", "zh-CN"},
            {"DE", "de-DE"},
            {"EN", "en-US"},
            {"FR", "fr-FR"},
            {"HU", "hu-HU"},
            {"IT", "it-IT"},
            {"JP", "ja-JP"},
            {"NL", "nl-NL"},
            {"PL", "pl-PL"},
            {"RU", "ru-RU"}
        };

        /// <summary>
        /// One instance per application name, filled and read only under a lock on this dictionary
        /// inside GetInstance.
        /// </summary>
        private static readonly Dictionary<string, WTLanguage> WTLanguagesPool = new Dictionary<string, WTLanguage>();
        public string AppName { get; private set; }

        public const string WTTECH_APPCODE = "WTT";

        private static IWTLangEntriesProvider entriesProvider;
        /// <summary>
        /// An explicitly assigned provider takes precedence over the lazy default; the field is
        /// static, so assigning it changes lookups for all instances.
        /// </summary>
        private static IWTLangEntriesProvider EntriesProvider
        {
            get => entriesProvider ?? defaultEntriesProviderLazy.Value;
            set => entriesProvider = value;
        }

        private static bool enableEntriesPrefetch = false;
        public static bool EnableEntriesPrefetch
        {
            get => enableEntriesPrefetch;
            set
            {
                enableEntriesPrefetch = value;
                log.Info("Entries prefetch is" + (enableEntriesPrefetch ? "" : " not") + " allowed");
            }
        }

        protected WTLanguage(string appName)
        {
            log.Info($"Instantiating WTLanguage({appName})");
            log.Trace($"    ...from {WTDebug.CallChainToString()}");

            Initialize(appName);
        }

        /// <summary>
        /// Replaces the shared provider before loading, so this instance and every existing one
        /// then read from langEntriesProvider.
        /// </summary>
        public WTLanguage(string appName, IWTLangEntriesProvider langEntriesProvider)
        {
            EntriesProvider = langEntriesProvider;

            log.Info($"Instantiating WTLanguage({appName})");
            log.Trace($"    ...from {WTDebug.CallChainToString()}");

            Initialize(appName);
        }

        private void Initialize(string appName)
        {
            AppName = appName;

            log.Debug($"Initializing WTLanguage({appName})");

            // Entries must be loaded first, because the culture setup reads an entry.
            LoadEntries();
            SetupUICultureOnce();
        }

        private void LoadEntries()
        {
            log.Debug("Loading entries");

            // With prefetch on, everything is loaded once while the provider is empty; with it
            // off, only this application's entries are requested, once per instance.
            if (EnableEntriesPrefetch)
            {
                if (EntriesProvider.IsEmpty)
                {
                    log.Debug("    ...requesting all entries prefetch");
                    EntriesProvider.LoadEntries();
                    log.Debug("    ...all entries prefetch finished");
                }
                else
                    log.Debug("    ...not requesting all entries prefetch - must be already loaded");
            }
            else
            {
                log.Debug("    ...requesting entries loading for the current AppName=" + AppName);
                EntriesProvider.LoadEntries(AppName);
                log.Debug("    ...entries loading finished");
            }
        }

        private void SetupUICultureOnce()
        {
            if (isUICultureInitialized)
                return;

            // The flag is set before the lookup below, so the pooled "All" instance created by
            // that lookup returns here without repeating the setup.
            isUICultureInitialized = true;
            log.Debug($"Updating UI Culture");

            // "All" differs from AppName (unless AppName is "All"), so this goes through GetEntry
            // to a pooled "All" instance.
            var uiCulture = GetEntry("All", "All", "LanguageIdentification").Caption;
            // No change when the entry is blank, equals the current culture, or starts with the
            // prefix Left(2) gives for it; for example, a prefix "de" makes "de-DE" count as
            // matching.
            if (string.IsNullOrWhiteSpace(uiCulture) || 
                uiCulture == CURRENT_UICULTURE ||
                uiCulture.StartsWith(CURRENT_UICULTURE.Left(2), StringComparison.OrdinalIgnoreCase))
            {
                log.Debug($"    ...UI Culture: no update is required - either not set explicitly in AllAllLanguageIdentification or corresponds to the CurrentUICulture");
                return;
            }

            // Setting the default affects threads created later; the next line changes the calling
            // thread as well.
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(uiCulture);
            Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture;

            log.Debug($"    ...UI Culture has been changed to {Thread.CurrentThread.CurrentUICulture}");
        }

        public static bool TryGetUpdatedLanguageTag(string shortLanguageTag, out string updatedTag)
        {
            // Upper-casing lets "de" match "DE" and return "de-DE"; unknown tags return false.
            return LanguageTags.TryGetValue(shortLanguageTag.ToUpper(), out updatedTag);
        }

        public string GetMsg(int msgNo)
        {
            return GetMsgEntrySafe(msgNo, "", "Msg");
        }

        public string GetBoxMsg(int msgNo)
        {
            return GetMsgEntrySafe(msgNo, "", "Box");
        }

        public string GetMsg(Enum msgNo, string defaultMsg = null)
        {
            // The enum's numeric value is formatted to three digits, so 7 becomes "007".
            var msg = GetCaptionSafe(AppName, "Msg", $"{Convert.ToInt32(msgNo):000}", defaultMsg);
            if (string.IsNullOrEmpty(msg))
            {
                msg = msgNo.ToString();
                // Falls back to the enum name after the first underscore: "Msg_FileNotFound" gives
                // "FileNotFound"; with no underscore IndexOf returns -1, so the whole name is
                // kept.
                msg = msg.Substring(msg.IndexOf("_", StringComparison.Ordinal) + 1);
            }

            // Converts the literal two-character sequence backslash-n stored in entries into a
            // real line break.
            return msg.Replace("\\n", WTConst.CrLf);
        }

        public string GetMsgEntrySafe(int msgNo, string defaultMsg, string suffix = "Msg")
        {
            // The suffix is used as the object part of the key, e.g. AppName, "Box", "012".
            return GetCaptionSafe(AppName, suffix, $"{msgNo:000}", defaultMsg).Replace("\\n", WTConst.CrLf);
        }

        public string GetMsgSafe(int msgNo, string defaultMsg)
        {
            return GetMsgEntrySafe(msgNo, defaultMsg, "Msg");
        }

        public string GetMsgSafe(Enum msgNo, string defaultMsg)
        {
            return GetMsgSafe(Convert.ToInt32(msgNo), defaultMsg);
        }

        public string GetBoxMsgSafe(int msgNo, string defaultMsg)
        {
            return GetMsgEntrySafe(msgNo, defaultMsg, "Box");
        }

        public string GetBoxMsgSafe(Enum msgNo, string defaultMsg)
        {
            return GetMsgEntrySafe(Convert.ToInt32(msgNo), defaultMsg, "Box");
        }

        public string GetCaptionSafe(string application = null, string obj = "", string name = "", string defaultCaption = "")
        {
            var e = GetEntry(application ?? AppName, obj, name);
            // A found entry with a null caption still yields defaultCaption.
            var caption = e.Found ? e.Caption ?? defaultCaption : defaultCaption;

            log.Trace("Requested caption for (" + application + obj + name + ") => " +
                (e.Found ? "translated as '" + caption + "'" : "NOT FOUND, default '" + defaultCaption + "' is used"));

            return caption;
        }

        public string GetToolTipSafe(string application = null, string obj = "", string name = "", string defaultToolTip = "")
        {
            var e = GetEntry(application ?? AppName, obj, name);
            // Unlike captions, a found entry's null tooltip is returned as null rather than the
            // default.
            var tooltip = e.Found ? e.ToolTip : defaultToolTip;

            log.Trace("Requested tooltip for (" + application + obj + name + ") => " +
                      (e.Found ? "translated as '" + tooltip + "'" : "NOT FOUND, default '" + defaultToolTip + "' is used"));

            return tooltip;
        }

        public IWTLangEntryData GetEntry(string application = null, string obj = "", string name = "")
        {
            // Another application's lookup is delegated to its pooled instance, where application
            // equals AppName and the provider is queried directly.
            if (application != null && application != AppName)
                return GetInstance(application).GetEntry(application, obj, name);

            return EntriesProvider.GetWTLanguageEntry(application ?? AppName, obj, name);
        }

        public void Translate(string application, string obj, Control ctrl)
        {
            // The control's current text serves as the default when no entry exists for its Name.
            var ctrlValue = ctrl.Text;

            log.Trace($"Control translation requested: '{application}{obj}{ctrl.Name}', '{application}', '{obj}', '{ctrl.Name}', '{ctrlValue}'");

            Translate(application, obj, ctrl.Name, ref ctrlValue);

            ctrl.Text = ctrlValue;
        }

        public void Translate(string application, string obj, string name, ref string value)
        {
            value = GetCaptionSafe(application, obj, name, value);
        }

        public static WTLanguage GetInstance(string appName)
        {
            lock (WTLanguagesPool)
            {
                if (WTLanguagesPool.TryGetValue(appName, out var wl))
                    return wl;

                // The assignment expression returns the newly created instance after storing it.
                return (WTLanguagesPool[appName] = new WTLanguage(appName));
            }
        }

        public static WTLanguage GetDefaultInstance()
        {
            // The fallback instance is not pooled; each call without DrabeRel.WTLang creates
            // and loads a new one.
            return DrabeRel.WTLang ?? new WTLanguage("WT");
        }

        [UsedImplicitly]
        internal static IWTLangDataSource ApplyWTLangDataSourceOverride(IWTLangDataSource ds)
        {
            // Currently only logs the chosen source and returns it unchanged.
            log.Info($"Requested for WTLang data source, using {ds}");
            return ds;
        }
    }
}
