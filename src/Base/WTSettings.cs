using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace GalviDex.Base
{
    /// <summary>
    /// Base of the settings classes. A setting is a public property of the subclass and is stored
    /// under the property's name: in the registry key SettingRoot (cached until Flush), or, for
    /// properties marked [SettingDetails(isDatabase: true)], straight in the table TableName.
    /// ReRead copies the rows of a user from the table into the registry, WriteToDB copies them
    /// back. A row holds the name in the column named by Mode ("Setting" or "Selection") and the
    /// value in ValB, ValC or ValL (see STypeChar); user-dependent tables add AppUserId.
    /// </summary>
    public abstract class WTSettings : ISettingsContainer, INotifyPropertyChanged
    {
        public enum eMode
        {
            Setting,
            Selection
        }

        /// <summary>
        /// Suffix of the value column: B for bool, C for text, L for integral numbers and enums.
        /// </summary>
        public enum STypeChar
        {
            B,
            C,
            L
        }

        protected abstract string TableName { get; }
        protected abstract bool UserDependent { get; }
        protected abstract eMode Mode { get; }
        protected abstract string SettingRoot { get; }

        private readonly Dictionary<string, object> registryCache = new Dictionary<string, object>();
        private WTDataProvider dataProvider;
        private int? appUserId;

        /// <summary>
        /// The provider and user of the last ReRead or WriteToDB, else those of DrabeRel.
        /// </summary>
        protected WTDataProvider DataProvider => dataProvider ?? DrabeRel.WTDP;
        protected int AppUserId => appUserId ?? DrabeRel.WTUserId;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after each ReRead.
        /// </summary>
        public event EventHandler Initialized;

        public bool IsInitialized { get; private set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region reading and writing

        /// <summary>
        /// Returns defaultDBValue when the setting is absent or null.
        /// </summary>
        public T GetSetting<T>([CallerMemberName] string settingName = null, T defaultDBValue = default(T))
        {
            object value = GetSetting(settingName, out bool exist, true, typeof(T));
            return exist && value != null && !(value is DBNull) ? (T)value : defaultDBValue;
        }

        public bool TryGetSetting<T>(string settingName, out T settingValue)
        {
            bool found = TryGetSetting(settingName, out object value, true, typeof(T)) && value != null && !(value is DBNull);
            settingValue = found ? (T)value : default(T);
            return found;
        }

        protected virtual object GetSetting(string settingName, out bool exist, bool castResult = true, Type targetType = null)
        {
            exist = TryGetSetting(settingName, out object settingValue, castResult, targetType);
            return settingValue;
        }

        /// <summary>
        /// False when the setting has no stored value; a stored null (DBNull) is returned uncast.
        /// </summary>
        protected virtual bool TryGetSetting(string settingName, out object settingValue, bool castResult = true, Type targetType = null)
        {
            settingValue = IsDatabaseSetting(settingName) ? ReadFromDB(settingName) : ReadFromRegistry(settingName);
            if (settingValue == null)
                return false;
            if (castResult && !(settingValue is DBNull))
                settingValue = CastSettingValue(settingName, settingValue, targetType);
            return true;
        }

        public bool SettingExists(string settingName)
        {
            return TryGetSetting(settingName, out _, false, null);
        }

        public virtual void SetSetting([CallerMemberName] string settingName = null, object value = null)
        {
            if (IsDatabaseSetting(settingName))
                WriteSettingToDB(settingName, value);
            else
                WriteToRegistry(settingName, value);

            OnPropertyChanged(settingName);
        }

        /// <summary>
        /// Converts a stored value to targetType, or to the type of the setting's property. An
        /// empty stored string counts as unset for every type but string.
        /// </summary>
        protected object CastSettingValue(string settingName, object value, Type targetType)
        {
            Type type = targetType ?? GetSettingProperty(settingName)?.PropertyType;
            if (value == null || value is DBNull || type == null || type.IsInstanceOfType(value))
                return value;

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text && text.Length == 0 && type != typeof(string))
                return null;
            if (type.IsEnum)
                return value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Discards the cached registry values, so the next reads go to the registry again.
        /// </summary>
        protected void Flush()
        {
            lock (registryCache)
                registryCache.Clear();
        }

        private object ReadFromRegistry(string settingName)
        {
            lock (registryCache)
            {
                if (!registryCache.TryGetValue(settingName, out object value))
                    registryCache[settingName] = value = Registry.GetValue(SettingRoot, settingName, null);
                return value;
            }
        }

        /// <summary>
        /// A null value is stored as an empty string; other values as the registry stores them
        /// (int as DWORD, the rest as text).
        /// </summary>
        private void WriteToRegistry(string settingName, object value)
        {
            lock (registryCache)
            {
                value = value ?? string.Empty;
                Registry.SetValue(SettingRoot, settingName, value);
                registryCache[settingName] = value;
            }
        }

        private object ReadFromDB(string settingName)
        {
            using (var dt = DataProvider.FillDataTable(GetSelectQuery(settingName, GetTypeChar(settingName))))
                return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// Updates the row or inserts it; a null value is stored as NULL in an existing row (the
        /// settings of LocalSettings share one row, which cannot be deleted).
        /// </summary>
        private void WriteSettingToDB(string settingName, object value)
        {
            STypeChar typeChar = GetTypeChar(settingName);
            bool exists = ReadFromDB(settingName) != null;

            if (value == null && !exists)
                return;

            DataProvider.ExecuteNonQuery(GetUpdateOrInsertQuery(settingName, typeChar, AppUserId, exists, string.Empty),
                new[] { "@SettingVal" }, new[] { value is Enum ? Convert.ToInt32(value) : value ?? DBNull.Value });
        }

        #endregion

        #region database

        /// <summary>
        /// Loads the user's stored settings from the table into the registry and raises
        /// Initialized.
        /// </summary>
        public virtual void ReRead(WTDataProvider wtdp, int appUserId)
        {
            dataProvider = wtdp;
            this.appUserId = appUserId;
            Flush();

            foreach (var prop in SettingProperties.Where(p => !IsDatabaseSetting(p.Name)))
            {
                object value = ReadFromDB(prop.Name);
                if (value != null)
                    WriteToRegistry(prop.Name, value is DBNull ? null : value);
            }

            IsInitialized = true;
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stores the registry values of the settings in the table for the user.
        /// </summary>
        public virtual void WriteToDB(WTDataProvider wtdp, int appUserId)
        {
            dataProvider = wtdp;
            this.appUserId = appUserId;

            foreach (var prop in SettingProperties.Where(p => !IsDatabaseSetting(p.Name)))
            {
                if (ReadFromRegistry(prop.Name) is object value)
                    WriteSettingToDB(prop.Name, CastSettingValue(prop.Name, value, prop.PropertyType));
            }
        }

        /// <summary>
        /// Deletes every row of the user from the table.
        /// </summary>
        public void DBRemoveAll(WTDataProvider wtdp, int appUserId)
        {
            wtdp.ExecuteNonQuery($"DELETE FROM [{TableName}] WHERE AppUserId = @AppUserId",
                new[] { "@AppUserId" }, new object[] { appUserId });
        }

        /// <summary>
        /// The setting's name is a quoted literal (doubled single quotes); values go as parameters.
        /// </summary>
        private string RowCondition(string settingName)
        {
            return $"[{Mode}] = '{settingName.Replace("'", "''")}'" + (UserDependent ? $" AND AppUserId = {AppUserId}" : string.Empty);
        }

        /// <summary>
        /// Selects the value aliased as the setting's name.
        /// </summary>
        protected virtual string GetSelectQuery(string FieldName, STypeChar SettingType)
        {
            return $"SELECT [Val{SettingType}] AS [{FieldName}] FROM [{TableName}] WHERE {RowCondition(FieldName)}";
        }

        /// <summary>
        /// The value is the parameter @SettingVal.
        /// </summary>
        protected virtual string GetUpdateQuery(string FieldName, STypeChar settingType)
        {
            return $"UPDATE [{TableName}] SET [Val{settingType}] = @SettingVal WHERE {RowCondition(FieldName)}";
        }

        protected virtual string GetInsertQuery(string FieldName, STypeChar settingType, int AppUserId)
        {
            string name = FieldName.Replace("'", "''");
            return UserDependent
                ? $"INSERT INTO [{TableName}] ([{Mode}], [Val{settingType}], AppUserId) VALUES ('{name}', @SettingVal, {AppUserId})"
                : $"INSERT INTO [{TableName}] ([{Mode}], [Val{settingType}]) VALUES ('{name}', @SettingVal)";
        }

        protected virtual string GetDeleteQuery(string FieldName)
        {
            return $"DELETE FROM [{TableName}] WHERE {RowCondition(FieldName)}";
        }

        /// <summary>
        /// The stored name is settingName followed by settingNameSuffix.
        /// </summary>
        protected string GetUpdateOrInsertQuery(string settingName, STypeChar settingType, int appUserId, bool settingExists, string settingNameSuffix)
        {
            string fieldName = settingName + settingNameSuffix;
            return settingExists ? GetUpdateQuery(fieldName, settingType) : GetInsertQuery(fieldName, settingType, appUserId);
        }

        #endregion

        #region setting properties

        private PropertyInfo GetSettingProperty(string settingName)
        {
            return GetType().GetProperty(settingName, BindingFlags.Public | BindingFlags.Instance);
        }

        private bool IsDatabaseSetting(string settingName)
        {
            return GetSettingProperty(settingName)?.GetCustomAttribute<SettingDetails>()?.IsDatabase ?? false;
        }

        /// <summary>
        /// Throws WTItemNotFoundException when the class has no setting of that name.
        /// </summary>
        protected STypeChar GetTypeChar(string settingName)
        {
            var prop = GetSettingProperty(settingName);
            return GetTypeChar(prop?.PropertyType)
                   ?? throw new WTItemNotFoundException($"{GetType().Name} has no setting '{settingName}'");
        }

        private static STypeChar? GetTypeChar(Type type)
        {
            if (type == null)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool))
                return STypeChar.B;
            if (type == typeof(string))
                return STypeChar.C;
            if (type.IsEnum || type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long))
                return STypeChar.L;
            return null;
        }

        /// <summary>
        /// The public properties declared by the subclasses whose type has a value column.
        /// </summary>
        private IEnumerable<PropertyInfo> SettingProperties =>
            GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                     .Where(p => p.DeclaringType != typeof(WTSettings) && p.GetIndexParameters().Length == 0 && GetTypeChar(p.PropertyType) != null);

        private List<string> GetSettingNames(STypeChar typeChar)
        {
            return SettingProperties.Where(p => GetTypeChar(p.PropertyType) == typeChar).Select(p => p.Name).ToList();
        }

        protected List<string> SettingListB => GetSettingNames(STypeChar.B);
        protected List<string> SettingListC => GetSettingNames(STypeChar.C);
        protected List<string> SettingListL => GetSettingNames(STypeChar.L);

        #endregion
    }

    /// <summary>
    /// Details of a setting property. isDatabase: the setting is read and written straight through
    /// the database table instead of the registry. CreateIfAbsent: AppSettings.CreateWithDefaults
    /// stores the setting's value when it is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SettingDetails : Attribute
    {
        public SettingDetails(bool isUnitSetting, bool isDatabase)
        {
            IsUnitSetting = isUnitSetting;
            IsDatabase = isDatabase;
        }

        public bool IsUnitSetting { get; }
        public bool IsDatabase { get; }
        public bool CreateIfAbsent { get; set; }
    }
}
