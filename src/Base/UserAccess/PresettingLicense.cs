/*
 * License access bound to the presetting product and its validity check.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public sealed class PresettingLicense : LicenseAccessProvider
	{
		protected override bool IsProductLicenseValid => WTLicenseProxy.IsPresettingLicenseValid;
        protected override WTLicense.Product TargetProduct => WTLicense.Product.Presetting;
    }
}
