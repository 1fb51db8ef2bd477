/*
 * Reacts to an error result by blinking a rectangle on the control, which must be a WTTextBox; a
 * valid result shows nothing.
 */
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UI
{
	public class BlinkControlErrorProvider : BaseControlErrorProvider
	{
		public BlinkControlErrorProvider(Control ctrl) : base(ctrl)
		{
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);
			if (HasError)
			{
				(Ctrl as WTTextBox).BlinkRectangle();
			}
		}
	}
}
