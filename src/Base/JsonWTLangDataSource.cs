/*
 * Reads and writes language entries as one JSON array in a file whose path falls back to
 * WTIO.WTLangJsonPath when null is passed. Every GetEntries call reads and deserializes the whole
 * file, then filters by application when prefixes are given. GetEntry is built on GetEntries, and
 * SaveEntries overwrites the file with exactly the entries passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace GalviDex.Base
{
    public class JsonWTLangDataSource : IWTLangDataSource
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string WTLangFilePath { get; private set; }

        public JsonWTLangDataSource(string wtLangFilePath)
        {
            WTLangFilePath = wtLangFilePath ?? WTIO.WTLangJsonPath;
        }


        public bool Exists => File.Exists(WTLangFilePath);

        /// <summary>
        /// This is an iterator, so the log call, the file read and deserialization all run on the
        /// first enumeration rather than at the call, and a missing file throws only then.
        /// </summary>
        public IEnumerable<IWTLangEntry> GetEntries(params string[] appPrefixes)
        {
            log.Debug(
                appPrefixes.Any()
                    ? $"Loading entries from '{WTLangFilePath}' for requested Application prefix(es): {string.Join(", ", appPrefixes)}"
                    : $"Loading all entries from '{WTLangFilePath}'");
            var jsonString = File.ReadAllText(WTLangFilePath);
            var entries = JsonConvert.DeserializeObject<List<WTLangEntry>>(jsonString);

            IEnumerable<WTLangEntry> selEntries(IEnumerable<WTLangEntry> allEntries)
                => appPrefixes.Any()
                    ? allEntries.Where(e => e.Application.IsOneOf(appPrefixes))
                    : allEntries;

            foreach (var entry in selEntries(entries))
                yield return entry;
        }

        public IWTLangEntryData GetEntry(string application, string obj, string name)
        {
            var entries = GetEntries(application);
            // Matches the concatenated key case-insensitively. For example, "App", "Frm" and "Btn"
            // match an entry whose Key is "APPFRMBTN". When nothing matches, the shared Empty
            // entry is returned.
            return entries.FirstOrDefault(entry => 
                entry.Key.Equals(application + obj + name, StringComparison.InvariantCultureIgnoreCase)
                ) ?? WTLangEntry.Empty;
        }

        public void SaveEntries(params IWTLangEntry[] entries)
        {
            WTLangEntry getWTLangEntry(IWTLangEntry iEntry) => new WTLangEntry
            {
                Application = iEntry.Application,
                Object = iEntry.Object,
                Name = iEntry.Name,
                Caption = iEntry.Caption,
                ToolTip = iEntry.ToolTip,
                HelpContextId = iEntry.HelpContextId
            };

            // Only the first element is checked, so when it is a WTLangEntry every element must be
            // one for the cast to succeed. Otherwise each entry is copied field by field, which
            // leaves Comment null. An empty array writes "[]".
            var wtEntriesList = entries.Any() && entries[0] is WTLangEntry
                ? entries.Cast<WTLangEntry>().ToList()
                : entries.Select(getWTLangEntry).ToList();


            log.Trace($"Saving {wtEntriesList.Count} entries to '{WTLangFilePath}'");
            var jsonString = JsonConvert.SerializeObject(wtEntriesList, Formatting.Indented);
            File.WriteAllText(WTLangFilePath, jsonString);
        }

        public override string ToString()
        {
            return GetType().Name + "(" + WTLangFilePath + ")";
        }
    }
}
