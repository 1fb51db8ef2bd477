/*
 * Extends the password-change state with a user's Id and application user name, plus flags for a
 * requested password change and for which controls are enabled. Every property stores through
 * SetField, so assigning an equal value raises no event.
 */
namespace GalviDex.Models
{
    public class ChangeUserModel : ChangePasswordModel
    {
        private int _id;
        private string _appUserName;
        private bool _passwordChangeRequested;
        private bool _isChangePasswordEnabled;
        private bool _isNoLoginEnabled;

        public int Id
        {
            get => _id;
            set => SetField(ref _id, value);
        }

        public string AppUserName
        {
            get => _appUserName;
            set => SetField(ref _appUserName, value);
        }

        public bool PasswordChangeRequested
        {
            get => _passwordChangeRequested;
            set => SetField(ref _passwordChangeRequested, value);
        }

        public bool IsChangePasswordEnabled
        {
            get => _isChangePasswordEnabled;
            set => SetField(ref _isChangePasswordEnabled, value);
        }

        public bool IsNoLoginEnabled
        {
            get => _isNoLoginEnabled;
            set => SetField(ref _isNoLoginEnabled, value);
        }
    }
}
