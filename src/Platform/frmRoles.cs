/*
 * Manages user roles and their members in one form. Roles, users assigned to the selected role,
 * and the other users are three model collections, each bound to a list box through a
 * BindingSource. After a role is picked, lstRoles_SelectedIndexChanged sets _model.SelectedRole
 * and ReloadLists refills both user collections for that role. Every add, remove, delete or change
 * goes through the role or user service, then reloads from the service. Child dialogs (new role,
 * role rights, new user, change user) are resolved through DrabeRel.GetInstance; only an OK result
 * triggers a reload.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base.UI;
using GalviDex.Base.UserAccess;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.Controls;
using GalviDex.Base;
using Ninject;
using Ninject.Parameters;
using GTCCommon.Core;
using static GalviDex.Base.Msg;

namespace GalviDex.Platform
{
    public partial class frmRoles : WTTechForm
    {
        #region Member

        private readonly IRoleService _roleService;
        private readonly IUserService _userService;

        /// <summary>
        /// Shared by every handler: holds the three bound collections plus the currently selected
        /// role, available user and assigned user.
        /// </summary>
        private RolesModel _model;

        #endregion

        #region Init

        public frmRoles(IRoleService roleService, IUserService userService)
        {
            _roleService = roleService;
            _userService = userService;

            Initialize();
        }

        private void Initialize()
        {
            InitializeComponent();

            // The model's selected users follow the list boxes through these handlers; ReloadLists
            // also calls the same update methods directly after refilling, so the model matches
            // whatever is selected afterwards.
            lstUsers.SelectedItemChanged  += (sender, _) => UpdateSelectedUser((ListBox)sender);
            lstUsersToRole.SelectedItemChanged += (sender, _) => UpdateSelectedUserToRole((ListBox)sender);
        }

        protected override void InitModel()
        {
            // DataBinding reads _model's collections, so the model has to be fetched here before
            // any binding uses it.
            _model = _roleService.GetModel<RolesModel>();
            base.InitModel();
        }

        protected override void DataBinding()
        {
            // Both user lists display NameWithSign, whose markers are explained by the
            // cmtNameWithStar legend, and use AppUserId as value.
            usersToRoleBS.DataSource = _model.UsersToRole;
            lstUsersToRole.DataSource = usersToRoleBS;
            lstUsersToRole.DisplayMember = "NameWithSign";
            lstUsersToRole.ValueMember = "AppUserId";

            usersBS.DataSource = _model.Users;
            lstUsers.DataSource = usersBS;
            lstUsers.DisplayMember = "NameWithSign";
            lstUsers.ValueMember = "AppUserId";

            rolesBS.DataSource = _model.Roles;
            lstRoles.DataSource = rolesBS;
            lstRoles.DisplayMember = "UserRole";
            lstRoles.ValueMember = "UserRoleId";
        }

        #endregion

        #region Buttons

        private void btnNew_Click(object sender, EventArgs e)
        {
            var wtAddRole = DrabeRel.GetInstance<frmRolesAdd>();
            if (wtAddRole.ShowDialog() != DialogResult.OK) return;

            #region reload appRoles

            // Clearing and refilling the same collection keeps it as the rolesBS data source, so
            // the binding never needs to be reassigned.
            _model.Roles.Clear();
            foreach (RoleItemModel rim in _roleService.GetRoles())
            {
                _model.Roles.Add(rim);
            }

            lstRoles.Refresh();

            // Called directly so SelectedRole and both user lists match the refreshed role list.
            lstRoles_SelectedIndexChanged(lstRoles, e);

            #endregion

            #region show Form Rights

            var wtSetRoleRight = DrabeRel.GetInstance<frmRoleRights>();
            // Tells the rights dialog to show the role just added rather than a chosen one.
            wtSetRoleRight.showLastAddRoleRights = true;

            wtSetRoleRight.ShowDialog();

            #endregion

        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A role named ADMINS, compared case-insensitively (so "Admins" too), cannot be
            // deleted; the user only gets a warning.
            if (_model.SelectedRole.UserRole.Equals("ADMINS", StringComparison.InvariantCultureIgnoreCase))
            {
                WTForms.ShowWarningMessageBox(WTLang.GetMsg(WTT.ExMustNotDeleteDefaultRole)
                                                    .Replace("<1>", _model.SelectedRole.UserRole));
                return;
            }
            if (_model.SelectedRole != null &&
                ShowYesNoMessageBox(WTLang.GetMsg(WTT.QReallyDeleteRole, "Do you really want to delete the role \"<1>\" including all rights for this role?")
                                        .Replace("<1>", _model.SelectedRole.UserRole)) == DialogResult.Yes)
            {
                // The whole model is passed; its SelectedRole carries the role to delete.
                _roleService.DeleteRole(_model);

                _model.Roles.Clear();
                foreach (RoleItemModel rim in _roleService.GetRoles())
                {
                    _model.Roles.Add(rim);
                }

                lstRoles.Refresh();

                // Null event args are fine here because the handler only uses the sender.
                lstRoles_SelectedIndexChanged(lstRoles, null);
            }
        }

        /// <summary>
        /// Wired to both btnAdd and a double-click on lstUsers. Adds the selected available user to
        /// the selected role; indices are not kept because both lists change length.
        /// </summary>
        private void AddUserToRole(object sender, EventArgs e)
        {
            if (_model.SelectedUserItem != null)
            {
                _roleService.AddUserToRole(_model.SelectedRole, _model.SelectedUserItem);
                ReloadLists(false);
            }
        }

        private void RemoveUserFromRole(object sender, EventArgs e)
        {
            // Short-circuit: the service is only called with an assigned user selected, and lists
            // reload only when it reports success.
            if (_model.SelectedUsersToRole != null && _roleService.DeleteUserToRole(_model))
            {
                ReloadLists(false);
            }
        }

        #endregion

        #region ListBox

        /// <summary>
        /// Both reload methods need a non-null SelectedRole, because they query by its UserRoleId.
        /// </summary>
        private void ReloadUsersToRoles()
        {
            _model.UsersToRole.Clear();
            foreach (var utri in _roleService.GetUserToRole(_model.SelectedRole.UserRoleId))
            {
                _model.UsersToRole.Add(utri);
            }
        }

        private void ReloadUsers()
        {
            _model.Users.Clear();
            foreach (var ui in _userService.GetUsers(_model.SelectedRole.UserRoleId))
            {
                _model.Users.Add(ui);
            }
        }

        private void lstRoles_SelectedIndexChanged(object sender, EventArgs e)
        {

            // An empty role list gives a null SelectedItem; SelectedRole then becomes null and the
            // user lists are left as they were.
            _model.SelectedRole = (RoleItemModel)((ListBox)sender).SelectedItem;

            if (_model.SelectedRole != null)
                ReloadLists(false);
        }

        /// <summary>
        /// Indices are read before the refill and, when keepSelectedIndex is true, written back,
        /// e.g. a user at index 3 that was just edited stays selected at index 3.
        /// </summary>
        private void ReloadLists(bool keepSelectedIndex = true)
        {
            var usersIndex = lstUsers.SelectedIndex;
            var utrIndex = lstUsersToRole.SelectedIndex;

            ReloadUsersToRoles();
            ReloadUsers();

            if (keepSelectedIndex)
            {
                lstUsers.SelectedIndex = usersIndex;
                lstUsersToRole.SelectedIndex = utrIndex;
            }

            lstUsers.Refresh();
            UpdateSelectedUser(lstUsers);

            lstUsersToRole.Refresh();
            UpdateSelectedUserToRole(lstUsersToRole);
        }

        #endregion


        private void btnUDelete_Click(object sender, EventArgs e)
        {
            if (_model.SelectedUserItem == null) return;

            // The user named ADMIN, in any letter case, is refused with an error instead of a
            // confirmation.
            if (_model.SelectedUserItem.Name.Equals("ADMIN", StringComparison.InvariantCultureIgnoreCase))
            {
                ShowErrorMessageBox(WTLang.GetMsg(WTT.ExMustNotDeleteUserAdmin).Replace("<1>", _model.SelectedUserItem.Name));
                return;
            }

            if (ShowYesNoMessageBox(WTLang.GetMsg(WTT.QReallyDeleteUser, "Do you really want to delete the user \"<1>\"?")
                                        .Replace("<1>", _model.SelectedUserItem.Name)) == DialogResult.Yes)
            {
                _userService.DeleteUser(_model.SelectedUserItem);
                ReloadLists(false);
            }
        }

        private void btnUNew_Click(object sender, EventArgs e)
        {
            var wtAddUser = DrabeRel.GetInstance<frmAddUser>();
            if (wtAddUser.ShowDialog() != DialogResult.OK) return;

            // Only the available-users collection is refilled here; the assigned list is left
            // unchanged.
            _model.Users.Clear();
            foreach (var ui in _userService.GetUsers(_model.SelectedRole.UserRoleId))
            {
                _model.Users.Add(ui);
            }
        }

        private void btnUChange_Click(object sender, EventArgs e)
        {
            if (ChangeUser<UserItemModel>(_model.SelectedUserItem))
            {
                // Default keepSelectedIndex is used, since a change does not add or remove
                // entries.
                ReloadLists();
            }
        }

        private void btnRUChange_Click(object sender, EventArgs e)
        {
            if (ChangeUser<UserToRoleItemModel>(_model.SelectedUsersToRole))
            {
                ReloadLists();
            }
        }

        /// <summary>
        /// Accepts either list's item type. A null item returns false without opening a dialog; any
        /// other type leaves appUserId at -1.
        /// </summary>
        private bool ChangeUser<T>(T lboModel)
        {
            if (lboModel == null)
                return false;

            int appUserId = -1;

            if (lboModel is UserItemModel uiModel)
                appUserId = uiModel.AppUserId;
            else if (lboModel is UserToRoleItemModel u2rModel)
                appUserId = u2rModel.AppUserId;

            // Ninject matches the argument by the name "appUserId", which must equal the
            // ChangeUser constructor's parameter name.
            var f2 = DrabeRel.GetInstance<Controls.ChangeUser>(new ConstructorArgument("appUserId", appUserId));
            
            return f2.ShowDialog() == DialogResult.OK;
        }

        private void UpdateSelectedUserToRole(ListBox uLbo) => _model.SelectedUsersToRole = (UserToRoleItemModel)uLbo.SelectedItem;

        private void UpdateSelectedUser(ListBox u2rLbo) => _model.SelectedUserItem = (UserItemModel)u2rLbo.SelectedItem;


        private void lstRoles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var appUserRightsContextProxy = AppUserRightsContextProxy.GetInstance();

            // The rights dialog opens only if at least one of the two licenses is valid and the
            // user has the Administration right or is an admin; otherwise the double-click does
            // nothing.
            if (!WTLicenseProxy.IsToolLibraryLicenseValid && !WTLicenseProxy.IsCNCArchiveLicenseValid) return;
            if (!appUserRightsContextProxy.GetRight("Administration") && !appUserRightsContextProxy.userIsAdmin()) return;


            var wtergbnis = DrabeRel.GetInstance<frmRoleRights>();
            // Preselects the double-clicked role in the rights dialog.
            wtergbnis.initSelectedRole = _model.SelectedRole.UserRoleId;
            wtergbnis.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Authorization

        protected override void SetupAccess()
        {
            base.SetupAccess();
            // Each button group is tied to the list whose selected item it acts on: role deletion
            // to lstRoles, change and remove to assigned users, and change, delete and add to
            // available users.
            SetupAccessForControls(new ListItemSelection(lstRoles), btnDelete);
            SetupAccessForControls(new ListItemSelection(lstUsersToRole), btnRUChange, btnRemove);
            SetupAccessForControls(new ListItemSelection(lstUsers), btnUChange, btnUDelete, btnAdd);
        }

        #endregion

    }
}
