/*
 * Shows the current error message, or an empty caption when the result is valid, in a balloon
 * ToolTip beside the control; the tip reappears on mouse enter and hides on mouse leave or focus
 * loss.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI
{
	public class ToolTipErrorProvider : BaseControlErrorProvider
	{
		readonly ToolTip toolTip;
		string toolTipCaption;
		bool isUnderMouse;

		public ToolTipErrorProvider(Control parentControl, ToolTip _toolTip = null) : base(parentControl)
		{
			toolTip = _toolTip ?? new ToolTip { IsBalloon = true };
			parentControl.MouseEnter += (_, args) => { Show(); };
			parentControl.LostFocus += (_, args) => { Hide(); };
			parentControl.MouseLeave += (_, args) => { Hide(); };
			// Tracks whether the pointer is inside the client area, so SetResult pops the tip up
			// only for a focused or hovered control.
			parentControl.MouseMove += (_, args) => isUnderMouse = Ctrl.ClientRectangle.Contains(args.Location);
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);
			toolTipCaption = HasError ? ErrorException?.Message ?? "#Error" : "";
			if (Ctrl.Focused || isUnderMouse)
			{
				Show();
			}
		}

		void Show()
		{
			toolTip.Show("", Ctrl, 0); // fix for caption not showing sometimes
			toolTip.Show(toolTipCaption, Ctrl, Ctrl.Width - Ctrl.Padding.Right + 1, Ctrl.Height / 2);
		}

		void Hide()
		{
			toolTip.Hide(Ctrl);
		}
	}
}
