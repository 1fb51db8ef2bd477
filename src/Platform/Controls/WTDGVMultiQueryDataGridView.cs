/*
 * Grid whose filtering re-runs the criteria set's SQL query against the default data provider
 * rather than hiding rows in memory. It keeps the user's position and the current sort order
 * across the reload.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.Configuration;
using GalviDex.Base.OleDb;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Shared.UIConstants;
using static GalviDex.Shared.SQLConstants;

namespace GalviDex.Platform.Controls
{
    public class WTDGVMultiQueryDataGridView : WTDGVCriteriaSetDataGridView
    {
        private readonly static Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override int FilterRows(System.Predicate<DataGridViewRow> rowVisible)
        {
            // While filtering is suspended, the method returns the row count from before the call
            // unchanged.
            Counter = DS?.Count ?? 0;
            if ( !DataFilterSuspended )
            {
                // DS is cleared first so that a null after loading means the query produced no
                // data.
                DS = null;
                SaveDataListPosition();
                OnFiltering();
                LoadData(((DGVQueryBaseCriteriaSet)CriteriaSet).Query);
                if ( DS == null ) return 0;
                // Reloaded data loses its sort, so SortBy is applied again before the position is
                // restored.
                if ( SortBy.Length > 0 ) DS.Sort = SortBy;
                RestoreDataListPosition();
                Counter = DS.Count;
                log.Debug("Filtered {0} rows", Counter);
            }
            return Counter;
        }

        protected virtual void LoadData(string query)
        {
            // The result goes to the inherited LoadData overload, which FilterRows relies on to
            // set DS.
            LoadData(WTDataProvider.GetDefaultInstance().FillDataTable(query));
        }

        /// <summary>
        /// Empty, so a plain reload loads nothing; data arrives only through FilterRows.
        /// </summary>
        public override void LoadData(WTDataProvider wtdp = null)
        {
        }
    }
}
