/*
 * Allowed only for a Professional registry license, checked once at construction.
 */
namespace GalviDex.Base.UserAccess
{
	public sealed class NCRegistryLicense : AccessProviderBase
	{
		public NCRegistryLicense()
		{
			IsAllowed = NCRegistryProtection.GetInstance().GetLicense() == WTKeyLicense.Professional;
		}
	}
}
