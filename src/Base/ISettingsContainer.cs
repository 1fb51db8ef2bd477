/*
 * Name-keyed settings store with typed reads that take a fallback default, plus an existence
 * check.
 */
namespace GalviDex.Base
{
    public interface ISettingsContainer
    {
        void SetSetting(string settingName, object value);
        T GetSetting<T>(string settingName, T defaultValue = default(T));
        bool SettingExists(string settingName);
    }
}
