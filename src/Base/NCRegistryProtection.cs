/*
 * Supplies one lazily created instance of the time-hash license check, keeping its stored hash in
 * TempSettings.LValCNC; hashing and checking come from RegistryProtection, with this class
 * providing only the suffix and storage.
 */
namespace GalviDex.Base
{
    public class NCRegistryProtection : RegistryProtection
    {
        private static NCRegistryProtection instance;

        protected override string HashSuffix => "CNC_HASH_SUFFIX_PLACEHOLDER";

        public static NCRegistryProtection GetInstance()
        {
            if (instance == null)
            {
                instance = new NCRegistryProtection();
            }

            return instance;
        }

        protected override string CurrentHash
        {
            get => TempSettings.GetInstance().LValCNC;
            set => TempSettings.GetInstance().LValCNC = value;
        }
    }
}
