namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Service of the licence pages (LicenseAddModel, LicenseControlModel). No code of this program calls it yet, so it declares no members.
    /// </summary>
    public interface ILicenseService
    {
    }
}
