/*
 * Builds a deferred loader for a search grid. GetDataSourceFunc merges any named parameters into
 * the parameters kept from earlier calls and picks an SQL query for the requested SearchContext.
 * It returns a function that fills a data table from that query when invoked. The query text is
 * fixed at the time of the call, and the database is read only when the returned function runs.
 * ResetParameters clears the remembered parameters, so callers that want a fresh filter call it
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Search
{
    public class DxSearchDataSourceProvider : ISearchDataSourceProvider
    {
        /// <summary>
        /// These parameters are remembered between calls, so a parameter that is not passed keeps
        /// the value from an earlier call until ResetParameters clears it.
        /// </summary>
        private DxSearchParameters dxSearchParameters;
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These queries take no search parameters. The two NCFolder entries use the user id that
        /// is current when the type is first initialized.
        /// </summary>
        private static readonly Dictionary<SearchContext, string> SimpleSearchQueries
            = new Dictionary<SearchContext, string>()
            {
                {SearchContext.NCFolderByFolder,WTDataProvider.WTDP.GetQuery.DX_NCFolders(WTTechApplication.appUser.AppUserId)},
                {SearchContext.NCFolderByFile, WTDataProvider.WTDP.GetQuery.DX_FolderFiles(WTTechApplication.appUser.AppUserId) },
                {SearchContext.Job, WTDataProvider.WTDP.GetQuery.DX_Jobs }
            };


        public ISearchDataSourceProvider ResetParameters()
        {
            // Returns this so the reset can be chained directly into GetDataSourceFunc.
            dxSearchParameters = default(DxSearchParameters);
            return this;
        }

        public Func<object> GetDataSourceFunc(SearchContext dataSourceContext, params KeyValuePair<string, object>[] parameters)
        {
            // With no parameters, or with a null array, the stored parameters are reused
            // unchanged.
            var hasParameters = parameters != null && parameters.Length > 0;

            // Each field takes the passed value when its key is present, even if that value is
            // null, and keeps the stored value otherwise. For example, passing only ToolNr=5 after
            // an earlier PartId=7 yields ToolNr 5 with PartId still 7.
            dxSearchParameters = hasParameters ? 
                new DxSearchParameters(TryGetParameterValue("MatClassNr", out var matClassNr) ? matClassNr : dxSearchParameters.MatClassNr,
                TryGetParameterValue("ToolNr", out var toolNr) ? toolNr : dxSearchParameters.ToolNr,
                TryGetParameterValue("ListNr", out var listNr) ? listNr : dxSearchParameters.ListNr,
                TryGetParameterValue("PartId", out var partId) ? partId : dxSearchParameters.PartId,
                TryGetParameterValue("NCFolderNr", out var ncFolderNr) ? ncFolderNr : dxSearchParameters.NCFolderNr,
                TryGetParameterValue("SiteNr", out var siteNr) ? siteNr : dxSearchParameters.SiteNr,
                TryGetParameterValue("OwnerNr", out var ownerNr) ? ownerNr : dxSearchParameters.OwnerNr) : dxSearchParameters;

            string paramsString = hasParameters ? $" with parameters: {string.Join(", ", parameters.Select((kv)=> $"'{kv.Key}':{kv.Value}"))}" : "";
            log.Debug($"Requesting a datasource for {dataSourceContext} with changed parameters: {paramsString}");
            log.Debug($"Calculated parameters: {dxSearchParameters}");

            string query;
            // Both matching-part contexts use the part query with an extra filter, built from an
            // empty match code criterion with All set to false.
            if (dataSourceContext.IsOneOf(SearchContext.MatchingPart, SearchContext.MatchingPartForTool))
            {
                var filterString = new MatchCodeCriterion("") { All = false };
                filterString.Set("");

                query = WTDataProvider.WTDP.GetQuery.DX_Parts(dxSearchParameters, $" ({filterString.FilterString})");
            }
            else
            {
                switch (dataSourceContext)
                {
                    case SearchContext.Part:
                        query =  WTDataProvider.WTDP.GetQuery.DX_Parts(dxSearchParameters);
                        break;
                    case SearchContext.Tool:
                        query = WTDataProvider.WTDP.GetQuery.DX_Tools(dxSearchParameters);
                        break;
                    case SearchContext.ToolList:
                        query = WTDataProvider.WTDP.GetQuery.DX_ToolLists(dxSearchParameters);
                        break;
                    case SearchContext.Machine:
                        query =  WTDataProvider.WTDP.GetQuery.DX_Machines(dxSearchParameters);
                        break;
                    case SearchContext.ToolDuplo:
                        query =  WTDataProvider.WTDP.GetQuery.DX_ToolDuplos(dxSearchParameters);
                        break;
                    case SearchContext.Commission:
                        query =  WTDataProvider.WTDP.GetQuery.DX_Commissions(dxSearchParameters);
                        break;
                    case SearchContext.NCFolder:
                        query =  WTDataProvider.WTDP.GetQuery.DX_NCFolders(WTTechApplication.appUser.AppUserId, dxSearchParameters);
                        break;

                    default:
                        // A context that is in neither the switch nor SimpleSearchQueries throws
                        // here, before any data is read.
                        if (!SimpleSearchQueries.TryGetValue(dataSourceContext, out query))
                        {
                            throw new NotImplementedException($"Haven't found search query for {dataSourceContext}{paramsString}");
                        }
                        break;
                }
            }
            // The closure captures the query string, so later parameter changes do not affect a
            // function that has already been handed out.
            return () => WTDataProvider.GetDefaultInstance().FillDataTable(query);

            // Keys are matched exactly and case-sensitively, and when a key appears more than once
            // the first occurrence wins.
            bool TryGetParameterValue(string paramKey, out object paramValue)
            {
                var hasParam = parameters.Any((kv) => kv.Key == paramKey);
                paramValue = hasParam ? parameters.First((kv) => kv.Key == paramKey).Value : null;
                return hasParam;
            }
        }
    }
}
