/*
 * Class parameter identifiers; only AutoLoadedEntityNr is defined, at 0.
 */
namespace GalviDex.Base
{
	public enum ClassParameters
	{
		AutoLoadedEntityNr = 0
	}
}
