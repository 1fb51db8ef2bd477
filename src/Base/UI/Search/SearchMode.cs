/*
 * Search modes Browse, Selection and SimpleSelection, numbered 0 to 2.
 */
namespace GalviDex.Base.UI.Search
{
	public enum SearchMode
	{
		Browse,

		Selection,

		SimpleSelection
	}
}
