/*
 * Reads revision data for models that have revisions. It runs SQL built from the table name, field
 * name and ID that the model supplies, and turns state numbers into display names from a cached
 * RCStates lookup. Each method with "Last" in its name first fetches the newest revision's state
 * and then passes it to GetRevisionStateName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;
using GalviDex.Models.DataModels;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Utils;

namespace GalviDex.Platform.Business.BusinessService
{
    public class RevisionService : BaseBusinessService
    {
        /// <summary>
        /// The state names are loaded from RCStates on first use and then cached for the whole
        /// process, keyed by state ID.
        /// </summary>
        private static readonly Lazy<Dictionary<int, string>> LazyRCStateNames = new Lazy<Dictionary<int, string>>(() =>
        {
            return new RCStates().LoadData().ToDictionary(state => state.ID, state => state.Name);
        });

        public RevisionStates GetLastRevisionState(IRevisionedDataModel revisionedDataModel)
        {
            // Reads ChangeToState from the highest Revision. When there are no rows, ExecuteScalar
            // returns null and the result falls back to Edit.
            return (RevisionStates)Convert.ToInt32(WTDP.ExecuteScalar(String.Format("SELECT TOP 1 ChangeToState AS State FROM {0} WHERE {1}={2} ORDER BY Revision DESC;", revisionedDataModel.RevisionsTableName, revisionedDataModel.RevisionEntityFieldName, revisionedDataModel.ID)) ?? RevisionStates.Edit);
        }
        public string GetRevisionStateName(RevisionStates revisionState)
        {
            string name;
            // An ID that has no name gives an empty string, not an exception.
            return LazyRCStateNames.Value.TryGetValue((int)revisionState, out name) ? name : string.Empty;
        }

        public string GetLastRevisionStateName(IRevisionedDataModel revisionedDataModel)
        {
            return GetRevisionStateName(GetLastRevisionState(revisionedDataModel));
        }

        public string GetLastRevisionStateAbbreviation(IRevisionedDataModel revisionedDataModel)
        {
            var name = GetRevisionStateName(GetLastRevisionState(revisionedDataModel));
            // Keeps only the first letter, in upper case, so a name starting with "e" gives "E".
            // An empty name gives an empty string.
            return (!string.IsNullOrEmpty(name)) ? name.Substring(0, 1).ToUpperInvariant() : string.Empty;
        }

        public int GetMaxRevision(IRevisionedDataModel revisionedDataModel)
        {
            var cmd = string.Format(@"SELECT Max(Revision) AS MaxRevision FROM {1} WHERE {0}={2} GROUP BY {0};", revisionedDataModel.RevisionEntityFieldName, revisionedDataModel.RevisionsTableName, revisionedDataModel.ID);
            // When the entity has no revision rows, the null result falls back to 1.
            return Convert.ToInt32(WTDP.ExecuteScalar(cmd) ?? 1);
        }
    }
}
