/*
 * Holds an entered license code, a success flag, and a shared count with its limit.
 */
namespace GalviDex.Models
{
    public class LicenseAddModel : BaseModel
    {
        /// <summary>
        /// Static, so the count is shared by every instance; SetField still raises the event only
        /// on the instance whose setter is called.
        /// </summary>
        private static byte _illegalLicenseCount;
        private const byte _maxILic = 5;
        private string _txtCode;

        private bool _isSuccessful = true;

        public bool IsSuccessful
        {
            get => _isSuccessful;
            set => SetField(ref _isSuccessful, value);
        }

        public byte IllegalLicenseCount
        {
            get => _illegalLicenseCount;
            set => SetField(ref _illegalLicenseCount, value);
        }

        public byte MaxILic => _maxILic;

        public string TxtCode
        {
            get => _txtCode;
            set => SetField(ref _txtCode, value);
        }
    }
}
