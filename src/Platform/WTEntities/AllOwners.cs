using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// List of <see cref="OwnerBase"/> entities based only on base fields.
    /// </summary>
    public class AllOwners : WTDataBoundList<OwnerBase>
    {
        public AllOwners(WTDataProvider wtdp) : base(wtdp) { }
        

        /// <summary>
        /// Removes the instances of the list that correspond to
        /// GalviDex's owner.
        /// </summary>
        public void RemoveGalviDex()
        {
            // Removes every entry whose Nr is GalviDex_OWNERNR, whether it was built in code or
            // read from the database.
            RemoveAll(OwnerBase.IsGalviDex);
        }
    }

    /// <summary>
    /// Lists only owners that have at least one group, ordered by description.
    /// </summary>
    public class OwnersForCatalogs : AllOwners
    {
        public OwnersForCatalogs(WTDataProvider wtdp) : base(wtdp) { }
        /// <inheritdoc cref="GetQuery"/>
        protected override string GetQuery()
        {
            // The INNER JOIN already drops owners without groups. GroupsCount is returned so that
            // OwnerBase can fill GroupsCount and pick its release caption.
            return "SELECT Owner.Nr, Owner.Description, OName, ODate, COUNT(Groups.ID) AS GroupsCount " +
                    "FROM Owner INNER JOIN Groups ON Owner.Nr=Groups.OwnerNr " +
                    // Needed to get only owners with actual catalogs to be loaded. Any owner having created a new
                    // empty catalog will be excluded from this list.
                    "GROUP BY Owner.Nr, Owner.Description, ODate, OName HAVING COUNT(Groups.ID) > 0 " + 
                    "ORDER BY Owner.Description;";
        }
    }

}
