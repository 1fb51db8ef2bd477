namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Amount of one part held on one account (a row of WTAccount.PartsAvailableInAccounts), and
    /// how it counts for the part's figures: parts in stock are in stock and available, parts in use
    /// are in stock only, ordered parts and parts on commissions are ordered.
    /// </summary>
    public class PartsInAccountInfo
    {
        public int SiteNr { get; set; }
        public int AccountNr { get; set; }
        public string AccountName { get; set; }
        public int AccountTypeNr { get; set; }
        public string AccountTypeName { get; set; }
        /// <summary>The account the amount came from, for entries that are not summed up per account.</summary>
        public string FromAccountName { get; set; }
        public bool HasCommission { get; set; }
        public int Amount { get; set; }

        private WTAccountTypes AccountType => (WTAccountTypes)AccountTypeNr;

        public string DisplayName => string.IsNullOrEmpty(FromAccountName) ? AccountName : $"{AccountName} ({FromAccountName})";

        public int Stock => AccountType == WTAccountTypes.InStock || AccountType == WTAccountTypes.InUse ? Amount : 0;

        public int Available => AccountType == WTAccountTypes.InStock ? Amount : 0;

        public int Ordered => AccountType == WTAccountTypes.Ordered || AccountType == WTAccountTypes.Commission ? Amount : 0;

        /// <summary>Accounts of other types (sorted out, unavailable) are not shown.</summary>
        public bool IsDisplayable => AccountType == WTAccountTypes.InStock || AccountType == WTAccountTypes.InUse
            || AccountType == WTAccountTypes.Ordered || AccountType == WTAccountTypes.Commission;

        /// <summary>Amounts that are not available are shown greyed.</summary>
        public bool IsGreyed => Available == 0;
    }
}
