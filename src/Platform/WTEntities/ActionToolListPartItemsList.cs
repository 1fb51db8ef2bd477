/*
 * Builds the query that sums, for each active part at the current site, how many are needed across
 * the tools in one tool list, optionally adding spare parts from ToolListAddOn through UNION ALL.
 * Rows are grouped by part and ordered by UNr. For example, a part used twice in one tool and
 * three times in another, plus one add-on, gives TotalNbr 6 with spare parts and 5 without.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class ActionToolListPartItemsList : ForeignEntitiesList<ActionToolPartItem>
    {
        /// <summary>
        /// Fixed at construction; decides whether the ToolListAddOn branch joins the query.
        /// </summary>
        private readonly bool UseSpareParts;
        public ActionToolListPartItemsList(int toolListNr, bool useSpareParts) : base(null, toolListNr)
        {
            UseSpareParts = useSpareParts;
        }

        protected override string GetQuery()
        {
            string addonpart = "SELECT Parts.ID, ToolListAddOn.Nbr AS TotalNbr, Parts.UNr, Parts.Descript FROM (SiteParts INNER JOIN Parts ON SiteParts.PartId = Parts.ID) INNER JOIN ToolListAddOn ON Parts.ID = ToolListAddOn.APartID " +
                $"WHERE ToolListAddOn.ToolListNr={ParentId} {Site.CurrentSiteSQLWhere()} AND Parts.UActiv<>0";
            // Both union branches must return ID, count, UNr and Descript in this order, since the
            // outer query reads the count by the first branch's column name, Nbr.
            return "SELECT PartsInList.ID, SUM(PartsInList.Nbr) AS TotalNbr, PartsInList.UNr, PartsInList.Descript FROM (SELECT Parts.ID, ToolParts.Nbr, Parts.UNr, Parts.Descript FROM ((Tools INNER JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) ON Tools.Nr = ToolParts.ToolNr) INNER JOIN SiteParts ON Parts.ID=SiteParts.PartID) INNER JOIN ToolList ON Tools.Nr = ToolList.ToolNr " +
                $"WHERE ToolList.ToolListNr={ParentId} {Site.CurrentSiteSQLWhere()} AND Parts.UActiv<>0{(UseSpareParts ? $" UNION ALL {addonpart}" : "")}) AS PartsInList GROUP BY PartsInList.ID, PartsInList.UNr, PartsInList.Descript ORDER BY PartsInList.UNr";
        }
    }
}
