using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms
{
	/// <summary>
	/// Small window with a progress bar; its caption carries the step text. With cancel enabled a
	/// Cancel button raises Cancelled, and the owner stops the work.
	/// </summary>
	public class ProgressIndicatorForm : Form
	{
		public ProgressBar prb_Process;
		protected Button btnCancel;

		public event EventHandler Cancelled;

		public ProgressIndicatorForm(bool enableCancel = true)
		{
			prb_Process = new ProgressBar { Location = new Point(12, 12), Size = new Size(360, 23), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			btnCancel = new Button { Text = "Cancel", Location = new Point(297, 44), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Visible = enableCancel };
			btnCancel.Click += (_, e) => Cancelled?.Invoke(this, e);

			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ClientSize = new Size(384, enableCancel ? 79 : 47);
			Controls.Add(prb_Process);
			Controls.Add(btnCancel);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
		}
	}
}
