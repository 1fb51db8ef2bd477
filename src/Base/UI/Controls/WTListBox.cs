using System;
using System.Collections;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// List box that tells when the selected item itself changes, also when a new data source puts
	/// another item at the same index.
	/// </summary>
	public class WTListBox : ListBox, IItemSelector
	{
		private object _lastSelectedItem;

		public bool IsItemSelected => SelectedIndex >= 0;

		public event EventHandler SelectedItemChanged;

		protected override void SetItemsCore(IList items)
		{
			base.SetItemsCore(items);
			// Mono refills the bound items here, also on every change of the bound list, and drops the
			// selection unannounced; the framework keeps the current item of the data source selected.
			if (DataManager != null && SelectedIndex < 0 && DataManager.Position >= 0)
				SelectedIndex = DataManager.Position;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (Equals(SelectedItem, _lastSelectedItem))
				return;
			_lastSelectedItem = SelectedItem;
			SelectedItemChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
