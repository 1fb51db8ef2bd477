using GalviDex.Base.Exceptions;

namespace GalviDex.Base
{
    /// <summary>
    /// Search results of the process context; it inherits all TempSettings members but stores them
    /// under its own SettingRoot.
    /// </summary>
    public class ProcessTempSettings : TempSettings
    {
        private static ProcessTempSettings instance;

        protected override string SettingRoot => @"HKEY_CURRENT_USER\Software\LanriNor\WT-Process";

        /// <summary>
        /// momentan gesetzter Jobs als Ergebnis der Suche (momentan nur für Duplo-Umlagerung)
        /// </summary>
        public int? JobId
        {
            get { return GetSetting<int?>(nameof(JobId), null); }
            set { SetSetting(nameof(JobId), value); }
        }

        /// <summary>
        /// momentan gesetzter Duplo Position als Ergebnis der Suche
        /// </summary>
        public int? DuploId
        {
            get { return GetSetting<int?>(nameof(DuploId), null); }
            set { SetSetting(nameof(DuploId), value); }
        }

        /// <summary>
        /// An empty stored string counts as unset and a missing key returns null, so this getter
        /// never throws WTItemNotFoundException.
        /// </summary>
        public int? SearchDuploToolId
        {
            get
            {
                try
                {
                    TryGetSetting(nameof(SearchDuploToolId), out object settingsVal, true, null);
                    return string.IsNullOrEmpty(settingsVal?.ToString())
                        ? default(int?)
                        : (int?) Cvt.ConvertValue<int?>(settingsVal);
                }
                catch (WTItemNotFoundException)
                {
                    return default(int?);
                }

            }
            set { SetSetting($"{nameof(SearchDuploToolId)}", value); }
        }

        /// <summary>
        /// momentan gesetztes Lager als Ergebnis der Suche
        /// </summary>
        public int? SelLocationId
        {
            get { return GetSetting<int?>(nameof(SelLocationId), null); }
            set { SetSetting(nameof(SelLocationId), value); }
        }

        /// <summary>
        /// momentan gesetzter Lagerplatz als Ergebnis der Suche
        /// </summary>
        public int? SelLocationPlaceId
        {
            get { return GetSetting<int?>(nameof(SelLocationPlaceId), null); }
            set { SetSetting(nameof(SelLocationPlaceId), value); }
        }

        public static ProcessTempSettings GetInstance()
        {
            return instance ?? (instance = new ProcessTempSettings());
        }
    }
}
