/*
 * Holds the roles, users and user-to-role lists for role management, with one selected item from
 * each list. The lists are replaced by plain assignment, while the three selections go through
 * SetField. Nothing here checks that a selection belongs to its list or keeps the selections in
 * step with each other.
 */
using System.ComponentModel;

namespace GalviDex.Models
{
	public class RolesModel : BaseModel
	{
		private BindingList<RoleItemModel> _roles;
		private RoleItemModel _selectedRole;
		public BindingList<RoleItemModel> Roles
		{
			get => _roles;
			set => _roles = value;
		}

		private BindingList<UserItemModel> _users;
		public BindingList<UserItemModel> Users
		{
			get => _users;
			set => _users = value;
		}

		private BindingList<UserToRoleItemModel> _usersToRole;
		public BindingList<UserToRoleItemModel> UsersToRole
		{
			get => _usersToRole;
			set => _usersToRole = value;
		}
        public RoleItemModel SelectedRole
        {
            get => _selectedRole;
            set => SetField(ref _selectedRole, value);
        }

        private UserItemModel _selectedUserItem;
        public UserItemModel SelectedUserItem
        {
            get => _selectedUserItem;
            set => SetField(ref _selectedUserItem, value);
        }

        private UserToRoleItemModel _selectedUsersToRole;
        public UserToRoleItemModel SelectedUsersToRole
        {
            get => _selectedUsersToRole;
            set => SetField(ref _selectedUsersToRole, value);
        }
	}
}
