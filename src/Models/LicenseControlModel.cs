/*
 * Holds the licenses to list and lines of license information. Replacing either list raises
 * PropertyChanged, while changing its elements raises nothing here.
 */
using System.Collections.Generic;
using GalviDex.Protection;

namespace GalviDex.Models
{
    public class LicenseControlModel : BaseModel
    {
        public struct LicenseItem
        {
            public WTLicense.Product ProductId;
            public string DisplayString;

            /// <summary>
            /// List controls call ToString, so each item appears as its DisplayString.
            /// </summary>
            public override string ToString()
            {
                return DisplayString;
            }
        }

        private IList<LicenseItem> _licenses;
        private IList<string> _info;

        public IList<LicenseItem> Licenses
        {
            get => _licenses;
            set => SetField(ref _licenses, value);
        }

        public IList<string> LicenseInfo
        {
            get => _info;
            set => SetField(ref _info, value);
        }
    }
}
