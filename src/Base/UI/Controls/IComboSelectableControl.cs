/*
 * Selection contracts: a control with a settable selected value and a change event, and an item
 * selector that reports whether an item is selected.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	public interface IValueSelectableControl
	{
		Control Ctrl { get; }

		object SelectedValue { get; set; }

		event EventHandler SelectedValueChanged;
	}

	public interface IItemSelector
	{
		bool IsItemSelected { get; }

		event EventHandler SelectedItemChanged;
	}
}
