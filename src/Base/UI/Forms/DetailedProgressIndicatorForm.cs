using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms
{
	/// <summary>
	/// Progress window with a second bar under the main one for the steps of the current item.
	/// </summary>
	public class DetailedProgressIndicatorForm : ProgressIndicatorForm
	{
		public ProgressBar prb_Details;

		public DetailedProgressIndicatorForm(bool enableCancel = false) : base(enableCancel)
		{
			prb_Details = new ProgressBar { Location = new Point(12, 41), Size = new Size(360, 12), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + 18);
			Controls.Add(prb_Details);
		}
	}
}
