/*
 * Models a role editor: roles each carry a list of movements, and each movement carries from/to
 * choice lists and its own selected ids. The outer model also holds the action type choices and
 * the current selections. The outer selection setters and the Id and Caption setters of Role and
 * Movement store the value and notify on every assignment, with no check for an unchanged value.
 */
using System.ComponentModel;

namespace GalviDex.Models
{
    public class RoleActionAccountModel : BaseModel
    {
        /// <summary>
        /// The constructor creates the Movements list, so movements can be added to a new role
        /// without a null check. The list has a public setter, so a caller can still replace it.
        /// </summary>
        public class Role : BaseModel
        {
            private int _id;
            private string _caption;
            public Role()
            {
                this.Movements = new BindingList<Movement>();
            }
            public BindingList<Movement> Movements { get; set; }

            public int Id
            {
                get { return _id; }
                set { _id = value; NotifyPropertyChanged(); }
            }

            public string Caption
            {
                get { return _caption; }
                set { _caption = value; NotifyPropertyChanged(); }
            }    
        }

        /// <summary>
        /// The three selected ids are auto-properties with no change notification. They default to
        /// 0, unlike the nullable selections on the outer model.
        /// </summary>
        public class Movement : BaseModel
        {
            private int _id;
            private string _caption;
            public int SelectedActionTypeId {  get; set; }
            public int SelectedMovementFromId {  get; set; }
            public int SelectedMovementToId {  get; set; }

            public int Id
            {
                get { return _id; }
                set { _id = value; NotifyPropertyChanged(); }
            }

            public string Caption
            {
                get { return _caption; }
                set { _caption = value; NotifyPropertyChanged(); }
            }
            public BindingList<SelectListItem> Movementfrom {  get; set; }
            public BindingList<SelectListItem> Movementto {  get; set; }
            /// <summary>
            /// Both choice lists start empty rather than null.
            /// </summary>
            public Movement()
            {
                Movementfrom = new BindingList<SelectListItem>();
                Movementto = new BindingList<SelectListItem>();
            }

        }

        /// <summary>
        /// Both lists start empty, so binding can happen before any data is loaded.
        /// </summary>
        public RoleActionAccountModel()
        {
            Roles = new BindingList<Role>();
            ActionTypes = new BindingList<SelectListItem>();
        }

        public BindingList<Role> Roles { get; set; }
        public BindingList<SelectListItem> ActionTypes { get; set; }

        private string _caption;
        public string Caption
        {
            get
            { return _caption; }
            set
            {
                _caption = value;
                NotifyPropertyChanged(nameof(Caption));
            }
        }

        private int _selectedRoleId;
        /// <summary>
        /// SelectedRoleId is not nullable, so "no role" reads as 0. The other selection ids are
        /// nullable and start null.
        /// </summary>
        public int SelectedRoleId
        {
            get  { return _selectedRoleId; }
            set
            {
                _selectedRoleId = value;
                NotifyPropertyChanged(nameof(SelectedRoleId));
            }
        }

        private int? _selectedMovementId;
        public int? SelectedMovementId
        {
            get  { return _selectedMovementId; }
            set
            {
                _selectedMovementId = value;
                NotifyPropertyChanged(nameof(SelectedMovementId));
            }
        }

        private int? _selectedActionTypeId;
        public int? SelectedActionTypeId
        {
            get  { return _selectedActionTypeId; }
            set
            {
                _selectedActionTypeId = value;
                NotifyPropertyChanged(nameof(SelectedActionTypeId));
            }
        }

        private int? _selectedMovementFromId;
        public int? SelectedMovementFromId
        {
            get { return _selectedMovementFromId; }
            set
            {
                _selectedMovementFromId = value;
                NotifyPropertyChanged(nameof(SelectedMovementFromId));
            }
        }

        private int? _selectedMovementToId;
        public int? SelectedMovementToId
        {
            get { return _selectedMovementToId; }
            set
            {
                _selectedMovementToId = value;
                NotifyPropertyChanged(nameof(SelectedMovementToId));
            }
        }
    }
}
