/*
 * Adds the old password, and whether its input is enabled, to the inherited password data.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class ChangePasswordModel : PasswordDataModel
    {
        private string _oldPassword;
        private bool _isOldPasswordEnabled;

        public ChangePasswordModel()
        {
            // Starts as an empty string rather than null, so readers of OldPassword need not check
            // for null unless someone assigns null later.
            OldPassword = "";
        }

        public string OldPassword
        {
            get => _oldPassword;
            set => SetField(ref _oldPassword, value);
        }

        public bool IsOldPasswordEnabled
        {
            get => _isOldPasswordEnabled;
            set => SetField(ref _isOldPasswordEnabled, value);
        }
    }
}
