namespace GalviDex.Platform.Business
{
    /// <summary>
    /// Action type numbers beyond GalviDex.Base.WTActionTypes.
    /// </summary>
    public static class WTActionTypesExtension
    {
        /// <summary>
        /// Sets the stock of a part to a counted value.
        /// </summary>
        public const int SetInventory = 30;
    }
}
