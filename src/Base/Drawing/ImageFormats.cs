/*
 * Image format identifiers, with Unknown as the zero default.
 */
namespace GalviDex.Base.Drawing
{
    public enum ImageFormats
	{
		Unknown = 0,
		Svg = 1,
		Png = 2,
		Jpg = 3,
		WtComp = 4
	}
}
