using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// Tab control with flat, owner-drawn tabs: the selected tab takes its page's colour, the
	/// others BackgroundColor; captions are drawn in FontColor.
	/// </summary>
	public class FlatTabControl : TabControl
	{
		public Color BackgroundColor { get; set; } = Color.White;
		public Color FontColor { get; set; } = SystemColors.ControlText;

		public FlatTabControl()
		{
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			var page = TabPages[e.Index];
			using (var back = new SolidBrush(e.Index == SelectedIndex ? page.BackColor : BackgroundColor))
			{
				e.Graphics.FillRectangle(back, e.Bounds);
			}
			TextRenderer.DrawText(e.Graphics, page.Text, Font, e.Bounds, FontColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			base.OnDrawItem(e);
		}
	}
}
