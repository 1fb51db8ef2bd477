/*
 * Shows the error message in a balloon tip beside the control's right edge while there is an error
 * and the control has focus or is under the mouse; leaving the control, losing focus or a valid
 * result hides it.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UI
{
	public class BaloonToolTipErrorProvider : BaseControlErrorProvider
	{
		readonly BalloonTip toolTip;
		string toolTipCaption;
		bool isUnderMouse;

		public BaloonToolTipErrorProvider(Control parentControl) : base(parentControl)
		{
			toolTip = new BalloonTip();
			parentControl.MouseEnter += (a, b) =>
			{
				isUnderMouse = true;
				if (HasError)
				{
					Show();
				}
			};
			parentControl.LostFocus += (_, args) => Hide();
			parentControl.MouseLeave += (a, b) =>
			{
				isUnderMouse = false;
				Hide();
			};
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);
			toolTipCaption = HasError ? ErrorException?.Message ?? "#Error" : "";
			if (!HasError)
			{
				Hide();
			}
			else if (Ctrl.Focused || isUnderMouse)
			{
				Show();
			}
		}

		void Show()
		{
			// The tip sits one pixel past the control's inner right edge, vertically centred;
			// Convert.ToInt16 throws for sizes beyond 32767.
			toolTip.Show(toolTipCaption, Ctrl, "", BalloonTip.ICON.NONE, 0, false, Convert.ToInt16(Ctrl.Width - Ctrl.Padding.Right + 1), Convert.ToInt16(Ctrl.Height / 2));
		}

		void Hide()
		{
			toolTip.Hide();
		}
	}
}
