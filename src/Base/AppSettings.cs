using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Provides application settings that are globally applicable to all WT users of the current machine.
    /// </summary>
    public class AppSettings : WTSettings
    {
        #region constants

        protected override string TableName { get { return "AppSettings"; } }
        protected override bool UserDependent { get { return false; } }
        protected override eMode Mode { get { return eMode.Setting; } }
        protected override string SettingRoot => @"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Settings";

        #endregion

        #region setting properties handling data provider access

        /// <summary>
        /// Specifies which track mode is active currently.
        /// (Was previously stored in system table LanriNor.SystemStatusValues as "TrackModus").
        /// </summary>
        public int TrackMode
        {
            // The default of 1 applies only when the setting has no row yet.
            get { return GetSetting(defaultDBValue: 1); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Specifies which track method is active currently.
        /// (Was previously stored in system table LanriNor.SystemStatusValues as "TrackMethode").
        /// </summary>
        public int TrackMethod
        {
            get { return GetSetting<int>(); }
            set { SetSetting(value: value); }
        }

        /// Set 0 for stock without logistics, 1 for stock with logistics
        public int LogisticSites
        {
            get { return GetSetting(defaultDBValue: 1); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// The NC language instance is created on first use and then shared by all header getters.
        /// </summary>
        private static readonly Lazy<WTLanguage> ncLangLazy = new Lazy<WTLanguage>(() => WTLanguage.GetInstance("NC"));

        /// <summary>
        /// Returns Header name for NC field if no header name is set in the settings, otherwise the stored header name.
        /// When using this method as getter for a Property of this class, no Attribute is necessary
        /// Example for usage: public string NCFNameH => GetNCHeaderName(ctrlName: "cmtName");
        /// </summary>
        /// <param name="ctrlName">indicates the field to create the NC Header for</param>
        /// <param name="headerField">the name of the setting for the header</param>
        /// <returns></returns>
        private string GetNCHeaderName(string ctrlName, [CallerMemberName] string headerField = "")
        {
            // An empty stored header counts as unset, so clearing a header through its setter
            // makes the next read derive and store a caption again.
            string ncHeaderName = GetSetting<string>(headerField, string.Empty);

            if (ncHeaderName == string.Empty)
            {
                ncHeaderName = ncLangLazy.Value.GetCaptionSafe("NC", "NCFolder", ctrlName, defaultCaption: ctrlName.Substring(3));
                // The derived caption is written back, so later reads return the stored value and
                // no longer follow later changes to the language resources.
                SetSetting(headerField, value: ncHeaderName);
            }

            return ncHeaderName;
        }

        /// <summary>
        /// Each single quote is doubled so a caption such as O'Brien can sit inside the quoted SQL
        /// literal of the view. A null caption gives null, and the interpolation then leaves the
        /// quotes empty.
        /// </summary>
        private static string SqlLiteral(string value) => value?.Replace("'", "''");

        /// <summary>
        /// Creates a view qryNCFFieldNames if based on NC field settings. WTData instance is needed.
        /// </summary>
        /// <param name="wtdp">WT data provider is needed to create and query the qry</param>
        /// <returns></returns>
        public void CreateQryNCFFieldNames (WTDataProvider wtdp)
        {
            //Create a view where the settings values are stored
            wtdp.CreateView("qryNCFFieldNames", $"SELECT '{SqlLiteral(NCFNameH)}' AS NCFNameH, '{SqlLiteral(NCFDescript1H)}' AS NCFDescript1H, '{SqlLiteral(NCFDescript2H)}' AS " +
                                                   $"NCFDescript2H, '{SqlLiteral(NCFDescript3H)}' AS NCFDescript3H, '{SqlLiteral(NCFInfo1H)}' AS NCFInfo1H, '{SqlLiteral(NCFInfo2H)}' AS NCFInfo2H, " +
                                                   $"'{SqlLiteral(NCFInfo3H)}' AS NCFInfo3H, '{SqlLiteral(NCFInfo4H)}' AS NCFInfo4H FROM WTData;");
        }

        /// <summary>
        /// Specifies the first customized material field description.
        /// </summary>
        public string MaterialField1
        {
            get { return GetSetting(defaultDBValue: "StNr"); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Specifies the second customized material field description.
        /// </summary>
        public string MaterialField2
        {
            get { return GetSetting(defaultDBValue: "DIN"); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Specifies the third customized material field description.
        /// </summary>
        public string MaterialField3
        {
            get { return GetSetting(defaultDBValue: "AFNOR"); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Returns Header name for the appropriate field if no header name is set in the settings, otherwise the stored header name.
        /// When using this method as getter for a Property of this class, no Attribute is necessary.
        /// Example for usage: public string NCFNameH => GetNCHeaderName(ctrlName: "cmtName");
        /// </summary>
        /// <returns></returns>
        public string NCFNameH { get => GetNCHeaderName(ctrlName: "cmtName"); set => SetSetting(value: value); }
        public string NCFDescript1H { get => GetNCHeaderName(ctrlName: "cmtDescript1"); set => SetSetting(value: value); }
        public string NCFDescript2H { get => GetNCHeaderName(ctrlName: "cmtDescript2"); set => SetSetting(value: value); }
        public string NCFDescript3H { get => GetNCHeaderName(ctrlName: "cmtDescript3"); set => SetSetting(value: value); }
        public string NCFInfo1H { get => GetNCHeaderName(ctrlName: "cmtInfo1"); set => SetSetting(value: value); }
        public string NCFInfo2H { get => GetNCHeaderName(ctrlName: "cmtInfo2"); set => SetSetting(value: value); }
        public string NCFInfo3H { get => GetNCHeaderName(ctrlName: "cmtInfo3"); set => SetSetting(value: value); }
        public string NCFInfo4H { get => GetNCHeaderName(ctrlName: "cmtInfo4"); set => SetSetting(value: value); }

        /// <summary>
        /// Indicates whether parts change tracking shall be turned on.
        /// </summary>
        public bool TrackParts
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether tool change tracking shall be turned on.
        /// </summary>
        public bool TrackTools
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool TrackToolLists
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool TrackNCFolder
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        public bool RCCommentMandatory
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates whether the enabled WT+ extension is turned on.
        /// If true, package editing and deletion will get enabled.
        /// If the WT+ extension is not enabled (via WT start options), this user setting has no influence.
        /// </summary>
        public bool WTPlus
        {
            get { return GetSetting(defaultDBValue: true); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates in which mode the software is actually running.
        /// If transaction is set to "Productive", SQL Profiler won't work as expected.
        /// </summary>
        public bool ProductiveDB
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Determines if dimming properties can be changeed in part administration
        /// </summary>
        public bool DimmingSetupEnabled
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// If true, assemblies created in test environment are used when starting from Visual Studio  
        /// </summary>
        public bool RuleTesting
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Display a message that settings in MDB must be synchronized or not
        /// </summary>
        public bool DisplayMaterialSettingsChanged
        {
            get { return GetSetting<bool>(); }
            set { SetSetting(value: value); }
        }

        /// <summary>
        /// Indicates which unit setting (metric or inch) will be used on startup.
        /// </summary>
        [SettingDetails(isUnitSetting: false, isDatabase: true)]
        public UnitSystems UnitSystem
        {
            // The enum is stored as its integer value under the setting name UnitSystem, not under
            // UnitSystemAsInt.
            get { return (UnitSystems)UnitSystemAsInt; }
            set { UnitSystemAsInt = (int)value; }
        }

        public int UnitSystemAsInt
        {
            // The name is passed explicitly so this wrapper reads and writes the same row as
            // UnitSystem.
            get { return GetSetting<int>(nameof(UnitSystem)); }
            private set { SetSetting(nameof(UnitSystem), value: value); }
        }

        #endregion

        private AppSettings(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        private static AppSettings Instance;

        /// <summary>
        /// Returns the singleton instance of the selection settings.
        /// </summary>
        /// <param name="wtdp">The data provider instance to use when browsing DB values.</param>
        /// <returns></returns>
        public static AppSettings GetInstance(WTDataProvider wtdp = null) => Instance ?? (Instance = new AppSettings(wtdp ?? WTDataProvider.GetDefaultInstance()));

        private WTDataProvider WTDP { get; set; }

        protected override object GetSetting(string settingName, out bool exist, bool castResult = true,  Type targetType = null)
        {
            // There is one query per read. Every property getter goes to the database each time it
            // is accessed.
            using (var dt = WTDP.FillDataTable(GetSelectQuery(settingName, GetTypeChar(settingName))))
            {
                // No row means the setting was never written. The caller then decides on the
                // default.
                if (dt.IsEmpty())
                {
                    exist = false;
                    return null;
                }

                exist = true;
                object settingVal = dt.Rows[0][settingName];
                // A stored DBNull is returned as is, uncast, and exist stays true.
                if (System.DBNull.Value.Equals(settingVal))
                    return settingVal;
                if (castResult)
                    return CastSettingValue(settingName, settingVal, targetType);
                else 
                    return settingVal;
            }
        }

        /// <summary>
        /// This follows the same rules as GetSetting: false only when there is no row, and true
        /// with DBNull left uncast for a null column.
        /// </summary>
        protected override bool TryGetSetting(string settingName, out object settingValue, bool castResult = true,  Type targetType = null)
        {
            settingValue = null;

            using (var dt = WTDP.FillDataTable(GetSelectQuery(settingName, GetTypeChar(settingName))))
            {
                if (dt.IsEmpty())
                    return false;
                settingValue = dt.Rows[0][settingName];
            }

            if (System.DBNull.Value.Equals(settingValue))
                return true;
            if (castResult)
                settingValue = CastSettingValue(settingName, settingValue, targetType);

            return true;
        }

        /// <summary>
        /// Retrieves all settings with the SettingDetails attribute CreateIfAbsent set to true and initializes them.
        /// It's sufficient to access them once in the application main window thread.
        /// Throws an exception if any of these settings wouldn't exist or couldn't be converted to its target type.
        /// </summary>
        public void CreateWithDefaults()
        {
            // Only public properties carrying exactly one SettingDetails attribute whose
            // CreateIfAbsent is set are touched.
            foreach (var prop in this.GetType().GetProperties())
            {
                var attribute = prop.GetCustomAttributes(typeof(SettingDetails), false);
                if (attribute.Length == 1 && ((SettingDetails)attribute[0]).CreateIfAbsent)
                    prop.SetValue(this, prop.GetValue(this, null), null);
            }
        }

        public override void SetSetting([CallerMemberName] string settingName = null, object value = null)
        {
            // Whether the existing row is updated or a new one inserted depends on SettingExists.
            // The value is always sent as the @SettingVal parameter.
            WTDP.ExecuteNonQuery(GetUpdateOrInsertQuery(settingName, GetTypeChar(settingName), -1, SettingExists(settingName), string.Empty),
                new string[] { "@SettingVal" }, new object[] { value });

            // Listeners are notified under the setting name, which for wrappers is the name passed
            // in, such as UnitSystem, not the property name.
            OnPropertyChanged(settingName);
        }

        public override void ReRead(WTDataProvider wtdp, int appUserId)
        {
            this.WTDP = wtdp;
            // After switching providers, the settings that must exist are created with their
            // defaults in the new database.
            CreateWithDefaults();
        }

        public override void WriteToDB(WTDataProvider wtdp, int appUserId)
        {
            //no local instance beyond singleton, therefore no storing necessary
        }
    }
}
