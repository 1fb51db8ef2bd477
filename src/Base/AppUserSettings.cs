/*
 * Stores per-user settings: address and contact strings, a selected master owner number, a mask of
 * shown revision states, and window layout values keyed by application, window and setting name.
 * Scalar properties go through the inherited GetSetting/SetSetting under a per-user root. Window
 * values are also kept in a session dictionary, which ReRead fills from the settings table and
 * WriteToDB writes back row by row after the base write. CreateQryUserAddress turns the stored
 * address into a view, and a shared instance is obtained through GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalviDex.Base.DictionaryHelpers;
using GalviDex.Base;
using GalviDex.Base.Exceptions;

namespace GalviDex.Base
{
    public class AppUserSettings : WTSettings
    {
        #region defines

        /// <summary>
        /// Separator inside window keys such as "App/Main/PosX". ReRead's LIKE pattern uses the
        /// same character to pick out window rows, so both must stay in step.
        /// </summary>
        private const char sep = '/';


        #endregion

        #region members

        private static AppUserSettings Instance;

        #endregion

        #region Overrides
        protected override string TableName
        {
            get { return "AppUserSettings"; }
        }

        protected override bool UserDependent
        {
            get { return true; }
        }

        protected override eMode Mode
        {
            get { return eMode.Setting; }
        }

        protected override string SettingRoot
        {
            // The root ends in TempSettings' current UserName, so that value must be set before
            // settings are read. While it is null, the path ends in "Users\".
            get { return $@"HKEY_CURRENT_USER\Software\LanriNor\LanriNor\Settings\Users\{TempSettings.GetInstance().UserName}"; }
        }

        #endregion

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value can sit inside the quoted SQL literals below;
            // null stays null.
            return value?.Replace("'", "''");
        }

        public void CreateQryUserAddress(WTDataProvider WTDP)
        {
            // Selects the six stored strings as constant columns, which yields one identical row
            // per row of WTData. A null value concatenates as an empty literal.
            WTDP.CreateView("qryUserAddress","SELECT '" + EscapeSql(UAddr1) + "' AS UAddr1, '" + EscapeSql(UAddr2) + "' AS UAddr2, '" + EscapeSql(UAddr3) + "' AS UAddr3, '" + EscapeSql(UAddr4) + "' AS UAddr4, '" +
                                                  EscapeSql(UTel) + "' AS UTel, '" + EscapeSql(UFax) + "' AS UFax FROM WTData;");    
        }
        public event EventHandler<ValueEventArgs<Int16>> MasterOwnerNrChanged = null;
        private void OnMasterOwnerNrChanged(ValueEventArgs<Int16> e)
        {
            MasterOwnerNrChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Setting des ausgewählten Masterbesitzers (Mandanten) des Users.
        /// Der MasterOwnerNr = 0 ist ungültig.
        /// </summary>
        public Int16 MasterOwnerNr
        {
            get
            {
                // An unset value reads as 0, the number the summary calls invalid, so 0 signals
                // that no owner has been stored.
                return GetSetting<Int16>(nameof(MasterOwnerNr), 0);
            }
            set 
            {
                SetSetting(nameof(MasterOwnerNr), value);
                // Fires after storing, on every assignment, even when the value is unchanged, and
                // carries the new number.
                OnMasterOwnerNrChanged(new ValueEventArgs<Int16>(value));
            }
        }

        public int ShownRCStates
        {
            // The default 15 has the low four bits set, so through GetShownRCStatesMask every
            // state with numeric value 1 to 4 counts as shown until changed.
            get { return GetSetting<int>(nameof(ShownRCStates), 15); }
            set { SetSetting(nameof(ShownRCStates), value); }
        }

        public static int GetShownRCStatesMask(RevisionStates state)
        {
            // Subtraction binds tighter than the shift, so this is 1 << (state - 1): a state with
            // value 3 gives 4 (binary 100). AND the result with ShownRCStates to test a state.
            return 1 << (int) state - 1;
        }

        public string UAddr1
        {
            get { return GetSetting(nameof(UAddr1), string.Empty); }
            set { SetSetting(nameof(UAddr1), value); }
        }
        public string UAddr2
        {
            get { return GetSetting(nameof(UAddr2), string.Empty); }
            set { SetSetting(nameof(UAddr2), value); }
        }
        public string UAddr3
        {
            get { return GetSetting(nameof(UAddr3), string.Empty); }
            set { SetSetting(nameof(UAddr3), value); }
        }
        public string UAddr4
        {
            get { return GetSetting(nameof(UAddr4), string.Empty); }
            set { SetSetting(nameof(UAddr4), value); }
        }
        public string UTel
        {
            get { return GetSetting(nameof(UTel), string.Empty); }
            set { SetSetting(nameof(UTel), value); }
        }
        public string UFax
        {
            get { return GetSetting(nameof(UFax), string.Empty); }
            set { SetSetting(nameof(UFax), value); }
        }
        public string MasterIdent
        {
            get { return GetSetting(nameof(MasterIdent), string.Empty); }
            set { SetSetting(nameof(MasterIdent), value); }
        }

        /// <summary>
        /// Session copy of every window setting read or written, keyed by its full slash-separated
        /// id; WriteToDB persists exactly these entries.
        /// </summary>
        private readonly Dictionary<string, int> WindowPropSessionSettingsDict = new Dictionary<string, int>();

        private string setId(string appName, string windowId, string settingName)
        {
            // E.g. ("Editor", "Main", "PosX") gives "Editor/Main/PosX".
            return $"{appName}{sep}{windowId}{sep}{settingName}";
        }

        private void SetWindowSetting(string settingName, int value)
        {
            // Recording the value here as well as in the base store is what makes WriteToDB upsert
            // it later.
            WindowPropSessionSettingsDict[settingName] = value;
            SetSetting(settingName, value);
        }


        public override void ReRead(WTDataProvider wtdp, int appUserId)
        {
            // Cleared first so entries from an earlier read are not written back under a different
            // appUserId.
            WindowPropSessionSettingsDict.Clear();

            // Loads every row of this user whose key contains at least two separators, i.e. the
            // window settings. {Mode} inserts the enum member's name as the key column.
            string available_settings = $"SELECT {Mode}, ValL FROM [{TableName}] WHERE {Mode} LIKE '%{sep}%{sep}%' AND AppUserId = {appUserId}";

            foreach ( DataRow dr in wtdp.FillDataTable(available_settings, null).Rows)
            {
                // A NULL ValL is stored as 0.
                SetWindowSetting(dr[0].ToString(), dr.FValue<int?>(1) ?? 0);
            }

            base.ReRead(wtdp, appUserId);
        }

        public override void WriteToDB(WTDataProvider wtdp, int appUserId)
        {
            base.WriteToDB(wtdp, appUserId);

            foreach ( var kvp in WindowPropSessionSettingsDict )
            {
                // Update first; if no row for this key and user changed, the key is new and a row
                // is inserted. Only the key is quoted, and ValL gets the integer directly.
                if ( wtdp.ExecuteNonQuery($"UPDATE [{TableName}] SET ValL={kvp.Value} WHERE {Mode}='{EscapeSql(kvp.Key)}' AND AppUserId={appUserId}", null) == 0 )
                {
                    wtdp.ExecuteNonQuery($"INSERT INTO [{TableName}] ({Mode}, ValL, AppUserId) VALUES ('{EscapeSql(kvp.Key)}', {kvp.Value}, {appUserId})", null);
                }
            }
        }

        private bool TryGetValuePair(string appName, string windowId, (string, string) settingNames, 
            out (int, int) storedValuePair)
        {
            bool found0 = TryGetSetting<int>(setId(appName,windowId,settingNames.Item1), out int v0);
            bool found1 = TryGetSetting<int>(setId(appName,windowId,settingNames.Item2), out int v1);

            // A missing half yields 0 in its slot. For example, with only PosX=120 stored the
            // result is (120, 0) and false, so use the pair only on true.
            storedValuePair = (found0 ? v0 : 0, found1 ? v1 : 0);
            return (found0 && found1);
        }

        /// <summary>
        /// Liefert gespeicherte Fensterpost. des angegebenen Fensters
        /// </summary>
        /// <param name="appName">Anwendung</param>
        /// <param name="windowId">Interner fenstername</param>
        /// <param name="storedPos">Fensterposition</param>
        /// <returns>true wenn gesetzt</returns>
        public bool TryGetWindowPos(string appName, string windowId, out (int, int) storedPos)
        {
            return TryGetValuePair(appName, windowId, ("PosX", "PosY"), out storedPos);
        }

        /// <summary>
        /// Liefert gespeicherte Fensterpost. des angegebenen Fensters
        /// </summary>
        /// <param name="appName">Anwendung</param>
        /// <param name="windowId">Interner fenstername</param>
        /// <param name="storedPos">Fensterposition</param>
        /// <returns>true wenn gesetzt</returns>
        public bool TryGetMdiWindowPos(string appName, string windowId, out (int, int) storedPos)
        {
            return TryGetValuePair(appName, windowId, ("PosMdiX", "PosMdiY"), out storedPos);
        }

        /// <summary>
        /// Liefert gespeicherte Fenstergröße des angegebenen Fensters
        /// </summary>
        /// <param name="appName">Anwendung</param>
        /// <param name="windowId">Interner fenstername</param>
        /// <param name="storedSize">Fenstergröße</param>
        /// <returns>true wenn gesetzt</returns>
        public bool TryGetWindowSize(string appName, string windowId, out (int, int) storedSize)
        {
            return TryGetValuePair(appName, windowId, ("SizeW", "SizeH"), out storedSize);
        }

        public bool TryGetMaxWindowState(string appName, string windowId, out int storedState)
        {
            // Builds the same key as setId(appName, windowId, "S") in SetMaxWindowState.
            return TryGetSetting($"{appName}{sep}{windowId}{sep}S", out storedState);
        }

        public bool TryGetTabIndex(string appName, string windowId, int tabIndexNr, out int storedTabIndex)
        {
            // The key carries the tab number; e.g. tabIndexNr 2 reads "App/Win/TabIndex2",
            // matching SetTabIndex.
            return TryGetSetting($"{appName}{sep}{windowId}{sep}TabIndex{tabIndexNr}", out storedTabIndex);
        }

        public void SetWindowPos(string appName, string windowId, int X, int Y)
        {
            // The coordinates are separate keys, and TryGetWindowPos reports true only when both
            // exist.
            SetWindowSetting(setId(appName, windowId, "PosX"), X);
            SetWindowSetting(setId(appName, windowId, "PosY"), Y);
        }

        public void SetMdiWindowPos(string appName, string windowId, int mdiX, int mdiY)
        {
            SetWindowSetting(setId(appName, windowId, "PosMdiX"), mdiX);
            SetWindowSetting(setId(appName, windowId, "PosMdiY"), mdiY);
        }
        
        public void SetWindowSize(string appName, string windowId, int w, int h)
        {
            SetWindowSetting(setId(appName, windowId, "SizeW"), w);
            SetWindowSetting(setId(appName, windowId, "SizeH"), h);
        }

        public void SetMaxWindowState(string appName, string windowId, int s)
        {
            SetWindowSetting(setId(appName, windowId, "S"), s);
        }

        public void SetTabIndex(string appName, string windowId, int tabIndexNr, int tabIndexValue)
        {
            SetWindowSetting(setId(appName, windowId, $"TabIndex{tabIndexNr}"), tabIndexValue);
        }

        public static AppUserSettings GetInstance()
        {
            // Created on the first call and reused afterwards.
            return Instance ?? (Instance = new AppUserSettings());
        }
    }
}
