/*
 * License tiers Compact 0, CAM 1 and Professional 2.
 */
namespace GalviDex.Base
{
	public enum WTKeyLicense
	{
		Compact = 0,
		CAM,
		Professional,
	}
}
