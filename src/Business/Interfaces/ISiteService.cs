using GalviDex.Base.UI.Results;
using GalviDex.Models;
using SiteModel = GalviDex.Models.SiteConfigurationModel.SiteModel;

namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Sites and the roles assigned to them.
    /// </summary>
    public interface ISiteService
    {
        void AssignRole(SiteModel site, SelectListItem role);
        void AssignSelectedRole(SiteConfigurationModel model);
        void UnassignRole(SiteModel site, SelectListItem role);
        Result UnassignSelectedRole(SiteConfigurationModel model);
        /// <summary>
        /// Takes the same model and name as AddSite below.
        /// </summary>
        Result CheckIfSiteCanBeAdded(SiteConfigurationModel model, string siteName);
        void AddSite(SiteConfigurationModel model, string siteName);
        /// <summary>
        /// Returns a Result rather than throwing when the name exists.
        /// </summary>
        Result UpdateSiteIfNotExists(SiteModel site, string newSiteName);
        void DeleteSite(SiteConfigurationModel model, SiteModel site);
        /// <summary>
        /// Pairs with DeleteSite, as CheckIfSiteCanBeAdded pairs with AddSite.
        /// </summary>
        Result IsSiteRemovable(SiteModel site);
    }
}
