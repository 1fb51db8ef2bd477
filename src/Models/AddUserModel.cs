/*
 * Adds a change-notifying Name to the inherited password data; the bool constructor also presets
 * the inherited IsNoLogin.
 */
using GalviDex.Models.DataModels;

namespace GalviDex.Models
{
    public class AddUserModel : PasswordDataModel
    {
        private string _name;

        public AddUserModel() { }

        public AddUserModel(bool isNoLogin)
        {
            IsNoLogin = isNoLogin;
        }

        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }
    }
}
