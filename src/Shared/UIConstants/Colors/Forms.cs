/*
 * Form background and caption colors copied from DefaultSkinColors when this class is initialized;
 * later changes to the skin fields do not reach them.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
	public static class Forms {
		public static Color MainMenuBackgroundColor = DefaultSkinColors.MainMenuBackColor;
		public static Color MainBackgroundColor = DefaultSkinColors.MainBackColor;
		public static Color InactiveCaptionColor = DefaultSkinColors.MainMenuBackColor;
		public static Color ActiveCaptionColor = DefaultSkinColors.MainBackColor;
		public static Color NotEmptyContentColor = DefaultSkinColors.NotEmptyContentBackColor;
	}
}
