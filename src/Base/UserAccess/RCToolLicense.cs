/*
 * License access bound to the RepCycle product and the RC tool validity check.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public sealed class RCToolLicense : LicenseAccessProvider
	{
		protected override bool IsProductLicenseValid => WTLicenseProxy.IsRCToolLicenseValid;
        protected override WTLicense.Product TargetProduct => WTLicense.Product.RepCycle;
    }
}
