/*
 * Fixed drawing colors for cutter, shank and adapter geometry.
 */
using System.Drawing;

namespace GalviDex.Shared.UIConstants.Colors {
    public static class Geometry {
		public static Color Cutter = Color.Gold;
		public static Color Shank = Color.Blue;
		public static Color Adapter = Color.DimGray;
	}
}
