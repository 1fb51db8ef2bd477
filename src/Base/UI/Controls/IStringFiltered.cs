/*
 * Contract exposing a settable string filter.
 */
namespace GalviDex.Base.UI.Controls
{
	public interface IStringFiltered
	{
		string filter { get; set; }
	}
}
