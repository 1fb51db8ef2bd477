using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the licence page (LicenseControlModel): the licensed products and what they allow.
    /// </summary>
    public interface ILicenseService : IBaseService<LicenseControlModel>
    {
    }
}
