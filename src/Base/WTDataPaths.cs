using System;
using System.IO;
using Microsoft.Win32;

namespace GalviDex.Base
{
    /// <summary>
    /// The data folders of the program. Their paths are kept in the DataPaths table and mirrored
    /// in the registry (WTConst.WT_DataPaths_RegistryRoot, one value per path name), where they are
    /// read from. Environment variables are expanded; every path ends with a separator.
    /// </summary>
    public static class WTDataPaths
    {
        /// <summary>
        /// The shared data folder; the program's data directory while no path is set.
        /// </summary>
        public static string FileServerPath => Get(nameof(FileServerPath)) ?? WTIO.AddTrailingDirSeparator(WTIO.DrabeRelDataDirectory);

        public static string Temp => Get(nameof(Temp)) ?? WTIO.AddTrailingDirSeparator(Path.GetTempPath());

        public static string Export => Get(nameof(Export)) ?? SubfolderOfFileServer(nameof(Export));

        public static string PresetDefs => Get(nameof(PresetDefs)) ?? SubfolderOfFileServer(nameof(PresetDefs));

        public static void SetRegistry(string dpName, string dataPath)
        {
            Registry.SetValue(WTConst.WT_DataPaths_RegistryRoot, dpName, dataPath ?? string.Empty);
        }

        private static string Get(string dpName)
        {
            string path = Registry.GetValue(WTConst.WT_DataPaths_RegistryRoot, dpName, null) as string;
            return string.IsNullOrWhiteSpace(path) ? null : WTIO.AddTrailingDirSeparator(Environment.ExpandEnvironmentVariables(path));
        }

        private static string SubfolderOfFileServer(string name)
        {
            return WTIO.AddTrailingDirSeparator(Path.Combine(FileServerPath, name));
        }
    }
}
