/*
 * Backs the role-administration views. It builds role models from the AppRoles, AppUserRoleUsers,
 * AppUserRoleNILUsers and AppUserRights entity collections, maps them to item models with the
 * shared AutoMapper instance, and writes role, membership and right changes straight back through
 * the entities' DB methods. GetModel and Refresh pick a builder by comparing the generic type
 * argument against fixed model types and throw NotImplementedException for any other type. Every
 * database access goes through the default WTDataProvider inherited from the base class. Built
 * models select the first item of each list where one exists, and the selected role's id decides
 * which users are loaded.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using NLog;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Models;

namespace GalviDex.Platform.Business.BusinessFacade
{
    /// <summary>
    /// Enthält alle Funktionen, welche die Rollen in der Datenbank verwaltet (Benutzerverwaltung)  
    /// Bezieht sich auch auf das Model AppRole (RolesModel)
    /// </summary>
    public class RoleFacade : BaseBusinessFacade, IRoleService
    {
        #region Class Variables

        private readonly RoleService _roleService;

        #endregion

        #region Constructors

        public RoleFacade(RoleService roleService)
        {
            _roleService = roleService;
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Gibt ein Model für die Rollen zurück
        /// </summary>
        /// <returns></returns>
        public T GetModel<T>(params Object[] list) where T : BaseModel
        {
            // Types are compared for exact equality, so a subclass of one of these models falls
            // through to the exception.
            if (typeof(T) == typeof(RolesAddModel))
            {
                return (T)GetRolesAddModel();
            }
            else if (typeof(T) == typeof(RolesModel))
            {
                return (T)GetRolesModel();
            }
            else if (typeof(T) == typeof(RoleRightModel))
            {
                return (T)GetRoleRightModel();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private BaseModel GetRolesAddModel()
        {
            return new RolesAddModel();
        }

        private BaseModel GetRolesModel()
        {
            RolesModel model = new RolesModel();
            AppRoles userRoles = new AppRoles(WTDP);
            userRoles.Load();

            /* Gefüllt wird:
             - Das Model mit allen Rollen
             - Das Model mit der Wahl für SelectedRole
             - Das Model mit allen Usern der SelectedRollUsers
             - Das Model mit der Auswahl für SelectedUserToRole
             */

            model.Roles = new BindingList<RoleItemModel>(Mapper.Map<IList<RoleItemModel>>(userRoles));
            if (model.Roles.Count > 0)
            {
                model.SelectedRole = model.Roles[0];
            }

            //alle Benutzer der ausgewählten Rolle anzeigen
            AppUserRoleUsers userspertoleller = new AppUserRoleUsers(WTDP);
            // This load must come after SelectedRole is assigned, because both user lists below
            // are loaded by that role's UserRoleId.
            userspertoleller.Load(model.SelectedRole.UserRoleId);
            model.UsersToRole = new BindingList<UserToRoleItemModel>(Mapper.Map<IList<UserToRoleItemModel>>(userspertoleller));
            if (model.UsersToRole.Count > 0)
            {
                model.SelectedUsersToRole = model.UsersToRole[0];
            }


            //Nun noch alle User laden
            AppUserRoleNILUsers users = new AppUserRoleNILUsers(WTDP);
            users.Load(model.SelectedRole.UserRoleId);

            model.Users = new BindingList<UserItemModel>(Mapper.Map<IList<UserItemModel>>(users));
            if (model.Users.Count > 0)
            {
                model.SelectedUserItem = model.Users[0];
            }
            return model;

        }

        private BaseModel GetRoleRightModel()
        {
            RoleRightModel model = new RoleRightModel();
            var userRoles = new AppRoles(WTDP);
            userRoles.Load();

            model.Roles = new BindingList<RoleItemModel>(Mapper.Map<IList<RoleItemModel>>(userRoles));
            if (model.Roles.Count > 0)
            {
                model.SelectedRole = model.Roles[0];
            }

            return model;
        }

        public T Refresh<T>(T model) where T : BaseModel
        {
            if (typeof(T) == typeof(RoleRightModel))
            {
                // The detour through object is needed because C# does not allow a direct cast from
                // a type parameter to RoleRightModel.
                return (T)Refresh((RoleRightModel)(object)model);
            }
            throw new NotImplementedException();
        }

        public BaseModel Refresh(RoleRightModel model)
        {
            if (model.SelectedRole != null)
            {
                // For example, a selected role named "admins" in any casing gives
                // IsAdministrationEnabled false, and the next line then forces Administration to
                // true. For any other role, Administration keeps its current value.
                model.IsAdministrationEnabled = !model.SelectedRole.UserRole.Equals("Admins", StringComparison.InvariantCultureIgnoreCase);
                model.Administration = model.Administration || !model.IsAdministrationEnabled;

                AppUserRights rights = new AppUserRights(WTDP, model.SelectedRole.UserRoleId);
                rights.Load();

                // ResetRights runs before the loop. The loop then sets to true each model property
                // whose name equals a loaded right's Name, and a right with no matching property
                // is skipped through the null-conditional call.
                model.ResetRights();
                var modelType = model.GetType();
                foreach (AppUserRight right in rights)
                {
                    modelType.GetProperty(right.Name)?.SetValue(model, true, null);
                }
            }

            return model;
        }

        /// <summary>
        /// Speichert die neue Rolle in der Datenbank
        /// </summary>
        /// <param name="model"></param>
        public void AddRole(RolesAddModel model)
        {
            // The role is inserted without checking for an existing name; ExistRole is the
            // separate lookup for that.
            var role = new AppUserRole(WTDP, 0)
            {
                UserRole = model.Name
            };
            role.DBInsert();
        }

        public bool ExistRole(string name)
        {
            return AppUserRole.GetRoleByName(WTDP, name) != null;
        }

        /// <summary>
        /// Löscht die Zuordnung des Users in der SelectedUsersToRole
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool DeleteUserToRole(RolesModel model)
        {
            //zuerst testen, ob die admin gruppe einen admin hat
            if (model.SelectedRole.UserRole.Equals("Admins", StringComparison.InvariantCultureIgnoreCase) &&
                model.SelectedUsersToRole.Name.Equals("Admin", StringComparison.InvariantCultureIgnoreCase))
            {
                // The user named Admin cannot be removed from the Admins role, with both names
                // compared case-insensitively. False reports the refusal, and nothing is written.
                return false;
            }

            // The membership collection is bound to the selected role's id, and the removal is
            // done by passing an AppUser built only from the selected user's id.
            AppUserRoleUsers nemao = new AppUserRoleUsers(WTDP, model.SelectedRole.UserRoleId);

            AppUser usere = new AppUser(WTDP, model.SelectedUsersToRole.AppUserId);
            nemao.DBRemove(usere);
            return true;
        }

        /// <summary>
        /// Holt die Benutzer einer Rolle
        /// </summary>
        /// <returns></returns>
        public BindingList<GalviDex.Models.UserToRoleItemModel> GetUserToRole(Int32 userRoleId)
        {
            AppUserRoleUsers users = new AppUserRoleUsers(WTDP);
            users.Load(userRoleId);

            BindingList<GalviDex.Models.UserToRoleItemModel> lstUsers = new BindingList<UserToRoleItemModel>(Mapper.Map<IList<UserToRoleItemModel>>(users));
            return lstUsers;
        }

        /// <summary>
        /// Holt alle Rollen
        /// </summary>
        /// <returns></returns>
        public BindingList<RoleItemModel> GetRoles()
        {
            AppRoles roles = new AppRoles(WTDP);
            // Unlike GetRolesModel, this maps the value returned by LoadData rather than the
            // loaded collection itself.
            var result = roles.LoadData();
            BindingList<RoleItemModel> lstRoles = new BindingList<RoleItemModel>(Mapper.Map<IList<RoleItemModel>>(result));
            return lstRoles;
        }
        /// <summary>
        /// Löscht die ausgewählte Rolle in der Datenbank
        /// </summary>
        /// <param name="_model"></param>
        public void DeleteRole(RolesModel _model)
        {
            //Löschen in der DB
            var role = new AppUserRole(WTDP, Convert.ToInt32(_model.SelectedRole.UserRoleId));
            role.DBDelete();
        }

        public void AddUserToRole(RoleItemModel role, UserItemModel user)
        {
            var userroleid = role.UserRoleId;
            var appuserid = user.AppUserId;
            
            AppUserRoleUsers nemao = new AppUserRoleUsers(WTDP, userroleid);
            
            AppUser usere = new AppUser(WTDP, appuserid);
            nemao.DBAdd(usere);
        }

        public void AddRemoveRoleRight(string propertyName, RoleRightModel model)
        {
            AppUserRight right = AppUserRight.GetRightByName(WTDP, propertyName);
            // The model property named propertyName is read through reflection. A missing property
            // or a null value counts as false and leads to the removal branch; for example, a
            // property set to true for a right's name adds that right to the role.
            var value = (bool?)model.GetType().GetProperty(propertyName)?.GetValue(model) ?? false;
            
            AppUserRights rights = new AppUserRights(WTDP, model.SelectedRole.UserRoleId);
            
            if (value)
            {
                // The add is skipped when Exist reports that the right is already attached to the
                // role.
                if (!rights.Exist(right)) rights.DBAdd(right);
            }
            else
            {
                // Removal passes a new AppUserRight built from the looked-up right's id.
                AppUserRight deleteRight = new AppUserRight(WTDP, right.AppRightId);
                rights.DBRemove(deleteRight);
            }
            
            //hier müssen die Benutzerrechte aktualisiert werden
            if (WTTechApplication.appUser.AppUserRoles.Any(role => role.UserRoleId == model.SelectedRole.UserRoleId))
            {
                // The logged-in user's roles and rights are flushed only when that user belongs to
                // the changed role, so the running session picks up the new right.
                WTTechApplication.appUser.FlushRolesAndRights();
            }
        }
        #endregion
    }
}
