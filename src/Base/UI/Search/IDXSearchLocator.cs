/*
 * Resolves an IDXSearch for a given entity search context.
 */
namespace GalviDex.Base.UI.Search
{
    public interface IDXSearchLocator
    {
        IDXSearch Get(EntitySearchContext entitySearchContext);
    }
}
