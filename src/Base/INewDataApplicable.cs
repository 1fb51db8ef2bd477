/*
 * Contract for applying new data identified by a string id.
 */
namespace GalviDex.Base
{
	public interface INewDataApplicable
	{
		void ApplyNewData(string newID);
	}
}
