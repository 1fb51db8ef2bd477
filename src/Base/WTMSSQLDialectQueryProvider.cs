/*
 * Supplies SQL Server (T-SQL) text for a query provider derived from WTGenericQueryProvider.
 * Property overrides return expression fragments built from CASE, ISNULL, CAST, DATALENGTH or
 * NEWID, and method overrides either pass such a fragment into an inherited *_Query builder or
 * return a whole statement. The class keeps no state, and each member builds a new string on every
 * call. Some statements use placeholders such as @JobId, @FRCState or @MeasureDate, which the
 * caller binds when running them. Others put numbers and ready-made clauses straight into the text
 * with string.Format or interpolation.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Drawing;
namespace GalviDex.Base
{
    public class WTMSSQLDialectQueryProvider : WTGenericQueryProvider
    {
        /// <summary>
        /// Makes sure the extension starts with a dot: "txt" becomes ".txt" and ".txt" stays
        /// ".txt". The N'.' literal keeps the concatenation in Unicode.
        /// </summary>
        protected override string NCOFMulti_iifQueryPart { get { return "CASE WHEN Left(FileExtension,1) = '.' THEN FileExtension ELSE N'.' + FileExtension END"; } }
        /// <summary>
        /// Parts with OwnerNr 0 take their price from StockQ, and all other parts use their own
        /// OPrice.
        /// </summary>
        protected override string iif_PartPrice { get { return "CASE WHEN Parts.OwnerNr=0 THEN StockQ.Price ELSE OPrice END"; } }

        public override string S_LocationsTreeView()
        {
            // A location whose UpLocationId equals its own LocationId is reported with parent -1,
            // so it is not listed as its own child.
            return S_LocationsTreeView_Query(@"CASE WHEN UpLocationId = LocationId THEN -1 ELSE UpLocationId END");
        }
        public override string S_NCGetObjectType()
        {
            // The predicate holds when @FRCState is 1, or when it is 2 and the object type has
            // EnableRCTool = 0. For example, FRCState 2 with EnableRCTool 1 gives 0 = 1, which is
            // false.
            return S_NCGetObjectType_Query("CASE WHEN (@FRCState = 1 OR  (@FRCState = 2 AND NCObjectTypes.EnableRCTool = 0)) THEN 1 ELSE 0 END = 1");
        }

        public override string S_FindJob()
        {
            // Adds a letter in front of each code: JobType 3 becomes 'T3' and Status 12 becomes
            // 'S12'. VARCHAR(1) is sized for a single-digit job type.
            return S_FindJob_Query(@"'T' + CAST(JobType AS VARCHAR(1)) AS JobType, 'S' + CAST(Status AS VARCHAR(2)) AS Status");
        }
        public override string S_FindJobMaster()
        {
            return S_FindJobMaster_Query(@"'T' + CAST(JobType AS VARCHAR(1)) AS JobType");
        }
        public override string S_ToolDuplosUsage()
        {
            // CAST to VARCHAR with no length uses SQL Server's default length of 30.
            return S_ToolDuplosUsage_Query(@"'S' + CAST(Jobs.Status AS VARCHAR)");
        }
        public override string S_ToolDuplosUsageForNCFolder()
        {
            return S_ToolDuplosUsageForNCFolder_Query(@"'S' + CAST(Jobs.Status AS VARCHAR)");
        }
        /// <summary>
        /// Lists the NC object files linked to folder NCFolderNr, in the form seen by AppUserId.
        /// IntServerType, when given, becomes an AND filter on the internal server type inside the
        /// inner query. NotNCOFNr, when given, leaves that one file out. excludeRC is added to the
        /// outer WHERE unchanged. includeExcludeNCOTs is itself a format string: its {0} is
        /// replaced with the column name NCOTNr before it is appended. The outer WHERE 1=1 lets
        /// each optional clause begin with AND.
        /// </summary>
        protected override string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, string excludeRC, string includeExcludeNCOTs, int? IntServerType = null, int? NotNCOFNr = null)
        {
            // NCOTAllowed is 1 only for object types reached through one of the user's roles, and
            // NULL otherwise. DisplayName uses the tool-list ident, else the folder name, else the
            // file name, with COLLATE DATABASE_DEFAULT so every branch has the same collation.
            // Version pads the revision to three digits (7 becomes '007'), and a revision of 0 or
            // below shows as '001'. RCState comes from the newest revision's ChangeToState and
            // defaults to 1. When RC is disabled, Version, RCState and Status are blank or 0.
            // ReferenceCount counts the folder links of each file.
            return string.Format(@"
            SELECT Nr, NCOTNr, NCObjectTypeCaption, DisplayName, Version, RCState, CASE WHEN EnableRCTool <> 0 THEN UPPER(LEFT(RCStates.Name, 1)) ELSE '' END AS Status, 
                        UserIDModified, DateModified, Comment, NCOTAllowed, EnableRCTool, ToolListNr, NCFolderAsObject, ReferenceCount, FileName 
            FROM   
                 (
                    SELECT NCObjectsFiles.Nr,NCObjectTypes.Nr AS NCOTNr,NCObjectTypes.Caption AS NCObjectTypeCaption,NCOTAllowed, NCObjectsFiles.ToolListNr, NCObjectsFiles.NCFolderAsObject, 
                        CASE WHEN NCObjectsFiles.ToolListNr IS NULL 
                             THEN (
                                 CASE WHEN NCObjectsFiles.NCFolderAsObject IS NULL 
                                      THEN NCObjectsFiles.[FileName] COLLATE DATABASE_DEFAULT 
                                      ELSE NCFolders.Name COLLATE DATABASE_DEFAULT END
                                 ) 
                             ELSE ToolLists.Ident COLLATE DATABASE_DEFAULT END AS DisplayName, 
                        CASE WHEN EnableRCTool <> 0 THEN RIGHT('000' + CAST(CASE WHEN NCObjectsFiles.Revision > 0 THEN NCObjectsFiles.Revision ELSE 1 END AS VARCHAR(3)), 3) ELSE '' END AS Version, 
                        CASE WHEN EnableRCTool <> 0 THEN ISNULL(RevNCOFs.RCState, 1) ELSE 0 END AS RCState, 
                        NCObjectsFiles.UserIDModified, NCObjectsFiles.DateModified, Comment, EnableRCTool, ReferenceCount, NCObjectsFiles.FileName 
                    FROM (  (   (   (   (   (   NCObjectsFiles 
                                                INNER JOIN NCObjectTypes 
                                                ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr
                                            ) 
                                            LEFT JOIN 
                                            (
                                                SELECT DISTINCT 1 AS NCOTAllowed, NcObjectTypes.Nr AS NCOTNR 
                                                FROM (NCObjectTypes INNER JOIN NCRoleObjectTypes ON NCRoleObjectTypes.NCObjectTypeNr = NCObjectTypes.Nr) 
                                                INNER JOIN AppUserRoleLinks ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypes.UserRoleId WHERE AppUserRoleLinks.AppUserId = {0}
                                            ) AS UNCOT 
                                                   ON UNCOT.NCOTNR = NCObjectTypes.Nr
                                        ) 
                                        LEFT JOIN ToolLists 
                                               ON ToolLists.Nr = NCObjectsFiles.ToolListNr
                                    )
                                    LEFT JOIN  NCFolders
                                           ON NCFolders.Nr = NCObjectsFiles.NCFolderAsObject
                                ) 
                                LEFT JOIN 
                                (
                                    SELECT ID,NCObjectsFilesNr,Revision, RCNCObjectsFiles.ChangeToState AS RCState 
                                    FROM   RCNCObjectsFiles, 
                                         (
                                            SELECT NCObjectsFilesNr AS NCOFNr,MAX(Revision) AS MaxRevision 
                                            FROM   RCNCObjectsFiles 
                                            GROUP  BY NCObjectsFilesNr
                                         ) AS MaxRevsT 
                                    WHERE  RCNCObjectsFiles.NCObjectsFilesNr = NCOFNr 
                                          AND Revision = MaxRevision
                                ) AS RevNCOFs 
                                    ON NCObjectsFiles.Nr = RevNCOFs.NCObjectsFilesNr
                            )
                            INNER JOIN
                                (
                                    SELECT NCObjectsFilesNr, count(1) as ReferenceCount
                                    FROM NCFoldersObjectsFiles
                                    GROUP BY NCObjectsFilesNr
                                 ) AS RefCounts
                                     ON NCObjectsFiles.Nr = RefCounts.NCObjectsFilesNr
                        )
                        INNER JOIN NCFoldersObjectsFiles
                            ON NCObjectsFiles.Nr = NCFoldersObjectsFiles.NCObjectsFilesNr
                        WHERE  NCFoldersObjectsFiles.NCFolderNr = {1} {2}
                    ) AS NCOFTable 
                    LEFT JOIN RCStates 
                          ON RCStates.ID = NCOFTable.RCState 
            WHERE 1=1 {3} {4} {5}
            ORDER  BY NCObjectTypeCaption,DisplayName,Nr",
                AppUserId, NCFolderNr,
                IntServerType == null ? String.Empty : String.Format("AND NCObjectTypes.InternalServerType = {0}", IntServerType),
                NotNCOFNr.HasValue ? string.Format("AND Nr <> {0}", NotNCOFNr) : "",
                excludeRC, string.Format(includeExcludeNCOTs, "NCOTNr"));
        }
        /// <summary>
        /// {0} appears twice, so the same column is tested for NULL and measured. A NULL value
        /// counts as 0 bytes, and any other value counts as its DATALENGTH.
        /// </summary>
        protected override string S_BuildBLOBSizeSQLString_token_tpl { get { return "(CASE WHEN {0} IS NULL THEN 0 ELSE DATALENGTH({0}) END)"; } }
        /// <summary>
        /// The value goes into the text through its string form without quotes. For example,
        /// ("Price", 0) gives "IsNull(Price,0)", so string values must already be quoted SQL
        /// literals.
        /// </summary>
        protected override string ValueIfNull(string field, object value)
        {
            return String.Format("IsNull({0},{1})", field, value);
        }
        /// <summary>
        /// A stored tool size of 0 is read as 1, and any other size is left unchanged.
        /// </summary>
        protected override string toolSizeQPart() { return "CASE WHEN Tools.[Size]=0 THEN 1 ELSE Tools.[Size] END"; }
        /// <summary>
        /// Without a length, CAST to varchar uses SQL Server's default length of 30 characters.
        /// </summary>
        public override string ToStringField(string numFieldName)
        {
            return "CAST(" + numFieldName + " AS varchar)";
        }
        protected override string ToolNrDuploNrAsString
        {
            // Tool 42, duplo 3 gives '42#3'.
            get { return "CAST(ToolDuplos.ToolNr AS varchar) + '#' + CAST(ToolDuplos.DuploNr AS varchar)"; }
        }
        /// <summary>
        /// toolNr fills both {1} and {2}, and {0} is 25.4 as formatted by ToInvariantString. For
        /// non-metric parts, AdjXVal is multiplied by that factor. The AdapterPart subquery takes
        /// the lowest-position adapter part of the tool, so only that position gets an Adapter
        /// value and all other rows get NULL. Clutch is shown only for parts that are not adapters.
        /// DMC and CLength are zeroed for masks 17 and 18. The result keeps parts that are not
        /// add-ons, plus add-ons that are measure points.
        /// </summary>
        public override string S_PartListQuery(long toolNr) {
            return
                    String.Format(
@"SELECT 1 AS UseZeroAdj, ToolParts.AdjDMVal, ToolParts.AdjZVal, ToolParts.AdjArcVal, 
        CASE WHEN Parts.NonMetric <> 0 THEN {0} * ToolParts.AdjXVal
            ELSE ToolParts.AdjXVal END AS AdjXVal, 
        Parts.ID AS [Parts.ID], Parts.Cutter, Parts.AddOn, Parts.NameGiving, AdapterPart.Adapter, 
        CASE Parts.Adapter WHEN 0 THEN Parts.Clutch
                           ELSE 0 END AS Clutch, 
        Parts.MeasurePoint, Parts.NonMetric, 
        CASE [Parts].[MaskNr] WHEN 17 THEN 0
                              WHEN 18 THEN 0
                              ELSE [Parts].[DMC] END AS DMC, 
        Parts.AdjDM, Parts.DMChange, Parts.DMMin,
       Parts.KeyWord, Parts.CRadius, Parts.MaskNr, Parts.CMainArc, Parts.CFreeArc, Parts.CArc, Parts.CWidth, Parts.DMNose, 0 AS AutoZ,
       Parts.Teeth, Parts.Descript, Parts.Design, Parts.UClass, Parts.CenterCut, Parts.Sense, Parts.Sort, 
       CASE [Parts].[MaskNr] WHEN 17 THEN 0
                             WHEN 18 THEN 0
                             ELSE [Parts].[CLength] END AS CLength, 
        Parts.Length, Parts.ZInfluence, XInfluence, 
        CASE WHEN ToolParts.AdjArcVal IS NULL THEN 0
             ELSE 1
             END AS AdjArc, 
        Parts.ArcInfluence, Parts.DMConflict,
       Parts.ZConflict, Parts.ZNose, Parts.Weight, Parts.OPrice, PartPics.PicDraft1, PartPics.PartShape, PartPics.Ref1Z,
       PartPics.Ref1X, PartPics.Size1Z, PartPics.Size1X, PartPics.PicDraft2, PartPics.Ref2Z, PartPics.Ref2X, PartPics.Size2Z,
       PartPics.Size2X, PartPics.Nr, PartPics.ID
FROM   (PartPics
        RIGHT JOIN (Tools
                    INNER JOIN (Parts
                                INNER JOIN ToolParts
                                        ON Parts.ID = ToolParts.PartID)
                            ON Tools.Nr = ToolParts.ToolNr)
                ON PartPics.ID = Parts.PartPicID)
       LEFT JOIN (SELECT TOP 1 Id, Adapter, Pos
                  FROM   Parts
                         INNER JOIN ToolParts
                                 ON Parts.ID = ToolParts.PartID
                  WHERE  Adapter <> 0
                         AND ToolNr = {1}
                  ORDER  BY ToolParts.Pos) AS AdapterPart
              ON ToolParts.Pos = AdapterPart.Pos
WHERE  Tools.Nr = {2}
       AND ( Parts.AddOn = 0
              OR Not Parts.MeasurePoint = 0 )
ORDER  BY Tools.Nr, ToolParts.Pos;", 25.4f.ToInvariantString(), toolNr, toolNr);
        }
        /// <summary>
        /// Adds the description after a dash when one exists: Name 'M1' with Descript 'Lathe' gives
        /// 'M1 - Lathe'. When Descript is NULL, only the name is returned.
        /// </summary>
        protected override string S_NCMachines_DBMSpecific { get { return "CASE WHEN NCMachines.Descript IS NULL THEN NCMachines.Name ELSE NCMachines.Name + ' - ' + NCMachines.Descript END"; } }
        protected override string S_NCObjectTypes_DBMSpecific { get { return "CASE WHEN NCObjectTypes.Descript IS NULL THEN NCObjectTypes.Caption ELSE NCObjectTypes.Caption + ' - ' + NCObjectTypes.Descript END"; } }
        /// <summary>
        /// A NULL TotAccountValue is treated as 0.
        /// </summary>
        protected override string S_NetCalc_CheckStock_DBMSpecific { get { return "IsNull(TotAccountValue, 0)"; } }
        /// <summary>
        /// Finds workstation names whose first three characters equal the prefix. Characters from
        /// position 4 onward, up to 100 of them, are read as a number when ISNUMERIC allows it, and
        /// as 0 otherwise. The list is sorted in descending order, so the first row holds the
        /// highest counter. Because only LEFT(Name,3) is compared, only a three-character prefix
        /// can match.
        /// </summary>
        public override string S_LastGenericWSIndex(string NewGenericNamePrefix)
        {
            // Doubling each single quote keeps the prefix inside the SQL string literal.
            string escapedPrefix = NewGenericNamePrefix?.Replace("'", "''");
            return $"SELECT CASE WHEN ISNUMERIC(Substring(Name,4,100)) > 0 THEN CAST(Substring(Name,4,100) AS INT) ELSE 0 END AS WSCounter FROM Workstations WHERE LEFT(Name,3) = '{escapedPrefix}' ORDER BY CASE WHEN ISNUMERIC(Substring(Name,4,100)) > 0 THEN CAST(Substring(Name,4,100) AS INT) ELSE 0 END DESC";
        }
        protected override string S_Random_DBMSpecific(string keyName)
        {
            // keyName is not used, and NEWID() produces a new GUID for each row it is evaluated
            // on.
            return "NEWID()";
        }

        public override string S_Job_Duplos 
        { 
            get 
            {
                // SortCol follows the same order of cases, but every duplo with an origin in the
                // job gets 4. When OriginState < 0, the sort keys use the origin duplo's tool and
                // duplo numbers, so a duplo sorts beside its origin, and OriginState DESC puts the
                // positive one first. LocationName shows the parent's name when that parent is the
                // machine location.
                return @"SELECT DuploId, DAction, ToolNr AS IdentNr, DuploNr, T, Descript, LocationName, How, JobDuplosId, ToolLife, DuploToolLife
                        FROM
                        (
                            SELECT td.Id AS DuploId, 
                            CASE WHEN rel_td.Id IS NOT NULL AND td.OriginState > 0 THEN 'Rebuild' 
                                 WHEN ISNULL(td.PrevLoc, 0) = ISNULL(td.CurLoc, 0) THEN 'Leave' 
                                 WHEN ISNULL(prv_up_l.LocationId, 0) = ISNULL(j.MLocationId, 0) THEN 'Unload' 
                                 WHEN ISNULL(cur_up_l.LocationId, 0) = ISNULL(j.MLocationId, 0) THEN 'Load'
                                 ELSE 'Absent'
                            END [DAction],
                            td.ToolNr, td.DuploNr, td.T, t.Descript, jd.How, 
                            CASE WHEN cur_up_l.LocationId = j.MLocationId THEN cur_up_l.Name ELSE cur_l.Name END [LocationName],
                            jd.Id AS JobDuplosId, t.ToolLife, td.ToolLife [DuploToolLife],    
                            CASE WHEN rel_td.Id IS NOT NULL THEN 4
                                 WHEN ISNULL(td.PrevLoc, 0) = ISNULL(td.CurLoc, 0) THEN 1
                                 WHEN ISNULL(prv_up_l.LocationId, 0) = ISNULL(j.MLocationId, 0) THEN 2
                                 WHEN ISNULL(cur_up_l.LocationId, 0) = ISNULL(j.MLocationId, 0) THEN 3
                                 ELSE 5
                            END [SortCol],
                            CASE WHEN rel_td.Id IS NOT NULL AND td.OriginState < 0 THEN rel_td.ToolNr ELSE td.ToolNr END [SortIdentNr],
                            CASE WHEN rel_td.Id IS NOT NULL AND td.OriginState < 0 THEN rel_td.DuploNr ELSE td.DuploNr END [SortDuploNr],
                            td.OriginState
                            FROM Jobs j
                            INNER JOIN JobDuplos jd ON jd.JobId = j.Id
                            INNER JOIN ToolDuplos td ON td.Id = jd.DuploId
                            INNER JOIN Tools t ON t.Nr = td.ToolNr
                            LEFT JOIN Locations prv_l ON prv_l.LocationId = td.PrevLoc
                            LEFT JOIN Locations cur_l ON cur_l.LocationId = td.CurLoc
                            LEFT JOIN Locations prv_up_l ON prv_up_l.LocationId = prv_l.UpLocationId
                            LEFT JOIN Locations cur_up_l ON cur_up_l.LocationId = cur_l.UpLocationId
                            LEFT JOIN (SELECT sub_td.Id, sub_jd.JobId, sub_td.ToolNr, sub_td.DuploNr
                                       FROM ToolDuplos sub_td 
                                       INNER JOIN JobDuplos sub_jd ON sub_jd.DuploId = sub_td.Id
                                      ) rel_td ON rel_td.Id = td.OriginId
                                              AND rel_td.JobId = j.Id
                            WHERE j.Id = @JobId
                        ) AS JobListQuery 
                        ORDER BY SortCol, SortIdentNr, SortDuploNr, OriginState DESC;"; 
            } 
        }

        public override string U_ToolDuplosMeasured()
        {
            // Sets Measured only for duplos of the job that have a ToolListTool and whose PrevLoc
            // differs from CurLoc. If either location is NULL, the comparison is not true, so the
            // row is left unchanged. The inner joins also require the tool row and the job's
            // machine location to exist.
            return "UPDATE ToolDuplos SET Measured = @MeasureDate FROM (((Jobs INNER JOIN JobDuplos ON JobDuplos.JobId = Jobs.Id) INNER JOIN ToolDuplos ON ToolDuplos.Id = JobDuplos.DuploId) INNER JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr) INNER JOIN Locations ON Locations.LocationId = Jobs.MLocationId WHERE (NOT JobDuplos.ToolListTool IS NULL) AND (ToolDuplos.PrevLoc <> ToolDuplos.CurLoc) AND (Jobs.Id = @JobId)";

        }

        public override string U_ToolDuplosLastUsed()
        {
            // Sets LastUsed for every duplo of the job that has a ToolListTool, whether or not it
            // moved.
            return "UPDATE ToolDuplos SET LastUsed = @LastUseDate FROM Jobs INNER JOIN (ToolDuplos INNER JOIN JobDuplos ON ToolDuplos.Id = JobDuplos.DuploId) ON Jobs.Id = JobDuplos.JobId WHERE (JobDuplos.ToolListTool Is Not Null) AND (Jobs.Id = @JobId)";
        }

        /// <summary>
        /// The arguments are given in a different order from their parameters: setAccountNrFrom
        /// fills {0}, whereActionType fills {1}, and whereAccountFromType fills {2}. For example,
        /// (5, 2, 9) sets AccountNrFrom = 9 on actions of type 2 whose source account has type 5.
        /// </summary>
        public override string U_FixExtraDeliveryActions(int whereAccountFromType, int whereActionType, int setAccountNrFrom)
        {
            return
string.Format(@"UPDATE Actions
SET Actions.AccountNrFrom = {0}
FROM Actions INNER JOIN Accounts ON Actions.AccountNrFrom = Accounts.Nr
WHERE Actions.ActionTypeNr = {1} AND Accounts.AccountTypeNr = {2};",
                setAccountNrFrom, whereActionType, whereAccountFromType);

        }
    }
}
