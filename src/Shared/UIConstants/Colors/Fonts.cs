/*
 * Text colors for menus, labels, captions and headers; active headers are white, and inactive
 * captions and headers are gray.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
	public static class Fonts {
		public static Color MainMenuFontColor = Color.FromArgb(94, 94, 94);
		public static Color DefaultLabelColor = Color.FromArgb(66, 66, 66);
		public static Color InactiveCaptionColor = Color.Gray;
		public static Color ActiveHeaderColor = Color.White;
		public static Color InactiveHeaderColor = Color.Gray;
		public static Color GeneralInactive = Color.LightGray;
	}
}
