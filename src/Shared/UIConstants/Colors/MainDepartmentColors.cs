/*
 * Department colors copied from the matching DefaultSkinColors fields, so both classes start with
 * the same five values.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
    public static class MainDepartmentColors {
		public static Color Tooling = DefaultSkinColors.Tooling;
		public static Color CNC = DefaultSkinColors.CNC;
		public static Color Processes = DefaultSkinColors.Processes;
		public static Color Logistics = DefaultSkinColors.Logistics;
		public static Color General = DefaultSkinColors.General;
	}
}
