using System;
using System.ComponentModel;
using GalviDex.Models;
using GalviDex.Shared.Enums;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// User administration: add, change, delete users and change passwords.
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// ChangeUserModel needs the user id as list[0].
        /// </summary>
        T GetModel<T>(params Object[] list) where T : BaseModel;
        /// <summary>
        /// Updates the enable flags of the model and returns the same instance.
        /// </summary>
        T Refresh<T>(T model) where T : BaseModel;
        PWDIssue ChangePassword(ChangePasswordModel model);
        PWDIssue ChangeUser(ChangeUserModel model);
        /// <summary>
        /// Null when the user was added, otherwise the model with the mismatch set.
        /// </summary>
        AddUserModel AddUser(AddUserModel model);
        bool UserExists(string name);
        BindingList<UserItemModel> GetUsers(Int32 userRoleId);
        void DeleteUser(UserItemModel user);
    }
}
