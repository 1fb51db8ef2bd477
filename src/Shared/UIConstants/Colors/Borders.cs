/*
 * Border colors: light gray by default, darker gray for outer focus, black when focused.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
	public static class Borders {
		public static Color DefaultBorderColor = Color.FromArgb(192, 192, 192);
		public static Color DefaultOuterFocusBorderColor = Color.FromArgb(66, 66, 66);

		public static Color FocusedBorderColor = Color.Black;
	}
}
