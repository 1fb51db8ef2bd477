using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
	/// <summary>
	/// A thin line (its size sets the thickness) filled with one colour.
	/// </summary>
	public class ColoredDivider : Control
	{
		public ColoredDivider()
		{
			TabStop = false;
		}

		public Color Color
		{
			get => BackColor;
			set => BackColor = value;
		}
	}
}
