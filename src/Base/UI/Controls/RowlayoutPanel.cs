using System;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Flow panel that arranges its controls in at most NumberOfAllowedRows rows: top-down flows
	/// start a new column after that many controls, left-to-right flows spread the controls
	/// evenly over the rows.
	/// </summary>
	public class RowlayoutPanel : FlowLayoutPanel
	{
		private int _numberOfAllowedRows = 1;

		public int NumberOfAllowedRows
		{
			get => _numberOfAllowedRows;
			set
			{
				_numberOfAllowedRows = Math.Max(1, value);
				PerformLayout();
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			var controls = Controls.Cast<Control>().ToList();
			bool vertical = FlowDirection == FlowDirection.TopDown || FlowDirection == FlowDirection.BottomUp;
			int perLine = vertical ? _numberOfAllowedRows : (int)Math.Ceiling(controls.Count / (double)_numberOfAllowedRows);
			for (int i = 0; i < controls.Count; i++)
			{
				bool flowBreak = (i + 1) % perLine == 0 && i < controls.Count - 1;
				if (GetFlowBreak(controls[i]) != flowBreak)
					SetFlowBreak(controls[i], flowBreak);
			}
			base.OnLayout(levent);
		}
	}
}
