using GalviDex.Business.Interfaces;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the licence pages (LicenseAddModel, LicenseControlModel), bound to ILicenseService in BusinessModule.
    /// </summary>
    public class LicenseFacade : BaseBusinessFacade, ILicenseService
    {
    }
}
