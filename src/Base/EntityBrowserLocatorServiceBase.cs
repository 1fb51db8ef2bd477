/*
 * Abstract lookup: subclasses return an IEntityBrowser for a SearchContext.
 */
using GalviDex.Base.UI.Search;

namespace GalviDex.Base
{
    public abstract class EntityBrowserLocatorServiceBase
    {
        public abstract IEntityBrowser GetEntityBrowser(SearchContext entityType);
    }
}
