/*
 * Language entry store: Exists reports availability, entries are read by application prefixes or
 * singly by application, object and name, and they are saved in batches.
 */
using System.Collections.Generic;

namespace GalviDex.Base
{
    public interface IWTLangDataSource
    {
        bool Exists { get; }

        IEnumerable<IWTLangEntry> GetEntries(params string[] appPrefix);

        IWTLangEntryData GetEntry(string application, string obj, string name);

        void SaveEntries(params IWTLangEntry[] entries);
    }
}
