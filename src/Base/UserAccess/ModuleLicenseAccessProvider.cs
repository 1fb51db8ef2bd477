/*
 * Allowed while the given product's license exists and its mode is not fault; rechecked on every
 * license change event, whatever product that event names.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public sealed class ModuleLicenseAccessProvider : AccessProviderBase
	{
		public ModuleLicenseAccessProvider(WTLicense.Product product)
		{
			WTLicense.OnLicenseChange += delegate
			{
				IsAllowed = (WTLicense.License(product)?.Mode ?? WTLicense.Mode.fault) != WTLicense.Mode.fault;
			};
			IsAllowed = (WTLicense.License(product)?.Mode ?? WTLicense.Mode.fault) != WTLicense.Mode.fault;
		}
	}
}
