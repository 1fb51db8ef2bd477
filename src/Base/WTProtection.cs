/*
 * Defines the license-check base types. WTProtection turns a boolean check into Professional or
 * Compact and releases the license on Dispose, logging any failure instead of throwing.
 * RegistryProtection bases the check on an MD5 hash of the current two-minute time window:
 * WriteHash stores it, CheckLicense accepts it for roughly two minutes either way, and Invalidate
 * overwrites it with the hash for DateTime.MinValue.
 */
using System;
using NLog;

namespace GalviDex.Base
{
    public abstract class WTProtection : IDisposable
    {
        protected abstract bool CheckLicense();

        public virtual WTKeyLicense GetLicense()
        {
            return CheckLicense() ? WTKeyLicense.Professional : WTKeyLicense.Compact;
        }

        public abstract void ReleaseLicense();

        public virtual void Dispose()
        {
            try
            {
                ReleaseLicense();
            }
            catch (Exception e)
            {
                log.Error("Error when releasing the license has occured", new object[] { e });
            }
        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    public abstract class RegistryProtection : WTProtection
    {

        protected static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const string HashPrefix = "Timer:";

        protected abstract string HashSuffix { get; }

        protected abstract string CurrentHash { get; set; }

        /// <summary>
        /// Compares against the current window and the windows two minutes before and after, so a
        /// hash written in a neighbouring window still matches.
        /// </summary>
        protected override bool CheckLicense()
        {
            if (CurrentHash != ComputeHash(DateTime.Now)
                && CurrentHash != ComputeHash(DateTime.Now.AddMinutes(2.0))
                && CurrentHash != ComputeHash(DateTime.Now.AddMinutes(-2.0)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Date parts are joined without separators and the minute is halved, so each two-minute
        /// window gives one hash; e.g. 14:36 and 14:37 both yield 18. The MD5 text is then
        /// reversed.
        /// </summary>
        protected string ComputeHash(DateTime dt)
        {
            return StringExtensions.Reverse(
                Hashing.ComputeMD5ForString(HashPrefix + "|" + dt.Year + dt.Month + dt.Day + dt.Hour + dt.Minute / 2 + "|" + HashSuffix));
        }

        public override void ReleaseLicense()
        {
            Invalidate();
        }

        public void Invalidate()
        {
            CurrentHash = ComputeHash(DateTime.MinValue);
        }

        public void WriteHash()
        {
            CurrentHash = ComputeHash(DateTime.Now);
        }

        /// <summary>
        /// Unlike the base class, disposing leaves the stored hash in place; ReleaseLicense or
        /// Invalidate must be called to clear it.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// True when either product's stored hash is currently fresh.
        /// </summary>
        public static bool AnyProfessionalLicense => WTRegistryProtection.GetInstance().CheckLicense() || NCRegistryProtection.GetInstance().CheckLicense();
    }
}
