namespace GalviDex.Platform.Controls
{
    /// <summary>
    /// Query templates of the search criteria sets in this folder. {0} takes the caller's
    /// " WHERE ..." clause ("" without criteria) unless a template says otherwise. They follow the
    /// revision-state variants of WTGenericQueryProvider (S_ToolsByRCState, S_PartsOfGroupByRC...)
    /// without the revision join.
    /// </summary>
    internal static class SQLQueries
    {
        private const string ToolColumns = "Tools.Nr AS ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CArc, CMainArc, LColl, Length, Descript, Design, OldName, Sort, ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, DuplosUsed";

        private const string DuplosUsed = "(SELECT Tools.Nr AS ToolNr, COUNT(ToolDuplos.Id) AS DuplosUsed FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr = ToolDuplos.ToolNr GROUP BY Tools.Nr) AS d ON d.ToolNr = Tools.Nr";

        /// <summary>Tools with their copy count; the caller appends ORDER BY.</summary>
        public const string Tools = "SELECT " + ToolColumns + " FROM Tools INNER JOIN " + DuplosUsed + "{0}";

        /// <summary>Tools that have cutting data, so the criteria can use CutData.MatClassNr.</summary>
        public const string ToolsByMatClass = "SELECT DISTINCT " + ToolColumns + " FROM (Tools INNER JOIN CutData ON CutData.ToolNr = Tools.Nr) INNER JOIN " + DuplosUsed + "{0}";

        /// <summary>Tools that hold a part as a tool part or as an add-on (criterion on PartID).</summary>
        public const string ToolsForActivePart = "SELECT DISTINCT " + ToolColumns + " FROM (Tools INNER JOIN (SELECT ToolNr, PartID FROM ToolParts UNION SELECT ToolNr, APartID AS PartID FROM ToolAddOn) AS TP ON TP.ToolNr = Tools.Nr) INNER JOIN " + DuplosUsed + "{0} ORDER BY KeyWord, Descript";

        private const string PartColumns = "Parts.ID AS ID, Parts.KeyWord, Parts.Descript, Parts.Design, Parts.Sort, Parts.Adapt, Parts.Rem1, Parts.Rem2, Parts.MID, Parts.UID, Parts.OwnerNr, Parts.UClass, Parts.GroupID, Owner.OName AS OName, Parts.DMC, Parts.CLength, Parts.CRadius, Parts.CMainArc, Parts.Length, Parts.ZConflict, Parts.UNr";

        private const string PartsOrder = " ORDER BY Parts.KeyWord, Parts.Descript, Parts.Design, Parts.ID";

        /// <summary>Parts with their owner.</summary>
        public const string Parts = "SELECT " + PartColumns + " FROM Owner INNER JOIN Parts ON Parts.OwnerNr = Owner.Nr{0}" + PartsOrder;

        /// <summary>
        /// Parts of all accounts, with site and cutting data for the criteria; AccountNr and State
        /// are fixed at 1 and DSum at 0 like in S_PartsOfGroupByRCAndAllAccounts.
        /// </summary>
        public const string PartsOfOwner = "SELECT DISTINCT " + PartColumns + ", SiteParts.Preferred, 0 AS DSum, 1 AS AccountNr, 1 AS State FROM ((Owner INNER JOIN Parts ON Parts.OwnerNr = Owner.Nr) LEFT JOIN SiteParts ON SiteParts.PartID = Parts.ID) LEFT JOIN CutData ON CutData.PartID = Parts.ID{0}" + PartsOrder;

        /// <summary>
        /// Parts with a positive balance on a stock account (AccountTypeNr 1), once per account.
        /// </summary>
        public const string PartsOfGroupByNoRCAndOnStock = "SELECT DISTINCT " + PartColumns + ", SiteParts.Preferred, AccountParts.AccountNr FROM (((Owner INNER JOIN Parts ON Parts.OwnerNr = Owner.Nr) INNER JOIN "
            + "(SELECT PartID, AccountNr, SUM(PosNegVal) AS AmountOnAccount FROM (SELECT PartID, AccountNrTo AS AccountNr, Value AS PosNegVal FROM Actions INNER JOIN Accounts ON Accounts.Nr = Actions.AccountNrTo WHERE Accounts.AccountTypeNr = 1 "
            + "UNION ALL SELECT PartID, AccountNrFrom AS AccountNr, Value * -1 AS PosNegVal FROM Actions INNER JOIN Accounts ON Accounts.Nr = Actions.AccountNrFrom WHERE Accounts.AccountTypeNr = 1) AS UnionQuery "
            + "GROUP BY PartID, AccountNr HAVING SUM(PosNegVal) > 0) AS AccountParts ON Parts.ID = AccountParts.PartID) "
            + "LEFT JOIN SiteParts ON SiteParts.PartID = Parts.ID) INNER JOIN CutData ON CutData.PartID = Parts.ID{0}" + PartsOrder;

