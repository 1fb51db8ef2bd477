/*
 * Central skin palette of mutable static Color fields. Static initializers run in text order, so
 * fields built from other fields (the inactive department colors and the grid row colors) must
 * stay below their sources. Color is a struct, so each derived field takes a copy when the class
 * is initialized, and later assignments to a source field do not reach it.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
	public static class DefaultSkinColors {
        /// <summary>
        /// Moves each channel three quarters of the way to 255 using integer division; Tooling (55,
        /// 97, 160) becomes (205, 215, 231). Results stay within 0 to 255, and the returned color
        /// is fully opaque.
        /// </summary>
        private static Color GetLighter(Color baseColor) {
            return Color.FromArgb(baseColor.R + ((255 - baseColor.R) * 3) / 4, baseColor.G + ((255 - baseColor.G) * 3) / 4, baseColor.B + ((255 - baseColor.B) * 3) / 4);
		}

		// general colors
		public static Color MainMenuBackColor = Color.FromArgb(241, 241, 241);
		public static Color MainBackColor = Color.White;
		public static Color FormTitleForeColor = Color.White;

		public static Color Tooling = Color.FromArgb(55, 97, 160);
		public static Color CNC = Color.FromArgb(0, 127, 130);
		public static Color Processes = Color.FromArgb(162, 105, 54);
		public static Color Logistics = Color.FromArgb(201, 21, 23);
		public static Color General = Color.FromArgb(83, 71, 65);

		/// <summary>
		/// Needs Tooling to be initialized first; a default color of 0, 0, 0 would give (191, 191,
		/// 191) instead.
		/// </summary>
		public static Color ToolingInactive = GetLighter(Tooling);
		public static Color CNCInactive = GetLighter(CNC);
		public static Color ProcessesInactive = GetLighter(Processes);
		public static Color LogisticsInactive = GetLighter(Logistics);
		public static Color GeneralInactive = GetLighter(General);

		public static Color RibbonPanelDivider = Color.FromArgb(210, 210, 210);
		public static Color IconButtonOnHoverBackColor = Color.FromArgb(213, 213, 213);
		public static Color ButtonOnHoverBackColor = Color.FromArgb(229, 229, 229);
        public static Color DefaultButtonBackColor = Color.White;
		public static Color EmphasizedButtonBackColor = Color.LightGray;
		public static Color CheckboxOnHoverBackColor = Color.FromArgb(10, 125, 217);
		public static Color MenuOnHoverDefaultBackColor = Color.FromArgb(229, 229, 229);
		public static Color GridviewCaptionBackColor = Color.FromArgb(229, 229, 229);
		public static Color GridviewRowForeColor = Color.DimGray;
		public static Color GridviewRowBackColor = MainBackColor;
		public static Color GridviewFocusedRowBackColor = Color.FromArgb(0, 120, 215);
		public static Color GridviewFocusedRowForeColor = Color.White;
		/// <summary>
		/// Depends on GridviewRowBackColor, which itself copies MainBackColor, so all three fields
		/// must keep this order.
		/// </summary>
		public static Color GridviewOddRowBackColor = GridviewRowBackColor;
		public static Color GridviewEvenRowBackColor = Color.WhiteSmoke;
		public static Color GridviewGroupRowColor = MainMenuBackColor;
		public static Color GridviewGroupPanelBackColor = MainMenuBackColor;
		public static Color SettingsForeColor = Color.Black;
		public static Color NotEmptyContentBackColor = Color.FromArgb(195, 218, 249);
		public static Color NotificationWarningBackColor = Color.Yellow;
		public static Color AccentedTextForeColor = Color.Black;
		public static Color EmphasizedTextForeColor = Color.Blue;
		public static Color NotificationStrongWarningBackColor = Color.FromArgb(255, 182, 193);
		public static Color WarningLabelColor = Color.Red;
		public static Color ValidationErrorMessageBackColor = Color.LemonChiffon;
		
		// BackColors on Forms
		public static Color WTBackColorLocked = Color.FromArgb(229, 229, 229);
		public static Color WTBackColorUnLocked = MainBackColor;
		
	}
}
