using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Search
{
    /// <summary>
    /// DrabeRel.DxSearchLocator of the program: a new search form for each request.
    /// </summary>
    public class DXSearchLocator : IDXSearchLocator
    {
        public IDXSearch Get(EntitySearchContext entitySearchContext) => new DXSearchForm(entitySearchContext);
    }
}
