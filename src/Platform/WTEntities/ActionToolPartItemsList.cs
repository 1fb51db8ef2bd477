using GalviDex.Base;

namespace GalviDex.Platform.WTEntities {
    /// <summary>
    /// Specialized class for containing and viewing ToolPart items which are linked to a Tool.
    /// </summary>
    public class ActionToolPartItemsList : ForeignEntitiesList<ActionToolPartItem>
    {
        public ActionToolPartItemsList(int toolNr) : base(null, toolNr) { }
        protected override string GetQuery()
        {
            // The inner join on SiteParts together with the site filter leaves out parts that have
            // no entry at the current site, and inactive parts are left out too.
            return $@"SELECT Parts.ID, ToolParts.Nbr AS TotalNbr, Parts.UNr, Parts.Descript FROM (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) INNER JOIN SiteParts ON Parts.ID=SiteParts.PartID 
            WHERE ToolParts.ToolNr={ParentId} {Site.CurrentSiteSQLWhere()}  AND Parts.UActiv<>0 ORDER BY Parts.UNr";
        }
    }
}
