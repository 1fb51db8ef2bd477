/*
 * Builds SQL text for dashboard charts; each member only returns a query string and runs nothing.
 * Table and column names come from entity metadata or from a revisioned entity instance, so one
 * query shape serves several entity types. Results are labelled with aliases such as Amount,
 * Amount1, Amount2, TS, Name and Caption.
 */
using System;
using GalviDex.Base;
using GalviDex.Compatibility;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Queries for the DXDashboards components
    /// </summary>
    public static class DXDashboardDataQueries
    {
        /// <summary>
        /// Counts EntityLog rows for one entity and log state per distinct Timestamp, oldest first.
        /// Each single quote in the entity is doubled (O'Neil becomes O''Neil) so the value stays
        /// inside its literal, null becomes an empty string, and the enum is inlined as its
        /// integer.
        /// </summary>
        public static string HandledEntitiesQuery(string entity, LogStates handlingAction)
        {
            return string.Format(@"SELECT COUNT(Id) AS Amount, [Timestamp] AS TS
  FROM EntityLog 
  WHERE Entity='{0}' AND LogState={1} 
  GROUP BY LogState, Entity, [Timestamp] 
  ORDER BY [Timestamp]", (entity ?? "").Replace("'", "''"), (int)handlingAction);
        }

        /// <summary>
        /// Counts rows per GDate for T with the table and key names from its metadata, skipping
        /// rows without a GDate.
        /// </summary>
        public static string CreatedEntitiesQueryX<T>() where T : WTDataBound, ITimestamp
        {
            return @"SELECT COUNT(" + WTDataBound.GetDBMeta<T>().KeyName + @") AS Amount, GDate AS TS
  FROM " + WTDataBound.GetDBMeta<T>().TableName + @" 
  WHERE NOT GDate IS NULL
  GROUP BY GDate
  ORDER BY GDate";
        }

        /// <summary>
        /// Returns one row per record with Amount fixed at 1, so grouping is left to the reader of
        /// the result; the GDate property's real column name comes from the metadata.
        /// </summary>
        public static string CreatedEntitiesQuery<T>() where T : WTDataBound, ITimestamp
        {
            var metaDescr = WTDataBound.GetDBMeta<T>();
            var gdate = metaDescr.GetDBField("GDate").DBFieldName;
            return @"SELECT 1 AS Amount, " + gdate + @" AS TS
  FROM " + metaDescr.TableName + @" 
  WHERE NOT " + gdate + @" IS NULL
  ORDER BY " + gdate;
        }

        /// <summary>
        /// Top ten parts by number of ToolParts rows, paired with how many of those rows belong to
        /// tools in ToolDuplos; the LEFT JOIN keeps parts with no such tools, whose Amount2 is then
        /// NULL.
        /// </summary>
        public static string TopPartsQuery
        {
            get
            {
                return @"SELECT PartsCount AS Amount1, DuploPartsCount AS Amount2, Str(UNr)+' - '+Descript AS Caption
    FROM (SELECT TOP 10 PartID, COUNT(PartID) AS PartsCount, UNr, Descript
        FROM ToolParts INNER JOIN Parts ON ToolParts.PartID=Parts.ID
        GROUP BY PartID, UNr, Descript ORDER BY COUNT(PartID) DESC) AS P 
    LEFT JOIN (SELECT ToolParts.PartID AS DuploPartID, COUNT(ToolParts.PartID) AS DuploPartsCount
               FROM ToolParts INNER JOIN ToolDuplos ON ToolParts.ToolNr=ToolDuplos.ToolNr
               GROUP BY ToolParts.PartID) AS DP 
           ON P.PartID=DP.DuploPartID;";
            }
        }

        /// <summary>
        /// Same pattern as TopPartsQuery, counting ToolList rows per tool number and also returning
        /// ToolNr itself.
        /// </summary>
        public static string TopToolsQuery
        {
            get
            {
                return @"SELECT ToolNr, ToolsCount AS Amount1, DuploToolsCount AS Amount2, Str(ToolNr)+' - '+Descript AS Caption
    FROM (SELECT TOP 10 ToolNr, COUNT(ToolNr) AS ToolsCount, Descript
        FROM ToolList INNER JOIN Tools ON ToolList.ToolNr=Tools.Nr
        GROUP BY ToolNr, Descript ORDER BY COUNT(ToolNr) DESC) AS T 
    LEFT JOIN (SELECT ToolList.ToolNr AS DuploToolNr, COUNT(ToolList.ToolNr) AS DuploToolsCount
               FROM ToolList INNER JOIN ToolDuplos ON ToolList.ToolNr=ToolDuplos.ToolNr
               GROUP BY ToolList.ToolNr) AS DT 
           ON T.ToolNr=DT.DuploToolNr;";
            }
        }

        /// <summary>
        /// Net change per state and date from the T table name prefixed with RC: transitions add
        /// their count to the target state and subtract it from the source state, while rows with
        /// equal states only add.
        /// </summary>
        public static string RCStateChangesQueryZ<T>() where T : RevisionedEntity
        {
            return @"SELECT ChangeDate AS TS, RCStates.Name, ItemsCounter AS Amount FROM
    (SELECT ChangeDate, State, SUM(StateCounter) AS ItemsCounter FROM
        (
            SELECT ChangeDate, ChangeToState AS State, COUNT(ChangeToState) AS StateCounter FROM RC" + WTDataBound.GetDBMeta<T>().TableName + @"
              GROUP BY ChangeToState, ChangeDate
            UNION
            SELECT ChangeDate, ChangeFromState AS State, -COUNT(ChangeFromState) AS StateCounter FROM RC" + WTDataBound.GetDBMeta<T>().TableName + @"
              WHERE ChangeToState<>ChangeFromState
              GROUP BY ChangeFromState, ChangeDate
        ) AS Transitions
        GROUP BY ChangeDate, State
    ) AS StateChanges
INNER JOIN RCStates 
        ON StateChanges.State=RCStates.ID";
        }

        /// <summary>
        /// Net change per state and date from the revisions table named by a new T. UNION ALL keeps
        /// identical rows from the three parts apart: counts added to target states, subtracted
        /// from source states, and added to state 1 for each entity's lowest revision with a state
        /// change. Example: a first revision moving 1 to 2 on day D gives +1 to state 2 and -1 and
        /// +1 to state 1, so D nets 0 for state 1.
        /// </summary>
        public static string RCStateChangesQuery<T>() where T : RevisionedEntity, new()
        {
            var rvEntity = new T() as RevisionedEntity;
            var tableName = rvEntity.RevisionsTableName;
            var fieldName = rvEntity.RevisionEntityFieldName;
            return @"SELECT ChangeDate AS TS, RCStates.Name, ItemsCounter AS Amount FROM
    (SELECT ChangeDate, State, SUM(StateCounter) AS ItemsCounter FROM
        (
            SELECT ChangeDate, ChangeToState AS State, COUNT(ChangeToState) AS StateCounter FROM " + tableName + @"
              WHERE ChangeToState<>ChangeFromState
              GROUP BY ChangeToState, ChangeDate
            UNION ALL
            SELECT ChangeDate, ChangeFromState AS State, -COUNT(ChangeFromState) AS StateCounter FROM " + tableName + @"
              WHERE ChangeToState<>ChangeFromState
              GROUP BY ChangeFromState, ChangeDate
            UNION ALL
            SELECT ChangeDate, 1 AS State, COUNT(ID) AS StateCounter FROM (" + tableName + @" INNER JOIN 
                (SELECT MIN(Revision) AS MinRevision, " + fieldName + " FROM " + tableName + @" WHERE ChangeToState<>ChangeFromState GROUP BY " + fieldName + @") AS MR
                ON " + tableName + @"." + fieldName + @"=MR." + fieldName + @" AND " + tableName + @".Revision=MR.MinRevision)
                GROUP BY ChangeDate
        ) AS Transitions
        GROUP BY ChangeDate, State
    ) AS StateChanges
INNER JOIN RCStates 
        ON StateChanges.State=RCStates.ID
ORDER BY ChangeDate";
        }

        /// <summary>
        /// Lists jobs with an S40Date but no S50Date, each with its count of ToolList rows,
        /// labelled by OrderNo and ordered by the job's GDate.
        /// </summary>
        public static string ToolsOfActiveJobs()
        {
            return @"SELECT OrderNo AS Name, GDate AS TS, Amount FROM
(
	SELECT Jobs.Id, COUNT(ToolList.ToolNr) AS Amount
	FROM Jobs INNER JOIN ToolList ON Jobs.ToolListNr=ToolList.ToolListNr
	WHERE NOT S40Date IS NULL AND S50Date IS NULL
	GROUP BY Jobs.Id
) AS JT 
INNER JOIN Jobs ON Jobs.Id=JT.Id
ORDER BY Jobs.GDate
";
        }
    }
}
