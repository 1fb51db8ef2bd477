/*
 * Builds the tool search SQL. It picks one of four templates by whether the RCState and MatClassNr
 * criteria hold values, fills its {0} with base.Query and appends an optional ORDER BY. Both
 * RC-based templates come from the default WTDataProvider, while the other two are fixed
 * SQLQueries strings. The public OrderBy field is read each time Query is built.
 */
using System;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Controls
{
    public class ToolSelectionCriteriaSet : DGVQueryBaseCriteriaSet
    {
        private static readonly Logger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public string OrderBy;
        private String OrderBySQLClause
        {
            // Null or empty OrderBy adds nothing. For example, OrderBy "Nr" yields " ORDER BY Nr".
            get { return String.IsNullOrEmpty(OrderBy) ? "" : " ORDER BY " + OrderBy; }
        }

        public override String Query
        {
            get
            {
                bool materialspecificationSearch = Contains("RCState") ? this["RCState"].HasValue : false;
                bool matClassSearch = Contains("MatClassNr") ? this["MatClassNr"].HasValue : false;

                string sqlQuery;
                // The combined case is tested first, so when both flags are true the joint query
                // wins over either single-criterion branch.
                if (materialspecificationSearch && matClassSearch)
                {
                    log.Debug("Searching by RC & MatClass");
                    sqlQuery = WTDataProvider.GetDefaultInstance().GetQuery.S_ToolsByMatClassAndRCState();
                }
                else if (materialspecificationSearch)
                {
                    log.Debug("Searching by RC");
                    sqlQuery = WTDataProvider.GetDefaultInstance().GetQuery.S_ToolsByRCState();
                }
                else if (matClassSearch)
                {
                    log.Debug("Searching by MatClass");
                    sqlQuery = SQLQueries.ToolsByMatClass;
                }
                else
                {
                    log.Debug("Searching without RC and MatClass");
                    sqlQuery = SQLQueries.Tools;
                }

                // The ORDER BY is appended after formatting, so it always ends the statement.
                return string.Format(sqlQuery, base.Query) + OrderBySQLClause;
            }
        }
        public ToolSelectionCriteriaSet() : base(false) { }
    }
}
