using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Base.UI.Forms
{
	/// <summary>
	/// Modal box that asks for one line of text, in the colours of the calling form's skin.
	/// </summary>
	public class WTInputBoxForm : WTChildForm
	{
		private readonly TextBox txtValue = new TextBox { Location = new Point(8, 28), Width = 264, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };

		private WTInputBoxForm(string prompt, string title)
		{
			var btnOK = new WTButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 58) };
			var btnCancel = new WTButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 58) };
			WTViewContainer.Controls.AddRange(new Control[] { new Label { Text = prompt, AutoSize = true, Location = new Point(8, 8) }, txtValue, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(280, 115);
			Text = title;
		}

		/// <summary>
		/// Returns the entered text, or an empty string when the box is cancelled.
		/// </summary>
		public static string Show(string prompt, string title, SkinIds skinId)
		{
			using (var form = new WTInputBoxForm(prompt, title))
			{
				form.SetSkin(Skin.GetSkin(skinId));
				return form.ShowDialog() == DialogResult.OK ? form.txtValue.Text : "";
			}
		}
	}
}
