/*
 * Serves the role-action-account screen. It reads roles, action types and accounts for drop-down
 * lists, lists the movements a role may book, and inserts, updates or deletes single
 * RoleActionAccount rows. Reads go through QueryToList or WTDP with site conditions from Site, so
 * what they return depends on the current site and the licensed sites. Each write builds a fresh
 * RoleActionAccount on WTDP. Update and delete load the stored row by movement Id before changing
 * it.
 */
namespace GalviDex.Platform.Business.BusinessService
{
    using System.Collections.Generic;
    using Base;
    using Base.UI.Results;
    using Models;
    using Platform.Logistics;
    using Platform.WTEntities;
    using Shared;

    public class RoleService : BaseBusinessService
    {
        public List<SelectListItem> GetRoleActionAccountsRoles()
        {
            return QueryToList<SelectListItem>(LogisticsQueries.AppUserRoles);
        }

        /// <summary>
        /// A movement is kept only when one end is in the current site and the other is in a
        /// licensed site, in either direction. A null role id drops the role filter, so movements
        /// of all roles are returned, sorted by caption.
        /// </summary>
        public List<RoleActionAccountModel.Movement> GetRoleActionAccountsPermissibleMovementsEntrys(int? selectedRoleId)
        {
            var query = "SELECT RoleActionAccounts.Nr, RoleActionAccounts.Caption, RoleActionAccounts.ActionTypeNr, RoleActionAccounts.AccountNrFrom, RoleActionAccounts.AccountNrTo " +
                "FROM (RoleActionAccounts INNER JOIN Accounts frm_acc ON frm_acc.Nr = RoleActionAccounts.AccountNrFrom) INNER JOIN Accounts to_acc " +
                $"ON to_acc.Nr = RoleActionAccounts.AccountNrTo WHERE (frm_acc.{Site.CurrentSiteSQLWhere(false)} AND to_acc.{Site.LicensedSitesSqlWhere(false)} OR frm_acc.{Site.LicensedSitesSqlWhere(false)} AND to_acc.{Site.CurrentSiteSQLWhere(false)})" +
                $"{(selectedRoleId != null ? $" AND UserRoleId = {selectedRoleId}" : "")} ORDER BY RoleActionAccounts.Caption;";

            return QueryToList<RoleActionAccountModel.Movement>(query);
        }

        public List<SelectListItem> GetRoleActionAccountsActionTypes()
        {
            return QueryToList<SelectListItem>(LogisticsQueries.ActionTypes);
        }

        public List<SelectListItem> FillAccountsFrom(int id)
        {
            // The action type id is cast to WTActionTypes, and ActionType.AccountsFrom maps it to
            // the account type bound to @AccountTypeNr. The current-site condition is formatted
            // into the query text.
            return QueryToList<SelectListItem>(string.Format(LogisticsQueries.AccountsByType, Site.CurrentSiteSQLWhere(nextWhereInExpression: true)), new[] { "@AccountTypeNr" }, new object[] { ActionType.AccountsFrom((WTActionTypes)id) });
        }

        /// <summary>
        /// Works like FillAccountsFrom but uses ActionType.AccountsTo. Passing false widens the
        /// list from the current site to all licensed sites.
        /// </summary>
        public List<SelectListItem> FillAccountsTo(int id, bool restrictToCurrentSiteOnly = true)
        {
            return QueryToList<SelectListItem>(string.Format(LogisticsQueries.AccountsByType, restrictToCurrentSiteOnly ? Site.CurrentSiteSQLWhere(nextWhereInExpression: true) : Site.LicensedSitesSqlWhere(nextWhereInExpression: true)), new[] { "@AccountTypeNr" }, new object[] { ActionType.AccountsTo((WTActionTypes)id) });
        }

        public int CountAccounts()
        {
            // Counts only the accounts of the current site.
            return (int)WTDP.ExecuteScalar($"SELECT Count (*) FROM Accounts WHERE {Site.CurrentSiteSQLWhere(false)}");
        }

        public string GetFirstNewDefaultCaption()
        {
            var roleActionAccount = new RoleActionAccount(WTDP);
            return roleActionAccount.NewDefaultCaption();
        }

        public int InsertMovement(RoleActionAccountModel.Movement movement, int roleId)
        {
            var roleActionAccount = new RoleActionAccount(WTDP);
            roleActionAccount.Caption = movement.Caption;
            roleActionAccount.ActionTypeNr = movement.SelectedActionTypeId;
            roleActionAccount.UserRoleId = roleId;
            roleActionAccount.AccountNrTo = movement.SelectedMovementToId;
            roleActionAccount.AccountNrFrom = movement.SelectedMovementFromId;
            roleActionAccount.DBInsert();

            // Nr is read after DBInsert, so the returned key is the one the insert produced.
            return (int)roleActionAccount.Nr;
        }

        public void UpdateMovement(RoleActionAccountModel.Movement movement, int roleId, string caption)
        {
            var roleActionAccount = new RoleActionAccount(WTDP);
            // Loading first keeps any stored fields that are not set below. The caption comes from
            // the parameter, not from movement.Caption.
            roleActionAccount.FillData(movement.Id, true);
            roleActionAccount.Nr = movement.Id;
            roleActionAccount.Caption = caption;
            roleActionAccount.ActionTypeNr = movement.SelectedActionTypeId;
            roleActionAccount.UserRoleId = roleId;
            roleActionAccount.AccountNrTo = movement.SelectedMovementToId;
            roleActionAccount.AccountNrFrom = movement.SelectedMovementFromId;
            roleActionAccount.DBUpdate();
        }

        public void DeleteMovement(RoleActionAccountModel.Movement movement)
        {
            var roleActionAccount = new RoleActionAccount(WTDP);
            roleActionAccount.FillData(movement.Id, true);
            roleActionAccount.DBDelete();
        }
    }
}
