/*
 * Caches entries from an IWTLangDataSource in memory, keyed by the upper-cased join of
 * application, object and name, and loads them one application at a time on demand. Lookups and
 * loads share one lock. A miss for an application not yet loaded loads that application and
 * retries, while a miss after loading is recorded in missingKeys so later lookups skip the source.
 * Loading with no prefixes pulls everything and sets allAppsLoaded, after which every further load
 * returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalviDex.Base
{
    public class WTDictCachedEntriesProvider : IWTLangEntriesProvider
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IWTLangDataSource wtLangDataSource;
        private bool allAppsLoaded = false;

        private readonly HashSet<string> missingKeys = new HashSet<string>();
        /// <summary>
        /// Keys are upper-cased both when stored and when looked up, so lookups ignore case. Values
        /// are the loaded IWTLangEntry objects cast to IWTLangEntryData.
        /// </summary>
        private readonly Dictionary<string, IWTLangEntryData> Entries = new Dictionary<string, IWTLangEntryData>();
        private readonly object prefetchLock = new object();
        /// <summary>
        /// A case-sensitive set, unlike the entry keys, so "app" and "APP" count as different
        /// loaded applications.
        /// </summary>
        private readonly HashSet<string> loadedAppPrefixes = new HashSet<string>();

        public WTDictCachedEntriesProvider(IWTLangDataSource iWTLangDataSource)
        {
            wtLangDataSource = iWTLangDataSource;
        }

        public IWTLangEntryData GetWTLanguageEntry(string application, string obj, string name)
        {
            var key = application + obj + name;
            var key2 = key.ToUpper(); 

            // The lock is re-entered by LoadEntries and by the retry on the same thread, which
            // Monitor allows.
            lock (prefetchLock)
            {
                if (Entries.TryGetValue(key2, out IWTLangEntryData entry))
                    return entry;

                
                if (missingKeys.Contains(key2))
                    return WTLanguageEntry.Empty;


                if (allAppsLoaded || loadedAppPrefixes.Contains(application))
                {
                    missingKeys.Add(key2);
                    return WTLanguageEntry.Empty;
                }
                else if (!allAppsLoaded)
                {
                    LoadEntries(application);
                    // The retry ends: LoadEntries adds this application to loadedAppPrefixes, so
                    // the second call either finds the key or records it as missing. For example,
                    // ("App","Frm","Btn") loads "App" and then finds "APPFRMBTN" or adds it to
                    // missingKeys.
                    return GetWTLanguageEntry(application, obj, name);
                }
            }

            // The if and else-if above cover every case, so this line is not reached.
            throw new System.NotImplementedException("This must not ever happen");
        }


        public bool IsEmpty { get { lock (prefetchLock) return !Entries.Any(); } }

        private void FillEntries(IEnumerable<IWTLangEntry> entries)
        {
            var i = 0;
            foreach (var iEntry in entries)
            {
                // Keys must be unique across all loads. Add throws ArgumentException on a key
                // already present, including keys that differ only in case, and the cast requires
                // each entry to implement IWTLangEntryData.
                Entries.Add(iEntry.Key.ToUpper(), (IWTLangEntryData)iEntry);
                i++;
            }
            log.Debug($"        ...added {i} entries");
        }

        public void LoadEntries(params string[] prefixes)
        {
            // the idea is that this is a default entries provider and locking is used

            lock (prefetchLock)
            {
                log.Debug(prefixes.Any() ?
                    "Requested entries loading for these Application prefix(es): " + string.Join(", ", prefixes) :
                    "Requested loading of ALL entries");

                if (allAppsLoaded) //if it is, no more appsLoadedCkecks are needed
                {
                    log.Debug("    ...skipping loading - all entries have been already loaded");
                    return;
                }

                if (prefixes.Any())
                {
                    // Only prefixes not yet loaded are fetched. For example, a request for
                    // ["A","B"] after "A" was loaded fetches "B" alone.
                    var missingPrefixesSet = new HashSet<string>(prefixes);
                    missingPrefixesSet.ExceptWith(loadedAppPrefixes);

                    if (missingPrefixesSet.Any())
                    {
                        log.Trace("    ...loading for missing Application prefixes: " + string.Join(", ", missingPrefixesSet));
                        FillEntries(wtLangDataSource.GetEntries(missingPrefixesSet.ToArray()));
                        // Prefixes are marked only after FillEntries returns, so if the source
                        // throws they stay unmarked.
                        loadedAppPrefixes.UnionWith(missingPrefixesSet);
                        log.Trace("    ...loading finished");
                    }
                    else
                        log.Debug("    ...skipping loading - all requested entries have been already loaded");
                }
                else
                {
                    log.Trace("    ...loading all entries");
                    FillEntries(wtLangDataSource.GetEntries());
                    // missingKeys is left as it is, since those keys were already looked up after
                    // their application had been loaded.
                    allAppsLoaded = true;
                    log.Trace("    ...loading finished");
                }
            }
        }

        public void SaveEntries(params IWTLangEntry[] entries)
        {
            throw new NotImplementedException("Doesn't seem to be ever used");
        }
    }
}
