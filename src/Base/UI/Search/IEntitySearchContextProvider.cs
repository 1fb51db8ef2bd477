/*
 * Maps a SearchContext to its EntitySearchContext.
 */
namespace GalviDex.Base.UI.Search
{
	public interface IEntitySearchContextProvider
	{
		EntitySearchContext GetEntitySearchContext(SearchContext context);
	}
}
