/*
 * A criteria set whose query is always the fixed SQLQueries.ToolLists template, with the base
 * criteria SQL substituted for its {0} placeholder.
 */
using GalviDex.Base;
using GalviDex.Base.UI.Constants;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Search;

namespace GalviDex.Platform.Controls
{
    public class ToolListsCriteriaSet : Base.UI.Search.DGVQueryBaseCriteriaSet
    {
        public override string Query
        {
            get
            {
                return string.Format(SQLQueries.ToolLists, base.Query);                
            }
        }

        public ToolListsCriteriaSet() : base(false) { }
    }
}
