/*
 * Wraps one file path and derives display text, existence, size, version and sanitized names from
 * it. Every member reads FullFilePath afresh, so assigning the field changes all later results.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;

namespace GalviDex.Base
{
    public class WTFile
    {
        /// <summary>
        /// Falls back to the literal text when there is no default language instance.
        /// </summary>
        private readonly string NotInstalled_String = WTLanguage.GetDefaultInstance()?.GetMsgSafe(13, "Not installed:") ?? "Not installed:";
        public string FullFilePath;

        public WTFile(string fullFilePath = "")
        {
            FullFilePath = fullFilePath;
        }

        /// <summary>
        /// The leading dot is trimmed, so "C:\a\b.txt" gives "txt".
        /// </summary>
        public string FileExtension => Path.GetExtension(FullFilePath)?.TrimStart('.');

        public string FileName => Path.GetFileName(FullFilePath);

        public string FilePath => Path.GetDirectoryName(FullFilePath);

        public string DisplayedFullFilePath => Exists ? FullFilePath : NotInstalled_String;

        public bool Exists => File.Exists(FullFilePath);

        public bool FolderExists => Directory.Exists(FilePath);

        public string DisplayedVersionInfo
            => Exists ? FileVersionInfo.GetVersionInfo(FullFilePath).FileVersion : NotInstalled_String;

        public long Size => new FileInfo(FullFilePath).Length;

        public override string ToString() => FullFilePath;

        public string NormalizedFileName()
        {
            // Each invalid file-name character splits the name and the pieces are rejoined with
            // underscores, so "a:b?.txt" becomes "a_b_.txt".
            return string.Join("_", FileName.Split(Path.GetInvalidFileNameChars()));
        }

        public string NormalizedFullFileName()
        {
            return Path.Combine(string.Join("_", FilePath.Split(Path.GetInvalidPathChars())), NormalizedFileName());
        }
    }
}
