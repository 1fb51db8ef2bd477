namespace GalviDex.Platform
{
    // Apart from WTTechApplication.cs because IWTFormLocator and the forms it hands out are not in
    // the main build yet.
    public partial class WTTechApplication
    {
        /// <summary>
        /// Set by the application that provides the forms; null until then.
        /// </summary>
        public static IWTFormLocator WTFormLocator { get; set; }
    }
}
