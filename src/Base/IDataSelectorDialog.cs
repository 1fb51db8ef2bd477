/*
 * Extends IDataSelector with a Cancelled event and the Form hosting the dialog.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base
{
	public interface IDataSelectorDialog : IDataSelector
	{
		event EventHandler Cancelled;
		Form Form { get; }
	}

}
