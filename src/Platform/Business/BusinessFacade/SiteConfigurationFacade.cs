using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.Base.UI.Messages;
using GalviDex.Base.UI.Results;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared.Tools;
using GalviDex.Models;
using SiteModel = GalviDex.Models.SiteConfigurationModel.SiteModel;

namespace GalviDex.Platform.Business.BusinessFacade
{
    public class SiteConfigurationFacade : BaseBusinessFacade, ISiteService, IBaseService<SiteConfigurationModel>
    {
        #region Class Variables

        /// <summary>
        /// Logger is named after the declaring type through reflection, so the line can be copied
        /// unchanged into other classes.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly SiteService _siteService = new SiteService();

        #endregion
        #region ISiteConfigurationFacade Methods
        
        public SiteConfigurationModel GetModel()
        {
            return new SiteConfigurationModel();
        }

        /// <summary>
        /// Copy values from business model to internal model
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void FillData(SiteConfigurationModel model)
        {
            if(model == null) throw new ArgumentNullException(nameof(model));
            // Both lists are cleared before filling, so calling FillData again reloads instead of
            // appending.
            model.Sites.Clear();
            model.Sites.AddRange(_siteService.GetSites());
            model.Roles.Clear();
            model.Roles.AddRange(_siteService.GetRoles());
            // Every site starts with all roles as available; the database assignments are moved
            // afterwards by AssignUserRolesFromDb, so this order matters.
            foreach (var item in model.Sites)
            {
                item.AvailableRoles.AddRange(model.Roles);
            }
            AssignUserRolesFromDb(model);
        }

        /// <summary>
        /// Assign a role to the site in database and move role from available to assigned 
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void AssignRole(SiteModel site, SelectListItem role)
        {
            if (site == null) throw new ArgumentNullException(nameof(site));
            if (role == null) throw new ArgumentNullException(nameof(role));
            // The database is written first; if it throws, the in-memory lists are left unchanged.
            _siteService.AssignUserRole(site.Id, role.Id);
            
            CollectionTools.TransferItem(site.AvailableRoles, site.AssignedRoles, role);
        }

        /// <summary>
        /// Assigns the selected role in the given model
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void AssignSelectedRole(SiteConfigurationModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            SelectListItem toAssign = model.SelectedAvailableRole;
            AssignRole(model.SelectedSite, toAssign);
            // After the move, the first remaining available role becomes selected, or null when
            // none remain.
            model.SelectedAvailableRole = model.SelectedSite.AvailableRoles.Count > 0 ? model.SelectedSite.AvailableRoles[0] : null;
            model.SelectedAssignedRole = toAssign;
        }

        /// <summary>
        /// Unassign a role from the site in database and move role from assigned to available
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void UnassignRole(SiteModel site, SelectListItem role)
        {
            if (site == null) throw new ArgumentNullException(nameof(site));
            if (role == null) throw new ArgumentNullException(nameof(role));

            _siteService.UnassignUserRole(site.Id, role.Id);
            CollectionTools.TransferItem(site.AssignedRoles, site.AvailableRoles, role);
        }

        /// <summary>
        /// Unassigns the selected role in the given model
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public Result UnassignSelectedRole(SiteConfigurationModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            SelectListItem toAvailable = model.SelectedAssignedRole;

            //special condition to admin
            if (model.SelectedAssignedRole.Text == "admins")
            {
                return Result.FailedWithMessage(SiteMessages.NoAdminDetachment);
            }
            
            UnassignRole(model.SelectedSite, toAvailable);
            
            model.SelectedAssignedRole = model.SelectedSite.AssignedRoles.Count > 0 ? model.SelectedSite.AssignedRoles[0] : null;
            model.SelectedAvailableRole = toAvailable;

            return Result.Success;
        }

        /// <summary>
        /// Checks if the given site can be added to model
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public Result CheckIfSiteCanBeAdded(SiteConfigurationModel model, string siteName)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            
            // An empty or whitespace name skips the duplicate check, but the license limit is
            // still checked.
            if (!String.IsNullOrWhiteSpace(siteName) && _siteService.DoesSiteExist(siteName)) 
            {
                return Result.FailedWithMessage(SiteMessages.SiteAlreadyExists(siteName));
            }

            if (Site.IsSitesLimitReached(WTDP))
            {
                return Result.FailedWithMessage(SiteMessages.MaximumSitesForLicense);
            }

            return Result.Success;
        }

        /// <summary>
        /// Adds new site to model, this operation can't be undone
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void AddSite(SiteConfigurationModel model, string siteName)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            //add new site to site list
            var site = _siteService.InsertSite(siteName);
            var newSite = new SiteModel { Id = site.Nr, Text = site.Name };
            newSite.AvailableRoles.AddRange(model.Roles);
            // A new site always gets the admins role assigned in memory; First throws if no role
            // has the text admins.
            CollectionTools.TransferItem(
                newSite.AvailableRoles, 
                newSite.AssignedRoles, 
                newSite.AvailableRoles.First(item => item.Text == "admins"));
            model.Sites.Add(newSite);
            //set site to be selected site
            model.SelectedSite = newSite;
        }

        /// <summary>
        /// Renames the site if not exists, checks if new site name is already in use somewhere else
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public Result UpdateSiteIfNotExists(SiteModel site, string newSiteName)
        {
            if (site == null) throw new ArgumentNullException(nameof(site));
            if (!_siteService.DoesSiteExist(newSiteName))
            {
                _siteService.UpdateSite(site.Id, newSiteName);
                site.Text = newSiteName;
                return Result.Success;
            }
            return Result.FailedWithMessage(SiteMessages.SiteAlreadyExists(newSiteName));
        }

        /// <summary>
        /// Deletes and removes the given site from model
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public void DeleteSite(SiteConfigurationModel model, SiteModel site)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (site == null) throw new ArgumentNullException(nameof(site));

            _siteService.DeleteSite(site.Id);
            int indexBeforeDelete = model.Sites.IndexOf(site);
            model.Sites.Remove(site);
            // Selects the site that moved into the deleted slot, or the previous one when the last
            // was deleted. Example: with 3 sites, deleting index 2 selects index 1. Deleting the
            // only site leaves no site selected.
            model.SelectedSite = model.Sites.Count == 0 ? null : model.Sites[model.Sites.Count > indexBeforeDelete ? indexBeforeDelete : indexBeforeDelete - 1];
        }

        /// <summary>
        /// Checks if the given site is removable (test for site usage by groups, materials, operation sequences, etc.)
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public Result IsSiteRemovable(SiteModel site)
        {
            if (site == null) throw new ArgumentNullException(nameof(site));
            return _siteService.IsSiteRemovable(site.Id);
        }

        #endregion

        #region private methods
        
        /// <summary>
        /// Loads all assigned user roles from database and moves them from available to assigned
        /// </summary>
        private void AssignUserRolesFromDb(SiteConfigurationModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            var siteToRole = _siteService.GetUserRolesPerSite();
            foreach (var siteRoles in siteToRole)
            {
                // First throws if the database holds an assignment for a site or role that is not
                // in the loaded lists.
                var site = model.Sites.First(item => item.Id == siteRoles.Key);
                foreach (var roleId in siteRoles.Value)
                {
                    var role = model.Roles.First(item => item.Id == roleId);
                    CollectionTools.TransferItem(site.AvailableRoles, site.AssignedRoles, role);
                }
            }
        }

        #endregion
    }
}
