/*
 * Tracks the site and role lists for assigning roles to sites, plus three selections: a site, and
 * within that site one available role and one assigned role. Each selection is stored as an object
 * but set by id. Both the id setter and the object setter lead into one private method that looks
 * the id up, so a selection holds an item from its list or null. The role lookups search the
 * selected site's lists, so with no site selected both role selections become null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GalviDex.Models
{
    public class SiteConfigurationModel : BaseModel
    {
        public class SiteModel : SelectListItem
        {
            /// <summary>
            /// Both role lists are created here, so a new site never has null lists.
            /// </summary>
            public SiteModel()
            {
                AvailableRoles = new BindingList<SelectListItem>();
                AssignedRoles = new BindingList<SelectListItem>();
            }

            public BindingList<SelectListItem> AvailableRoles { get; set; }
            public BindingList<SelectListItem> AssignedRoles { get; set; }
        }

        public SiteConfigurationModel()
        {
            Sites = new BindingList<SiteModel>();
            Roles = new List<SelectListItem>();
        }

        public BindingList<SiteModel> Sites { get; }
        public List<SelectListItem> Roles { get; }

        private SiteModel _selectedSite = null;
        public int? SelectedSiteId
        {
            get => _selectedSite?.Id;
            set => SetSelectedSite(value);
        }
        public SiteModel SelectedSite
        {
            get => _selectedSite;
            // Only the Id of the passed object is used. The stored site is the instance from Sites
            // with that Id, or null if Sites has no such Id.
            set => SetSelectedSite(value?.Id);
        }
        private void SetSelectedSite(int? selSiteId)
        {
            var newVal = selSiteId == null ? null : this.Sites.FirstOrDefault(item => item.Id == selSiteId);
            // Returns early only when a site is already selected and the new id matches it.
            // Example: with site 2 selected, setting 2 again raises nothing, while going from no
            // site to an unknown id still notifies.
            if (_selectedSite != null && _selectedSite.Id == newVal?.Id)
                return; // No change
            _selectedSite = newVal;
            NotifyPropertyChanged("SelectedSiteId");
        }


        private SelectListItem _selectedAvailableRole = null;
        public int? SelectedAvailableRoleId
        {
            get => SelectedAvailableRole?.Id;
            set => SetSelectedAvailableRoleId(value);
        }
        private void SetSelectedAvailableRoleId(int? selRoleId)
        {
            // Example: with a site whose AvailableRoles hold ids 3 and 5, id 5 selects that item
            // and id 7 yields null. The notification is raised every time.
            if (_selectedSite == null || !selRoleId.HasValue)
                _selectedAvailableRole = null;
            else
            {
                _selectedAvailableRole = SelectedSite.AvailableRoles.FirstOrDefault(item => item.Id == selRoleId);
            }
            NotifyPropertyChanged("SelectedAvailableRoleId");
        }

        public SelectListItem SelectedAvailableRole
        {
            get => _selectedAvailableRole;
            set => SetSelectedAvailableRoleId(value?.Id);
        }

        private SelectListItem _selectedAssignedRole = null;
        public int? SelectedAssignedRoleId
        {
            get => SelectedAssignedRole?.Id;
            set => SetSelectedAssignedRoleId(value);
        }
        private void SetSelectedAssignedRoleId(int? selRoleId)
        {
            if (_selectedSite == null || !selRoleId.HasValue)
                _selectedAssignedRole = null;
            else
            {
                _selectedAssignedRole = _selectedSite.AssignedRoles.FirstOrDefault(item => item.Id == selRoleId);
            }
            NotifyPropertyChanged("SelectedAssignedRoleId");
        }

        public SelectListItem SelectedAssignedRole
        {
            get => _selectedAssignedRole;
            set => SetSelectedAssignedRoleId(value?.Id);
        }

    }
}
