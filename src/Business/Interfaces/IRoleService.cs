using System;
using System.ComponentModel;
using GalviDex.Models;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Role administration: roles, their users and their rights.
    /// </summary>
    public interface IRoleService
    {
        T GetModel<T>(params Object[] list) where T : BaseModel;
        T Refresh<T>(T model) where T : BaseModel;
        void AddRole(RolesAddModel model);
        bool ExistRole(string name);
        void DeleteRole(RolesModel model);
        BindingList<RoleItemModel> GetRoles();
        BindingList<UserToRoleItemModel> GetUserToRole(Int32 userRoleId);
        void AddUserToRole(RoleItemModel role, UserItemModel user);
        /// <summary>
        /// True when the selected user was removed from the role.
        /// </summary>
        bool DeleteUserToRole(RolesModel model);
        void AddRemoveRoleRight(string propertyName, RoleRightModel model);
    }
}
