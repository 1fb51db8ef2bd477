/*
 * Builds SQL text for a database of tools, parts, locations, jobs and NC files, and leaves the
 * parts that differ between database dialects to abstract members that subclasses supply. Callers
 * obtain an instance through GetInstance. It picks a lazily created instance by the exact runtime
 * type of the data provider and stores that provider in wtdp, which S_BuildMaxSizeByTypeSQLString
 * needs. Many methods return text that still holds {0} or {1} markers for the caller to fill,
 * usually with a filter or an application user id; several keep the marker by formatting with the
 * literal "{0}" as an argument. The DX_ methods build search queries by nesting optional INNER
 * JOIN filters around a base table, and each filter is skipped when its search value is null. A
 * recurring subquery picks each record's highest Revision row to read its current change state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.Data;
using GalviDex.Base.Data.ADO;
using GalviDex.Base.UI.Search;
using GalviDex.Base.Utilities;

namespace GalviDex.Base
{
    /// <summary>
    /// WTGenericQueryProvider provides DB-speciffic SQLs
    /// </summary>
    public abstract class WTGenericQueryProvider
    {
        /// <summary>
        /// Holds the data provider most recently passed to GetInstance for this shared instance.
        /// S_BuildMaxSizeByTypeSQLString asks it for column lists, so the instance must come from
        /// GetInstance before that method runs.
        /// </summary>
        protected WTDataProvider wtdp;
        /// <summary>
        /// Join fragment, starting with a space, that adds a DuplosUsed count per tool. The LEFT
        /// JOIN plus COUNT(ToolDuplos.Id) gives 0 for a tool without duplos, because COUNT skips
        /// NULLs. The derived table has a row for each tool, so the INNER JOIN drops none.
        /// S_ToolsByRCState embeds the same text inline.
        /// </summary>
        public const string DuplosUsedSelect = " INNER JOIN       (SELECT Tools.Nr AS ToolNr, COUNT(ToolDuplos.Id) AS DuplosUsed        FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr        GROUP BY Tools.Nr) AS d   ON d.ToolNr=Tools.Nr";

        public const string AddOnFieldsPrefix = "AddOn";

        #region partial Query-Templates)..........................................................
        // WTOleDB (Access) and WTMSSQL slightly vary in the call of some useful functions 
        // the following partial templates are supposed to be provided by the subclasses

        /// <summary>Generic SQL to get the BLOB lenght of a given byte field</summary>
        /// <remarks>It's a template and must provide a format holder for the byte-field name</remarks>
        /// <example>
        /// SQL Server: DataLength({0})
        /// MS-Access: LenB({0})
        /// </example>
        protected abstract string S_BuildBLOBSizeSQLString_token_tpl { get; }
        #endregion ................................................................................

        /// <summary>
        /// Query a List of Parts by a given toolNr
        /// </summary>
        public abstract string S_PartListQuery(long toolNr);

        /// <summary>
        /// partial formating to implement the SQL-Expression IF X IS NULL THEN Y
        /// </summary>
        protected abstract string ValueIfNull(string field, object value);

        /// <summary>
        /// YOU may have to convert db-column-types 
        /// </summary>
        protected abstract string toolSizeQPart();
        /// <summary>
        /// To String expression depending on the dbms
        /// </summary>
        /// <example>CInt(nr) & "-" & CInt(DuploNr)<example>
        protected abstract string ToolNrDuploNrAsString { get; }

        /// <summary>
        /// YOU may have to convert db-column-types from numbers to strings
        /// </summary>
        public abstract string ToStringField(string numFieldName);

        /// <summary>
        /// Condition specific to either "IIF" or "IF" in ANSI SQL
        /// </summary>
        protected abstract string NCOFMulti_iifQueryPart { get; }

        /// <summary>
        /// Returns a query of Locations connected with each other 
        /// with help of UPLevelId as a TreeView dataset
        /// </summary>
        public abstract string S_LocationsTreeView();

        /// <summary>
        /// Returns a list of NCObject files with foreign keys to folders
        /// </summary>
        /// <returns>SQL String to be used with GetDataTable</returns>
        protected abstract string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, string excludeRC, string includeExcludeNCOTs, int? IntServerType = null, int? NotNCOFNr = null);

        /// <summary>
        /// S_NCGetObjectType returns a list of NC Object Types the current user role can handle
        /// If a machineJoinTableName is given, InternalServerType 2 and 3  and NCObjectTypeId must match with that NCMachinePath
        /// </summary>
        /// <returns></returns>
        public abstract string S_NCGetObjectType();

        /// <summary>
        /// The protected S_FindJob_Query further down holds the shared text of a job search, with a
        /// slot for one dialect column expression and a {0} filter marker.
        /// </summary>
        public abstract string S_FindJob();

        public abstract string S_FindJobMaster();
        /// <summary>
        /// S_ToolDuplosUsage_Query and S_ToolDuplosUsageForNCFolder_Query below hold the shared
        /// text of these two usage queries, and each takes a dialect expression for the Status
        /// column.
        /// </summary>
        public abstract string S_ToolDuplosUsage();
        public abstract string S_ToolDuplosUsageForNCFolder();

        public abstract string S_Job_Duplos { get; }

        public abstract string U_ToolDuplosMeasured();
        public abstract string U_ToolDuplosLastUsed();
        public abstract string U_FixExtraDeliveryActions(int whereAccountFromType, int whereActionType, int setAccountNrFrom);

        public string S_AllCutDataForTool(int toolNr)
        {
            // The tool number is an int, so it goes into the text without quoting. The result
            // lists the Nr of each CutData row for that tool.
            return string.Format("SELECT Nr FROM CutData WHERE CutData.ToolNr = {0}", toolNr);
        }
        public string S_BuildMaxSizeByTypeSQLString(string tableName, Func<DataColumn, bool> dataColumnCriteria)
        {
            // The first Format passes the literal "{0}" as its argument, which turns the template
            // into e.g. SELECT MAX({0}) AS MaxLen FROM Parts; and keeps the marker for the final
            // Format at the end.
            string retVal = string.Format("SELECT MAX({0}) AS MaxLen FROM {1};", "{0}", tableName);
            // Needs wtdp, which only GetInstance sets. The criteria delegate decides which
            // DataColumns of the table qualify.
            var columnsQualified = wtdp.GetColumnsByType(tableName, dataColumnCriteria);
            string[] fieldValueExpressions = new string[columnsQualified.Count];
            for (int i = 0; i < columnsQualified.Count; i++)
            {
                // Each qualifying column name is put into the dialect's size template. With a
                // template F({0}) and columns A and B, this gives F(A) and F(B).
                fieldValueExpressions[i] = string.Format(S_BuildBLOBSizeSQLString_token_tpl, columnsQualified[i]);
            }
            // Joined with + and placed inside MAX, the A and B example becomes SELECT
            // MAX(F(A)+F(B)) AS MaxLen FROM T;, which is the largest combined size of those
            // columns in any single row.
            var retval1 = string.Join("+", fieldValueExpressions);
            return string.Format(retVal, retval1);
        }

        // RC State Get Query
        public string RCStateQPart(string field = "RCState")
        {
            // Puts 1 wherever the state column is NULL. The state queries LEFT JOIN the latest
            // revision, so a record without any revision row comes out with state 1 instead of
            // NULL.
            return ValueIfNull(field, 1);
        }
        /// <summary>
        /// Everything here is concatenated with +, not passed to string.Format. The {0} after the
        /// CutData join therefore reaches the caller untouched and takes its WHERE text ahead of
        /// the GROUP BY.
        /// </summary>
        public string S_PartsOfGroupByRCAndAllAccounts()
        {
            // maxrevst finds MAX(Revision) per PartID, and revparts keeps only the RCParts rows at
            // that revision. The LEFT OUTER JOIN keeps parts without revisions, and RCStateQPart
            // turns their state into 1. The constants DSum 0, AccountNr 1 and State 1 fill the
            // columns that the stock variants take from accounts. GROUP BY folds the extra rows
            // that several CutData or SiteParts rows of one part would produce.
            return "SELECT Parts.ID as ID, " + RCStateQPart("RCState") + " as RCState, 0 as DSum, KeyWord, Descript, Design, Sort, " +
                   "Adapt, Rem1, Rem2, Parts.MID, OwnerNr, Preferred,  UClass, GroupID, 1 as AccountNr, 1 as State, Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length, ZConflict, UNr, Parts.UID " +
                   " FROM  ( Owner INNER JOIN " +
                   " (SiteParts RIGHT JOIN " +
                   " (Parts LEFT OUTER JOIN (" +
                   " SELECT ID, PartID, Revision, ChangeToState AS RCState" +
                   " FROM RCParts, (SELECT PartID AS pid, MAX(Revision) AS maxrevision " +
                   " FROM RCParts GROUP BY PartID) as maxrevst" +
                   " WHERE RCParts.PartID=pid AND Revision=maxrevision) AS revparts" +
                   " ON Parts.ID=revparts.PartID) ON SiteParts.PartID=Parts.ID) " +
                   " ON Parts.OwnerNr=Owner.Nr " +
                   " ) LEFT JOIN CutData ON CutData.PartID = Parts.ID {0} " +
                   " GROUP BY Parts.ID, RCState, KeyWord, Descript, Design, Sort, Adapt, Rem1, Rem2, Parts.MID, OwnerNr, Preferred, UClass, GroupID, OName, DMC, CLength,  " +
                   " CRadius, CMainArc, Length, ZConflict, CRadius, UNr, Parts.UID";
        }

        /// <summary>
        /// The RC state expression goes through string.Format as {0}. The trailing text, with its
        /// own {0}, is appended after the call, so the returned SQL still carries {0} after the
        /// CutData LEFT JOIN for the caller's filter. Results are ordered by KeyWord, Descript,
        /// Design and ID.
        /// </summary>
        public string S_PartsOfGroupByRCAndNotOnStock()
        {
            // AccountParts sums Debit per part and target account. It counts only actions with
            // State 2 whose target account has an AccountTypeNr other than 1, and keeps only
            // positive sums. The INNER JOIN therefore limits the result to parts with such a
            // balance, and a part with balances on two accounts appears twice.
            return string.Format("SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, " +
                   " Adapt, Rem1, Rem2, Parts.MID, Parts.UID, " +
                   " OwnerNr, Preferred, UClass, GroupID, AccountParts.AccountNr, " +
                   " Owner.OName as OName, DMC, CLength, CRadius, CMainArc, Length, ZConflict, CRadius, UNr " +
                   " FROM  ( Owner INNER JOIN (SiteParts RIGHT JOIN ((Parts LEFT OUTER JOIN (" +
                   "            SELECT ID, PartID, Revision, ChangeToState as RCState " +
                   "             FROM RCParts, (SELECT PartID AS pid, MAX(Revision) AS maxrevision " +
                   "             FROM RCParts GROUP BY PartID) as maxrevst " +
                   "             WHERE RCParts.PartID=pid AND Revision = maxrevision) AS revparts " +
                   "             ON Parts.ID=revparts.PartID) " +
                   " INNER JOIN (SELECT Parts.ID AS PartID," +
                   "                           AccountNrTo AS AccountNr," +
                   "                           SUM(Debit) AS AmountOnAccount" +
                   "                   FROM   (Parts" +
                   "                           INNER JOIN Actions" +
                   "                             ON Actions.PartID = Parts.ID)" +
                   "                           INNER JOIN Accounts" +
                   "                            ON Accounts.Nr = Actions.AccountNrTo" +
                   "                   WHERE  Accounts.AccountTypeNr <> 1" +
                   "                          AND Actions.State = 2" +
                   "                    Group  BY Parts.ID,AccountNrTo" +
                   "                   HAVING SUM(Debit) > 0) AS AccountParts" +
                   "         ON Parts.ID = AccountParts.PartID ) ", RCStateQPart("RCState"))
                    + "ON SiteParts.PartID=Parts.ID) ON Parts.OwnerNr=Owner.Nr ) LEFT JOIN CutData ON CutData.PartID = Parts.ID {0} " +
                   " ORDER BY KeyWord, Descript, Design, Parts.ID";
        }

        /// <summary>
        /// Unlike the not-on-stock variant, this one joins CutData with INNER JOIN, so parts
        /// without cut data rows are absent. The {0} after the join is appended outside
        /// string.Format and reaches the caller intact.
        /// </summary>
        public string S_PartsOfGroupByRCAndOnStock()
        {
            // Only accounts of type 1 count. Each action adds +Value to its target account and
            // -Value to its source account, and UNION ALL keeps equal rows that UNION would merge.
            // Example: 5 moved into account 7 and 2 moved out give 3 for that part and account,
            // which passes HAVING > 0. A pair with 2 in and 2 out sums to 0 and is dropped.
            return string.Format("SELECT Parts.ID as ID, {0} as RCState, KeyWord, Descript, Design, Sort, " +
                   " Adapt, Rem1, Rem2, Parts.MID, Parts.UID, " +
                   " OwnerNr, Preferred, UClass, GroupID, Owner.OName as OName, AccountParts.AccountNr, DMC, CLength, CRadius, CMainArc, Length, ZConflict, CRadius, UNr " +
                   " FROM  ( Owner INNER JOIN (SiteParts RIGHT JOIN ((Parts LEFT OUTER JOIN (" +
                   "             SELECT ID, PartID, Revision, ChangeToState as RCState " +
                   "             FROM RCParts, (SELECT PartID AS tnr, MAX(Revision) AS maxrevision " +
                   "             FROM RCParts GROUP BY PartID) as maxrevst " +
                   "             WHERE RCParts.PartID=tnr AND Revision=maxrevision) AS revparts " +
                   "             ON Parts.ID=revparts.PartID) " +
                   " INNER JOIN (SELECT PartID,AccountNr,SUM(PosNegVal) AS AmountOnAccount" +
                   "                    FROM   (SELECT PartID,AccountNrTo AS AccountNr, Value AS" +
                   "                                   PosNegVal" +
                   "                            FROM   Actions" +
                   "                                   INNER JOIN Accounts" +
                   "                                     ON Accounts.Nr = Actions.AccountNrTo" +
                   "                            WHERE  Accounts.AccountTypeNr = 1" +
                   "                            UNION ALL" +
                   "                            SELECT PartID,AccountNrFrom AS AccountNr," +
                   "                                   Value * -1 AS PosNegVal" +
                   "                            FROM   Actions" +
                   "                                   INNER JOIN Accounts" +
                   "                                     ON Accounts.Nr = Actions.AccountNrFrom" +
                   "                            WHERE  Accounts.AccountTypeNr = 1) AS UnionQuery" +
                   "                    GROUP  BY PartID,AccountNr" +
                   "                    HAVING Sum(PosNegVal) > 0) AS AccountParts" +
                   "          ON Parts.ID = AccountParts.PartID ) ", RCStateQPart("RCState"))
                    + "ON SiteParts.PartID=Parts.ID) ON Parts.OwnerNr=Owner.Nr ) INNER JOIN CutData ON CutData.PartID = Parts.ID {0} " +
                   " ORDER BY KeyWord, Descript, Design, Parts.ID";
        }

        public string S_ToolsByMatClassAndRCState()
        {
            // RCToolTable reads the ChangeToState of each tool's highest RCTools revision. The
            // LEFT JOIN keeps tools without revisions, and RCStateQPart maps their state to 1. The
            // INNER JOIN on CutData keeps only tools with cut data and can repeat a tool once per
            // CutData row; DISTINCT folds such repeats when the selected columns agree. The
            // trailing {0} takes the caller's filter, and CutData columns are in scope there.
            return "SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CArc, CMainArc, LColl, Length, Descript, Design, " +
                    "OldName, Sort, ClassNr, MachineNr,  Preferred, KeyWord, [T-Number] AS TNo, " + RCStateQPart("RCState") + " AS RCState, " +
                    "DuplosUsed " +
                    " FROM ((Tools LEFT JOIN " +
                    "       (SELECT RCTools.ToolsNr, RCTools.ChangeToState AS RCState " +
                    "       FROM " +
                    "            (SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable " +
                    "            INNER JOIN RCTools ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable " +
                    "            ON Tools.Nr = RCToolTable.ToolsNr) " +

                    "       INNER JOIN CutData ON CutData.ToolNr=Tools.Nr) " +
                    "   INNER JOIN" +
                    "       (SELECT Tools.Nr AS ToolNr, COUNT(ToolDuplos.Id) AS DuplosUsed" +
                    "        FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr" +
                    "        GROUP BY Tools.Nr) AS d" +
                    "   ON d.ToolNr=Tools.Nr {0}";
        }

        public string S_ToolsByRCState()
        {
            // Selects the same columns as the material-class variant but has no CutData join, so
            // tools without cut data are included. The DuplosUsed join is the text of
            // DuplosUsedSelect written inline, and {0} is left for the caller.
            return "\r\n            SELECT DISTINCT Tools.Nr as ID, Tools.Nr, Tools.DMC AS DMC, CLength, CRadius, CArc, CMainArc, LColl, Length, Descript, Design, OldName, Sort, ClassNr, MachineNr, Preferred, KeyWord, [T-Number] AS TNo, " + RCStateQPart("RCState") + " AS RCState, DuplosUsed   " +
                    "\r\n            FROM (Tools LEFT JOIN  " +
                    "\r\n            (SELECT RCTools.ToolsNr, RCTools.ChangeToState AS RCState  " +
                    "\r\n                FROM(SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable  " +
                    "\r\n                INNER JOIN RCTools ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable  " +
                    "\r\n                ON Tools.Nr = RCToolTable.ToolsNr)" +
                    "\r\n             INNER JOIN       (SELECT Tools.Nr AS ToolNr, COUNT(ToolDuplos.Id) AS DuplosUsed        FROM Tools LEFT JOIN ToolDuplos ON Tools.Nr=ToolDuplos.ToolNr        GROUP BY Tools.Nr) AS d   ON d.ToolNr=Tools.Nr {0}";
        }

        public abstract string S_LastGenericWSIndex(string NewGenericNamePrefix);

        /// <summary>
        /// Supplies the ORDER BY expression that S_RandomKeyValue uses to pick one row. It receives
        /// the key column name.
        /// </summary>
        protected abstract string S_Random_DBMSpecific(string keyName);

        public string S_SiblingPlacesWithOccupationInfo()
        {
            // Self-joins LocationPlaces on LocationId, so that LocationPlacesWhere is the place
            // given by @PlaceId and LocationPlaces covers each place of the same location, that
            // one included. Duplos on a place come in through CurPlace. The NOT Tools.[Size] IS
            // NULL test removes empty places and duplos whose tool has no size, so the rows are
            // occupied places with a sized tool, ordered by their three dimensions.
            return "SELECT LocationPlaces.ID, LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3, " +
              toolSizeQPart() + " AS TSize, LocationPlaces.LocationId, LocationPlacesWhere.Dim1 AS lpwD1, LocationPlacesWhere.Dim2 AS lpwD2, LocationPlacesWhere.Dim3 AS lpwD3, ToolDuplos.Id AS DuploId " +
              " FROM ((LocationPlaces INNER JOIN LocationPlaces AS LocationPlacesWhere ON LocationPlaces.LocationId = LocationPlacesWhere.LocationId) " +
              " LEFT JOIN ToolDuplos ON ToolDuplos.CurPlace = LocationPlaces.ID) LEFT JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr " +
              " WHERE LocationPlacesWhere.Id = @PlaceId AND NOT Tools.[Size] IS NULL " +
              " ORDER BY LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3;";
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; a'b becomes
            // a''b. A null input returns null through ?., and string concatenation and
            // string.Format then treat it as empty text.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns one row per folder link of each matching file, so a file linked from three
        /// folders gives three rows. The NCMachinePath join keeps only object types that have a
        /// path entry for the folder's machine.
        /// </summary>
        public string S_NCOFMultiUse(string fullFileName)
        {
            // A stored file matches either by its full name or by its name plus a separate
            // extension. For C:\nc\prog.mpf the test is FileName = 'prog.mpf' OR (FileName =
            // 'prog' AND <extension expression> = '.mpf'). Path.GetExtension keeps the leading
            // dot, so the dialect's NCOFMulti_iifQueryPart value is compared with '.mpf', dot
            // included.
            return "SELECT NCObjectsFiles.*, NCFoldersObjectsFiles.NCFolderNr" +
                   "\r\n                FROM" +
                   "\r\n                    ((((NCObjectsFiles" +
                   "\r\n                        INNER JOIN NCFoldersObjectsFiles" +
                   "\r\n                            ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr)" +
                   "\r\n                        INNER JOIN NCObjectTypes" +
                   "\r\n                            ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr)" +
                   "\r\n                        INNER JOIN NCFolders" +
                   "\r\n                            ON NCFolders.Nr = NCFoldersObjectsFiles.NCFolderNr)                  " +
                   "\r\n                        INNER JOIN NCMachinePath" +
                   "\r\n                            ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr" +
                   "\r\n                                AND NCMachinePath.NCMachineNr = NCFolders.NCMachineNr) " +
                   "\r\n                WHERE FileName = '" + SqlText(Path.GetFileName(fullFileName)) + "' " +
                   "\r\n                    OR (FileName = '" + SqlText(Path.GetFileNameWithoutExtension(fullFileName)) + "' " +
                   "\r\n                    AND " + NCOFMulti_iifQueryPart + " = '" + SqlText(Path.GetExtension(fullFileName)) + "')";
        }

        /// <summary>
        /// Looks for a file of the given object type on the given machine, in the same RelDir, that
        /// matches by full name or by name plus extension. It returns only NCObjectsFiles.Nr, and a
        /// file linked from several folders returns its Nr once per link.
        /// </summary>
        public string S_NCOFMultiLinked(string fileName, int ncObjectTypeNr, int ncMachineNr, string relDir)
        {
            // The format slots are {0} object type, {1} machine, {2} relative directory, {3} full
            // file name, {4} name without extension, {5} the dialect's extension expression and
            // {6} the extension with its dot. Slot {5} is inserted as SQL without quotes, and
            // every text value apart from it goes through SqlText.
            return string.Format("SELECT NCObjectsFiles.Nr" +
                   "\r\nFROM" +
                   "\r\n    (((NCObjectsFiles" +
                   "\r\n        INNER JOIN NCFoldersObjectsFiles" +
                   "\r\n        ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr)" +
                   "\r\n        INNER JOIN NCObjectTypes" +
                   "\r\n       ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr)" +
                   "\r\n        INNER JOIN NCFolders" +
                   "\r\n      ON NCFolders.Nr = NCFoldersObjectsFiles.NCFolderNr)" +
                   "\r\nWHERE" +
                   "\r\n    NCObjectTypes.Nr = {0}" +
                   "\r\n    AND NCFolders.NCMachineNr = {1}" +
                   "\r\n    AND NCObjectsFiles.RelDir= '{2}'" +
                   "\r\n    AND" +
                   "\r\n    (" +
                   "\r\n        FileName = '{3}' " +
                   "\r\n        OR " +
                   "\r\n        (" +
                   "\r\n            FileName = '{4}' " +
                   "\r\n            AND {5} = '{6}'" +
                   "\r\n        )                      " +
                   "\r\n    );",
                   ncObjectTypeNr, ncMachineNr, SqlText(relDir), SqlText(Path.GetFileName(fileName)),
                   SqlText(Path.GetFileNameWithoutExtension(fileName)), NCOFMulti_iifQueryPart, SqlText(Path.GetExtension(fileName)));
        }

        protected string S_LocationsTreeView_Query(string iifQueryPart)
        {
            // The iifQueryPart expression becomes the UpLocId column, so each dialect shapes the
            // parent id used to link the tree. Sorting by Name first keeps locations under the
            // same parent in alphabetical order.
            return "SELECT LocationId, Name, " + iifQueryPart + " AS UpLocId, LocationTypeId " +
                   " FROM Locations ORDER BY Name, UpLocationId, LocationId";
        }

        public string S_LocationOccupiedSpaceInfo()
        {
            // Sums the size expression over each duplo whose CurLoc is @LocationId. Grouping by
            // the location's type, RealPlaces and Overload returns a single row. The LEFT JOINs
            // keep that row for a location with no duplos, in which case the sum has no non-null
            // inputs.
            return "SELECT LocationTypeId, RealPlaces, Overload, Sum(" + toolSizeQPart() + ") AS TotalToolSize " +
                   " FROM (Locations LEFT JOIN ToolDuplos ON Locations.LocationId = ToolDuplos.CurLoc) " +
                   " LEFT JOIN Tools ON ToolDuplos.ToolNr = Tools.Nr WHERE LocationId = @LocationId " +
                   " GROUP BY LocationTypeId, RealPlaces, Overload;";
        }

        public string S_FreeSectionPlaces()
        {
            // Lists each place of @LocationId with the duplo whose CurPlace points at it, plus
            // that duplo's tool and size. The LEFT JOINs leave DuploId and ToolNr NULL for places
            // no duplo points to, and a place referenced by two duplos appears twice.
            return "SELECT LocationPlaces.ID, LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3, " +
                   toolSizeQPart() + " AS TSize, ToolDuplos.Id AS DuploId, ToolNr " +
                   " FROM(LocationPlaces LEFT JOIN ToolDuplos ON ToolDuplos.CurPlace = LocationPlaces.ID) LEFT JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr " +
                   " WHERE LocationId = @LocationId " +
                   " ORDER BY LocationId, LocationPlaces.Dim1, LocationPlaces.Dim2, LocationPlaces.Dim3;";
        }

        #region Job Duplos Usage

        // Common fields for S_ToolDuplosUsage and S_ToolDuplosUsageForNCFolder
        private string ToolDuplosUsage_CommonFields(string dbmsSpecific)
        {
            // Both usage queries begin with these eight columns, so their rows can be read the
            // same way. The dialect expression passed in becomes the Status column.
            return "Jobs.Id AS Id, Jobs.OrderNo AS OrderNo, " + dbmsSpecific + " AS Status, " +
                   "ToolLists.Ident AS Ident, Jobs.EndDate AS EndDate, Jobs.Qty AS Qty, JobMaster.JobType AS JobType, " +
                   "Locations.Name AS LocationName";
        }

        protected string S_ToolDuplosUsage_Query(string dbmsSpecific)
        {
            // The nested INNER JOINs keep only JobDuplos rows whose job has a tool list, a machine
            // location and a job master for that location. The result has one row per job and
            // duplo assignment, including its How value. The trailing {0} is left for the caller's
            // filter.
            return "\r\n" +
                   "SELECT " + ToolDuplosUsage_CommonFields(dbmsSpecific) + ", JobDuplos.Id AS JobDuplosId,JobDuplos.How As How " +
                          "\r\nFROM JobMaster " +
                          "\r\n   INNER JOIN (Locations " +
                          "\r\n               INNER JOIN (ToolLists " +
                          "\r\n                           INNER JOIN (ToolDuplos " +
                          "\r\n                                       INNER JOIN (Jobs " +
                          "\r\n                                                   INNER JOIN JobDuplos " +
                          "\r\n                                                           ON Jobs.Id = JobDuplos.JobId) " +
                          "\r\n                                               ON ToolDuplos.Id = JobDuplos.DuploId) " +
                          "\r\n                                   ON ToolLists.Nr = Jobs.ToolListNr) " +
                          "\r\n                       ON Locations.LocationId = Jobs.MLocationId) " +
                          "\r\n           ON JobMaster.Id = Locations.JobMasterId {0}";
        }

        protected string S_ToolDuplosUsageForNCFolder_Query(string dbmsSpecific)
        {
            // Starts from jobs joined to their NC folder. The LEFT JOINs keep jobs that have no
            // location, job master or tool list and leave those columns NULL. The trailing {0}
            // takes the caller's filter.
            return "SELECT " + ToolDuplosUsage_CommonFields(dbmsSpecific) + "  " +
                         " FROM (((Jobs INNER JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr) " +
                         "LEFT JOIN Locations ON Locations.LocationId = Jobs.MLocationId) " +
                         "LEFT JOIN JobMaster  ON Locations.JobMasterId =  JobMaster.Id) " +
                         "LEFT JOIN ToolLists ON ToolLists.Nr = Jobs.ToolListNr {0}";
        }
        #endregion

        /// <summary>
        /// Children of the parent named 'Local' appear only when their WorkstationId equals the one
        /// given; children of other parents appear for any workstation. UNION also removes rows
        /// that come out identical. DataPath is returned twice, the second time under the name
        /// OrgPath.
        /// </summary>
        public string S_DataPaths(int WorkstationId)
        {
            // Produces a two-level tree in display order through the sort key DPPos. A top-level
            // entry gets Pos * 100 and a child gets its parent's Pos * 100 + its own Pos. Example:
            // parent Pos 2 gives 200, its children with Pos 1 and 3 give 201 and 203, and the next
            // parent with Pos 3 gives 300. Children therefore follow their parent as long as a
            // child's Pos stays between 1 and 99.
            return String.Format(
                "SELECT Nr, DPName, IsDataPath, DisplayName, DataPath, DataPath AS OrgPath FROM " +
                " ( " +
                "   SELECT Nr, Pos * 100 AS DPPos," +
                "   DPName, IsDataPath, DisplayName, DataPath FROM DataPaths WHERE UpNr IS NULL " +
                "   UNION " +
                "   SELECT SubDP.Nr AS Nr, UpDP.Pos * 100 + SubDP.Pos AS DPPos, SubDP.DPName, SubDP.IsDataPath, SubDP.DisplayName, " +
                "   SubDP.DataPath FROM DataPaths AS SubDP INNER JOIN DataPaths AS UpDP ON SubDP.UpNr = UpDP.Nr " +
                "   WHERE UpDp.DPName <> 'Local' OR SubDP.WorkstationId = {0} " +
                " ) AS DPSubQuery ORDER BY DPPos ", WorkstationId);
        }


        #region DataXCDataQueries

        public string S_ExpertSelectForm()
        {
            // Owner.Expert <> 0 accepts any non-zero value as set, so both -1 and 1 count as true.
            return "SELECT * FROM Owner WHERE (Owner.Expert <> 0) ORDER BY Owner.Nr";
        }

        /// <summary>
        /// Machine display expression shared by S_NCMachines, S_NCFolderSearch and
        /// S_NCObjectsFileSearch. S_NCFolderSearch also uses it in GROUP BY, so it has to be valid
        /// there.
        /// </summary>
        protected abstract string S_NCMachines_DBMSpecific { get; }

        // S_NCMachines returns a list of NC machines the user may access
        public string S_NCMachines()
        {
            // Passing "{0}" as the second Format argument leaves a {0} marker where the caller
            // must put the application user id. The subquery collects the machines linked to any
            // role of that user. Its GROUP BY makes a machine reachable through several roles
            // appear once.
            return string.Format("SELECT NCMachines.Nr, {0} AS MachineName  FROM NCMachines  " +
                   "INNER JOIN (SELECT NCRoleMachines.NCMachineNr  FROM (AppUserRoles  " +
                   "INNER JOIN NCRoleMachines  ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId)  INNER JOIN AppUserRoleLinks  " +
                   "ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId " +
                   " WHERE (((AppUserRoleLinks.AppUserId)={1}))  GROUP BY NCRoleMachines.NCMachineNr) AS AppUserMachines  " +
                   "ON NCMachines.Nr = AppUserMachines.NCMachineNr  ORDER BY NCMachines.Name;", S_NCMachines_DBMSpecific, "{0}");
        }

        /// <summary>
        /// The outer SELECT wraps the grouped inner query NCFolderSearchQuery only to add the
        /// RCStates name. The inner GROUP BY folds the duplicate rows that several matching roles
        /// would otherwise create.
        /// </summary>
        public string S_NCFolderSearch()
        {
            // After this Format the text has {0} for the application user id, used twice, and {1}
            // for the caller's filter. The {1} sits after the RC state join and before GROUP BY,
            // so the caller formats the result once more. A folder qualifies when its machine is
            // linked to one of the user's roles and its status to one of the user's roles. Its
            // state is that of its highest RCNCFolders revision, or 1 without one. The final INNER
            // JOIN drops folders whose state has no RCStates row.
            return string.Format("SELECT Nr, NCFolderName, Descript1, Descript2, " +
                   "Descript3, DrawingIdx, WorkSeq, NCMachineNr, NCFolderStatusNr, NCMachineDescript, RCState, RCStates.[Name] AS RCStateName " +
                   "FROM " +
                   "(SELECT NCFolders.Nr, NCFolders.Name AS NCFolderName, NCFolders.Descript1, NCFolders.Descript2, " +
                   "NCFolders.Descript3, NCFolders.DrawingIdx, NCFolders.WorkSeq, NCFolders.NCMachineNr, NCFolders.NCFolderStatusNr, " +
                   "{0} AS NCMachineDescript, {3} AS RCState " +
                   " FROM " +
                   " ( " +
                   " ( NCMachines  " +
                   " INNER JOIN " +
                   " ( SELECT NCRoleMachines.NCMachineNr " +
                   " FROM " +
                   " ( AppUserRoles  " +
                   " INNER JOIN NCRoleMachines  " +
                   " ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId)  " +
                   " INNER JOIN AppUserRoleLinks  " +
                   " ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId  " +
                   " WHERE ((AppUserRoleLinks.AppUserId)={1})  " +
                   " GROUP BY NCRoleMachines.NCMachineNr " +
                   " ) AS AppUserMachines  " +
                   " ON NCMachines.Nr = AppUserMachines.NCMachineNr " +
                   " ) " +
                   " INNER JOIN " +
                   " ( NCFolders  " +
                   " INNER JOIN  " +
                   " ( SELECT NCRoleFolderStati.NCFolderStatusNr  " +
                   " FROM (AppUserRoles  " +
                   " INNER JOIN NCRoleFolderStati  " +
                   " ON AppUserRoles.UserRoleId = NCRoleFolderStati.UserRoleId)  " +
                   " INNER JOIN AppUserRoleLinks  " +
                   " ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId  " +
                   " WHERE (((AppUserRoleLinks.AppUserId)={1}))  " +
                   " GROUP BY NCRoleFolderStati.NCFolderStatusNr) AS AppUserFolderStati  " +
                   " ON NCFolders.NCFolderStatusNr = AppUserFolderStati.NCFolderStatusNr " +
                   " ) " +
                   " ON NCMachines.Nr = NCFolders.NCMachineNr ) " +
                   "  LEFT JOIN  " +
                   "  (  SELECT RCNCFolders.NCFoldersNr, RCNCFolders.ChangeToState AS RCState  " +
                   "  FROM  " +
                   "  (  SELECT NCFoldersNr, Max(RCNCFolders.Revision) AS MaxRCNCFRev  " +
                   "  FROM RCNCFolders GROUP BY NCFoldersNr ) AS RCMaxRevTable  " +
                   "  INNER JOIN RCNCFolders " +
                   " ON RCNCFolders.NCFoldersNr = RCMaxRevTable.NCFoldersNr AND RCNCFolders.Revision = RCMaxRevTable.MaxRCNCFRev  " +
                   "  )  " +
                   "  AS RCNCFoldersTable  " +
                   "  ON NCFolders.Nr = RCNCFoldersTable.NCFoldersNr  " +
                   "  {2}  " +
                   "  GROUP BY NCFolders.Nr, NCFolders.Name, NCFolders.Descript1, NCFolders.Descript2, NCFolders.Descript3, NCFolders.DrawingIdx, NCFolders.WorkSeq, " +
                   "  NCFolders.NCMachineNr, NCFolders.NCFolderStatusNr, RCNCFoldersTable.RCState, {0}  " +
                   "  ) AS NCFolderSearchQuery  " +
                   " INNER JOIN RCStates ON RCStates.ID = NCFolderSearchQuery.RCState;",
                   S_NCMachines_DBMSpecific, "{0}", "{1}", RCStateQPart("RCState"));
        }

        /// <summary>
        /// A file row qualifies when its folder's machine, its object type and its folder's status
        /// are each linked to some role of the user; these need not be the same role. It must also
        /// have a non-empty FileName or a tool list. The RIGHT JOIN from ToolLists keeps files
        /// without a tool list, with ToolListIdent NULL.
        /// </summary>
        public string S_NCObjectsFileSearch()
        {
            // The text is returned verbatim without formatting. {0} occurs three times for the
            // application user id, and {1} closes the WHERE clause right after its last
            // parenthesis, so whatever fills {1} must start with a connective such as AND, or be
            // empty.
            return @"
            SELECT NCFolders.Nr AS NCFolderNr,
		             NCObjectsFiles.Nr AS NCObjectsFilesNr,
		             NCObjectsFiles.NCObjectTypeNr,
		             NCObjectsFiles.FileName AS NCObjectsFileName,
		             NCObjectsFiles.DateInserted AS DateInserted,
		             NCObjectsFiles.DateModified AS DateModified,
		             NCObjectsFiles.Comment,
		             NCFolders.Name AS NCFoldersName,
		             NCFolders.Descript1,
		             NCFolders.Descript2,
		             NCFolders.Descript3,
		             NCObjectsFiles.ToolListNr,
		             ToolLists.Ident AS ToolListIdent,
		             NCFolders.NCMachineNr,
		             NCFolders.NCFolderStatusNr,
		             " + S_NCMachines_DBMSpecific + @" AS NCMachineDescript
            FROM (
		            NCMachines
		            INNER JOIN 
			            (
				            SELECT NCRoleMachines.NCMachineNr
				            FROM (AppUserRoles
				            INNER JOIN NCRoleMachines
					            ON AppUserRoles.UserRoleId = NCRoleMachines.UserRoleId)
				            INNER JOIN AppUserRoleLinks
					            ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId
				            WHERE (((AppUserRoleLinks.AppUserId)={0}))
				            GROUP BY  NCRoleMachines.NCMachineNr
			            ) AS AppUserMachines
			            ON NCMachines.Nr = AppUserMachines.NCMachineNr
	            )
	            INNER JOIN 
		        (
			        ToolLists
			        RIGHT JOIN 
			        (	(	NCObjectTypes
					        INNER JOIN 
					        (
						        SELECT NCRoleObjectTypes.NCObjectTypeNr
						        FROM 
							        (
								        AppUserRoles
								        INNER JOIN NCRoleObjectTypes
									        ON AppUserRoles.UserRoleId = NCRoleObjectTypes.UserRoleId
							        )
						        INNER JOIN AppUserRoleLinks
							        ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId
						        WHERE (((AppUserRoleLinks.AppUserId)={0}))
						        GROUP BY  NCRoleObjectTypes.NCObjectTypeNr
					        ) AS AppUserObjectTypes
						        ON NCObjectTypes.Nr = AppUserObjectTypes.NCObjectTypeNr
				        )
				        INNER JOIN 
				        (	(	(	NCFolders
							        INNER JOIN 
							        (
								        SELECT NCRoleFolderStati.NCFolderStatusNr
								        FROM 
									        (	AppUserRoles
										        INNER JOIN NCRoleFolderStati
											        ON AppUserRoles.UserRoleId = NCRoleFolderStati.UserRoleId
									        )
									        INNER JOIN AppUserRoleLinks
										        ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId
								        WHERE (((AppUserRoleLinks.AppUserId)={0}))
								        GROUP BY  NCRoleFolderStati.NCFolderStatusNr
							        ) AS AppUserFolderStati
								    ON NCFolders.NCFolderStatusNr = AppUserFolderStati.NCFolderStatusNr
						        )
						        INNER JOIN NCFoldersObjectsFiles
							        ON NCFolders.Nr = NCFoldersObjectsFiles.NCFolderNr
					        )
					        INNER JOIN NCObjectsFiles
                                ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
				        )
				        ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr
			        ) 
                    ON ToolLists.Nr = NCObjectsFiles.ToolListNr
		        ) 
                ON NCMachines.Nr = NCFolders.NCMachineNr
            WHERE ((((NCObjectsFiles.FileName)<>''))
		            OR ((Not (NCObjectsFiles.ToolListNr) Is Null))){1}
            ";
        }

        public string S_NCObjectTypes()
        {
            // The second Format argument "{0}" keeps a marker for the caller's application user
            // id. Object types linked to several of the user's roles are grouped into one row and
            // sorted by Caption. The dialect expression supplies the TypeName column.
            return string.Format("SELECT NCObjectTypes.Nr AS NCObjectTypesNr, " +
                " {0} AS TypeName, InternalServerType " +
                " FROM NCObjectTypes INNER JOIN (SELECT NCRoleObjectTypes.NCObjectTypeNr FROM (AppUserRoles " +
                " INNER JOIN NCRoleObjectTypes ON AppUserRoles.UserRoleId = NCRoleObjectTypes.UserRoleId) " +
                " INNER JOIN AppUserRoleLinks ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId WHERE (((AppUserRoleLinks.AppUserId)={1})) " +
                " GROUP BY NCRoleObjectTypes.NCObjectTypeNr) AS AppUserObjectTypes ON NCObjectTypes.Nr = AppUserObjectTypes.NCObjectTypeNr " +
                " ORDER BY NCObjectTypes.Caption;", S_NCObjectTypes_DBMSpecific, "{0}");
        }

        /// <summary>
        /// Expression for the TypeName column of S_NCObjectTypes.
        /// </summary>
        protected abstract string S_NCObjectTypes_DBMSpecific { get; }

        /// <summary>
        /// Subtracted from Needed in S_NetCalc_CheckStock. It sits in the subquery where both
        /// NeededTable and the LEFT JOINed ActionsSummed are in scope.
        /// </summary>
        protected abstract string S_NetCalc_CheckStock_DBMSpecific { get; }

        /// <summary>
        /// Tools is inserted as raw text inside IN (...), so the caller passes a comma-separated
        /// list of tool numbers; the other arguments are ints. Results join Parts for ID, UNr,
        /// Descript and Design and are sorted by UNr.
        /// </summary>
        public string S_NetCalc_CheckStock(string Tools, int ToolListNr, int StockAccount)
        {
            // NeededTable sums ToolParts.Nbr per part over the listed tools that belong to the
            // tool list. ActionsSummed nets the actions on StockAccount, with +Value going in and
            // -Value going out. MissingCount is Needed minus the dialect expression, and only
            // positive results are kept. With 4 needed and an expression value of 1, the part is
            // listed with 3; with a value of 5 the result is -1 and the part is dropped.
            return string.Format("SELECT ID, UNr, Descript, Design, MissingCount " +
                                 "FROM " +
                                 "( " +
                                 "  SELECT NeededTable.PartID, Needed - {0} AS MissingCount " +
                                 "  FROM " +

                                 "  ( " +
                                 "  SELECT PartID, SUM(Nbr) AS Needed FROM ToolParts " +
                                 "  INNER JOIN ToolList ON ToolList.ToolNr = ToolParts.ToolNr " +
                                 "  WHERE ToolList.ToolNr IN ({1}) " +
                                 "  AND ToolList.ToolListNr = {2} " +
                                 "  GROUP BY PartID " +
                                 "  ) AS NeededTable " +

                                 "  LEFT JOIN " +
                                 "  ( " +
                                 "  SELECT PartID, SUM(PosNeg) AS TotAccountValue " +
                                 "  FROM " +
                                 "  (SELECT PartID, Value AS PosNeg FROM Actions WHERE AccountNrTo = {3}" +
                                 "  UNION ALL " +
                                 "  SELECT PartID, Value * -1 AS PosNeg FROM Actions WHERE AccountNrFrom = {3}) " +
                                 "  AS ActionsTable " +
                                 "  GROUP " +
                                 "  BY PartID) " +
                                 "  AS ActionsSummed ON NeededTable.PartID = ActionsSummed.PartID " +
                                 ") AS MissingParts INNER JOIN Parts ON Parts.ID = MissingParts.PartID " +
                                 "WHERE MissingCount > 0 " +
                                 "ORDER BY UNr",
                S_NetCalc_CheckStock_DBMSpecific, Tools, ToolListNr, StockAccount);
        }

        public string S_FindLocationPlace()
        {
            // The {0} follows the joins of the first SELECT only, so the caller's filter does not
            // reach the second branch. That branch emits the same constant '----' row for each
            // LocationPlaces row, and UNION collapses these into one extra entry with Id 0,
            // provided LocationPlaces has at least one row. Its NULL dimensions decide where it
            // lands in the ORDER BY.
            return "SELECT LocationId, LocationPlaces.Id AS Id, Dim1, Dim2, Dim3, Name, ToolNr AS CurTool, Descript AS ToolDescript, " +
                toolSizeQPart() + " AS ToolSize, DuploNr AS Nr, DefTool, DefDuploNr " +
                " FROM ((LocationPlaces " +
                " LEFT JOIN ToolDuplos ON LocationPlaces.Id = ToolDuplos.CurPlace) " +
                " LEFT JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr){0} UNION " +
                " SELECT 0 AS LocationId, 0 AS Id, NULL As Dim1, NULL AS Dim2, NULL AS Dim3, '----' AS Name, NULL AS CurTool, NULL AS ToolDescript, NULL AS ToolSize, NULL AS Nr, 0 AS DefTool, 0 AS DefDuploNr " +
                " FROM LocationPlaces " +
                " ORDER BY Dim1, Dim2, Dim3;";
        }
        public string S_FindToolDuplo()
        {
            // The grouped inner query gives one row per duplo. UsedInJobs is
            // COUNT(JobDuplos.JobId), which is 0 for a duplo without jobs because COUNT skips the
            // NULLs the LEFT JOIN leaves. The size expression is repeated in GROUP BY because it
            // is selected outside any aggregate. The derived table is named ALIAS, and the {0}
            // after it takes the caller's WHERE on the inner column names, such as ToolNr or
            // DuploNr.
            return "SELECT *" +
                  "  FROM (" +
                  "      SELECT  ToolDuplos.Id," +
                  "              ToolDuplos.ToolNr AS ToolNr," +
                  "              ToolDuplos.DuploNr," +
                  "               " + ToolNrDuploNrAsString + " AS ToolDuplo," +
                  "              ToolDuplos.T," +
                  "              Tools.Descript AS ToolDescript," +
                  "              CurLocations.Name AS CurLocation," +
                  "              LocationPlaces.Name AS CurPlace," +
                  "              " + toolSizeQPart() + " AS TSize," +
                  "              ToolDuplos.ToolLife," +
                  "              COUNT(JobDuplos.JobId) AS UsedInJobs," +
                  "              ToolDuplos.OriginState," +
                  "              ToolDuplos.Locked" +
                  "      FROM (" +
                  "          LocationPlaces RIGHT JOIN (" +
                  "              Locations AS PrevLocations RIGHT JOIN (" +
                  "                  Tools RIGHT JOIN (" +
                  "                      ToolDuplos LEFT JOIN JobDuplos" +
                  "                      ON ToolDuplos.Id = JobDuplos.DuploId" +
                  "                  )" +
                  "                  ON Tools.Nr = ToolDuplos.ToolNr" +
                  "              )" +
                  "              ON PrevLocations.LocationId = ToolDuplos.PrevLoc" +
                  "          )" +
                  "          ON LocationPlaces.Id = ToolDuplos.CurPlace" +
                  "      )" +
                  "      LEFT JOIN Locations AS CurLocations" +
                  "      ON ToolDuplos.CurLoc = CurLocations.LocationId" +
                  "      GROUP BY    ToolDuplos.Id," +
                  "                  ToolDuplos.ToolNr," +
                  "                  ToolDuplos.DuploNr," +
                  "                  ToolDuplos.T," +
                  "                  Tools.Descript," +
                  "                  CurLocations.Name," +
                  "                  LocationPlaces.Name," +
                  "                  " + toolSizeQPart() + "," +
                  "                  ToolDuplos.ToolLife," +
                  "                  ToolDuplos.OriginState," +
                  "                  ToolDuplos.Locked" +
                  "  ) ALIAS " +
                  "  {0}" +
                  "  ORDER BY" +
                  "    ToolNr, DuploNr;";
        }

        /// <summary>
        /// Call for NC-File-Panel
        /// </summary>

        public string S_NCFFilePanel(int AppUserId, int NCFolderNr, string excludeRCStateWhereSQL, string[] ncotNbrs, bool includeNCOTs)
        {
            // Builds the include/exclude fragment first and passes it to the dialect's
            // S_NCObjectsFilesList. The server type and the excluded file number stay at their
            // null defaults here.
            return S_NCObjectsFilesList(AppUserId, NCFolderNr, excludeRCStateWhereSQL, includeExcludeNCOTs(ncotNbrs, includeNCOTs));
        }

        /// <summary>
        /// Call for Select NC-File from TLI-Update
        /// </summary>
        public string S_NCFFileSelect(int AppUserId, int NCFolderNr, string excludeRCStateWhereSQL, string[] ncotNbrs, bool includeNCOTs, int IntServerType, int NotNCOFNr)
        {
            // Same as S_NCFFilePanel, but it also passes IntServerType and NotNCOFNr, which
            // S_NCObjectsFilesList takes as optional parameters.
            return S_NCObjectsFilesList(AppUserId, NCFolderNr, excludeRCStateWhereSQL, includeExcludeNCOTs(ncotNbrs, includeNCOTs), IntServerType, NotNCOFNr);
        }

        private string includeExcludeNCOTs(string[] ncotNbrs, bool include)
        {
            // A null array adds no condition at all.
            if (ncotNbrs == null)
                return "";
            // With an empty array the two modes differ. Excluding nothing adds no condition, while
            // including nothing appends AND 0 = 1, which no row satisfies, so the list comes back
            // empty.
            if (ncotNbrs.Any() == false)
            {
                if (!include)
                    return "";
                else
                    return " AND 0 = 1";
            }

            // The {0} markers are not formatted here; they stand for the column the numbers are
            // compared with. For ["3","5"], include gives ' AND ({0} =  3 OR {0} = 5) ' and
            // exclude gives ' AND ({0} <>  3 AND {0} <> 5) '. The numbers are inserted as raw
            // text.
            string code = " AND ({0}";
            if (include)
                code += " =  " + string.Join(" OR {0} = ", ncotNbrs);
            else
                code += " <>  " + string.Join(" AND {0} <> ", ncotNbrs);

            return code + ") ";
        }

        protected string S_NCGetObjectType_Query(string iifQueryPart)
        {
            // @AppUserId, @VerbNr and @MachineNr are command parameters that the caller binds. A
            // type qualifies when a role of the user is linked to its entry for the given verb and
            // an NCMachinePath row exists for the machine. The dialect condition must also hold,
            // and the type must be InternalServerType 2 or 3 or have a path with a non-empty
            // FilePath. GROUP BY folds the duplicates from several roles into one row per type and
            // template.
            return "SELECT NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName " +
                   "\r\n                FROM     ((((NCObjectTypes " +
                   "\r\n                           INNER JOIN NCObjectTypeVerbs " +
                   "\r\n                             ON NCObjectTypes.Nr = NCObjectTypeVerbs.NCObjectTypeNr) " +
                   "\r\n                          INNER JOIN NCRoleObjectTypes " +
                   "\r\n                           ON NCObjectTypes.Nr = NCRoleObjectTypes.NCObjectTypeNr) " +
                   "\r\n                          INNER JOIN     NCRoleObjectTypeVerbs " +
                   "\r\n                            ON NCObjectTypeVerbs.Nr = NCRoleObjectTypeVerbs.NCObjectTypeVerbNr) " +
                   "\r\n                         INNER JOIN AppUserRoleLinks " +
                   "\r\n                           ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypeVerbs.UserRoleId) " +
                   "\r\n                        INNER JOIN NCMachinePath " +
                   "\r\n                          ON NCMachinePath.NCObjectTypeNr = NCObjectTypes.Nr " +
                   "\r\n                WHERE     AppUserRoleLinks.AppUserId = @AppUserId " +
                   "\r\n                        AND NCObjectTypeVerbs.NCObjectVerbNr = @VerbNr " +
                   "\r\n                        AND NCMachinePath.NCMachineNr = @MachineNr " +
                   "\r\n                        AND  " + iifQueryPart + " " +
                   "\r\n                        AND (NCObjectTypes.InternalServerType = 2 OR NCObjectTypes.InternalServerType = 3  OR (NOT NCMachinePath.FilePath = ''))" +
                   "\r\nGROUP BY NCObjectTypes.Nr, NCObjectTypes.Caption, NCMachinePath.TemplateName " +
                   "\r\n                ORDER BY NCObjectTypes.Caption, NCObjectTypes.Nr ";
        }

        protected string S_FindJob_Query(string dbmsSpecific)
        {
            // The dialect expression becomes a bare column between NCFolderName and EndDate. {0}
            // is appended right after NCFolders.Nr with no space, so the caller's fragment must
            // start with a space, as in ' WHERE Jobs.Id = 5'. The LEFT JOINs keep jobs that lack a
            // location, job master, tool list or folder.
            return "SELECT Jobs.Id, OrderNo, ToolLists.Ident, ToolLists.Descript, NCFolders.Name AS NCFolderName, " + dbmsSpecific + ", EndDate, PrepDate, Locations.Name AS MLocation " +
                   " FROM (((Jobs LEFT JOIN Locations ON Jobs.MLocationId = Locations.LocationId) " +
                   "LEFT JOIN JobMaster ON JobMaster.Id = Locations.JobMasterId) " +
                   "LEFT JOIN ToolLists ON Jobs.ToolListNr = ToolLists.Nr) " +
                   "LEFT JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr{0}";
        }

        protected string S_FindJobMaster_Query(string dbmsSpecific)
        {
            // Passing "{0}" as the second argument leaves {0} attached directly to JobMaster, so
            // the caller's filter must start with a space, as in S_FindJob_Query.
            return string.Format("SELECT Id, Name, {0}, ToolListReport FROM JobMaster{1}", dbmsSpecific, "{0}");
        }
        #endregion

        public string S_RandomKeyValue(string tableName, string keyName)
        {
            // TOP 1 with an ORDER BY on the dialect's random expression returns one randomly
            // chosen key, or no row for an empty table. The table and key names are inserted as
            // raw text.
            return "SELECT TOP 1 " + keyName + " FROM " + tableName + " ORDER BY " + S_Random_DBMSpecific(keyName);
        }

        public string S_AccountNumbersForTypeOrderedByCaption(string additionalWhere, params int[] accountTypes)
        {
            // For types 2 and 5 the condition reads ( AccountTypeNr=2 OR AccountTypeNr=5) followed
            // by additionalWhere. That text therefore has to start with AND or OR, or be empty.
            // Results are ordered by Caption.
            return "SELECT Accounts.Nr FROM Accounts WHERE ( " +
                   string.Join(" OR ", accountTypes.Select(tNr => $"AccountTypeNr={tNr}")) +
                   ")  " + additionalWhere + " Order by Accounts.Caption";
        }

        public string PartPicRcState(int id)
        {
            // Returns the latest change state of each part that uses the picture id. MaxRev gives
            // the highest revision per part, and the WHERE keeps rows at that revision. A part
            // without any RCParts row has a NULL ChangeToState and is removed by the NOT ... IS
            // NULL test. Several parts sharing the picture give several rows.
            return "SELECT RCParts.ChangeToState " +
                   "  FROM (RCParts " +
                   " RIGHT JOIN Parts " +
                   "    ON RCParts.PartID = Parts.ID) " +
                   "  LEFT JOIN (SELECT RCParts.PartID, Max(RCParts.Revision) AS MaxRevision FROM RCParts GROUP BY RCParts.PartID) AS MaxRev " +
                   "    ON Parts.ID = MaxRev.PartID " +
                   " WHERE  NOT RCParts.ChangeToState IS NULL " +
                   $"   AND Parts.PartPicID = {id} " +
                   "   AND (RCParts.Revision = [MaxRev].[MaxRevision] OR RCParts.Revision IS NULL); ";
        }

        public string S_PicDetailbyId(int partPicId)
        {
            return string.Format("SELECT PicDetail FROM PartPics WHERE ID = {0}", partPicId);
        }

        public string S_PartPicIdByPartId(int partId)
        {
            return string.Format("SELECT PartPicID FROM Parts WHERE ID = {0}", partId);
        }

        public string S_MidBy(string mid, short ownerNr, int partId)
        {
            // Finds another part of the same owner that already uses this MID. The ID <> test
            // skips the part being edited, so an empty result means no other part of that owner
            // has the MID. The mid is quoted through SqlText.
            return string.Format("SELECT MID FROM Parts WHERE MID ='{0}' AND OwnerNr = {1} AND (ID <> {2})", SqlText(mid), ownerNr, partId);
        }

        public string S_Machines()
        {
            // DisableTools = 0 keeps machines whose flag is zero. DX_Machines uses the same
            // filter.
            return "SELECT Nr, Name FROM Machines WHERE (DisableTools = 0) ORDER BY Name;";
        }

        public string S_Masks()
        {
            return "SELECT Nr, Code, Text FROM Masks ORDER BY Nr;";
        }

        public string S_CoolentTypes()
        {
            return "SELECT Nr, CoolentType FROM CoolentTypes ORDER BY CoolentType;";
        }

        public string S_Classes()
        {
            return "SELECT Nr, Name FROM Classes ORDER BY Name;";
        }

        public string S_GroupsByOwnerNr(short ownerNr)
        {
            // ownerNr is a short and goes in unquoted. Groups are sorted by Name1.
            return string.Format("SELECT ID, Name1 FROM Groups WHERE OwnerNr = {0} ORDER BY Name1;", ownerNr);
        }

        public string S_ToolHasCascade(long toolNr)
        {
            // TOP 1 is enough for an existence test. A row comes back when at least one part of
            // the tool has no RCParts row at all, because the LEFT JOIN then leaves Revision NULL.
            // Parts with any revision fail the IS NULL test.
            return string.Format("SELECT TOP 1 Parts.ID, RCParts.Revision" +
                   "\r\nFROM   (Parts" +
                   "\r\n        INNER JOIN ToolParts" +
                   "\r\n                ON Parts.ID = ToolParts.PartID)" +
                   "\r\n       LEFT JOIN RCParts" +
                   "\r\n              ON Parts.ID = RCParts.PartID" +
                   "\r\nWHERE  ToolParts.ToolNr = {0}" +
                   "\r\n       AND RCParts.Revision IS NULL", toolNr);
        }

        public string S_GetCascade()
        {
            // Lists each part of @ToolNr with its highest revision and the state set at that
            // revision. Parts with no revisions pass through the Revision IS NULL branch with NULL
            // ID, Revision and State.
            return "SELECT RCParts.ID, Parts.MID, Parts.UNr, Parts.Descript, MaxRev.MaxRevision AS Revision, RCParts.ChangeToState AS State " +
                   "FROM (RCParts RIGHT JOIN Parts ON RCParts.PartID = Parts.ID) " +
                   "INNER JOIN (ToolParts LEFT JOIN (SELECT RCParts.PartID, Max(RCParts.Revision) AS MaxRevision FROM RCParts GROUP BY RCParts.PartID) AS MaxRev " +
                   "ON ToolParts.PartID = MaxRev.PartID) ON Parts.ID = ToolParts.PartID " +
                   "WHERE (((RCParts.Revision)=[MaxRev].[MaxRevision] Or (RCParts.Revision) Is Null) AND ((ToolParts.ToolNr)=@ToolNr)) " +
                   "ORDER BY RCParts.ID;";
        }

        public string S_ToolCount()
        {
            return "SELECT COUNT(*) FROM Tools";
        }

        public string S_ToolParts(long toolNr, string sortDirection)
        {
            // sortDirection is inserted raw after ORDER BY ToolParts.Pos, so it should be ASC,
            // DESC or empty. Only parts whose NameGiving flag is non-zero are returned.
            return string.Format("SELECT ToolParts.PartId FROM ToolParts INNER JOIN Parts ON Parts.Id = ToolParts.PartId " +
                   "WHERE ToolNr = {0} AND Parts.NameGiving <> 0 ORDER BY ToolParts.Pos {1}", toolNr, sortDirection);
        }

        public string S_ToolPartsDesc(long toolNr)
        {
            // The order is fixed as descending over parts with a non-zero Cutter flag, so the
            // first row is the cutter with the highest Pos in the tool.
            return string.Format("SELECT ToolParts.PartId FROM ToolParts INNER JOIN Parts ON Parts.Id = ToolParts.PartId " +
                   "WHERE ToolNr = {0} AND Parts.Cutter <> 0 ORDER BY ToolParts.Pos DESC", toolNr);
        }

        public string S_UserName(int appUserId)
        {
            return string.Format("SELECT Name FROM AppUsers WHERE AppUserId={0}", appUserId);
        }

        public string S_NCGetMaxNoByMachine(string tableName, int ncMachineNr)
        {
            // tableName is inserted raw, and No is bracketed as a column name. When the machine
            // has no rows, MAX still returns one row, holding NULL rather than an empty result.
            return string.Format("SELECT MAX([No]) AS MaxNo FROM {0} WHERE NCMachineNr = {1};", tableName, ncMachineNr);
        }

        public string S_NCNewFolderName(string tableName, string newName)
        {
            // tableName goes in raw, while newName is quoted through SqlText. A returned Nr means
            // some row of that table already has the name.
            return "SELECT TOP 1 Nr FROM " + tableName + " WHERE Name='" + SqlText(newName) + "'";
        }

        public string S_NCHasFoldersAttached(long ncFolderStatusNr)
        {
            // Existence test: any folder with this status returns a row.
            return string.Format("SELECT TOP 1 Nr FROM NCFolders WHERE NCFolderStatusNr={0}", ncFolderStatusNr);
        }

        public string S_NCDefaultStatusNr(int appUserId)
        {
            // Picks the folder status with the lowest Pos among those linked to any role of the
            // user. TOP 1 after ORDER BY Pos yields a single number, or no row when the user has
            // none.
            return string.Format("SELECT TOP 1 Nr" +
                   "\r\nFROM   (NCFolderStati" +
                   "\r\n        INNER JOIN NCRoleFolderStati" +
                   "\r\n                ON NCFolderStati.Nr = NCRoleFolderStati.NCFolderStatusNr)" +
                   "\r\n       INNER JOIN AppUserRoleLinks" +
                   "\r\n               ON NCRoleFolderStati.UserRoleId = AppUserRoleLinks.UserRoleId" +
                   "\r\nWHERE  AppUserRoleLinks.AppUserId={0}" +
                   "\r\nORDER  BY NCFolderStati.Pos", appUserId);
        }

        public string S_NCObjectFilesByFolder(IEnumerable<object> folders)
        {
            // Distinct relies on the objects' own equality, and string.Join writes each value with
            // ToString, so the items must render as SQL numbers. Duplicates are dropped before the
            // IN list is built.
            return "SELECT Nr FROM NCObjectsFiles WHERE NCFolderNr IN (" + string.Join(",", folders.Distinct()) + ")";
        }

        public string S_NCIcons()
        {
            return "SELECT Nr, FileIcon FROM NCObjectTypes ORDER BY Nr";
        }

        public string S_NCHasObjectsFilesAttached(long objectTypeNr)
        {
            // Existence test: any object file of this type returns a row.
            return string.Format("SELECT TOP 1 * FROM NCObjectsFiles WHERE NCObjectTypeNr = {0}", objectTypeNr);
        }

        public string S_OTVByObjectTypeAndVerb(int objectTypeNr, long objectVerbNr)
        {
            // Both numbers go in unquoted; the pair finds the Nr of the type and verb link.
            return string.Format("SELECT Nr FROM NCObjectTypeVerbs WHERE NCObjectTypeNr={0} AND NCObjectVerbNr={1}", objectTypeNr, objectVerbNr);
        }

        internal static WTGenericQueryProvider GetInstance(WTDataProvider wtdp)
        {
            // The lookup uses the exact runtime type, so a class derived from one of the listed
            // providers finds no entry and gets the exception.
            if (AvailableQueryProviders.TryGetValue(wtdp.GetType(), out var qProv))
            {
                // Lazy creates the instance on first use and returns the same instance afterwards,
                // so all data providers of one type share it.
                var q = qProv.Value;
                // Each call overwrites wtdp on the shared instance, so
                // S_BuildMaxSizeByTypeSQLString uses whichever provider of that type called
                // GetInstance last.
                q.wtdp = wtdp;
                return q;
            }
            else
                throw new WTException("Usage of WTDataProvider without existing QueryProvider detected!");
        }

        #region QProviders.....................................................
        /// <summary>
        /// The OleDb and ADO entries hold separate Lazy objects, so each of those two provider
        /// types gets its own WTOleDbDialectQueryProvider. The default Lazy constructor lets only
        /// one thread run each factory.
        /// </summary>
        private static Dictionary<Type, Lazy<WTGenericQueryProvider>>
         AvailableQueryProviders
            = new Dictionary<Type, Lazy<WTGenericQueryProvider>>()
            {
                {typeof(WTOleDbDataProvider), new Lazy<WTGenericQueryProvider>(()=>new WTOleDbDialectQueryProvider())},
                {typeof(WTADODataProvider), new Lazy<WTGenericQueryProvider>(()=>new WTOleDbDialectQueryProvider())},
                {typeof(WTMSSQLDataProvider), new Lazy<WTGenericQueryProvider>(()=>new WTMSSQLDialectQueryProvider())},
            };
        #endregion .............................................................

        /// <summary>
        /// iifQueryPart is used twice: as insertIntoStock = UDisp - (expression), and in the WHERE,
        /// which keeps parts with UDisp &gt; 0 whose UDisp differs from it. Example: UDisp 10 with
        /// the expression at 7 gives insertIntoStock 3; if the expression is 10, the part is left
        /// out. Parts without actions on the account keep NULL stock columns from the LEFT JOIN.
        /// </summary>
        protected string S_StockUpdaterTable_Query(string iifQueryPart, int stockAccountNr)
        {
            // DiffTable puts each action on stockAccountNr into one of two columns: outgoing Value
            // under fromStock and incoming Value under toStock. Nr is selected so that UNION,
            // which removes duplicate rows, does not merge two different actions with the same
            // part and value. Per part, StockDiff = InStock - OutStock, so 7 in and 2 out give 5.
            return string.Format(
            "SELECT ID, UDisp, StockDiff, InStock, OutStock, UDisp - ({0}) as insertIntoStock " +
            "FROM Parts " +
            " Left Join " +
            " ( " +
            " SELECT DiffTable.PartID, Sum(DiffTable.toStock) - Sum(DiffTable.fromStock) AS StockDiff," +
            " Sum(DiffTable.fromStock) AS OutStock, Sum(DiffTable.toStock) AS InStock " +
            " From " +
            " ( " +
            " SELECT Nr, PartID, Value as fromStock, 0 as toStock " +
            " FROM Actions WHERE AccountNrFrom = {1} " +
            " Union " +
            " SELECT Nr,  PartID, 0 as fromStock, Value as toStock  " +
            " FROM Actions WHERE AccountNrTo = {1} " +
            " ) " +
            " AS DiffTable " +
            " GROUP BY DiffTable.PartID " +
            " ) AS SummedDiffTable " +
            " ON Parts.ID = SummedDiffTable.PartID " +
            " Where " +
            " (UDisp > 0) AND " +
            " (UDisp <> ({0}))", iifQueryPart, stockAccountNr);
        }

        /// <summary>
        /// The innermost ' Parts ' is wrapped in turn by the material-class, tool, add-on and list
        /// filters. Each filter adds its own parentheses around an INNER JOIN, or passes the text
        /// through when its number is null. The eleven opening parentheses after FROM then close
        /// one per join up to RCStates. Without SiteNr, StockQ holds SiteParts rows of every site,
        /// so a part with rows at several sites appears once per site. The final WHERE comes from
        /// DBStrings.SQLWhere, built from the owner condition and the where argument.
        /// </summary>
        public string DX_Parts(IDxSearchParameters searchParams = null, string where = "")
        {
            // Tool-part, BOM, price and add-on columns are appended only when the matching search
            // number is set. FORMAT(Masks.Nr, '00') pads the mask number, so mask 7 with sub code
            // AB gives SubMask 07-AB. RevisionTable starts from Parts with a LEFT JOIN, so the
            // INNER JOIN on it keeps parts without revisions.
            return "SELECT Parts.ID AS PartId, Following, \r\n" +
                   "    CG1Name, CG2Name, CName, UNr, MID, KeyWord, Descript, Sort, Design, Adapt, DINNorm,\r\n" +
                   "    Parts.Rem1 AS Rem1, Parts.Rem2 AS Rem2, UID, URem, UMDate, USign, UActiv, Standard,\r\n" +
                   "    Cutter, AddOn, NameGiving, Adapter, Clutch, MultiC, MeasurePoint,\r\n" +
                   "    MatchCMode1, MatchCMin1, MatchCMax1, MatchCMode2, MatchCMin2, MatchCMax2,\r\n" +
                   "    MatchCMode3, MatchCMin3, MatchCMax3,  MatchMMode1, MatchSize1,\r\n" +
                   "    ISONorm, NonMetric, DMC, How, AdjDM, DMChange, DMMin, DMMax, CLength, Length, ZInfluence, AdjZ, ZMin, ZMax,\r\n" +
                   "    CWidth, XInfluence, AdjArc, CMainArc, CFreeArc, CRadius, CArc, ArcInfluence, DMConflict, ZConflict,\r\n" +
                   "    DMNose, ZNose, Teeth, Weight, Sense, Coolent, CenterCut, U1, U2, U3, U4, U5, U6, U7, U8, U9,\r\n" +
                   "    SpinArc, SpinDir, NeckDia, UseLength, InfoLink, InfoLink1, InfoLink2, InfoLink3,\r\n" +
                   "    WearPart, PackageSize, IsUnique, YInfluence, ArcInfluenceX, ArcInfluenceZ,\r\n" +
                   "    GDate, GSign, Stock, Available, NoteText, Place, PSUsed, Preferred,  \r\n" +
                   "    MatchCodesC1.Code AS MatchC1Code, MatchCodesC1.[Text] AS MatchC1Text, \r\n" +
                   "    MatchCodesC2.Code AS MatchC2Code, MatchCodesC2.[Text] AS MatchC2Text, \r\n" +
                   "    MatchCodesC3.Code AS MatchC3Code, MatchCodesC3.[Text] AS MatchC3Text, \r\n" +
                   "    MatchCodesM1.Code AS MatchM1Code, MatchCodesM1.[Text] AS MatchM1Text,\r\n" +
                   "    Groups.Name1 + ' ' + Groups.Name2 AS GroupName, RCStates.[name] AS RCStateName,\r\n" +
                   "    Masks.Code AS MaskCode, Masks.[Text] AS MaskText,\r\n" +
                   "    FORMAT(Masks.Nr, '00') + '-' + MasksSub.MasksSubCode AS SubMask" +
                   ToolPartFields(searchParams?.ToolPartToolNr) +
                   DX_Parts_AddOnFields(searchParams?.AddOnToolNr, "FKToolAddOn", addOnFieldsOuter) +
                   "\r\n    FROM (((((((((((" +
                   "\r\n            " + DX_Parts_InList(searchParams?.ListNr, DX_Parts_AddOns(searchParams?.AddOnToolNr, DX_Parts_InTool(searchParams?.ToolNr, searchParams?.ToolPartToolNr, DX_Parts_CutData(searchParams?.MatClassNr, " Parts ")))) +
                   "\r\n    INNER JOIN Groups ON Groups.ID = Parts.GroupID)" +
                   "\r\n    INNER JOIN Masks ON Masks.Nr = Parts.MaskNr)" +
                   "\r\n    LEFT JOIN MasksSub ON MasksSub.Nr = Parts.MasksSubNr)" +
                   "\r\n    LEFT JOIN (SELECT Classes.Nr AS CNr, ClassGroups1.[Name] AS CG1Name, ClassGroups2.[Name] AS CG2Name, Classes.[Name] AS CName FROM" +
                   "\r\n    (ClassGroups1 INNER JOIN ClassGroups2 ON ClassGroups1.Nr = ClassGroups2.ClassGroup1Nr)" +
                   "\r\n    INNER JOIN Classes ON Classes.ClassGroup2Nr = ClassGroups2.Nr)" +
                   "\r\n    AS ClassNames ON ClassNames.CNr = Parts.UClass)" +
                   "\r\n    LEFT JOIN MatchCodes AS MatchCodesC1 ON MatchCodesC1.ID = Parts.MatchC1)" +
                   "\r\n    LEFT JOIN MatchCodes AS MatchCodesC2 ON MatchCodesC2.ID = Parts.MatchC2)" +
                   "\r\n    LEFT JOIN MatchCodes AS MatchCodesC3 ON MatchCodesC3.ID = Parts.MatchC3)" +
                   "\r\n    LEFT JOIN MatchCodes AS MatchCodesM1 ON MatchCodesM1.ID = Parts.MatchM1)" +
                   "\r\n    LEFT JOIN NoteParts ON NoteParts.Nr = Parts.Id)" +
                   "\r\n    INNER JOIN (SELECT Parts.ID as PartID,\r\n" +
                   "    ChangeToState as RCState\r\n" +
                   "    FROM\r\n" +
                   "    Parts LEFT OUTER JOIN (\r\n" +
                   "                SELECT ID, PartID, Revision, ChangeToState\r\n" +
                   "                FROM RCParts, (SELECT PartID AS tnr, MAX(Revision) AS maxrevision\r\n" +
                   "    FROM RCParts GROUP BY PartID) as maxrevst\r\n" +
                   "                WHERE RCParts.PartID=tnr AND Revision=maxrevision) AS revparts\r\n" +
                   "                ON Parts.ID=revparts.PartID\r\n" +
                   "    GROUP BY Parts.ID, ChangeToState) AS RevisionTable ON Parts.ID = RevisionTable.PartID)\r\n" +
                   "    LEFT JOIN RCStates ON RCStates.ID = RevisionTable.RCState)\r\n" +
                   "    LEFT JOIN (SELECT PartId, Place, Price, Stock, Available, PSUsed, Preferred\r\n" +
                   "    FROM SiteParts " + DX_Parts_SiteWhere(searchParams?.SiteNr) +
                   "\r\n    ) AS StockQ ON StockQ.PartId = Parts.Id\r\n    " +
                   DBStrings.SQLWhere(DX_Parts_OwnerWhere(searchParams?.OwnerNr), where) + ";";
        }


        /// <summary>
        /// Wraps innerQuery in an INNER JOIN filter inside its own parentheses, or returns it
        /// unchanged when requestedId is null. requestedId is written with its ToString, so it must
        /// be a number or already quoted text. The derived table is named FK plus the foreign
        /// table, so one query must not stack two such wrappers on the same table.
        /// </summary>
        public static string DxForeignJoinGrouped(object requestedId, string joinField, string fKeyName, string foreignTable, string innerQuery, string innerKeyField)
        {
            // Example: requestedId 12, joinField PartId, fKeyName MatClassNr, foreignTable
            // CutData, innerQuery ' Parts ' and innerKeyField Parts.Id yield ( Parts  INNER JOIN
            // (SELECT [CutData].[PartId] AS [FKPartId] FROM [CutData] WHERE [MatClassNr] = 12
            // GROUP BY [CutData].[PartId])  AS FKCutData ON Parts.Id = FKCutData.[FKPartId]). The
            // GROUP BY keeps each key once, so the join filters rows without duplicating them.
            if (requestedId != null)
                return "(" + innerQuery +
                    $" INNER JOIN (SELECT [{foreignTable}].[{joinField}] AS [FK{joinField}] FROM [{foreignTable}] WHERE [{fKeyName}] = {requestedId} GROUP BY [{foreignTable}].[{joinField}]) " +
                    $" AS FK{foreignTable} ON {innerKeyField} = FK{foreignTable}.[FK{joinField}]) ";
            return innerQuery;
        }

        // UNION to be used for the unique identifier specified by identifier
        // so the formal query is
        // identifier = [ToolNr|PartId|JobNr] requestedId
        public static string DxDualForeignUnionJoinGrouped(object requestedId, string innerQuery, string innerKeyField, string identifier,
            string joinField1, string fKeyName1, string foreignTable1,
            string joinField2, string fKeyName2, string foreignTable2
            )
        {
            // Collects keys from two tables with UNION. The second SELECT aliases its column to FK
            // plus joinField1 so both branches share one column name. For DX_Tools_ContainsPart
            // with part 9, this selects ToolNr from ToolParts where PartId = 9 and ToolNr from
            // ToolAddOn where APartId = 9, so a tool using the part either way passes once. The
            // identifier names both derived tables, UFK and FK plus identifier, to keep them apart
            // from other wrappers.
            if (requestedId != null)
                return "(" + innerQuery +
                    $@" INNER JOIN 
                ( 
                SELECT [FK{joinField1}] FROM (
                SELECT [{foreignTable1}].[{joinField1}] AS [FK{joinField1}] FROM [{foreignTable1}] WHERE [{fKeyName1}] = {requestedId} 
                UNION 
                SELECT [{foreignTable2}].[{joinField2}] AS [FK{joinField1}] FROM [{foreignTable2}] WHERE [{fKeyName2}] = {requestedId} 
                ) AS UFK{identifier} GROUP BY UFK{identifier}.[FK{joinField1}])
                AS FK{identifier} 
                ON {innerKeyField} = FK{identifier}.[FK{joinField1}]) ";
            return innerQuery;
        }


        public static string DxForeignJoin(object requestedId, string joinField, string fKeyName, string foreignTable, string innerQuery, string innerKeyField, string foreignFields)
        {
            // Unlike DxForeignJoinGrouped there is no GROUP BY, so each matching foreign row gives
            // its own joined row; a part listed twice in one tool appears twice. foreignFields is
            // inserted right after the key column and must begin with a comma, as the field
            // builders here produce. The derived table is named FK plus foreignTable, which is how
            // the outer SELECT addresses those fields.
            if (requestedId != null)
                return "(" + innerQuery +
                    $" INNER JOIN (SELECT {foreignTable}.{joinField} AS FK{joinField}{foreignFields} FROM {foreignTable} WHERE {fKeyName} = {requestedId}) AS FK{foreignTable} ON {innerKeyField} = FK{foreignTable}.[FK{joinField}]) ";
            return innerQuery;
        }

        /// <summary>
        /// Price expression for tool-part searches. DX_Parts_SitePartFields wraps it in parentheses
        /// and names it Price.
        /// </summary>
        protected abstract string iif_PartPrice { get; }

        /// <summary>
        /// Outer names of the tool-part columns as read through the FKToolParts derived table. They
        /// must match the names that toolPartFieldsInner produces, TPHow included.
        /// </summary>
        static string[] toolPartFieldsOuter = new string[] {
                "ToolNr",
                "Pos",
                "Nbr",
                "AdjXVal",
                "AdjZVal",
                "AdjDMVal",
                "AdjArcVal",
                "TPHow"
            };

        /// <summary>
        /// Columns selected inside the tool-part join. How is renamed TPHow so it does not collide
        /// with the part's own How column in the outer SELECT.
        /// </summary>
        static string[] toolPartFieldsInner = new string[] {
                "ToolNr",
                "Pos",
                "Nbr",
                "AdjXVal",
                "AdjZVal",
                "AdjDMVal",
                "AdjArcVal",
                "How AS TPHow"
            };

        private string ToolPartFields(object toolNr)
        {
            // Concatenates the tool-part, BOM, price and actual-price columns. Each piece returns
            // empty text when toolNr is null, so a search without a tool-part number adds none of
            // them.
            return
                       DX_Parts_ToolPartFields(toolNr, "FKToolParts", toolPartFieldsOuter) +
                       DX_Parts_BOMPartFields(toolNr) +
                       DX_Parts_SitePartFields(toolNr) +
                       DX_Parts_ToolPartActualPrice(toolNr);
        }

        private static string DX_Parts_ToolPartFields(object toolNr, string tableName, string[] toolPartFields)
        {
            // Produces e.g. ', FKToolParts.ToolNr, FKToolParts.Pos, ...' with the given table
            // prefix. The leading comma lets it follow the last fixed column directly.
            if (toolNr != null)
                return ", " + string.Join(", ", toolPartFields.Select(f => $"{tableName}.{f}"));
            return "";
        }

        private static string DX_Parts_BOMPartFields(object toolNr)
        {
            // This block renames Weight to PRTWeight; the newline only affects the layout of the
            // SQL text.
            if (toolNr != null)
                return
                    "\n    ,Parts.MaskNr AS MaskNr, Parts.OwnerNr, Weight AS PRTWeight";
            return "";
        }

        private static string DX_Parts_ToolPartActualPrice(object toolNr)
        {
            // Owner number 0 selects Price and any other owner selects OPrice, each multiplied by
            // the quantity Nbr; 3 pieces at 4.5 give 13.5.
            if (toolNr != null)
                return ", IIF(Parts.OwnerNr=0, Nbr*Price, Nbr*OPrice) AS ActualPrice";
            return "";
        }

        private string DX_Parts_SitePartFields(object toolNr)
        {
            // The dialect expression is interpolated inside parentheses so that an IIF or CASE
            // form can take the alias Price.
            if (toolNr != null)
                return $", ({iif_PartPrice}) AS Price";
            return "";
        }

        private static string DX_Parts_CutData(object matClassNr, string innerQuery)
        {
            // Keeps parts with a CutData row for the material class, one row per part thanks to
            // the grouped join.
            return DxForeignJoinGrouped(matClassNr, "PartId", "MatClassNr", "CutData", innerQuery, "Parts.Id");
        }

        private static string DX_Parts_InTool(object toolNr, object toolPartToolNr, string innerQuery)
        {
            // A ToolNr filter takes precedence and only restricts the parts. Only when ToolNr is
            // null does ToolPartToolNr bring in the tool-part columns, through the ungrouped join
            // with one row per ToolParts entry.
            if (toolNr != null)
                return DxForeignJoinGrouped(toolNr, "PartId", "ToolNr", "ToolParts", innerQuery, "Parts.Id");
            return DxForeignJoin(toolPartToolNr, "PartId", "ToolNr", "ToolParts", innerQuery, "Parts.Id",
                DX_Parts_ToolPartFields(toolPartToolNr, "ToolParts", toolPartFieldsInner));
        }

        private static string DX_Parts_InList(object listNr, string innerQuery)
        {
            // Keeps parts used in the list either as tool components or as list add-ons; UNION
            // merges the two sets. The list number is written raw, the derived table is FKInList,
            // and the join key is fixed to Parts.Id.
            if (listNr != null)
                return $"({innerQuery} INNER JOIN (SELECT PartId FROM ToolParts INNER JOIN ToolList ON ToolParts.ToolNr = ToolList.ToolNr " +
                    $"WHERE ToolList.ToolListNr = {listNr} GROUP BY PartId " +
                    $"UNION SELECT APartId AS PartId FROM ToolListAddOn " +
                    $"WHERE ToolListNr = {listNr} GROUP BY APartId) " +
                    "AS FKInList ON Parts.Id = FKInList.PartID) ";
            return innerQuery;
        }

        private static string DX_Parts_SiteWhere(object siteNr)
        {
            // Applied inside StockQ, so the site limits which SiteParts rows are joined, not which
            // parts appear. Parts without a row for the site keep NULL stock columns.
            if (siteNr != null)
                return $" WHERE SiteNr={siteNr}";
            return "";
        }

        /// <summary>
        /// Returns a bare condition without WHERE, or empty text when no owner is given. DX_Parts
        /// passes it to DBStrings.SQLWhere.
        /// </summary>
        private static string DX_Parts_OwnerWhere(object ownerNr) => ownerNr != null
            ? $"Parts.OwnerNr={ownerNr}"
            : "";

        //AddOn
        static string[] addOnFieldsBase = new string[] {
                "Nr",
                "Pos",
                "Nbr",
                "How",
                "Rem"
            };
        /// <summary>
        /// Add-on columns as selected inside the ToolAddOn join, renamed with an AddOn prefix so
        /// that, for example, How does not meet the part's own How column; Nbr keeps its name.
        /// </summary>
        static string[] addOnFieldsInner = new string[] {
                "Nr AS AddOnNr",
                "Pos AS AddOnPos",
                "Nbr",
                "How AS AddOnHow",
                "Rem AS AddOnRem"
            };
        /// <summary>
        /// Outer names matching the inner aliases. DX_Parts prefixes them with FKToolAddOn, the
        /// name DxForeignJoin gives the ToolAddOn derived table.
        /// </summary>
        static string[] addOnFieldsOuter = new string[] {
                "AddOnNr",
                "AddOnPos",
                "Nbr",
                "AddOnHow",
                "AddOnRem"
            };
        private static string DX_Parts_AddOnFields(object toolNr, string tableName, string[] addOnFields)
        {
            // Same shape as the tool-part field builder: a leading comma and the table prefix on
            // each field, or empty text when toolNr is null.
            if (toolNr != null)
                return ", " + string.Join(", ", addOnFields.Select(f => $"{tableName}.{f}"));
            return "";
        }

        private static string DX_Parts_AddOns(object addOnToolNr, string innerQuery)
        {
            // Joins the ToolAddOn rows of the tool on APartId = Parts.Id without grouping, so a
            // part added twice appears twice. The inner aliases are carried along as
            // foreignFields.
            return DxForeignJoin(addOnToolNr, "APartId", "ToolNr", "ToolAddOn", innerQuery, "Parts.Id",
                DX_Parts_AddOnFields(addOnToolNr, "ToolAddOn", addOnFieldsInner));
        }

        /// <summary>
        /// InJobs counts the JobDuplos rows of a tool's duplos that meet three conditions: the
        /// duplo's current location has a parent location of type 3, and the job's Status is above
        /// 30 and below 70. One duplo in two such jobs therefore counts twice.
        /// </summary>
        public string DX_Tools(IDxSearchParameters searchParams = null)
        {
            // ' Tools ' is wrapped first by the material-class filter, then by the contains-part
            // filter, then by the list filter, and each adds its own parentheses. The eight
            // opening parentheses after FROM close one per join up to DCount; the InJobs join
            // comes last without one. Duplos and InJobs are NULL, not 0, for tools with no
            // matching rows, because both are LEFT JOINed.
            return "SELECT " +
                  "Tools.Nr,[T-Number],Descript,Design,Sort,OldName,Machines.Name AS MachineName,MatchCodes.Code AS MToolHolder " +
                  ",CG1Name,CG2Name,CName,DModified,ToolInfoLink1,ToolInfoLink2,ToolInfoLink3,RCStates.[name] AS RCStateName " +
                  ",DMC,Da,RColl,Dp,Ds,Xc,CWidth,CLength,La,LColl,Length,Width,CRadius,CMainArc,CArc,v2,v3,p,g " +
                  ",Sense,CoolentType,Orientation,Teeth,MaskNr,Masks.Code AS MaskCode, Masks.[Text] AS MaskText " +
                  ",Coolent,Preferred,NonMetric,Virtual " +
                  ",Tools.Rem,UserID,ReplacedBy,ToolInfoLink,GDate,GSign,MDate,MSign,Weight,Price,TypeOfAssemblyState.Caption AS AssemblyState " +
                  ",ToolLife,WarningThreshold,Tools.FMax,SiemensType,SType,WK,C1,C2,C3,C4,C5,C6,C7,C8,C9,C10,C11,C12,C13,C14,C15 " +
                  ",NumberMeasurePoints,SpecialAdapter,[Size] " +
                  ",Z1,Z1Min,Z1Max,Z1a,X1,X1Min,X1Max,X1a,R1,R1Min,R1Max,R1Measured " +
                  ",Z0,AngleA,AngleB,Z2,X2,Z3,X3 " +
                  ",AWV1,Focus1,Measure1,Form1,Range1,Absolute1,Prog1 " +
                  ",AWV2,Focus2,Measure2,Form2,Range2,Absolute2,Prog2 " +
                  ",AWV3,Focus3,Measure3,Form3,Range3,Absolute3,Prog3 " +
                  ",Duplos,InJobs " +
                  "FROM ((((((((" +
                  DX_Tools_InList(searchParams?.ListNr, DX_Tools_ContainsPart(searchParams?.PartId, DX_Tools_CutData(searchParams?.MatClassNr, " Tools "))) +
                  "INNER JOIN TypeOfAssemblyState ON Tools.StockState = TypeOfAssemblyState.ID) " +
                  "LEFT JOIN Masks ON Masks.Nr = Tools.MaskNr) " +
                  "LEFT JOIN Machines ON Machines.Nr = Tools.MachineNr) " +
                  "LEFT JOIN MatchCodes ON MatchCodes.Id = Machines.MatchC) " +
                  "LEFT JOIN(SELECT " +
                  	"Classes.Nr AS CNr, ClassGroups1.[Name] AS CG1Name, ClassGroups2.[Name] AS CG2Name, Classes.[Name] AS CName FROM " +
	                "(ClassGroups1 INNER JOIN ClassGroups2 ON ClassGroups1.Nr = ClassGroups2.ClassGroup1Nr) " +
                  	"INNER JOIN Classes ON Classes.ClassGroup2Nr = ClassGroups2.Nr) AS ClassNames ON ClassNames.CNr = Tools.ClassNr) " +
                  "INNER JOIN " +
                  	"(SELECT Tools.Nr as ToolNr, ChangeToState as RCState " +
                  	"FROM Tools " +
                  	"LEFT OUTER JOIN (             " +
                  	    "SELECT ID, ToolsNr, Revision, ChangeToState             " +
                  	    "FROM RCTools, (SELECT ToolsNr AS tnr, MAX(Revision) AS maxrevision " +
                  	    "FROM RCTools GROUP BY ToolsNr) as maxrevst             " +
                  	    "WHERE RCTools.ToolsNr=tnr AND Revision=maxrevision) AS revtools             " +
                  	    	"ON Tools.Nr=revtools.ToolsNr " +
                  	    "GROUP BY Tools.Nr, ChangeToState) AS RevisionTable ON Tools.Nr = RevisionTable.ToolNr) " +
                  "LEFT JOIN RCStates ON RCStates.ID = RevisionTable.RCState) " +
                  "LEFT JOIN (SELECT COUNT(ToolNr) AS Duplos, ToolNr FROM ToolDuplos GROUP BY ToolNr) AS DCount ON DCount.ToolNr = Tools.Nr " +
                  ") " +
                  "LEFT JOIN(SELECT COUNT(ToolNr) AS InJobs, ToolNr FROM (((ToolDuplos INNER JOIN Locations ON ToolDuplos.CurLoc = Locations.LocationId) " +
                  "INNER JOIN Locations AS MLoc ON Locations.UpLocationId = MLoc.LocationId) " +
                  "INNER JOIN JobDuplos ON JobDuplos.DuploId = ToolDuplos.Id) " +
                  "INNER JOIN Jobs ON Jobs.Id = JobDuplos.JobId WHERE MLoc.LocationTypeId = 3 AND Jobs.Status > 30 AND Jobs.Status< 70 GROUP BY ToolNr) AS DIJ " +
                  "ON Tools.Nr = DIJ.ToolNr";
        }

        private static string DX_Tools_CutData(object MatClassNr, string innerQuery)
        {
            // Keyed on Tools.Nr: keeps tools that have a CutData row for the material class.
            return DxForeignJoinGrouped(MatClassNr, "ToolNr", "MatClassNr", "CutData", innerQuery, "Tools.Nr");
        }

        private static string DX_Tools_ContainsPart(object PartId, string innerQuery)
        {
            // Keeps tools that hold the part as a component in ToolParts or as an add-on in
            // ToolAddOn; the dual-union wrapper merges both under the name ContainsPart.
            return DxDualForeignUnionJoinGrouped(PartId, innerQuery, "Tools.Nr", "ContainsPart", "ToolNr", "PartId", "ToolParts", "ToolNr", "APartId", "ToolAddOn");
        }

        private static string DX_Tools_InList(object ListNr, string innerQuery)
        {
            // Keeps tools that belong to the given tool list, each once.
            return DxForeignJoinGrouped(ListNr, "ToolNr", "ToolListNr", "ToolList", innerQuery, "Tools.Nr");
        }


        public string DX_ToolLists(IDxSearchParameters searchParams = null)
        {
            // ' ToolLists ' is wrapped by the contains-tool filter, then the NC-folder filter,
            // then the contains-part filter. The three material field columns take their names
            // from AppSettings at call time and are bracketed, so changing those settings changes
            // the selected columns. TCount is the number of ToolList entries per list and is NULL
            // for a list without entries.
            return "SELECT " +
                  "ToolLists.Nr,Ident,Descript,NCP,[Order],Machines.Name AS MachineName,MatchCodes.Code AS MToolHolder " +
                  "\r\n     ,TDate,Who,ToolLists.Rem, TCount " +
                  "\r\n     ,MatGroups1.Description AS MaterialClassL1, MatGroups2.Description AS MaterialClassL2, MatClasses.Description AS MaterialClassL3 " +
                  "\r\n     ,Materials.Description AS MaterialDesc " +
                  "\r\n     ,[" + AppSettings.GetInstance().MaterialField1 + "] AS MaterialField1 " +
                  "\r\n     ,[" + AppSettings.GetInstance().MaterialField2 + "] AS MaterialField2 " +
                  "\r\n     ,[" + AppSettings.GetInstance().MaterialField3 + "] AS MaterialField3 " +
                  "\r\n     ,StNr, DIN, AFNOR, BS, UNI, JIS, SS, GOST, UNS, USA, [User] " +
                  "\r\n     ,[FileName],GDate,GSign,MDate,MSign,InfoLink,IsJobToolList, RCStates.[name] AS RCStateName " +
                  "\r\nFROM ((((((" +
                  DX_Lists_ContainsPart(searchParams?.PartId, DX_Lists_InNCFolder(searchParams?.NCFolderNr, DX_Lists_ContainsTool(searchParams?.ToolNr, " ToolLists "))) +
                  "\r\nLEFT JOIN (SELECT ToolListNr, Count(ToolListNr) AS TCount FROM ToolList GROUP BY ToolListNr) AS TLT ON TLT.ToolListNr = ToolLists.Nr) " +
                  "\r\nLEFT JOIN Machines ON Machines.Nr = ToolLists.MachineNr) " +
                  "\r\nLEFT JOIN MatchCodes ON MatchCodes.Id = Machines.MatchC) " +
                  "\r\nLEFT JOIN ( " +
                  "\r\n    (MatClasses LEFT JOIN MatGroups2 ON MatGroups2.Nr = MatClasses.MatGroup2Nr) " +
                  "\r\n    LEFT JOIN MatGroups1 ON MatGroups1.Nr = MatGroups2.MatGroup1Nr ) " +
                  "\r\n       ON MatClasses.Nr = ToolLists.MatClassNr) " +
                  "\r\nLEFT JOIN Materials ON Materials.Nr = ToolLists.MaterialNr) " +
                  "\r\nLEFT JOIN (" +
                  "\r\n    SELECT ToolLists.Nr as ToolListsNr, ChangeToState as RCState  " +
                  "\r\n    FROM ToolLists LEFT OUTER JOIN (  " +
                  "\r\n            SELECT ID, ToolListsNr, Revision, ChangeToState  " +
                  "\r\n            FROM RCToolLists, (SELECT ToolListsNr AS tlnr, MAX(Revision) AS maxrevision  " +
                  "\r\nFROM RCToolLists GROUP BY ToolListsNr) as maxrevst  " +
                  "\r\n    WHERE RCToolLists.ToolListsNr=tlnr AND Revision=maxrevision) AS revtoollists  " +
                  "\r\n    ON ToolLists.Nr=revtoollists.ToolListsNr  " +
                  "\r\nGROUP BY ToolLists.Nr, ChangeToState) AS RevisionTable ON ToolLists.Nr = RevisionTable.ToolListsNr)  " +
                  "\r\nLEFT JOIN RCStates ON RCStates.ID = RevisionTable.RCState ";
        }

        private static string DX_Lists_ContainsTool(object ToolNr, string innerQuery)
        {
            // Keeps lists that contain the tool, keyed on ToolLists.Nr.
            return DxForeignJoinGrouped(ToolNr, "ToolListNr", "ToolNr", "ToolList", innerQuery, "ToolLists.Nr");
        }

        private static string DX_Lists_InNCFolder(object ncFolderNr, string innerQuery)
        {
            // Keeps tool lists referenced by an object file linked to the folder; grouping keeps
            // each list once.
            if (ncFolderNr != null)
                return $@"({innerQuery}  INNER JOIN (
                SELECT [NCObjectsFiles].[ToolListNr] AS [FKToolListNr] 
                FROM [NCObjectsFiles] INNER JOIN NCFoldersObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr 
                WHERE [NCFolderNr] = {ncFolderNr} 
                GROUP BY [NCObjectsFiles].[ToolListNr]
            )  AS FKNCObjectsFiles ON ToolLists.Nr = FKNCObjectsFiles.[FKToolListNr])";
            return innerQuery;
        }

        private static string DX_Lists_ContainsPart(object PartId, string innerQuery)
        {
            // A list contains the part when one of its tools has the part as a component, when the
            // list has it as its own add-on, or when one of its tools has it as an add-on. UNION
            // merges the three sets and removes duplicates. PartId is written raw in all three
            // branches.
            if (PartId != null)
                return $@"({innerQuery} INNER JOIN 
    (
        SELECT ToolListNr FROM ToolParts INNER JOIN ToolList ON ToolParts.ToolNr = ToolList.ToolNr WHERE ToolParts.PartId = {PartId} GROUP BY ToolListNr 
        UNION 
        SELECT ToolListNr FROM ToolListAddOn WHERE APartId = {PartId} GROUP BY ToolListNr
        UNION 
        SELECT ToolListNr FROM ToolAddOn INNER JOIN ToolList ON ToolAddOn.ToolNr = ToolList.ToolNr WHERE APartId = {PartId} GROUP BY ToolListNr
    ) AS FKContainsPart ON ToolLists.Nr = FKContainsPart.ToolListNr
)";
            return innerQuery;
        }

        public string DX_NCFolders_Machine_ExportPath(object ncFolderNr)
        {
            // ncFolderNr is interpolated with ToString. The query returns the export path of the
            // folder's machine, or no row for an unknown folder.
            return $"SELECT NCMachines.ExportPath FROM NCFolders INNER JOIN NCMachines ON NCMachines.Nr = NCFolders.NCMachineNr WHERE NCFolders.Nr = {ncFolderNr}";
        }


        /// <summary>
        /// appUserId is interpolated as an int. searchParams supplies ListNr for the base table and
        /// ToolNr and PartId for the final WHERE.
        /// </summary>
        public string DX_NCFolders(int appUserId, IDxSearchParameters searchParams = null)
        {
            // A folder passes the permission subquery only when a single role of the user is
            // linked both to the folder's machine and to its status, because NCRoleMachines and
            // NCRoleFolderStati join on the same role id. Grouping keeps each folder once.
            // RevisionTable is INNER JOINed, but it starts from NCFolders with a LEFT JOIN, so
            // folders without revisions remain.
            return $@"SELECT NCFolders.Nr, NCFolders.[Name] AS NCFName, Descript1 AS NCFDescript1, Descript2 AS NCFDescript2, 
    Descript3 AS NCFDescript3, Info1 AS NCFInfo1, Info2 AS NCFInfo2, Info3 AS NCFInfo3, Info4 AS NCFInfo4, DrawingIdx,
    NCFolderStati.Descript AS NCFolderStatus, WorkSeq, DateInserted, UserIDInserted, DateModified, UserIDModified, 
    NCMachines.[Name] AS MachineName, NCMachines.Descript AS MachineDescript, Rem, RCStates.[name] AS RCStateName,
    NCFolders.RelDir as NCFRelDir
FROM   (((({DX_NCFolders_ContainsList(searchParams?.ListNr)}
           INNER JOIN (SELECT NCFolders.Nr
                       From   NCFolders
                              INNER JOIN ((((AppUserRoleLinks
                                             INNER JOIN AppUserRoles
                                                     ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId)
                                            INNER JOIN NCRoleMachines
                                                    ON NCRoleMachines.UserRoleId = AppUserRoleLinks.UserRoleId)
                                           INNER JOIN NCRoleFolderStati
                                                   ON NCRoleFolderStati.UserRoleId = AppUserRoles.UserRoleId) )
                                      ON NCRoleMachines.NCMachineNr = NCFolders.NCMachineNr
                                         AND NCRoleFolderStati.NCFolderStatusNr = NCFolders.NCFolderStatusNr
                       WHERE  AppUserRoleLinks.AppUserId = {appUserId}
                       GROUP  BY NCFolders.Nr) AS NCFolderPermissions
                   ON NCFolderPermissions.Nr = NCFolders.Nr)
          INNER JOIN NCMachines
                  ON NCMachines.Nr = NCFolders.NCMachineNr)
         INNER JOIN NCFolderStati
                 ON NCFolderStati.Nr = NCFolders.NCFolderStatusNr)
        INNER JOIN (SELECT NCFolders.Nr as NCFolderNr,ChangeToState as RCState
                    FROM   NCFolders
                           LEFT OUTER JOIN (SELECT ID,NCFoldersNr,Revision,ChangeToState
                                            FROM   RCNCFolders,(SELECT NCFoldersNr AS ncfnr,Max(Revision) AS maxrevision
                                                    FROM   RCNCFolders
                                                    GROUP  BY NCFoldersNr) as maxrevst
                                            WHERE  RCNCFolders.NCFoldersNr = ncfnr
                                                   AND Revision = maxrevision) AS revncfolders
                                        ON NCFolders.Nr = revncfolders.NCFoldersNr
                    GROUP  BY NCFolders.Nr,ChangeToState) AS RevisionTable
                ON NCFolders.Nr = RevisionTable.NCFolderNr)
       LEFT JOIN RCStates
              ON RCStates.ID = RevisionTable.RCState 
       {DX_NcFolders_ActiveToolAndActivePartWhereCondition(searchParams)}";
        }

        private static string DX_NCFolders_ContainsList(object ListNr)
        {
            // Returns NCFolders joined to the folders that hold an object file of the list, in
            // parentheses, or the bare table name when ListNr is null. Either way, DX_NCFolders
            // can continue with INNER JOIN.
            if (ListNr != null)
                return $@"( NCFolders
                    INNER JOIN
                    (
                        SELECT NCFoldersObjectsFiles.NCFolderNr
                        FROM NCFoldersObjectsFiles
                        INNER JOIN NCObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
                        WHERE ToolListNr = {ListNr}
                        GROUP BY NCFoldersObjectsFiles.NCFolderNr
                    )  AS ListNr_NCFolders
                    ON NCFolders.Nr =  ListNr_NCFolders.NCFolderNr
                )";
            return " NCFolders ";
        }

        /// <summary>
        /// Three separate latest-revision lookups give the folder, object file and tool list
        /// states, joined to RCStates as FRCStates, ORCStates and TLRCStates. ToolLists and
        /// Machines are LEFT JOINed so files without a tool list remain. appUserId is interpolated
        /// directly.
        /// </summary>
        public string DX_FolderFiles(int appUserId)
        {
            // Returns one row per folder and linked object file. NCFolderPermissions keeps a pair
            // only when one role of the user is linked at once to the folder's machine, the
            // folder's status and the file's object type. The shown FileName falls back in steps:
            // the file's own name if it has non-blank text, else the tool list Ident, else the
            // name of the folder referenced by NCFolderAsObject. A blank file name with Ident
            // 'TL7' gives 'TL7'. A NULL name makes LEN(TRIM(...)) NULL, so the test fails and the
            // next choice applies.
            return $@"
        SELECT
            NCFolders.Nr,
            NCObjectsFiles.Nr AS OFNr,
            NCObjectTypes.Caption AS TypeName,
            NCObjectTypes.Descript AS TypeDescription,
            FileExtension,
            IIF(LEN(TRIM(NCObjectsFiles.[FileName]))> 0,
                    NCObjectsFiles.[FileName], 
                    IIF(LEN(TRIM(ToolLists.Ident))> 0,
                        ToolLists.Ident, 
                        NCSubFolder.[Name]))         
                AS FileName,
            NCObjectsFiles.RelDir,
            NCObjectsFiles.DateInserted AS DateInserted,
            NCObjectsFiles.UserIDInserted AS UserIDInserted,
            NCObjectsFiles.DateModified AS DateModified, 
            NCObjectsFiles.UserIDModified AS UserIDModified,
            Comment, 
            Revision,
            DateUsed,                              
            UserIDUsed,
            ORCStates.[name] AS ORCStateName,
            ToolLists.Ident AS ToolList, 
            ToolLists.Descript AS TLDescript, 
            NCP,
            [Order],
            Machines.Name AS MachineName,
            TDate,
            Who,
            ToolLists.Rem AS TLRem,
            ToolLists.[FileName] AS TLFileName,
            GDate, 
            GSign, 
            MDate, 
            MSign,
            InfoLink,                             
            TLRCStates.[name] AS TLRCStateName,
            NCFolders.[Name] AS NCFName,
            NCFolders.Descript1 AS NCFDescript1,
            NCFolders.Descript2 AS NCFDescript2,
            NCFolders.Descript3 AS NCFDescript3,
            NCFolders.Info1 AS NCFInfo1,
            NCFolders.Info2 AS NCFInfo2,
            NCFolders.Info3 AS NCFInfo3,
            NCFolders.Info4 AS NCFInfo4,
            NCFolders.DrawingIdx,
            NCFolderStati.Descript AS NCFolderStatus,
            NCFolders.WorkSeq,
            NCFolders.DateInserted AS FDateInserted,
            NCFolders.UserIDInserted AS FUserIDInserted,
            NCFolders.DateModified AS FDateModified,
            NCFolders.UserIDModified AS FUserIDModified,
            NCMachines.[Name] AS NCMachineName,
            NCMachines.Descript AS NCMachineDescript,
            NCFolders.Rem AS FRem,
            FRCStates.[name] AS FRCStateName,
            NCFoldersObjectsFiles.Nr AS NCFoldersObjectsFilesNr
            FROM                                                                                                                                                           
            (   (   (   (   (   (   (   (   (   (   (   (   (
                                                                NCFolders INNER JOIN NCFoldersObjectsFiles ON NCFoldersObjectsFiles.NCFolderNr = NCFolders.Nr
                                                            )
                                                            INNER JOIN NCObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
                                                        )
                                                        INNER JOIN
                                                        (                                                                                     
                                                            SELECT NCFolders.Nr AS NCFolderNr, NCObjectsFiles.Nr AS NCObjectsFilesNr    
                                                            FROM
                                                                (                            
                                                                    (
                                                                        NCFolders INNER JOIN NCFoldersObjectsFiles ON NCFoldersObjectsFiles.NCFolderNr = NCFolders.Nr
                                                                    )
                                                                    INNER JOIN NCObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
                                                                )
                                                            INNER JOIN     
                                                                (   (   (   (   (
                                                                                    AppUserRoleLinks 
                                                                                        INNER JOIN AppUserRoles ON AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId
                                                                                ) 
                                                                                INNER JOIN NCRoleMachines ON NCRoleMachines.UserRoleId = AppUserRoleLinks.UserRoleId
                                                                            ) 
                                                                            INNER JOIN NCRoleFolderStati ON NCRoleFolderStati.UserRoleId = AppUserRoles.UserRoleId
                                                                        ) 
                                                                        INNER JOIN NCRoleObjectTypes ON NCRoleObjectTypes.UserRoleId = AppUserRoles.UserRoleId
                                                                    )                                                               
                                                                ) 
                                                            ON NCRoleMachines.NCMachineNr = NCFolders.NCMachineNr 
                                                                AND NCRoleFolderStati.NCFolderStatusNr = NCFolders.NCFolderStatusNr 
                                                                AND NCRoleObjectTypes.NCObjectTypeNr = NCObjectsFiles.NCObjectTypeNr 
                                                            WHERE AppUserRoleLinks.AppUserId = {appUserId} 
                                                            GROUP BY NCFolders.Nr, NCObjectsFiles.Nr
                                                        ) AS NCFolderPermissions
                                                    ON NCFolderPermissions.NCFolderNr = NCFolders.Nr 
                                                            AND NCFolderPermissions.NCObjectsFilesNr = NCObjectsFiles.Nr
                                                )  
                                                    INNER JOIN NCMachines
                                                        ON NCMachines.Nr = NCFolders.NCMachineNr
                                                ) INNER JOIN NCFolderStati                                                                          
                                                    ON NCFolderStati.Nr = NCFolders.NCFolderStatusNr
                                            ) INNER JOIN NCObjectTypes
                                                ON NCObjectTypes.Nr = NCObjectsFiles.NCObjectTypeNr
                                        ) LEFT JOIN 
                                            (
                                                ToolLists LEFT JOIN Machines ON Machines.Nr = ToolLists.MachineNr
                                            ) ON ToolLists.Nr = NCObjectsFiles.ToolListNr)  
                                            INNER JOIN
                                                (
                                                    SELECT NCFolders.Nr as NCFolderNr,  ChangeToState as RCState  
                                                    FROM   NCFolders
                                                        LEFT JOIN
                                                            (
                                                                SELECT ID, NCFoldersNr, Revision, ChangeToState               
                                                                FROM RCNCFolders,
                                                                    (
                                                                        SELECT NCFoldersNr AS ncfnr, MAX(Revision) AS maxrevision   
                                                                        FROM RCNCFolders
                                                                        GROUP BY NCFoldersNr
                                                                    ) as maxrevst               
                                                                WHERE RCNCFolders.NCFoldersNr=ncfnr AND Revision=maxrevision
                                                            ) AS revncfolders
                                                        ON NCFolders.Nr=revncfolders.NCFoldersNr
                                                ) AS FRevisionTable 
                                            ON NCFolders.Nr = FRevisionTable.NCFolderNr
                                )
                                LEFT JOIN RCStates AS FRCStates 
                                    ON FRCStates.ID = FRevisionTable.RCState
                            )  
                            INNER JOIN 
                                (
                                    SELECT NCObjectsFiles.Nr as NCObjectsFileNr,  ChangeToState as RCState
                                    FROM   NCObjectsFiles 
                                    LEFT JOIN 
                                        (
                                            SELECT ID, NCObjectsFilesNr, Revision, ChangeToState               
                                            FROM RCNCObjectsFiles, 
                                                (
                                                    SELECT NCObjectsFilesNr AS ncofnr, MAX(Revision) AS maxrevision
                                                    FROM RCNCObjectsFiles 
                                                    GROUP BY NCObjectsFilesNr
                                                ) as maxrevst
                                            WHERE RCNCObjectsFiles.NCObjectsFilesNr=ncofnr AND Revision=maxrevision
                                        ) AS revncobjectsfiles             
                                    ON NCObjectsFiles.Nr=revncobjectsfiles.NCObjectsFilesNr 
                                ) AS ORevisionTable
                            ON NCObjectsFiles.Nr = ORevisionTable.NCObjectsFileNr
                        )   
                        LEFT JOIN RCStates AS ORCStates
                            ON ORCStates.ID = ORevisionTable.RCState
                    )
                    LEFT JOIN
                        (
                            SELECT ToolLists.Nr as ToolListNr,  ChangeToState as RCState
                            FROM   ToolLists
                            LEFT JOIN 
                                (               
                                    SELECT ID, ToolListsNr, Revision, ChangeToState
                                    FROM RCToolLists, 
                                        (
                                            SELECT ToolListsNr AS tlnr, MAX(Revision) AS maxrevision   
                                            FROM RCToolLists
                                            GROUP BY ToolListsNr
                                        ) as maxrevst
                                    WHERE RCToolLists.ToolListsNr=tlnr AND Revision=maxrevision
                                ) AS revtoollists
                            ON ToolLists.Nr=revtoollists.ToolListsNr
                        ) AS TLRevisionTable                                                                      
                    ON ToolLists.Nr = TLRevisionTable.ToolListNr
                )
                LEFT JOIN RCStates AS TLRCStates ON TLRCStates.ID = TLRevisionTable.RCState
            )
            LEFT JOIN  NCFolders AS NCSubFolder ON NCObjectsFiles.NCFolderAsObject = NCSubFolder.Nr
        ";
        }


        /// <summary>
        /// Keeps every job, because all joins are LEFT JOINs. MLocations is the job's machine
        /// location, and TCLocations is the location named by its ToolCribId; TypeOfJobMaster comes
        /// through the machine location's JobMaster. Folder and list states come from their highest
        /// revisions. The text ends after the last join with no filter marker, so any filter has to
        /// be appended.
        /// </summary>
        public string DX_Jobs => @"SELECT      Jobs.Id     ,OrderNo,MLocations.[Name] AS Machine, TCLocations.[Name] AS ToolCrip     ,[Status], JobStatus.Caption AS JobStatus    ,NCFolders.[Name] AS NCFName    ,Descript1 AS NCFDescript1    ,Descript2 AS NCFDescript2    ,Descript3 AS NCFDescript3    ,Info1 AS NCFInfo1    ,Info2 AS NCFInfo2    ,Info3 AS NCFInfo3    ,Info4 AS NCFInfo4     ,FolderRCStates.[name] AS FRCStateName     ,ToolLists.Ident AS ListName, ToolLists.Descript AS ListDescript, NCP, [Order], Who     ,ListRCStates.[name] AS LRCStateName     ,TypeOfJobMaster.Caption AS JobType     ,Jobs.Rem, Qty, PrepDate, EndDate, Jobs.GDate, GUser, Jobs.MDate, MUser     ,S00Date, S00User, S10Date, S10User, S20Date, S20User, S30Date, S30User, S40Date, S40User     ,S50Date, S50User, S60Date, S60User, S70Date, S70User, S80Date, S80User FROM ((((((((((Jobs LEFT JOIN JobStatus ON Jobs.[Status] = JobStatus.ID) LEFT JOIN Locations AS MLocations ON Jobs.MLocationId = MLocations.LocationId) LEFT JOIN ToolLists ON Jobs.ToolListNr = ToolLists.Nr) LEFT JOIN NCFolders ON Jobs.NCFolderNr = NCFolders.Nr) LEFT JOIN JobMaster ON MLocations.JobMasterId = JobMaster.Id) LEFT JOIN TypeOfJobMaster ON JobMaster.JobType = TypeOfJobMaster.ID) LEFT JOIN Locations AS TCLocations ON MLocations.ToolCribId = TCLocations.LocationId) LEFT JOIN (SELECT NCFolders.Nr as NCFolderNr, ChangeToState as RCState FROM NCFolders LEFT OUTER JOIN (             SELECT ID, NCFoldersNr, Revision, ChangeToState             FROM RCNCFolders, (SELECT NCFoldersNr AS ncfnr, MAX(Revision) AS maxrevision FROM RCNCFolders GROUP BY NCFoldersNr) as maxrevst             WHERE RCNCFolders.NCFoldersNr=ncfnr AND Revision=maxrevision) AS revncfolders             ON NCFolders.Nr=revncfolders.NCFoldersNr GROUP BY NCFolders.Nr, ChangeToState) AS FolderRevisionTable ON NCFolders.Nr = FolderRevisionTable.NCFolderNr) LEFT JOIN RCStates AS FolderRCStates ON FolderRCStates.ID = FolderRevisionTable.RCState) LEFT JOIN (SELECT ToolLists.Nr as ToolListsNr, ChangeToState as RCState FROM ToolLists LEFT OUTER JOIN (             SELECT ID, ToolListsNr, Revision, ChangeToState             FROM RCToolLists, (SELECT ToolListsNr AS tlnr, MAX(Revision) AS maxrevision FROM RCToolLists GROUP BY ToolListsNr) as maxrevst             WHERE RCToolLists.ToolListsNr=tlnr AND Revision=maxrevision) AS revtoollists             ON ToolLists.Nr=revtoollists.ToolListsNr GROUP BY ToolLists.Nr, ChangeToState) AS ListRevisionTable ON ToolLists.Nr = ListRevisionTable.ToolListsNr) LEFT JOIN RCStates AS ListRCStates ON ListRCStates.ID = ListRevisionTable.RCState ";

        /// <summary>
        /// CULocations is the parent of the current location, so CULocationTypeId gives the
        /// location type one level up.
        /// </summary>
        public string DX_ToolDuplos(IDxSearchParameters searchParams = null)
        {
            // The filters wrap ' ToolDuplos ' keyed on ToolDuplos.ToolNr, so they select duplos of
            // matching tools: material class innermost, then contains-part, then list. CurLoc and
            // CurLocType are INNER JOINed, so duplos without a current location or location type
            // are left out. UsedInJobs is NULL rather than 0 for duplos without JobDuplos rows.
            return $@"SELECT       ToolDuplos.Id, ToolDuplos.ToolNr AS ToolNr, DuploNr
        ,{ToolNrDuploNrAsString} AS ToolDuplo
        ,{toolSizeQPart()} AS TSize
       ,T, Descript, Design, Sort, UniqueText, How
        ,CurLoc.[Name] AS CurLocName, CurLocType.[Name] AS CurLocType
       ,CurPlace.[Name] AS CurPlaceName, CurPlace.Dim1 AS CurPlaceDim1, CurPlace.Dim2 AS CurPlaceDim2, CurPlace.Dim3 AS CurPlaceDim3
       ,PrevLoc.[Name] AS PrevLocName, PrevPlace.[Name] AS PrevPlaceName
       ,DMC, CLength, CRadius, CMainArc, v2, v3, CWidth, Xc
        ,WarningThreshold, ToolDuplos.ToolLife
       ,D1, D1val, H1, H1val, D2, D2val, H2, H2val, D3, D3val, H3, H3val, Measured
       ,LastUsed, ToolDuplos.Locked, ToolDuplos.GDate, ToolDuplos.GUser, ToolDuplos.MDate, ToolDuplos.MUser, TypeOfAssemblyState.Caption AS AssemblyState
        ,JobCounts.UsedInJobs, CurLoc.LocationTypeId AS CLocationTypeId, CULocations.LocationTypeId AS CULocationTypeId, CULocType.[Name] AS CUpLocType
        ,[T-Number] AS ToolsT, Machines.Name AS MachineName
  FROM   ((((((((((
         {DX_Duplos_InList(searchParams?.ListNr, DX_Duplos_ContainsPart(searchParams?.PartId, DX_Duplos_CutData(searchParams?.MatClassNr, " ToolDuplos ")))
        }
  INNER JOIN Tools ON ToolDuplos.ToolNr = Tools.Nr)
  INNER JOIN TypeOfAssemblyState ON Tools.StockState = TypeOfAssemblyState.ID)
  INNER JOIN Locations AS CurLoc ON ToolDuplos.CurLoc = CurLoc.LocationId)
  INNER JOIN LocationTypes AS CurLocType ON CurLoc.LocationTypeId = CurLocType.LocationTypeId)
  LEFT JOIN LocationPlaces AS CurPlace ON ToolDuplos.CurPlace = CurPlace.Id)
  LEFT JOIN Locations AS PrevLoc ON ToolDuplos.PrevLoc = PrevLoc.LocationId)
  LEFT JOIN LocationPlaces AS PrevPlace ON ToolDuplos.PrevPlace = PrevPlace.Id)
  LEFT JOIN Locations AS CULocations ON CurLoc.UpLocationId = CULocations.LocationId)
  LEFT JOIN LocationTypes AS CULocType ON CULocations.LocationTypeId = CULocType.LocationTypeId)
  LEFT JOIN Machines ON Machines.Nr = Tools.MachineNr)
  LEFT JOIN
  (SELECT DuploId, Count(DuploId) AS UsedInJobs FROM JobDuplos GROUP BY DuploId)
  AS JobCounts ON ToolDuplos.Id = JobCounts.DuploId ";
        }

        private static string DX_Duplos_CutData(object MatClassNr, string innerQuery)
        {
            // Keeps duplos whose tool has CutData for the material class.
            return DxForeignJoinGrouped(MatClassNr, "ToolNr", "MatClassNr", "CutData", innerQuery, "ToolDuplos.ToolNr");
        }

        private static string DX_Duplos_ContainsPart(object PartId, string innerQuery)
        {
            // Checks ToolParts only, so, unlike the tool search's contains-part filter, using the
            // part as an add-on does not select a duplo.
            return DxForeignJoinGrouped(PartId, "ToolNr", "PartId", "ToolParts", innerQuery, "ToolDuplos.ToolNr");
        }

        private static string DX_Duplos_InList(object ListNr, string innerQuery)
        {
            // Keeps duplos whose tool belongs to the given tool list.
            return DxForeignJoinGrouped(ListNr, "ToolNr", "ToolListNr", "ToolList", innerQuery, "ToolDuplos.ToolNr");
        }

        public string DX_Commissions(IDxSearchParameters searchParams = null)
        {
            // Positions counts actions of type 3 or 12 per commission and target account. The
            // INNER JOINs keep only commissions with such actions whose target account belongs to
            // the local site from LocalSettings, read at call time. A commission with such actions
            // on two accounts of the site gives two rows.
            return "SELECT        Commissions.Nr," +
                     "Commissions.Caption AS OrderNo,[Subject],Commissions.[Text]" +
                     "        ,DateStart,DateEnd,State AS StateNum,Positions" +
                     "       ,Addresses.Caption AS Supplier, [Address], Tel, Fax, EMail, Addresses.[Text] AS Terms, Rem" +
                     "       ,TLState.Caption AS [State]" +
                   "   FROM   (((" +
                   DX_Commissions_ContainsPart(searchParams?.PartId, " Commissions ") +
                   "  INNER JOIN Addresses ON Commissions.AddressNr = Addresses.Nr)" +
                   "   INNER JOIN TypeOfLogisticsState AS TLState ON Commissions.State = TLState.Id)" +
                   "   INNER JOIN" +
                   "   (SELECT CommissionNr, AccountNrTo, Count(Nr) AS Positions FROM Actions WHERE ActionTypeNr IN (3, 12) GROUP BY CommissionNr,AccountNrTo)" +
                   "   AS AGrouped ON Commissions.Nr = AGrouped.CommissionNr)" +
                   "   INNER JOIN Accounts ON AGrouped.AccountNrTo = Accounts.Nr " +
                   $"  WHERE Accounts.SiteNr = {LocalSettings.GetInstance().SiteNr} ";
        }

		/// <summary>
		/// searchParams is ignored. The query applies the same DisableTools = 0 filter as
		/// S_Machines and adds each machine's match code through a LEFT JOIN, so machines without
		/// one remain.
		/// </summary>
		public string DX_Machines(IDxSearchParameters searchParams) => @"SELECT Machines.Nr, Name, Rem, MatchCodes.ID AS MatchCodeID, MatchCodes.Code AS MatchCode 
            FROM Machines
            LEFT JOIN MatchCodes ON MatchCodes.ID=Machines.MatchC 
            WHERE DisableTools = 0 
             ORDER BY Name;";

        private static string DX_Commissions_ContainsPart(object PartId, string innerQuery)
        {
            // Keeps commissions with any action for the part, whatever the action type.
            return DxForeignJoinGrouped(PartId, "CommissionNr", "PartId", "Actions", innerQuery, "Commissions.Nr");
        }

        protected static string DX_NcFolders_ActiveToolAndActivePartWhereCondition(IDxSearchParameters searchParams = null)
        {
            // With neither ToolNr nor PartId set, no WHERE is produced.
            if ((searchParams?.ToolNr == null) && (searchParams?.PartId == null))
                return "";
            // With one number set, the result is ' WHERE NCFolders.Nr IN (<subquery>)'. With both,
            // ' AND NCFolders.Nr IN (' is appended right after the tool subquery's WHERE Tools.Nr
            // = n, so the part subquery restricts the tool subquery from inside. The two closing
            // parentheses balance, and a folder must satisfy both conditions.
            return " WHERE NCFolders.Nr IN (" +
                   DX_NcFolders_With_Tool(searchParams?.ToolNr) +
                   (searchParams?.ToolNr != null && searchParams?.PartId != null ? " AND NCFolders.Nr IN (" : "") +
                   DX_NcFolders_With_Part(searchParams?.PartId) +
                   (searchParams?.ToolNr != null && searchParams?.PartId != null ? " )" : "") +
                   ")";
        }

        protected static string DX_NcFolders_With_Part(object partID)
        {
            if (partID == null)
                return "";
            // A folder qualifies when one of its linked object files references a tool list
            // containing a tool that has the part in ToolParts or as an add-on in ToolAddOn.
            // DISTINCT yields each folder once, and partID is written raw in both branches.
            return $@"SELECT DISTINCT NCFolderNr FROM 
    ( ( NCFoldersObjectsFiles INNER JOIN NCObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr ) INNER JOIN ToolList ON ToolList.ToolListNr = NCObjectsFiles.ToolListNr ) 
    INNER JOIN 
        (
            SELECT ToolNr FROM ToolParts WHERE PartID = {partID} 
            UNION
            SELECT ToolNr FROM ToolAddOn WHERE APartID = {partID}
        ) AS ToolsWithAddOns ON ToolsWithAddOns.ToolNr = ToolList.ToolNr";
        }

        protected static string DX_NcFolders_With_Tool(object toolNr)
        {
            if (toolNr == null)
                return "";
            // Follows each folder to its linked object files, their tool lists and the lists'
            // entries, and keeps folders whose lists include the tool. The text ends with its
            // WHERE clause, so an AND condition can be appended directly.
            return $@"SELECT DISTINCT NCFolders.Nr FROM (((( NCFolders
                INNER JOIN NCFoldersObjectsFiles ON NCFolders.Nr = NCFoldersObjectsFiles.NCFolderNr)
                INNER JOIN NCObjectsFiles ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr)
                INNER JOIN ToolLists ON ToolLists.Nr = NCObjectsFiles.ToolListNr)
                INNER JOIN ToolList ON ToolLists.Nr = ToolList.ToolListNr)
                INNER JOIN Tools ON Tools.Nr = ToolList.ToolNr
                WHERE Tools.Nr = {toolNr}";
        }
    }
}