        /// <summary>
        /// Parts with a positive summed Debit of done actions on other accounts, once per account.
        /// </summary>
        public const string PartsOfGroupByNoRCAndNotOnStock = "SELECT DISTINCT " + PartColumns + ", SiteParts.Preferred, AccountParts.AccountNr FROM (((Owner INNER JOIN Parts ON Parts.OwnerNr = Owner.Nr) INNER JOIN "
            + "(SELECT Actions.PartID, AccountNrTo AS AccountNr, SUM(Debit) AS AmountOnAccount FROM Actions INNER JOIN Accounts ON Accounts.Nr = Actions.AccountNrTo WHERE Accounts.AccountTypeNr <> 1 AND Actions.State = 2 "
            + "GROUP BY Actions.PartID, AccountNrTo HAVING SUM(Debit) > 0) AS AccountParts ON Parts.ID = AccountParts.PartID) "
            + "LEFT JOIN SiteParts ON SiteParts.PartID = Parts.ID) LEFT JOIN CutData ON CutData.PartID = Parts.ID{0}" + PartsOrder;

        /// <summary>Machine types that take tools; {0} takes " AND ..." or "".</summary>
        public const string MachinesForTools = "SELECT Nr, Name, Rem FROM Machines WHERE DisableTools = 0{0} ORDER BY Name;";

        private const string ToolListColumns = "ToolLists.Nr AS ID, ToolLists.Nr, ToolLists.Ident, ToolLists.Descript, ToolLists.NCP, ToolLists.[Order], ToolLists.Who, ToolLists.TDate, ToolLists.MachineNr, Machines.Name AS MachineName, ToolLists.MatClassNr, ToolLists.MaterialNr, ToolLists.Rem, ToolLists.IsJobToolList";

        private const string ToolListsOrder = " ORDER BY ToolLists.Ident";

        /// <summary>Tool lists with their machine type.</summary>
        public const string ToolLists = "SELECT " + ToolListColumns + " FROM ToolLists LEFT JOIN Machines ON Machines.Nr = ToolLists.MachineNr{0}" + ToolListsOrder;

        /// <summary>
        /// Tool lists with the state of their last revision (RCState, null when untracked).
        /// </summary>
        public const string ToolListsByRCState = "SELECT " + ToolListColumns + ", RCState FROM (ToolLists LEFT JOIN Machines ON Machines.Nr = ToolLists.MachineNr) LEFT JOIN "
            + "(SELECT RCToolLists.ToolListsNr, RCToolLists.ChangeToState AS RCState FROM (SELECT ToolListsNr, MAX(Revision) AS MaxRev FROM RCToolLists GROUP BY ToolListsNr) AS RCMaxRevTable "
            + "INNER JOIN RCToolLists ON RCToolLists.ToolListsNr = RCMaxRevTable.ToolListsNr AND RCToolLists.Revision = RCMaxRevTable.MaxRev) AS RCToolListTable ON ToolLists.Nr = RCToolListTable.ToolListsNr{0}" + ToolListsOrder;

        /// <summary>
        /// Tool lists that hold a tool; {0} takes " " and the filter on ToolList (e.g. ToolNr), which
        /// must be there.
        /// </summary>
        public const string ToolListsForActiveTool = "SELECT DISTINCT " + ToolListColumns + " FROM (ToolLists INNER JOIN ToolList ON ToolList.ToolListNr = ToolLists.Nr) LEFT JOIN Machines ON Machines.Nr = ToolLists.MachineNr WHERE{0}" + ToolListsOrder;

        /// <summary>Tool lists that an NC folder can hold.</summary>
        public const string NCToolLists = ToolLists;

        /// <summary>Tool lists that an NC folder can hold, only those with a machine type.</summary>
        public const string NCToolListsForMachineType = "SELECT " + ToolListColumns + " FROM ToolLists INNER JOIN Machines ON Machines.Nr = ToolLists.MachineNr{0}" + ToolListsOrder;
    }
}
