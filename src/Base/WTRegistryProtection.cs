/*
 * Supplies one lazily created instance of the time-hash license check that stores its hash in
 * TempSettings.LVal; RegistryProtection does the hashing and checking, and this class adds only
 * its own suffix and storage.
 */
namespace GalviDex.Base
{
    public class WTRegistryProtection : RegistryProtection
    {
        private static WTRegistryProtection instance;

        protected override string HashSuffix => "HASH_SUFFIX_PLACEHOLDER";

        public static WTRegistryProtection GetInstance()
        {
            if (instance == null)
            {
                instance = new WTRegistryProtection();
            }

            return instance;
        }

        protected override string CurrentHash
        {
            get => TempSettings.GetInstance().LVal;
            set => TempSettings.GetInstance().LVal = value;
        }
    }
}
