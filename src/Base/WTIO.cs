/*
 * Resolves the program's folders and file locations and offers path helpers. The application root
 * comes from the assembly location, the data root from an AppData file beside it, and the local
 * data and data folders build on those, with registry values as fallbacks. Each of these is
 * computed once through Lazy and logged when assigned. FindWTFiles gathers copies of a named file
 * from the starting folder's siblings and fixed install folders, and the remaining helpers
 * normalize, compare and relativize paths and build temp locations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using NLog;

namespace GalviDex.Base
{
    public static class WTIO
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Probes by creating a randomly named file with a one-byte buffer and DeleteOnClose, so
        /// disposing it removes the file. Any failure, such as a missing folder or denied access,
        /// returns false unless throwIfFails rethrows it.
        /// </summary>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                using (File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }

                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;

                return false;
            }
        }

        /// <summary>
        /// Only direct subfolders are checked in each fixed folder, while the AllUsersProfile
        /// folder is searched at every depth. For initialPath "C:\Program Files\LanriNor\App",
        /// every subfolder of "C:\Program Files\LanriNor" that holds filename is found, including
        /// App itself.
        /// </summary>
        public static IList<string> FindWTFiles(string filename, string initialPath, bool searchInDefaults = true)
        {
            var defaultDirs = new[]
            {
                @"C:\",
                @"C:\Program Files\LanriNor\",
                @"C:\Program Files (x86)\LanriNor\",
                @"C:\Program Files\DATOS\",
                @"C:\Program Files (x86)\DATOS\"
            };

            var initialParentPath = "";
            var foundPaths = new List<string>();

            if (Directory.Exists(initialPath))
            {
                initialParentPath = Directory.GetParent(initialPath).ToString();
                // Searching the parent's subfolders finds the file in initialPath and in each of
                // its sibling folders.
                FindWTFilesInSubdirs(filename, initialParentPath, foundPaths);
            }


            // The LanriNor folder under Program Files is skipped when it is already the parent of
            // initialPath, so its subfolders are not listed twice before the later duplicate
            // removal.
            if (searchInDefaults)
            {
                if (initialParentPath != @"C:\Program Files\LanriNor" && Directory.Exists(@"C:\Program Files\LanriNor"))
                {
                    FindWTFilesInSubdirs(
                        filename,
                        @"C:\Program Files\LanriNor",
                        foundPaths);
                }

                foreach (var defaultDir in defaultDirs)
                {
                    FindWTFilesInSubdirs(filename, defaultDir, foundPaths);
                }

                FindWTFilesInAllSubdirs(filename, Environment.ExpandEnvironmentVariables(@"%AllUsersProfile%\LanriNor\"), foundPaths);
            }
            
            // Later searches can add the same file again, for example through the trailing-slash
            // LanriNor entry in defaultDirs, so duplicates are removed here.
            var result = RemoveDuplicateWTFiles(foundPaths).ToList();
            return result;
        }

        private static IEnumerable<string> RemoveDuplicateWTFiles(List<string> strings)
        {
            // Upper-casing only the first character makes "c:\x" and "C:\x" equal before Distinct,
            // which otherwise compares case-sensitively.
            return strings.Select(s => char.ToUpper(s[0]).ToString() + s.Substring(1)).Distinct();
        }

        private static void FindWTFilesInSubdirs(string filename, string parentDir, List<string> foundPaths)
        {
            if (Directory.Exists(parentDir))
            {
                // Only files already present are kept, so foundPaths gets existing paths only.
                var toAdd = Directory.GetDirectories(parentDir)
                    .Select(subDir => Path.Combine(subDir, filename))
                    .Where(testedFilePath => File.Exists(testedFilePath))
                    .ToArray();
                
                foundPaths.AddRange(toAdd);
            }
        }

        private static void FindWTFilesInAllSubdirs(string filename, string parentDir, List<string> foundPaths)
        {
            if (Directory.Exists(parentDir))
                foundPaths.AddRange(Directory.GetFiles(parentDir, filename, SearchOption.AllDirectories));
        }

        /// <summary>
        /// When the executing assembly reports an empty Location, the entry assembly's location is
        /// used instead.
        /// </summary>
        private static readonly Lazy<string> applicationRootDirectoryLazy = new Lazy<string>(() =>
        {
            var asm = Assembly.GetExecutingAssembly();
            if (string.IsNullOrEmpty(asm.Location))
            {
                asm = Assembly.GetEntryAssembly();
            }
            var result = Path.GetDirectoryName(asm.Location);
            log.Info($"Assigning ApplicationRootDirectory={result}");
            return result;
        });
        public static string ApplicationRootDirectory => applicationRootDirectoryLazy.Value;

        private static readonly Lazy<string> drabeRelRootDirectoryLazy = new Lazy<string>(() =>
        {
            // LanriNor.exe beside this assembly wins; otherwise the registry install path is used,
            // falling back to the application root when the value is absent. The registry path
            // contributes only its directory part plus a separator.
            var result = File.Exists(Path.Combine(ApplicationRootDirectory, "LanriNor.exe"))
                ? ApplicationRootDirectory
                : Path.GetDirectoryName(Registry.GetValue(@"HKEY_CURRENT_USER\Software\LanriNor\LanriNor", "WTInstallDir",
                    null)?.ToString() ?? Path.Combine(ApplicationRootDirectory, "LanriNor.exe")) + Path.DirectorySeparatorChar;
            log.Info($"Assigning DrabeRelRootDirectory={result}");
            return result;
        });

        public static string DrabeRelRootDirectory => drabeRelRootDirectoryLazy.Value;

        private static readonly Lazy<string> localAppDataDirectoryLazy = new Lazy<string>(() =>
        {
            // The two roots differ only when the AppData file named another folder, because
            // otherwise the data root equals the application root.
            var isDataReallyAtAppDataDir = !ApplicationDataRootDirectory.Equals(ApplicationRootDirectory);
            log.Debug(isDataReallyAtAppDataDir
                ? "Assigning ApplicationDataDirectory from AppData file"
                : $"AppData file is not found in '{ApplicationRootDirectory}', assigning ApplicationDataDirectory to ApplicationRootDirectory");
            // For a data root "D:\Data" this gives "D:\Data\LocalAppData"; without an AppData file
            // it is the application root itself.
            var result = isDataReallyAtAppDataDir
                ? Path.Combine(ApplicationDataRootDirectory, "LocalAppData")
                : ApplicationRootDirectory;
            log.Info($"Assigning LocalAppDataDirectory={result}");
            return result;
        });

        public static string LocalAppDataDirectory => localAppDataDirectoryLazy.Value;

        private static readonly Lazy<string> applicationDataRootDirectoryLazy = new Lazy<string>(() =>
        {
            // The AppData file, when present, holds the data root path as its whole text, read
            // with surrounding whitespace trimmed.
            var rootDir = ApplicationRootDirectory;
            var appDataFile = Path.Combine(rootDir, "AppData");
            var appDataFileExists = File.Exists(appDataFile);
            log.Debug(appDataFileExists
                ? "Assigning ApplicationDataRootDirectory from AppData file"
                : $"AppData file is not found in '{rootDir}', assigning ApplicationDataRootDirectory to ApplicationRootDirectory");
            var result = appDataFileExists
                ? File.ReadAllText(appDataFile).Trim()
                : rootDir;
            log.Info($"Assigning ApplicationDataRootDirectory={result}");
            return result;
        });
        /// <summary>
        /// This is a field, not a property, so its value is read from the lazy once, when the class
        /// is initialized.
        /// </summary>
        public static string ApplicationDataRootDirectory = applicationDataRootDirectoryLazy.Value;

        private static readonly Lazy<string> drabeRelDataDirectoryLazy = new Lazy<string>(() =>
        {
            // When LanriNor.mde is not in LocalAppDataDirectory, the folder of the registry
            // WTAppPath value is used with a trailing separator.
            var isDataReallyAtWTAppDir = File.Exists(Path.Combine(LocalAppDataDirectory, "LanriNor.mde"));
            log.Debug(isDataReallyAtWTAppDir
                ? "LanriNor.mde is found in LocalAppDataDirectory, assigning DrabeRelDataDirectory to ApplicationDataDirectory"
                : $@"LanriNor.mde is not found in LocalAppDataDirectory ({LocalAppDataDirectory}), retrieved DrabeRelDataDirectory from registry: 'HKEY_CURRENT_USER\Software\LanriNor\LanriNor\WTAppPath'");
            var result = !isDataReallyAtWTAppDir
                ? Path.GetDirectoryName(
                    Registry.GetValue(@"HKEY_CURRENT_USER\Software\LanriNor\LanriNor", "WTAppPath", "").ToString()) +
                  Path.DirectorySeparatorChar
                : LocalAppDataDirectory;
            log.Info($"Assigning DrabeRelDataDirectory={result}");
            return result;
        });

        public static string DrabeRelDataDirectory => drabeRelDataDirectoryLazy.Value;

        public static string GlobalConfigDirectory
        {
            get
            {
                // FileServerPath's "Conf" folder is checked on every read, so this value is not
                // cached and follows the folder appearing or disappearing.
                var confDir = Path.Combine(WTDataPaths.FileServerPath, "Conf");
                return Directory.Exists(confDir) ? confDir : DrabeRelRootDirectory;
            }
        }

        public static string LanriNorMDEPath =>
            Path.Combine(DrabeRelDataDirectory, "LanriNor.mde");

        public static string WTLangPath =>
            Path.Combine(DrabeRelDataDirectory, "WTLang.mdb");

        public static string WTLangJsonPath =>
            Path.Combine(DrabeRelDataDirectory, "WTLang.json");

        public static bool PathsAreEqual(string path1, string path2)
        {
            return NormalizePath(path1).EqualsIgnoringDiacriticsAndCase(NormalizePath(path2));
        }

        public static string NormalizePath(this string path)
        {
            try
            {
                return Path.GetFullPath(new Uri(Environment.ExpandEnvironmentVariables(path)).LocalPath)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
            catch (Exception)
            {
                return path;
            }
        }

        public static string AddTrailingDirSeparator(string path)
        {
            // Any number of trailing separators, of either kind, collapse to exactly one.
            return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        public static bool IsWithinDirectory(this string contained, string rootDir)
        {
            var normalizedSubDir = contained.NormalizePath();
            // The added separator stops "C:\Data2\x" from matching root "C:\Data". The root itself
            // does not count as inside, since "C:\Data" does not start with "C:\Data\".
            var rootDirWithSlash = rootDir.NormalizePath() + Path.DirectorySeparatorChar;
            return normalizedSubDir.StartsWith(rootDirWithSlash, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string GetRelativePath(this string file, string rootDir)
        {
            // The trailing separator makes the root a directory URI, so for root "C:\Data" and
            // file "C:\Data\Sub\a b.txt" the relative URI "Sub/a%20b.txt" is unescaped and its
            // slashes turned into "Sub\a b.txt". file must be absolute for new Uri to accept it.
            return Uri.UnescapeDataString(new Uri(rootDir.NormalizePath() + Path.DirectorySeparatorChar).MakeRelativeUri(new Uri(file)).ToString()
                .Replace('/', Path.DirectorySeparatorChar));
        }

        public static string GetTempDir(string subDir, bool removeAllFiles = true)
        {
            var fullTempDir = Path.Combine(Path.GetTempPath(), subDir);
            // With removeAllFiles the whole folder tree is deleted and recreated empty; without it
            // an existing folder is reused with its contents.
            if (removeAllFiles && Directory.Exists(fullTempDir))
                Directory.Delete(fullTempDir, true);
            if (!removeAllFiles && Directory.Exists(fullTempDir))
                return fullTempDir; //early return
            Directory.CreateDirectory(fullTempDir);
            return fullTempDir;
        }

        public static string GetTempFilePath(string newExt = null)
        {
            string origName = Path.GetRandomFileName();
            // The random name keeps its base and takes the new extension, which must be given
            // without a dot because one is added here. Only a path is built; no file is created.
            var newName = string.IsNullOrEmpty(newExt) ? origName : Path.GetFileNameWithoutExtension(origName) + "." + newExt;
            return Path.Combine(Path.GetTempPath(), newName);
        }
    }
}
