/*
 * Builds the tool-list search SQL. It picks a template by whether an RCState criterion currently
 * has a value, then fills the template with the base criteria SQL.
 */
using System;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;

namespace GalviDex.Platform.Controls
{
    public class ToolListSelectionCriteriaSet : DGVQueryBaseCriteriaSet
    {
        private static readonly Logger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Properties

        public override String Query
        {
            get
            {
                // Reads the indexer only when an "RCState" criterion is registered. A set without
                // it searches without RC.
                bool searchByToolState = Contains("RCState") ? this["RCState"].HasValue : false;

                string sqlQuery;
                if (searchByToolState)
                {
                    log.Debug("Searching TL by RC");
                    sqlQuery = SQLQueries.ToolListsByRCState;
                }
                else
                {
                    log.Debug("Searching TL without RC");
                    sqlQuery = SQLQueries.ToolLists;
                }

                // base.Query replaces the {0} placeholder of whichever template was chosen.
                return string.Format(sqlQuery, base.Query);
            }
        }
        #endregion
        #region Construction

        public ToolListSelectionCriteriaSet()
            : base(false) { }

        #endregion
    }
}
