/*
 * Builds the tool-list query for the active tool. Unlike the sibling sets, it substitutes
 * FilterString into the template instead of base.Query.
 */
using GalviDex.Base;
using GalviDex.Base.UI.Constants;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;

namespace GalviDex.Platform.Controls
{
    public class ToolListsForActiveToolCriteriaSet : Base.UI.Search.DGVQueryBaseCriteriaSet
    {
        public override string Query
        {
            get
            {                
                // A non-empty filter gets a leading space, so "X" becomes " X". An empty filter
                // leaves the placeholder blank.
                return string.Format(SQLQueries.ToolListsForActiveTool, FilterString.Length > 0 ? " " + FilterString : "");                
            }
        }

        public ToolListsForActiveToolCriteriaSet() : base(false) { }
    }
}
