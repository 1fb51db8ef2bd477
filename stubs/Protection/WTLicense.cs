// Stand-in for the licence-dongle API GalviDex.Protection.WTLicense of the maker, which cannot be
// had here. It knows no licence: every query answers "no licence" (mode fault), and the licence
// never changes, so OnLicenseChange is never raised.
namespace GalviDex.Protection
{
    public static class WTLicense
    {
        /// <summary>
        /// The licensed products, as the program names them.
        /// </summary>
        public enum Product
        {
            ToolLibrary,
            CNCArchive,
            Presetting,
            RepCycle,
            EW10,
            NC10,
            WTToolLibrary,
            WTCNCArchive,
            WTLogistics,
            WTProcess,
            WTRCTool,
            WTPreSetting
        }

        /// <summary>
        /// Licence mode of a product; fault (0) means not licensed.
        /// </summary>
        public enum Mode
        {
            fault = 0
        }

        /// <summary>
        /// A product's licence as the dongle reports it.
        /// </summary>
        public sealed class ProductLicense
        {
            public Mode Mode { get; }
        }

        public delegate void LicenseChangeHandler(Product product, Mode mode);

        public static event LicenseChangeHandler OnLicenseChange;

        /// <summary>
        /// Always null: no product is licensed.
        /// </summary>
        public static ProductLicense License(Product product) => null;

        /// <summary>
        /// Always fault: no product is licensed.
        /// </summary>
        public static Mode LicenseMode(Product product) => Mode.fault;
    }
}
