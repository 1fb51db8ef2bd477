/*
 * Holds a password form's two entry strings and four boolean flags, all updated through SetField;
 * it derives from BaseModel and has no table name.
 */
using System.Windows;
using GalviDex.Models;

namespace GalviDex.Models.DataModels
{
    public class PasswordDataModel : BaseModel
    {

        #region Constructor

        /// <summary>
        /// Both strings start empty rather than null, so comparisons and bindings see "" before any
        /// input.
        /// </summary>
        public PasswordDataModel()
        {
            NewPassword = "";
            PasswordRepeat = "";
        }

        #endregion // Constructor


        #region Fields

        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set { SetField(ref _newPassword, value); }
        }

        /// <summary>
        /// All flags start false, and none of them changes when either password string is set.
        /// </summary>
        private bool _isNewPasswordEnabled;

        public bool IsNewPasswordEnabled
        {
            get { return _isNewPasswordEnabled; }
            set { SetField(ref _isNewPasswordEnabled, value); }
        }

        private string _passwordRepeat;

        public string PasswordRepeat
        {
            get { return _passwordRepeat; }
            set { SetField(ref _passwordRepeat, value); }
        }

        private bool _isRepeatPasswordEnabled;

        public bool IsRepeatPasswordEnabled
        {
            get { return _isRepeatPasswordEnabled; }
            set { SetField(ref _isRepeatPasswordEnabled, value); }
        }

        private bool _isNoLogin;

        public bool IsNoLogin
        {
            get { return _isNoLogin; }
            set { SetField(ref _isNoLogin, value); }
        }

        /// <summary>
        /// Nothing here compares NewPassword with PasswordRepeat; this flag only holds the value
        /// assigned to it.
        /// </summary>
        private bool _passwordsMismatch;

        public bool PasswordsMismatch
        {
            get => _passwordsMismatch;
            set => SetField(ref _passwordsMismatch, value);
        }

        #endregion // Fields

    }
}
