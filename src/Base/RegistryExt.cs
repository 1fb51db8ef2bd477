using Microsoft.Win32;

namespace GalviDex.Base
{
    public static class RegistryExt
    {
        /// <summary>
        /// The text data of a registry value read in the 32- or 64-bit view (RegSAM.WOW64_32Key
        /// or WOW64_64Key); one element for a string value, none when the key or value is missing.
        /// </summary>
        public static string[] ReadRegistryStringValueData(RegSAM view, RegistryHive hive, string keyPath, string valueName)
        {
            var registryView = view == RegSAM.WOW64_64Key ? RegistryView.Registry64
                             : view == RegSAM.WOW64_32Key ? RegistryView.Registry32 : RegistryView.Default;
            using (var baseKey = RegistryKey.OpenBaseKey(hive, registryView))
            using (var key = baseKey.OpenSubKey(keyPath))
            {
                object value = key?.GetValue(valueName);
                return value as string[] ?? (value is string text ? new[] { text } : new string[0]);
            }
        }
    }

    /// <summary>
    /// Values kept in the registry by full key path (e.g. grid column widths).
    /// </summary>
    public static class WTDataExchange
    {
        /// <summary>
        /// The stored value, or defaultValue when the key or value is missing.
        /// </summary>
        public static object GetRegistry(string keyPath, string valueName, object defaultValue)
        {
            return Registry.GetValue(keyPath, valueName, defaultValue) ?? defaultValue;
        }

        public static void SetRegistry(string keyPath, string valueName, object value)
        {
            Registry.SetValue(keyPath, valueName, value);
        }
    }
}
