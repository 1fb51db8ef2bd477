using System;
using System.ComponentModel;
using System.Collections.Generic;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared.Enums;
using GalviDex.Models;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class UserFacade : BaseBusinessFacade, IUserService
    {
        #region Class Variables

        private readonly UserService _userService;

        #endregion

        #region Constructors

        public UserFacade(UserService userService)
        {
            _userService = userService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gibt das User-Model entsprechend der gesetzten Parameter in list zurück
        /// ChangeUserModel:     list[0] = SelectedAppUserId
        /// </summary>
        /// <returns></returns>
        public T GetModel<T>(params Object[] list) where T : BaseModel
        {
            if (typeof(T) == typeof(ChangePasswordModel))
            {
                return (T)GetChangePasswordModel();
            }
            else if (typeof(T) == typeof(ChangeUserModel))
            {
                // ChangeUserModel requires list[0] to be a boxed Int32 user id; a missing argument
                // or another type throws.
                return (T)GetChangeUserModel((Int32)list[0]);
            }
            else if (typeof(T) == typeof(AddUserModel))
            {
                return (T)GetAddUserModel();
            }
            throw new NotImplementedException();
        }

        private BaseModel GetChangePasswordModel()
        {
            ChangePasswordModel model = new ChangePasswordModel();
            // In maintenance mode the old password is not asked for.
            model.IsOldPasswordEnabled = !WTTechApplication.appUser.Maintenance;
            
            return model;
        }

        private BaseModel GetChangeUserModel(Int32 appUserId)
        {
            ChangeUserModel model = new ChangeUserModel();
            var user = new AppUser(WTDP, appUserId);
            user.FillData(true);
            model.Id = user.AppUserId;
            model.AppUserName = user.Name;
            model.IsOldPasswordEnabled = false;
            // A user counts as no-login when the stored hash equals the no-login hash; the admin
            // user never does, and line 612 keeps admin from switching to no-login.
            model.IsNoLogin = user.PHash == user.CreateNoLoginHash() && !user.Name.Equals("admin", StringComparison.InvariantCultureIgnoreCase);
            model.IsNoLoginEnabled = !user.Name.Equals("admin", StringComparison.InvariantCultureIgnoreCase);
            return Refresh(model);
        }

        private BaseModel GetAddUserModel()
        {
            var tempSettings = TempSettings.GetInstance();
            return Refresh(new AddUserModel(tempSettings.UserAddNoLogin));
        }

        /// <summary>
        /// Returns the same instance after updating its enable flags; unlisted model types throw.
        /// </summary>
        public T Refresh<T>(T model) where T : BaseModel
        {
            if (typeof(T) == typeof(ChangeUserModel))
            {
                return (T)(object)Refresh((ChangeUserModel)(object)model);
            }
            if (typeof(T) == typeof(AddUserModel))
            {
                return (T)(object)Refresh((AddUserModel)(object)model);
            }
            throw new NotImplementedException();
        }

        public BaseModel Refresh(ChangeUserModel model)
        {
            var currentappuser = new AppUser(WTDP, model.Id);
            currentappuser.FillData(true);
            
            AppUser appUser = WTTechApplication.appUser;
            
            //register no login - status change execute all necessary steps
            if (model.IsNoLogin)
            {
                model.PasswordChangeRequested = false;
                model.NewPassword = "";
                model.PasswordRepeat = "";
            }
            
            //enable/disable password management    
            model.IsChangePasswordEnabled = !model.IsNoLogin;
                
            //enable/disable old password if
            //the user is the active user &&
            //the model has not no login active (otherwith we had no ability to uncheck no login) &&
            //the user does not have a no login password (PHash == NoLogin state) &&
            //the admin intend to change his password &&
            //the active programm is not in maintenance mode
            model.IsOldPasswordEnabled =
                    currentappuser.Name == appUser.Name &&
                    !model.IsNoLogin &&
                    currentappuser.PHash != currentappuser.CreateNoLoginHash() &&
                    model.PasswordChangeRequested &&
                    !appUser.Maintenance;
            model.IsNewPasswordEnabled = model.PasswordChangeRequested;
            model.IsRepeatPasswordEnabled = model.PasswordChangeRequested;
            
            return model;
        }

        public BaseModel Refresh(AddUserModel model)
        {
            model.IsNewPasswordEnabled = model.IsRepeatPasswordEnabled = !model.IsNoLogin;
            
            return model;
        }

        /// <summary>
        /// Versucht das Passwort des angemeldeten Benutzers auf die angegebenen Werte zu setzen.
        /// Bei Erfolg wird der Benutzer in der Datenbank aktualisiert.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public PWDIssue ChangePassword(ChangePasswordModel model)
        {
            AppUser user = WTTechApplication.appUser;
            PWDIssue result = _userService.ChangePassword(user, model.OldPassword, model.NewPassword, model.PasswordRepeat, model.IsOldPasswordEnabled);
            // The user is saved only on success; on failure the hash may still have been changed
            // in memory by the service, but it is not persisted.
            if (result == PWDIssue.None)
            {
                //no errors
                user.DBUpdate();

            }
            return result;
        }

        /// <summary>
        /// Versucht nur das Passwort für den ausgewählten User zu ändern. Der Rest bleibt unangetastet
        /// </summary>
        /// <returns></returns>
        public PWDIssue ChangeUser(ChangeUserModel model)
        {
            var user = new AppUser(WTDP, model.Id);
            user.FillData(true);
            PWDIssue result = PWDIssue.None;
            if (!model.IsNoLogin)
            {
                if (model.PasswordChangeRequested)
                {
                    result = _userService.ChangePassword(user, model.OldPassword, model.NewPassword, model.PasswordRepeat, model.IsOldPasswordEnabled);
                }
                // A failed password check returns before DBUpdate, so nothing is saved; without a
                // password change request the user is saved unchanged.
                if (result != PWDIssue.None)
                {
                    return result;
                }
            }
            else
            {
                user.PHash = user.CreateNoLoginHash();
            }
            user.DBUpdate();
            return result;
        }

        /// <summary>
        /// UserAddModel enthält den neu eingegebenen Benutzer. Wenn alles okay ist, wird der Benutzer gespeichert
        /// und null zurückgegeben, ansonsten das Model mit gesetztem PasswordsMismatch.
        /// </summary>
        /// <param name="model"></param>
        public AddUserModel AddUser(AddUserModel model)
        {
            // Passwords are compared only for users that can log in; a mismatch returns the model
            // and nothing is inserted.
            if(!model.IsNoLogin && model.NewPassword != model.PasswordRepeat)
            {
                model.PasswordsMismatch = true;
                return model;    
            }

            var user = new AppUser() { WTDP = WTDP, Name = model.Name};
            // The insert comes first so the user has an identity before the hash is created; the
            // hash is then stored by a second update. If that update fails, the user stays stored
            // without a hash.
            user.DBInsert();

            //not necessary to store name again
            if (model.IsNoLogin)
            {
                user.PHash = user.CreateNoLoginHash();
            }
            else
            {
                user.PHash = user.CreatePasswordHash(model.NewPassword);
            }
            user.DBUpdate();
            
            // A null result means success; callers treat any non-null result as a validation
            // failure.
            return null;
        }

        /// <summary>
        /// Prüft ob der Username schon existiert. true=es gibt schon einen User mit dem namen.
        /// false=es gibt noch keinen User mit dem namen
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Boolean UserExists(string name)
        {
            var user = AppUser.GetUserByName(WTDP, name);
            return user != null;
        }

        public BindingList<UserItemModel> GetUsers(Int32 userRoleId)
        {
            AppUserRoleNILUsers users = new AppUserRoleNILUsers(WTDP);
            var result = users.Load(userRoleId);
            BindingList<UserItemModel> lstUsers = new BindingList<UserItemModel>(Mapper.Map<IList<UserItemModel>>(result));
            return lstUsers;
        }

        /// <summary>
        /// Löscht den User mit der angegebenen id aus der Datenbank
        /// </summary>
        /// <param name="user"></param>
        public void DeleteUser(UserItemModel user)
        {
            var userToDelete = new AppUser(WTDP, user.AppUserId);
            userToDelete.DBDelete();
        }
        #endregion
    }
}
