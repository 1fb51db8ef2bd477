using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The data paths the program knows (DataPaths.DPName) and their default places.
    /// </summary>
    public static class DataPathHelper
    {
        public enum DataPathName
        {
            FileServerPath,
            Temp,
            Export,
            PresetDefs
        }

        /// <summary>Paths of the workstation rather than of the whole installation.</summary>
        public static IEnumerable<string> LocalDataPathNames { get; } =
            new[] { DataPathName.Temp, DataPathName.Export }.Select(name => name.ToString()).ToArray();

        /// <summary>
        /// Default of a data path: the program's data directory for the file server path, the
        /// user's temporary folder for Temp, a subfolder of the file server path for the others.
        /// </summary>
        public static string GetDefaultPath(string dpName)
        {
            if (dpName == DataPathName.FileServerPath.ToString())
                return WTIO.DrabeRelDataDirectory;
            if (dpName == DataPathName.Temp.ToString())
                return "%TEMP%";
            return Path.Combine(WTDataPaths.FileServerPath, dpName ?? "");
        }

        /// <summary>The path with its environment variables expanded, absolute and ending with a separator.</summary>
        public static string RealPath(string path)
        {
            return WTIO.AddTrailingDirSeparator(Path.GetFullPath(Environment.ExpandEnvironmentVariables(path)));
        }
    }
}
