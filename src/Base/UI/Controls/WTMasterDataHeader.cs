using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Header of the master-data forms. It holds the ribbon panels; the form routes the clicks of
	/// its buttons through the On…ButtonClick methods, and subscribers handle the events.
	/// </summary>
	public class WTMasterDataHeader : UserControl
	{
		public event EventHandler NewButtonClick;
		public event EventHandler CopyButtonClick;
		public event EventHandler DeleteButtonClick;
		public event EventHandler SaveButtonClick;
		public event EventHandler PrevButtonClick;
		public event EventHandler NextButtonClick;
		public event EventHandler RCStatusButtonClick;
		public event EventHandler SWinButtonClick;

		public void OnNewButtonClick(EventArgs e) => NewButtonClick?.Invoke(this, e);
		public void OnCopyButtonClick(EventArgs e) => CopyButtonClick?.Invoke(this, e);
		public void OnDeleteButtonClick(EventArgs e) => DeleteButtonClick?.Invoke(this, e);
		public void OnSaveButtonClick(EventArgs e) => SaveButtonClick?.Invoke(this, e);
		public void OnPrevButtonClick(EventArgs e) => PrevButtonClick?.Invoke(this, e);
		public void OnNextButtonClick(EventArgs e) => NextButtonClick?.Invoke(this, e);
		public void OnRCStatusButtonClick(EventArgs e) => RCStatusButtonClick?.Invoke(this, e);
		public void OnSWinButtonClick(EventArgs e) => SWinButtonClick?.Invoke(this, e);
	}
}
