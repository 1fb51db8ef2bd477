using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Logistics
{
    /// <summary>
    /// Kinds of role action accounts a list can be restricted to; None restricts nothing.
    /// </summary>
    public enum WTRoleActionAccountTypes
    {
        None = 0
    }

    /// <summary>
    /// Order of the role action accounts of a list.
    /// </summary>
    public enum LogisticsSortOrder
    {
        Nr = 0,
        Caption = 1
    }

    /// <summary>
    /// A role action account (an action type the user's role may book between two accounts) with
    /// the colour of its action type.
    /// </summary>
    public class WTRoleActionAccount
    {
        public RoleActionAccount CurrentRoleActionAccount { get; }

        public WTRoleActionAccount(RoleActionAccount roleActionAccount)
        {
            CurrentRoleActionAccount = roleActionAccount;
        }

        /// <summary>Colour of the action type, as an OLE colour.</summary>
        public int ActionTypeColor => ActionType.GetColor(CurrentRoleActionAccount.ActionTypeNr);

        /// <summary>The role action account with the number, loaded; an empty one without a number.</summary>
        public static WTRoleActionAccount GetLoadedInstance(int? nr)
        {
            var raa = new RoleActionAccount(WTDataProvider.GetDefaultInstance());
            if (nr.HasValue)
            {
                raa.Nr = nr.Value;
                raa.FillData(true);
            }
            return new WTRoleActionAccount(raa);
        }
    }

    /// <summary>
    /// The role action accounts the logged-on user's roles may use at the current site, narrowed by
    /// SQL conditions on RoleActionAccounts, ActionTypes and the accounts frm_acc and to_acc (see
    /// <see cref="RoleActionAccountList.GetRoleActionAccountsSelect"/>).
    /// </summary>
    public class WTRoleActionAccounts
    {
        private readonly List<string> conditions = new List<string>();

        public LogisticsSortOrder OrderBy { get; set; } = LogisticsSortOrder.Nr;

        public RoleActionAccountList CurrentRoleActionAccountList { get; } = new RoleActionAccountList(WTDataProvider.GetDefaultInstance());

        /// <summary>With an account number other than 0, only role action accounts from or to that account.</summary>
        public WTRoleActionAccounts(int accountNr)
        {
            if (accountNr != 0)
                ConditionAdd($"RoleActionAccounts.AccountNrFrom={accountNr} OR RoleActionAccounts.AccountNrTo={accountNr}");
        }

        public WTRoleActionAccounts(WTRoleActionAccountTypes roleActionAccountTypes) : this(0)
        {
        }

        /// <summary>Adds an SQL condition; all conditions must hold.</summary>
        public void ConditionAdd(string condition)
        {
            conditions.Add(condition);
        }

        /// <summary>The WHERE and ORDER BY clauses that follow the select of the role action accounts.</summary>
        public string SQL()
        {
            var where = new List<string>
            {
                $"RoleActionAccounts.UserRoleId IN (SELECT UserRoleId FROM AppUserRoleLinks WHERE AppUserId={WTTechApplication.appUser?.AppUserId ?? 0})",
                $"frm_acc.{Site.CurrentSiteSQLWhere(false)} AND to_acc.{Site.LicensedSitesSqlWhere(false)} OR frm_acc.{Site.LicensedSitesSqlWhere(false)} AND to_acc.{Site.CurrentSiteSQLWhere(false)}"
            };
            where.AddRange(conditions);
            return " WHERE " + string.Join(" AND ", where.Select(c => "(" + c + ")"))
                + " ORDER BY RoleActionAccounts." + (OrderBy == LogisticsSortOrder.Caption ? nameof(RoleActionAccount.Caption) : nameof(RoleActionAccount.Nr));
        }

        /// <summary>Loads the role action accounts; whether there is any.</summary>
        public bool Allows()
        {
            CurrentRoleActionAccountList.Filter = SQL();
            CurrentRoleActionAccountList.Load();
            return CurrentRoleActionAccountList.Count > 0;
        }

        /// <summary>The first role action account loaded by <see cref="Allows"/>; null when there is none.</summary>
        public WTRoleActionAccount GetFirstItem()
        {
            return CurrentRoleActionAccountList.Count == 0 ? null : new WTRoleActionAccount(CurrentRoleActionAccountList[0]);
        }
    }
}
