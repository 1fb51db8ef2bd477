/*
 * Routes license checks through one static, swappable ILicenseProxy: callers read the static flags
 * on WTLicenseProxy, which forward to whichever proxy was assigned. WiBuLicenseProxy asks
 * WTLicense for a nonzero mode per product, while LegacyLicenseProxy answers every product with
 * the same registry-based professional-license flag. Until a proxy is assigned, every check
 * reports false.
 */
using System.Reflection;
using GalviDex.Protection;

namespace GalviDex.Base
{
    public static class WTLicenseProxy
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Null until the setter runs; the ?. and ?? in each flag below turn that into false
        /// instead of an exception.
        /// </summary>
        private static ILicenseProxy _licenseProxy;

        public static ILicenseProxy LicenseProxy
        {
            get => _licenseProxy;
            // Expects a non-null proxy: the log line calls GetType on it, and the field is already
            // set by then.
            set
            {
                _licenseProxy = value;
                log.Info($"License protection will be performed using {_licenseProxy.GetType().Name}");
            }
        }

        //property proxy helpers
        public static bool IsToolLibraryLicenseValid => LicenseProxy?.IsToolLibraryLicenseValid ?? false;
        public static bool IsCNCArchiveLicenseValid => LicenseProxy?.IsCNCArchiveLicenseValid ?? false;
        public static bool IsLogisticsLicenseValid => LicenseProxy?.IsLogisticsLicenseValid ?? false;
        public static bool IsProcessLicenseValid => LicenseProxy?.IsProcessLicenseValid ?? false;
        public static bool IsRCToolLicenseValid => LicenseProxy?.IsRCToolLicenseValid ?? false;
        public static bool IsPresettingLicenseValid => LicenseProxy?.IsPresettingLicenseValid ?? false;
    }

    public class WiBuLicenseProxy : ILicenseProxy
    {
        /// <summary>
        /// A mode of 0 means not licensed; any other mode, whatever its value, counts as valid.
        /// </summary>
        public bool IsToolLibraryLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTToolLibrary) != 0;

        public bool IsCNCArchiveLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTCNCArchive) != 0;

        public bool IsLogisticsLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTLogistics) != 0;

        public bool IsProcessLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTProcess) != 0;

        public bool IsRCToolLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTRCTool) != 0;

        public bool IsPresettingLicenseValid => WTLicense.LicenseMode(WTLicense.Product.WTPreSetting) != 0;
    }

    public class LegacyLicenseProxy : ILicenseProxy
    {
        /// <summary>
        /// All six products share one answer here, so a single professional license enables every
        /// module.
        /// </summary>
        public bool IsToolLibraryLicenseValid => RegistryProtection.AnyProfessionalLicense;

        public bool IsCNCArchiveLicenseValid => RegistryProtection.AnyProfessionalLicense;

        public bool IsLogisticsLicenseValid => RegistryProtection.AnyProfessionalLicense;

        public bool IsProcessLicenseValid => RegistryProtection.AnyProfessionalLicense;

        public bool IsRCToolLicenseValid => RegistryProtection.AnyProfessionalLicense;

        public bool IsPresettingLicenseValid => RegistryProtection.AnyProfessionalLicense;
    }
}
