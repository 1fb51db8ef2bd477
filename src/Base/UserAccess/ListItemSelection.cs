/*
 * Access provider that is allowed while the item selector has a selected item, and is rechecked on
 * every selection change.
 */
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UserAccess
{
	public sealed class ListItemSelection : AccessProviderBase
	{
		readonly IItemSelector itemSelector;

		bool GetIsItemSelected()
		{
			return itemSelector.IsItemSelected;
		}

		public ListItemSelection(IItemSelector iItemSelector)
		{
			itemSelector = iItemSelector;
			IsAllowed = GetIsItemSelected();
			itemSelector.SelectedItemChanged += (sender, args) =>
			{
				IsAllowed = GetIsItemSelected();
			};
		}
	}
}
