/*
 * Holds one shared, fixed table that maps each supported SearchContext to the EntitySearchContext
 * describing it. Each entry gives its key column, a data source provider and a report tree
 * location, and some entries add linked contexts, a value mapper or column formats.
 * GetEntitySearchContext is the only lookup path, and it fails with an exception for any context
 * not in the table.
 */
using System.Collections.Generic;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Shared;

namespace GalviDex.Platform.Search
{
    public class DXEntitySearchContextProvider : IEntitySearchContextProvider
    {
        /// <summary>
        /// This is the shared instance, and the private constructor below stops code outside the
        /// class from creating others.
        /// </summary>
        public static DXEntitySearchContextProvider Instance = new DXEntitySearchContextProvider();
        private DXEntitySearchContextProvider() { }

        /// <summary>
        /// The table is built once per type. Each entry gets its own DxSearchDataSourceProvider, so
        /// the parameters a provider remembers between calls belong to one context and are not
        /// shared across contexts.
        /// </summary>
        private static readonly Dictionary<SearchContext, EntitySearchContext> AvailableSearchContexts = new Dictionary<SearchContext, EntitySearchContext>()
            {
                { SearchContext.Part, new EntitySearchContext(SearchContext.Part, "PartId", new DxSearchDataSourceProvider(), ReportTreeLocations.Parts) },


                { SearchContext.MatchingPart, new EntitySearchContext(SearchContext.MatchingPart, "PartId", new DxSearchDataSourceProvider(), ReportTreeLocations.Parts,null,null,SearchContext.Part, SearchContext.MatchingPart)},
                { SearchContext.MatchingPartForTool, new EntitySearchContext(SearchContext.MatchingPartForTool, "PartId", new DxSearchDataSourceProvider(), ReportTreeLocations.Parts,null,null,SearchContext.Part, SearchContext.MatchingPart)},


                { SearchContext.Tool, new EntitySearchContext(SearchContext.Tool, "Nr", new DxSearchDataSourceProvider(), ReportTreeLocations.Tools) },

                { SearchContext.ToolList, new EntitySearchContext(SearchContext.ToolList, "Nr", new DxSearchDataSourceProvider(), ReportTreeLocations.ToolLists) },

                { SearchContext.Machine, new EntitySearchContext(SearchContext.Machine, "Nr", new DxSearchDataSourceProvider(), string.Empty, browsingContext: SearchContext.NONE) },
                { SearchContext.NCFolder, new EntitySearchContext(SearchContext.NCFolder, "Nr", new DxSearchDataSourceProvider(), ReportTreeLocations.NCFolderList) },
                { SearchContext.NCFolderByFolder, new EntitySearchContext(SearchContext.NCFolderByFolder, "Nr", new DxSearchDataSourceProvider(), ReportTreeLocations.NCFolderList,null,null,SearchContext.NONE) },
                { SearchContext.NCFolderByFile, new EntitySearchContext(SearchContext.NCFolderByFile, "Nr", new DxSearchDataSourceProvider(), ReportTreeLocations.NCFileList,"NCFoldersObjectsFilesNr",null,SearchContext.NCFolder) },
                { SearchContext.Job, new EntitySearchContext(SearchContext.Job, "Id", new DxSearchDataSourceProvider(), ReportTreeLocations.PCSJobs, customColumnFormats: new CustomColumnFormat[] { new CustomColumnFormat("PrepDate", "G"), new CustomColumnFormat("EndDate", "G") }) },
                { SearchContext.ToolDuplo, new EntitySearchContext(SearchContext.ToolDuplo, "Id", new DxSearchDataSourceProvider(), ReportTreeLocations.PCSDuplos, customColumnFormats: new CustomColumnFormat[] { new CustomColumnFormat("ToolLife", "{0:p0}"), new CustomColumnFormat("WarningThreshold", "{0:p0}") })},
                { SearchContext.Commission, new EntitySearchContext(SearchContext.Commission, "Nr", new DxSearchDataSourceProvider(),ReportTreeLocations.Commissions,null, WTEntities.Commission.CommissionsToActionsValueMapper.Instance,SearchContext.NONE)},

            };

        /// <summary>
        /// Returns the same EntitySearchContext object on every call for a given context, so any
        /// state it carries persists between searches. For example, Tool returns the entry keyed on
        /// Nr with the Tools report location.
        /// </summary>
        public EntitySearchContext GetEntitySearchContext(SearchContext context)
        {
            if (AvailableSearchContexts.TryGetValue(context, out var res))
            { return res; }
            // Contexts absent from the table, such as SearchContext.NONE, end here with
            // WTWrongArgumentsException rather than returning null.
            throw new WTWrongArgumentsException($"Error! {nameof(DXEntitySearchContextProvider)}: EntitySearchContext for {context} is not found");
        }

    }


}
