using System;
using System.Linq;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Protection;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Business layer of the licence page (LicenseControlModel), bound to ILicenseService in BusinessModule: the
    /// licence mode of every product, as the licence API reports it, and the modules the licences allow.
    /// </summary>
    public class LicenseFacade : BaseBusinessFacade, ILicenseService
    {
        public LicenseControlModel GetModel()
        {
            return new LicenseControlModel();
        }

        public void FillData(LicenseControlModel model)
        {
            model.Licenses = Enum.GetValues(typeof(WTLicense.Product)).Cast<WTLicense.Product>()
                .Select(product => new LicenseControlModel.LicenseItem { ProductId = product, DisplayString = $"{product}: {WTLicense.LicenseMode(product)}" })
                .ToList();
            model.LicenseInfo = new[]
            {
                $"ToolLibrary: {WTLicenseProxy.IsToolLibraryLicenseValid}",
                $"CNCArchive: {WTLicenseProxy.IsCNCArchiveLicenseValid}",
                $"Logistics: {WTLicenseProxy.IsLogisticsLicenseValid}",
                $"Process: {WTLicenseProxy.IsProcessLicenseValid}",
                $"RCTool: {WTLicenseProxy.IsRCToolLicenseValid}",
                $"Presetting: {WTLicenseProxy.IsPresettingLicenseValid}"
            };
        }
    }
}
