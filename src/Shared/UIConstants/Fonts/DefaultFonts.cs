/*
 * Shared Font instances in three point sizes, each in regular and bold, all in the system default
 * font family, plus one fixed Arial menu header font. The fonts are created once, when the class
 * is initialized, and every caller reuses them.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Fonts {
	public static class DefaultFonts {



		/// <summary>
		/// The family and size fields must stay above the fonts, because static initializers run in
		/// text order; a size still at 0 would make the Font constructor throw.
		/// </summary>
		private static readonly FontFamily DefaultFontFamily = SystemFonts.DefaultFont.FontFamily;
		private static float RegularSize = 8.25F;
		private static float PlusSize = 9.25F;
		private static float TitleSize = 11.25F;
		/// <summary>
		/// Without a unit argument the Font constructor uses points, so this matches the sizes of
		/// the fonts below.
		/// </summary>
		public static Font DefaultFont = new Font(DefaultFontFamily, RegularSize, FontStyle.Regular);
		public static Font DefaultFontBold = new Font(DefaultFontFamily, RegularSize, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
		public static Font DefaultFontBigger = new Font(DefaultFontFamily, PlusSize, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		public static Font DefaultFontBiggerAndBold = new Font(DefaultFontFamily, PlusSize, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        public static Font DefaultTitle = new Font(DefaultFontFamily, TitleSize, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		public static Font DefaultTitleBold = new Font(DefaultFontFamily, TitleSize, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
		public static Font DefaultMenuHeaderFont = new Font("Arial", 9, FontStyle.Bold);
	}
}
