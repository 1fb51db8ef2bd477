/*
 * License access bound to the CNC archive product and its validity check.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public sealed class NCLicense : LicenseAccessProvider
	{
		protected override bool IsProductLicenseValid => WTLicenseProxy.IsCNCArchiveLicenseValid;
        protected override WTLicense.Product TargetProduct => WTLicense.Product.CNCArchive;
    }
}
