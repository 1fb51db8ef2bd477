/*
 * Base for license-based access: subclasses choose the product and the validity check, and the
 * state is reread when the global license event reports that product.
 */
using GalviDex.Protection;

namespace GalviDex.Base.UserAccess
{
	public class LicenseAccessProvider : AccessProviderBase
	{
		protected virtual bool IsProductLicenseValid { get; }
		protected virtual WTLicense.Product TargetProduct => WTLicense.Product.ToolLibrary;

		protected LicenseAccessProvider()
		{
			Initialize();
		}

		void Initialize()
		{
			IsAllowed = IsProductLicenseValid;
            WTLicense.OnLicenseChange += delegate (WTLicense.Product product, WTLicense.Mode mode)
			{
				if (product == TargetProduct)
				{
					// A fault mode denies access whatever the validity check says.
					IsAllowed = mode != WTLicense.Mode.fault && IsProductLicenseValid;
				}
			};
		}
	}
}
