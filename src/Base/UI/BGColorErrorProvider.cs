/*
 * Shows a validation error by painting the control's background in an error color, and restores
 * the remembered normal color once the result is valid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UI
{
	public class BGColorErrorProvider : BaseControlErrorProvider
	{
		Color InitialBGColor;

		readonly Color ErrorColor;

		public BGColorErrorProvider(Control ctrl, Color errorColor = default) : base(ctrl)
		{
			InitialBGColor = ctrl.BackColor;
			// A default (empty) color argument falls back to the shared text box error color.
			ErrorColor = (errorColor == default) ? WTTextBox.ErrorColor : errorColor;
			ctrl.BackColorChanged += CtrlOnBackColorChanged;
			if (Ctrl is TextBox)
			{
				(Ctrl as TextBox).ReadOnlyChanged += CtrlOnBackColorChanged;
			}
		}

		void CtrlOnBackColorChanged(object sender, EventArgs eventArgs)
		{
			Control ctrl = sender as Control;
			// A background set by other code, including a read-only toggle on a text box, becomes
			// the new color to restore; the error color itself is never remembered.
			if (!ctrl.BackColor.IsTheSame(ErrorColor) && !ctrl.BackColor.IsTheSame(InitialBGColor))
			{
				InitialBGColor = ctrl.BackColor;
			}
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);
			Ctrl.BackColor = HasError ? ErrorColor : InitialBGColor;
		}
	}
}
