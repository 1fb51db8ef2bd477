/*
 * A no-op entries provider: every lookup returns WTLanguageEntry.Empty, loading and saving do
 * nothing, and IsEmpty reports false.
 */
namespace GalviDex.Base
{
    public class DummyEntriesProvider : IWTLangEntriesProvider
    {
        public IWTLangEntryData GetWTLanguageEntry(string application, string obj, string name)
        {
            return WTLanguageEntry.Empty;
        }

        public void LoadEntries(params string[] prefixes)
        {
        }

        public bool IsEmpty => false;

        public void SaveEntries(params IWTLangEntry[] entries)
        {
        }
    }
}
