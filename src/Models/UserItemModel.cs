/*
 * Holds one user's id and two name strings for binding. Each setter goes through SetField, and
 * nothing ties NameWithSign to Name.
 */
using System;

namespace GalviDex.Models
{
    [Serializable]
    public class UserItemModel : BaseModel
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
        private string _name;
        public string Name
        {
            get => _name;
            set => SetField(ref _name, value);
        }
    }
}
