/*
 * Two grouping choices: Details at 0 and List at 1.
 */
namespace GalviDex.Base
{
	public enum SelFormatPartSelectGroupEnum
	{
		Details = 0,
		List = 1
	};
}
