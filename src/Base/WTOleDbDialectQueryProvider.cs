/*
 * Supplies SQL in an OLE DB dialect, overriding WTGenericQueryProvider: conditional and null logic
 * is written with IIF, ISNULL() and SWITCH, strings are joined with & and converted with CStr, and
 * text is parsed with Val and Mid. Short fragments are returned from properties or passed into the
 * base class's *_Query template methods, while a few queries are built whole here from format
 * strings or interpolation. Numbers and caller-supplied clause strings are inserted directly into
 * the SQL text, whereas the job queries use @JobId, @MeasureDate and @LastUseDate parameters that
 * the caller must bind.
 */
using System;

namespace GalviDex.Base
{
    /// <summary>
    /// Each public S_ override hands only its dialect-specific expression to the matching base
    /// *_Query method, which builds the rest of the statement.
    /// </summary>
    public class WTOleDbDialectQueryProvider : WTGenericQueryProvider
    {
        /// <summary>
        /// Makes every extension start with a dot: "txt" becomes ".txt", while ".txt" stays as it
        /// is.
        /// </summary>
        protected override string NCOFMulti_iifQueryPart => "IIF(Left(FileExtension,1) = '.', FileExtension, '.' & FileExtension)";
        /// <summary>
        /// Takes the stock price when the part has owner number 0, otherwise the part's own OPrice.
        /// </summary>
        protected override string iif_PartPrice => "IIF(Parts.OwnerNr=0, StockQ.Price, OPrice)";

        /// <summary>
        /// A location whose parent is itself is a root and reports -1 as parent; LocationId 5 with
        /// UpLocationId 5 gives -1, with UpLocationId 2 gives 2.
        /// </summary>
        public override string S_LocationsTreeView() => S_LocationsTreeView_Query("IIF(UpLocationId = LocationId, -1, UpLocationId)");
        public override string S_NCGetObjectType() => S_NCGetObjectType_Query("IIF(@FRCState = 1 OR (@FRCState = 2 AND NOT NCObjectTypes.EnableRCTool), True, False)");
        /// <summary>
        /// Prefixes codes with &amp; concatenation, so JobType 3 becomes 'T3' and Status 2 becomes
        /// 'S2'.
        /// </summary>
        public override string S_FindJob() => S_FindJob_Query("'T' & JobType AS JobType, 'S' & Status AS Status");
        public override string S_FindJobMaster() => S_FindJobMaster_Query("'T' & JobType AS JobType");
        /// <summary>
        /// Job status gets the same 'S' prefix here and in the folder variant below.
        /// </summary>
        public override string S_ToolDuplosUsage() => S_ToolDuplosUsage_Query("'S' & Jobs.Status");
        public override string S_ToolDuplosUsageForNCFolder() => S_ToolDuplosUsageForNCFolder_Query("'S' & Jobs.Status");

