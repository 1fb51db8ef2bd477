/*
 * Serves dashboard series by running a prepared query for each chart type and mapping the rows
 * into timestamped or paired amounts. GetData picks the query from a DashboardDataType value. All
 * methods share one static data provider and one lazily created instance. The query runs and its
 * row count is logged when a method is called, but the result objects are built anew each time the
 * returned sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.Data;

namespace GalviDex.Platform.WTEntities
{
    public class DXDashboardDataProvider : IDXDashboardDataProvider
    {
        private static readonly GalviDex.Base.Logger log = GalviDex.Base.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// With no factory, Lazy calls the implicit public parameterless constructor on first
        /// access to Instance; the instance holds no state of its own.
        /// </summary>
        private static readonly Lazy<DXDashboardDataProvider> _demoDataLazy = new Lazy<DXDashboardDataProvider>();

        public static DXDashboardDataProvider Instance => _demoDataLazy.Value;
        /// <summary>
        /// This is read on every call, so each query goes to whatever WTDataProvider.WTDP returns
        /// at that moment.
        /// </summary>
        private static WTDataProvider WTDP => WTDataProvider.WTDP;


        // Helper methods:

        private static IEnumerable<ITimestampedAmount> GetCreatedEntries<T>() where T : WTDataBound, ITimestamp
        {
            var dt = WTDP.FillDataTable($@"{DXDashboardDataQueries.CreatedEntitiesQuery<T>()}");
            log.Debug($"Loaded {dt.Rows.Count} records");
            // Every row gets the entity's table name as its series name, while the state-change
            // and job queries read Name from each row.
            var tableName = WTDataBound.GetDBMeta<T>().TableName;
            return dt.AsEnumerable().Select(dr => new TimedAmount()
            {
                Name = tableName,
                TS = dr.FValue<DateTime>("TS"),
                Amount = dr.FValue<int>("Amount")
            });
        }

        private static IEnumerable<TopAmountsx2> GetTopParts() => GetTopAmountsx2(DXDashboardDataQueries.TopPartsQuery);

        private static IEnumerable<TopAmountsx2> GetTopTools() => GetTopAmountsx2(DXDashboardDataQueries.TopToolsQuery);

        /// <summary>
        /// The result must provide the columns Caption, Amount1 and Amount2.
        /// </summary>
        private static IEnumerable<TopAmountsx2> GetTopAmountsx2(string query)
        {
            return WTDP.FillDataTable($@"{query}").AsEnumerable().Select(dr => new TopAmountsx2()
            {
                Caption = dr.FValue<string>("Caption"),
                Amount1 = dr.FValue<int>("Amount1"),
                Amount2 = dr.FValue<int>("Amount2")
            });
        }


        /// <summary>
        /// Without a type, returns the created-parts series, the same as
        /// DashboardDataType.CreatedParts.
        /// </summary>
        public object GetData() => GetCreatedEntries<Part_allData>();

        public object GetData(DashboardDataType dataType)
        {
            switch (dataType)
            {
                case DashboardDataType.CreatedParts:
                    return GetCreatedEntries<Part_allData>();
                case DashboardDataType.CreatedTools:
                    return GetCreatedEntries<Tool_allData>();
                case DashboardDataType.CreatedToolLists:
                    return GetCreatedEntries<ToolList>();
                case DashboardDataType.CreatedNCFolders:
                    return GetCreatedEntries<NCFolder>();
                case DashboardDataType.CreatedNCObjects:
                    return GetCreatedEntries<NCObjectFile>();

                case DashboardDataType.TopPartsUsed:
                    return GetTopParts();
                case DashboardDataType.TopToolsUsed:
                    return GetTopTools();

                case DashboardDataType.RCPartStatusChange:
                    return GetRCStateTransitions<Part_allData>();
                case DashboardDataType.RCToolStatusChange:
                    return GetRCStateTransitions<Tool>();
                case DashboardDataType.RCToolListStatusChange:
                    return GetRCStateTransitions<ToolList>();
                case DashboardDataType.RCNCFolderStatusChange:
                    return GetRCStateTransitions<NCFolder>();
                case DashboardDataType.RCNCObjectStatusChange:
                    return GetRCStateTransitions<NCObjectFile>();

                case DashboardDataType.DuplosUsedInJobs:
                    return GetToolOfActiveJobs();
            }
            // Any type without a case returns null.
            return default;
        }

        private static IEnumerable<ITimestampedAmount> GetRCStateTransitions<T>() where T : RevisionedEntity, new()
        {
            // Each row must carry the columns Name, TS and Amount; Name is taken from the query
            // per row.
            var dt = WTDP.FillDataTable($@"{DXDashboardDataQueries.RCStateChangesQuery<T>()}");
            log.Debug($"Loaded {dt.Rows.Count} records");

            return dt.AsEnumerable().Select(dr => new TimedAmount()
            {
                Name = dr.FValue<string>("Name"),
                TS = dr.FValue<DateTime>("TS"),
                Amount = dr.FValue<int>("Amount")
            });
        }

        private static IEnumerable<ITimestampedAmount> GetToolOfActiveJobs()
        {
            // Uses the same row shape as the state-change queries: Name, TS and Amount per row.
            var dt = WTDP.FillDataTable($@"{DXDashboardDataQueries.ToolsOfActiveJobs()}");

            log.Debug($"Loaded {dt.Rows.Count} records");

            return dt.AsEnumerable().Select(dr => new TimedAmount()
            {
                Name = dr.FValue<string>("Name"),
                TS = dr.FValue<DateTime>("TS"),
                Amount = dr.FValue<int>("Amount")
            });
        }
    }
}
