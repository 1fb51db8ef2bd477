/*
 * Shows the error message in a debug tooltip at the tooltip's own X/Y on its parent control, and
 * hides it when the result is valid.
 */
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base.UI
{
	public class WTDebugToolTipErrorProvider : BaseControlErrorProvider
	{
		readonly WTDebugToolTip toolTip;

		public WTDebugToolTipErrorProvider(WTDebugToolTip toolTip) : base(toolTip?.ParentControl)
		{ 
			this.toolTip = toolTip ?? new WTDebugToolTip { ShowAlways = true };
		}

		public override void SetResult(object result)
		{
			base.SetResult(result);
			if (HasError)
			{
				toolTip.Show(ErrorException?.Message ?? "#Error", toolTip.ParentControl, toolTip.X, toolTip.Y);
			}
			else
			{
				toolTip.Hide(Ctrl);
			}
		}
	}
}
