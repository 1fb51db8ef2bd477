/*
 * Holds the same user fields as UserItemModel, plus UserToRoleId, for an entry in a role's user
 * list.
 */
using System;

namespace GalviDex.Models
{
    [Serializable]
    public class UserToRoleItemModel : BaseModel
    {
        private string _nameWithSign;
        public string NameWithSign
        {
            get => _nameWithSign;
            set => SetField(ref _nameWithSign, value);
        }

        private int _appUserId;
        public int AppUserId
        {
            get => _appUserId;
            set => SetField(ref _appUserId, value);
        }

        /// <summary>
        /// Stored separately from AppUserId: setting one never changes the other, and both stay 0
        /// until assigned.
        /// </summary>
        private int _userToRoleId;
        public int UserToRoleId
        {
            get => _userToRoleId;
            set => SetField(ref _userToRoleId, value);
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }
    }
}