        /// <summary>
        /// Placeholders: {0} folder number, {1} server-type filter or empty, {2} excludes
        /// NotNCOFNr, {3} AppUserId, {4} excludeRC verbatim, {5} includeExcludeNCOTs with "NCOTNr"
        /// filled into its own {0}. DisplayName prefers the tool list ident, then the folder name,
        /// then the file name. With RC enabled, Version is the revision padded to three digits with
        /// 0 shown as '001' (12 gives '012'), RCState comes from the highest revision row (null
        /// ChangeToState counts as 1), and Status is the state name's first letter in upper case.
        /// NCOTAllowed is 1 only when one of the user's roles grants the type.
        /// </summary>
        protected override string S_NCObjectsFilesList(int AppUserId, int NCFolderNr, string excludeRC, string includeExcludeNCOTs, int? IntServerType = null, int? NotNCOFNr = null)
            => string.Format(@"SELECT Nr, NCOTNr, NCObjectTypeCaption, DisplayName, Version, RCState, Status, UserIDModified, DateModified, Comment, NCOTAllowed, EnableRCTool, ToolListNr, NCFolderAsObject, ReferenceCount, FileName
                FROM   
                (   SELECT NCObjectsFiles.Nr, NCObjectTypes.Nr AS NCOTNr, NCObjectTypes.Caption AS NCObjectTypeCaption, NCOTAllowed, NCObjectsFiles.ToolListNr, NCObjectsFiles.NCFolderAsObject,
                        Iif(Isnull(NCObjectsFiles.ToolListNr), Iif(Isnull(NCObjectsFiles.NCFolderAsObject), NCObjectsFiles.FileName, NCFolders.Name), ToolLists.Ident) AS DisplayName, 
                        Iif(EnableRCTool, Format(Iif(NCObjectsFiles.Revision > 0, NCObjectsFiles.Revision, 1), '000'), '') AS Version, 
                        Iif(EnableRCTool,RevNCOFs.RCState,0) AS RCState, 
                        Iif(EnableRCTool, Ucase(LEFT(RCStates.Name, 1)), '') AS Status, NCObjectsFiles.UserIDModified, NCObjectsFiles.DateModified, Comment, EnableRCTool, ReferenceCount, NCObjectsFiles.FileName
                    FROM 
                    (   (   (   (   (   (   NCObjectsFiles 
                                            INNER JOIN NCObjectTypes 
                                                    ON NCObjectsFiles.NCObjectTypeNr = NCObjectTypes.Nr
                                        ) 
                                        LEFT JOIN 
                                        (  SELECT DISTINCT 1 AS NCOTAllowed, NcObjectTypes.Nr AS NCOTNR 
                                           FROM 
                                            (   NCObjectTypes INNER JOIN NCRoleObjectTypes 
                                                                      ON NCRoleObjectTypes.NCObjectTypeNr = NCObjectTypes.Nr
                                            ) 
                                                INNER JOIN AppUserRoleLinks 
                                                        ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypes.UserRoleId WHERE AppUserRoleLinks.AppUserId = {3}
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
                            (   SELECT ID,NCObjectsFilesNr,Revision, IIF(ISNULL(ChangeToState),1,ChangeToState) AS RCState 
                                FROM RCNCObjectsFiles, 
                                 (  SELECT NCObjectsFilesNr AS NCOFNr,MAX(Revision) AS MaxRevision 
                                    FROM   RCNCObjectsFiles 
                                    GROUP  BY NCObjectsFilesNr
                                 ) AS MaxRevsT 
                                WHERE RCNCObjectsFiles.NCObjectsFilesNr = NCOFNr AND Revision = MaxRevision
                             ) AS RevNCOFs 
                             LEFT JOIN RCStates 
                                    ON RCStates.ID = RevNCOFs.RCState
                            ) 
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
                    WHERE  NCFoldersObjectsFiles.NCFolderNr = {0} {1}
                ) AS NCOFTable 
                WHERE 1=1 {2} {4} {5}
                ORDER BY NCObjectTypeCaption,DisplayName,Nr ", NCFolderNr, IntServerType.HasValue ? $"AND NCObjectTypes.InternalServerType = {IntServerType}" : "", NotNCOFNr.HasValue ? $"AND Nr <> {NotNCOFNr}" : "", AppUserId, excludeRC, string.Format(includeExcludeNCOTs, "NCOTNr"));

        /// <summary>
        /// Template with the field as {0}, used twice: null gives 0, otherwise twice the LEN, so a
        /// length of 10 gives 20.
        /// </summary>
        protected override string S_BuildBLOBSizeSQLString_token_tpl => "IIF(ISNULL({0}), 0, 2*LEN({0}))";

        /// <summary>
        /// value is inserted by its string form without quotes, so a text value must arrive as a
        /// quoted literal; field Qty with 0 gives IIF(ISNULL(Qty),0,Qty).
        /// </summary>
        protected override string ValueIfNull(string field, object value)
        {
            return $"IIF(ISNULL({field}),{value},{field})";
        }
        /// <summary>
        /// A tool size of 0 is read as 1; every other size passes through.
        /// </summary>
        protected override string toolSizeQPart() => "IIF(Tools.[Size]=0,1,Tools.[Size])";
       
        /// <summary>
        /// Joins the numbers as text, so ToolNr 12 with DuploNr 3 gives '12#3'.
        /// </summary>
        protected override string ToolNrDuploNrAsString => "ToolDuplos.ToolNr & '#' & ToolDuplos.DuploNr";

        public override string ToStringField(string numFieldName) => "CStr(" + numFieldName + ")";

        /// <summary>
        /// toolNr is inserted as a number in two places. NonMetric parts have AdjXVal multiplied by
        /// 25.4; MaskNr 17 or 18 forces DMC and CLength to 0; adapters never report a clutch;
        /// AdjArc is True only when AdjArcVal is null. The RIGHT JOIN keeps tool parts without a
        /// picture. AdapterPart is the lowest-Pos adapter part of the tool and joins only the row
        /// at that Pos, so Adapter is null on all others. Only parts that are not add-ons, or are
        /// measure points, are listed, in Pos order.
        /// </summary>
        public override string S_PartListQuery(long toolNr)
        {
            return $@"SELECT True AS UseZeroAdj, ToolParts.AdjDMVal, ToolParts.AdjZVal, ToolParts.AdjArcVal,
       IIf(Parts.NonMetric, {StringExtensions.ToInvariantString(25.4f)} * ToolParts.AdjXVal, ToolParts.AdjXVal) AS AdjXVal
       , Parts.ID, Parts.Cutter, Parts.AddOn, Parts.NameGiving, AdapterPart.Adapter,
       IIf(Parts.Adapter, False, Parts.Clutch) AS Clutch, Parts.MeasurePoint, Parts.NonMetric, 
       IIf([Parts].[MaskNr] = 17 Or [Parts].[MaskNr] = 18, 0, [Parts].[DMC]) AS DMC, Parts.AdjDM, Parts.DMChange, Parts.DMMin, Parts.KeyWord,
       Parts.CRadius, Parts.MaskNr, Parts.MasksSubNr, Parts.CMainArc, Parts.CFreeArc, Parts.CArc, Parts.CWidth, Parts.DMNose,
       Parts.Teeth, Parts.Descript, Parts.Design, Parts.UClass, Parts.CenterCut, Parts.Sense, Parts.Sort, 
       IIf([Parts].[MaskNr] = 17 Or [Parts].[MaskNr] = 18, 0, [Parts].[CLength]) AS CLength, Parts.Length, Parts.ZInfluence, XInfluence, 
       IIf(IsNull(ToolParts.AdjArcVal), True, False) AS AdjArc, Parts.ArcInfluence, Parts.DMConflict, Parts.ZConflict,
       Parts.ZNose, Parts.Weight, Parts.OPrice, 0 AS AutoZ, PartPics.PicDraft1, PartPics.PartShape, PartPics.Ref1Z,
       PartPics.Ref1X,
       PartPics.Size1Z, PartPics.Size1X, PartPics.PicDraft2, PartPics.Ref2Z, PartPics.Ref2X, PartPics.Size2Z, PartPics.Size2X,
       PartPics.Nr, PartPics.ID
FROM   (PartPics
        RIGHT JOIN (Tools
                    INNER JOIN (Parts
                                INNER JOIN ToolParts
                                        ON Parts.ID = ToolParts.PartID)
                            ON Tools.Nr = ToolParts.ToolNr)
                ON PartPics.ID = Parts.PartPicID)
       LEFT JOIN (SELECT TOP 1 Id,Adapter,Pos
                  FROM   Parts
                         INNER JOIN ToolParts
                                 ON Parts.ID = ToolParts.PartID
                  WHERE  Adapter <> 0
                         AND ToolNr = {toolNr}
                  ORDER  BY ToolParts.Pos) AS AdapterPart
              ON ToolParts.Pos = AdapterPart.Pos
WHERE  Tools.Nr = {toolNr}
       AND ( Parts.AddOn = 0
              OR Not Parts.MeasurePoint = 0 )
ORDER  BY Tools.Nr,ToolParts.Pos;";
        }

        /// <summary>
        /// Shows "Name - Descript", or just the name when there is no description.
        /// </summary>
        protected override string S_NCMachines_DBMSpecific =>
            "IIF(ISNULL(NCMachines.Descript), NCMachines.Name, NCMachines.Name + ' - ' + NCMachines.Descript)";

        /// <summary>
        /// Same display rule for object types: caption alone when Descript is null.
        /// </summary>
        protected override string S_NCObjectTypes_DBMSpecific =>
            "IIF(ISNULL(NCObjectTypes.Descript), NCObjectTypes.Caption, NCObjectTypes.Caption + ' - ' + NCObjectTypes.Descript)";

        /// <summary>
        /// Reads a missing stock total as 0.
        /// </summary>
        protected override string S_NetCalc_CheckStock_DBMSpecific => "IIF(IsNull(TotAccountValue), 0, TotAccountValue)";

        /// <summary>
        /// Compares only the first three characters of Name with the prefix and parses the rest
        /// with Val, highest first, so prefix 'GEN' turns 'GEN12' into 12 and the first row holds
        /// the largest counter; quotes in the prefix are doubled.
        /// </summary>
        public override string S_LastGenericWSIndex(string NewGenericNamePrefix) => $"SELECT Val(Mid(Name,4)) AS WSCounter FROM Workstations WHERE LEFT(Name,3) = '{NewGenericNamePrefix?.Replace("'", "''")}' ORDER BY Val(Mid(Name,4)) DESC";
        

        /// <summary>
        /// Wraps the given key column in RND.
        /// </summary>
        protected override string S_Random_DBMSpecific(string keyName) => "RND(" + keyName + ")";

        /// <summary>
        /// returns the query for the runtime toolduplos of a job
        /// </summary>
        public override string S_Job_Duplos =>
            @"SELECT DuploId, DAction, ToolNr AS IdentNr, DuploNr, T, Descript, LocationName, How, JobDuplosId, ToolLife, DuploToolLife
                        FROM 
                        (
                        SELECT td.Id AS DuploId,
                        SWITCH(
                        rel_td.Id IS NOT NULL AND td.OriginState > 0, 'Rebuild',
                        IIF(td.PrevLoc IS NULL, 0, td.PrevLoc) = IIF(td.CurLoc IS NULL, 0, td.CurLoc), 'Leave',
                        IIF(prv_up_l.LocationId IS NULL, 0, prv_up_l.LocationId) = IIF(j.MLocationId IS NULL, 0, j.MLocationId), 'Unload',
                        IIF(cur_up_l.LocationId IS NULL, 0, cur_up_l.LocationId) = IIF(j.MLocationId IS NULL, 0, j.MLocationId), 'Load',
                        true, 'Absent'
                        ) AS [DAction],
                        td.ToolNr, td.DuploNr, td.T, t.Descript, jd.How,
                        IIF(cur_up_l.LocationId = j.MLocationId, cur_up_l.Name, cur_l.Name) AS [LocationName],
                        jd.Id AS JobDuplosId, t.ToolLife, td.ToolLife AS [DuploToolLife],
                        SWITCH(
                        rel_td.Id IS NOT NULL, 4,
                        IIF(td.PrevLoc IS NULL, 0, td.PrevLoc) = IIF(td.CurLoc IS NULL, 0, td.CurLoc), 1,
                        IIF(prv_up_l.LocationId IS NULL, 0, prv_up_l.LocationId) = IIF(j.MLocationId IS NULL, 0, j.MLocationId), 2,
                        IIF(cur_up_l.LocationId IS NULL, 0, cur_up_l.LocationId) = IIF(j.MLocationId IS NULL, 0, j.MLocationId), 3,
                        true, 5
                        ) AS [SortCol],
                        IIF(rel_td.Id IS NOT NULL AND td.OriginState < 0, rel_td.ToolNr, td.ToolNr) AS [SortIdentNr],
                        IIF(rel_td.Id IS NOT NULL AND td.OriginState < 0, rel_td.DuploNr, td.DuploNr) AS [SortDuploNr],
                        td.OriginState
                        FROM ((((((((Jobs j
                        INNER JOIN JobDuplos AS jd ON jd.JobId = j.Id)
                        INNER JOIN ToolDuplos AS td ON td.Id = jd.DuploId) 
                        INNER JOIN Tools AS t ON t.Nr = td.ToolNr) 
                        LEFT OUTER JOIN Locations AS prv_l ON prv_l.LocationId = td.PrevLoc)
                        LEFT OUTER JOIN Locations AS cur_l ON cur_l.LocationId = td.CurLoc)
                        LEFT OUTER JOIN Locations AS prv_up_l ON prv_up_l.LocationId = prv_l.UpLocationId)
                        LEFT OUTER JOIN Locations AS cur_up_l ON cur_up_l.LocationId = cur_l.UpLocationId)
                        LEFT OUTER JOIN (
                        SELECT sub_td.Id, sub_td.ToolNr, sub_td.DuploNr
                        FROM ToolDuplos sub_td 
                        INNER JOIN JobDuplos sub_jd 
                        ON sub_jd.DuploId = sub_td.Id 
                        WHERE sub_jd.JobId = @JobId
                        ) AS rel_td ON rel_td.Id = td.OriginId)
                        WHERE j.Id = @JobId) AS JobListQuery 
                        ORDER BY SortCol, SortIdentNr, SortDuploNr, OriginState DESC;";

        public override string U_ToolDuplosMeasured()
        {
            return "UPDATE (((Jobs INNER JOIN JobDuplos ON JobDuplos.JobId = Jobs.Id) INNER JOIN ToolDuplos ON ToolDuplos.Id = JobDuplos.DuploId) INNER JOIN Tools ON Tools.Nr = ToolDuplos.ToolNr) INNER JOIN Locations ON Locations.LocationId = Jobs.MLocationId SET ToolDuplos.Measured = @MeasureDate WHERE (NOT JobDuplos.ToolListTool IS NULL) AND (ToolDuplos.PrevLoc <> ToolDuplos.CurLoc) AND (Jobs.Id = @JobId);";
        }

        public override string U_ToolDuplosLastUsed()
        {
            return "UPDATE Jobs INNER JOIN (ToolDuplos INNER JOIN JobDuplos ON ToolDuplos.Id = JobDuplos.DuploId) ON Jobs.Id = JobDuplos.JobId SET LastUsed = @LastUseDate WHERE (JobDuplos.ToolListTool Is Not Null) AND (Jobs.Id = @JobId);";
        }

        /// <summary>
        /// The placeholder order differs from the parameter order: {0} is setAccountNrFrom, {1}
        /// whereActionType and {2} whereAccountFromType, so (2, 7, 40) sets AccountNrFrom to 40 on
        /// actions of type 7 whose source account is of type 2.
        /// </summary>
        public override string U_FixExtraDeliveryActions(int whereAccountFromType, int whereActionType, int setAccountNrFrom)
        {
            return string.Format(@"UPDATE Actions INNER JOIN Accounts ON Actions.AccountNrFrom = Accounts.Nr
SET Actions.AccountNrFrom = {0}
WHERE Actions.ActionTypeNr = {1} AND Accounts.AccountTypeNr = {2};", setAccountNrFrom, whereActionType, whereAccountFromType);
        }
    }
}
