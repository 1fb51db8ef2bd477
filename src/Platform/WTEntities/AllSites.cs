/*
 * Loads every site from the Sites table as Nr and Name, sorted by name.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities {
    public class AllSites : WTDataBoundList<Site> {
        public AllSites(WTDataProvider wtdp) : base(wtdp) { }

        protected override string GetQuery() {
            return @"SELECT Nr, Name FROM Sites ORDER BY Name;";
        }
    }
}
