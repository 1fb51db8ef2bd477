/*
 * Computes stock figures for parts from the Actions table, where each action moves a Value of a
 * PartID from AccountNrFrom to AccountNrTo. The static queries net inflows against outflows,
 * either for one account or for every account together with its names, type and site. Balance
 * applies the single-account figure to the wrapped CurrentAccount, and AccountHasActions checks
 * whether an account appears on either side of any action.
 */
using System;
using System.Data;
using GalviDex.Base;
using GalviDex.Enums;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Logistics
{
    /// <summary>
    /// A bit staticized wrapper around WTEntities.Account
    /// </summary>
    public class WTAccount
    {
        /// <summary>
        /// Balance reads AccountType and Nr from this object.
        /// </summary>
        public Account CurrentAccount;

        /// <summary>
        /// Simply create an empty object
        /// </summary>
        public WTAccount()
        {
            CurrentAccount = new Account(DrabeRel.WTDP, Int32.MaxValue);
        }


        /// <summary>
        /// Returns amount of Part in Account
        /// </summary>
        /// <param name="AccountNr"></param>
        /// <param name="PartID"></param>
        /// <returns></returns>
        public static int PartsAvailableInAccount(int AccountNr, int PartID)
        {
            // Nets the part for one account: the first branch sums what arrived, the second
            // negates what left, and the outer SUM adds the two rows, e.g. 10 in and 3 out gives
            // 10 + (-3) = 7.
            string s = 
                string.Format(
                    "SELECT SUM(Val) AS Amount FROM\r\n" +
                "                (\r\n" +
                "                    SELECT PartID, SUM(Value) AS Val FROM Actions WHERE AccountNrTo={0} AND PartID={1} GROUP BY PartID\r\n" +
                "                    UNION\r\n" +
                "                    SELECT PartID, -SUM(Value) AS Val FROM Actions WHERE AccountNrFrom={2} AND PartID={3} GROUP BY PartID\r\n" +
                "                ) AS S GROUP BY PartId",
                AccountNr, PartID, AccountNr, PartID);

            return WTDataProvider.GetDefaultInstance().GetScalar<int>(s, 0);            
        }

        /// <summary>
        /// Returns DataTable of Pars available in all accounts
        /// </summary>
        /// <param name="PartID"></param>
        /// <param name="siteNr"></param>
        /// <returns></returns>
        public static DataTable PartsAvailableInAccounts(int PartID, int siteNr = int.MaxValue)
        {
            // int.MaxValue, the default, means every site; any other value adds a WHERE on the
            // account's SiteNr.
            string siteFlt = siteNr == int.MaxValue ? "" : string.Format("WHERE Accounts.SiteNr={0}", siteNr);

            // Builds one row per account, source account and commission flag.
            // CommissionNr/CommissionNr is 1 when a commission number is set and NULL when it is
            // null, so commissioned and plain movements stay apart. Outflow rows use AccountNrFrom
            // as both AccountNr and ACFInfo, so their FromAccountName is the account itself.
            string s =
                string.Format(
                    @"SELECT AccountsFrom.Caption AS FromAccountName, Accounts.SiteNr, Accounts.Caption AS AccountName, AccountTypes.Caption AS AccountTypeName, Accounts.AccountTypeNr, AccountNr, SUM(Val) AS Amount, HasCommission FROM
(((
    SELECT PartID, SUM(Value) AS Val, AccountNrTo AS AccountNr, AccountNrFrom AS ACFInfo, CommissionNr/CommissionNr AS HasCommission 
        FROM Actions WHERE PartID={0} GROUP BY PartID, AccountNrTo, CommissionNr/CommissionNr, AccountNrFrom
    UNION
    SELECT PartID, -SUM(Value) AS Val, AccountNrFrom AS AccountNr, AccountNrFrom AS ACFInfo, CommissionNr/CommissionNr AS HasCommission 
        FROM Actions WHERE PartID={1} GROUP BY PartID, AccountNrFrom, CommissionNr/CommissionNr, AccountNrFrom
) AS S INNER JOIN Accounts ON Accounts.Nr=S.AccountNr) INNER JOIN Accounts AS AccountsFrom ON AccountsFrom.Nr=S.ACFInfo) INNER JOIN AccountTypes ON AccountTypes.Nr=Accounts.AccountTypeNr 
{2}
GROUP BY AccountNr, Accounts.SiteNr, Accounts.Caption, AccountTypes.Caption, Accounts.AccountTypeNr, HasCommission, AccountsFrom.Caption"
, PartID, PartID, siteFlt);
            
            return WTDataProvider.WTDP.FillDataTable(s);
        }


        /// <summary>
        /// Stock/InUse Accounts only
        /// </summary>
        /// <returns></returns>
        public int Balance(int PartID)
        {
            // Only Stock and InUse accounts are netted; any other type throws
            // NotImplementedException.
            switch (CurrentAccount.AccountType)
            {
                case WTAccountTypes.Stock:
                case WTAccountTypes.InUse:
                    return PartsAvailableInAccount(Convert.ToInt32(CurrentAccount.Nr), PartID);                    
                default:
                    throw new NotImplementedException("Balance is available for Stock/InUse account types only");                    
            }                     
        }


        /// <summary>
        /// Really tricky, does the account have actions at all, or is it completely empty
        /// </summary>
        /// <param name="AccountNr"></param>
        /// <returns></returns>
        public static bool AccountHasActions(int AccountNr)
        {
            // Runs two loads, one over actions leaving the account and one over actions entering
            // it; the account has actions if either list is non-empty. Both loads run even when
            // the first already finds actions.
            WTActions L = new WTActions(ActionDirection.FromAccount);
            L.ConditionAdd("AccountNrFrom=" + AccountNr.ToString());
            L.Load();
            bool B = !L.Empty;
            L = new WTActions(ActionDirection.ToAccount);
            L.ConditionAdd("AccountNrTo=" + AccountNr.ToString());
            L.Load();
            bool B1 = !L.Empty;
            return (B || B1);           
        }

    }
}
