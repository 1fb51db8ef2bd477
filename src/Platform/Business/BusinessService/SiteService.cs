/*
 * Manages sites: it lists and loads them, creates, renames and deletes them, and links user roles
 * to sites through SiteUserRoleLinks rows. InsertSite and DeleteSite both recompute
 * LanriNorApp.IsMultiSiteMode from the database afterwards, so the flag follows the number of
 * sites stored at that moment. IsSiteRemovable reports whether a licensed site still has accounts
 * or workstations with ports. DeleteSite does not call it and removes the dependent rows itself.
 */
namespace GalviDex.Platform.Business.BusinessService
{
    using Base;
    using Base.UI;
    using Messages = Base.UI.Messages;
    using Base.UI.Results;
    using Models;
    using Platform.Logistics;
    using Platform.WTEntities;
    using System.Collections.Generic;
    using System.Data;

    public class SiteService : BaseBusinessService
    {
        public List<SiteConfigurationModel.SiteModel> GetSites()
        {
            return QueryToList<SiteConfigurationModel.SiteModel>(LogisticsQueries.Sites);
        }

        public Site GetSiteEntity(int siteId)
        {
            var site = new Site(WTDP, siteId);
            site.FillData(false);

            return site;
        }

        public List<SelectListItem> GetRoles()
        {
            var roles = QueryToList<SelectListItem>(LogisticsQueries.AppUserRoles);

            return roles;
        }

        public Site InsertSite(string siteName)
        {
            // Key 0 is passed for the new row, and after DBInsert the site's Nr is used to link
            // the admin role.
            var site = new Site(WTDP, 0, siteName);
            site.DBInsert();
            AssignAdminRole(site.Nr); //Assign admin role
            LanriNorApp.IsMultiSiteMode = IsMultiSite();

            return site;
        }

        public Site UpdateSite(int siteId, string newSiteName)
        {
            var site = new Site(WTDP, siteId);

            site.FillData(false);
            site.Name = newSiteName;

            site.DBUpdate();

            return site;
        }

        public void AssignUserRole(int siteId, int roleId)
        {
            WTDP.ExecuteNonQuery("INSERT INTO SiteUserRoleLinks (UserRoleId, SiteNr) VALUES (@UserRoleId, @SiteNr)",
               new[] { "@UserRoleId", "@SiteNr" }, new object[] { roleId, siteId });
        }

        public void UnassignUserRole(int siteId, int roleId)
        {
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE UserRoleId=@UserRoleId AND SiteNr=@SiteNr",
                   new[] { "@UserRoleId", "@SiteNr" }, new object[] { roleId, siteId });
        }

        public void AssignAdminRole(int siteId)
        {
            // Links every role whose UserRole is 'admins' to the site in one statement. If no such
            // role exists, no row is inserted.
            WTDP.ExecuteNonQuery("INSERT INTO SiteUserRoleLinks (UserRoleId, SiteNr) SELECT UserRoleId, @SiteNr FROM AppUserRoles WHERE UserRole = 'admins'",
               new[] { "@SiteNr" }, new object[] { siteId });
        }

        /// <summary>
        /// Existence is decided only by Site.GetSiteByName returning a non-null site.
        /// </summary>
        public bool DoesSiteExist(string siteName)
        {
            var site = Site.GetSiteByName(WTDP, siteName);

            return site != null;
        }

        /// <summary>
        /// Unlicensed sites are always removable. For licensed ones the accounts check runs first,
        /// so a site with both accounts and ported workstations reports SiteHasAccounts.
        /// </summary>
        public Result IsSiteRemovable(int siteId)
        {
            var site = GetSiteEntity(siteId);
            var isLicensed = site.IsLicensed;

            if (site.HasAccounts && isLicensed)
            {
                return Result.FailedWithMessage(Messages.SiteMessages.SiteHasAccounts);
            }
            if (site.HasWorkstationsWithPorts() && isLicensed)
            {
                return Result.FailedWithMessage(Messages.SiteMessages.SiteHasInterfaces);
            }

            return Result.Success;
        }

        /// <summary>
        /// Groups link rows by site. For example, rows (SiteNr 1, role 5), (1, 7) and (2, 5) give
        /// {1: [5, 7], 2: [5]}. Sites without links get no key, and each list keeps the row order.
        /// </summary>
        public Dictionary<int, List<int>> GetUserRolesPerSite()
        {
            var siteUserRoles = WTDP.FillDataTable(LogisticsQueries.SiteUserRoleLinks, null, null);

            var roleLinkDictionary = new Dictionary<int, List<int>>();
            foreach (DataRow siteUserRole in siteUserRoles.Rows)
            {
                var siteNr = siteUserRole.Field<int>("SiteNr");
                var userRoleId = siteUserRole.Field<int>("UserRoleId");
                List<int> roleNumbers;
                if (!roleLinkDictionary.TryGetValue(siteNr, out roleNumbers))
                {
                    roleNumbers = new List<int>();
                    roleLinkDictionary.Add(siteNr, roleNumbers);
                }
                roleNumbers.Add(userRoleId);
            }

            return roleLinkDictionary;
        }

        public void DeleteSite(int siteId)
        {
            var site = GetSiteEntity(siteId);

            // Actions, workstations and role links are deleted before the site row itself.
            site.DeleteActions();
            site.DeleteWorkstations();
            WTDP.ExecuteNonQuery("DELETE FROM SiteUserRoleLinks WHERE SiteNr=@SiteNr", new[] { "@SiteNr" }, new object[] { siteId });
            site.DBDelete();

            // Runs after the site row is gone, with the deleted id. The multi-site flag is then
            // recomputed from the remaining sites.
            Site.FixSavedSiteNr(siteId);
            LanriNorApp.IsMultiSiteMode = IsMultiSite();
        }

        public bool IsMultiSite()
        {
            return Site.IsMultiSite(WTDP);
        }
    }
}
