using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Balloon-style tool tip shown at a point of a control until Hide is called or its timeout
	/// (milliseconds, 0 = none) runs out.
	/// </summary>
	public class BalloonTip : ToolTip
	{
		/// <summary>Values as the native TTI_ icon ids (and ToolTipIcon).</summary>
		public enum ICON
		{
			NONE = 0,
			INFO = 1,
			WARNING = 2,
			ERROR = 3
		}

		private Control _control;

		public BalloonTip()
		{
			IsBalloon = true;
		}

		public void Show(string text, Control control, string title, ICON icon, int timeout, bool focus, short x, short y)
		{
			Hide();
			_control = control;
			ToolTipTitle = title;
			ToolTipIcon = (ToolTipIcon)icon;
			if (focus)
				control.Focus();
			if (timeout > 0)
				Show(text, control, x, y, timeout);
			else
				Show(text, control, x, y);
		}

		public void Hide()
		{
			if (_control != null)
				Hide(_control);
			_control = null;
		}
	}
}
