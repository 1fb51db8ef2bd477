/*
 * License access bound to the tool library product and its validity check.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public sealed class TLLicense : LicenseAccessProvider
	{
		protected override bool IsProductLicenseValid => WTLicenseProxy.IsToolLibraryLicenseValid;
		protected override WTLicense.Product TargetProduct => WTLicense.Product.ToolLibrary;
	}
}
