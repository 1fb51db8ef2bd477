/*
 * Contract to save and restore a selection named by SelPropertyName, with an on/off switch.
 */
namespace GalviDex.Base.UI.Search
{
	public interface IAppUserSelectable
	{
		bool AppUserSelectionOperationsEnabled { get; set; }

		string SelPropertyName { get; set; }

		void SaveAppUserSelection();

		void RestoreAppUserSelection();
	}
}
