/*
 * Loads the SiteParts rows of one part, joined to Sites for the site name, and remembers which
 * part was loaded so repeated requests can be skipped. Load sets the part, runs the base load,
 * then marks the list as loaded once. LoadIfParentChanged reloads only when nothing has been
 * loaded yet or a different part is asked for, and returns whether it reloaded.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities {
    public class SitePartsList : WTDataBoundList<SitePart> {

        private int PartID;
        private bool loadedOnce;

        public SitePartsList(WTDataProvider wtdp = null, int partID = 0) : base(wtdp)
        {
            this.PartID = partID;
        }

        protected override string GetQuery()
        {
            return @"SELECT PartID, SiteNr, OrderMin, OrderMax, OrderQuant, Stock, Available, Place, Price, DSpan, Preferred, PSUsed, Sites.Name AS SiteName FROM SiteParts " +
                    $@"INNER JOIN Sites ON SiteParts.SiteNr=Sites.Nr WHERE (PartID={PartID});";
        }

        /// <summary>
        /// Resets the part to 0 but keeps the loaded flag, so a later LoadIfParentChanged(0)
        /// returns false without reloading.
        /// </summary>
        public void Invalidate()
        {
            PartID = 0;
        }
        public void Load(int partId)
        {
            this.PartID = partId;
            Load();
            loadedOnce = true;
        }

        public bool LoadIfParentChanged(int partId)
        {
            if (loadedOnce && this.PartID == partId) return false;
            Load(partId);
            return true;
        }

        /// <summary>
        /// In addition to the default implementation call, loads the SiteName from the Query results (Sites.Name).
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="entity"></param>
        /// <param name="strictMode"></param>
        protected override void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode = true)
        {
            // SiteName comes from the aliased Sites.Name column, which the base load does not
            // fill, so it is set here after the base has filled the other fields.
            base.LoadDataRow(dr, entity, strictMode);
            ((SitePart)entity).SiteName = WTDataProvider.GetFieldValue<string>(dr, "SiteName");
        }
    }
}
