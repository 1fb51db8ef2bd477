/*
 * Supplies shared behaviour for search dialogs: a filter box whose Enter key or search button runs
 * DoSearch, a "current / total" row counter, and a Details button that requests browsing of the
 * selected entity. The derived WTGenericSearchFormBase colours the search button red while the
 * criteria have changed and resets it once filtering completes. It also makes each search reload
 * data before filtering.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;

namespace GalviDex.Base.UI.Search
{
    public partial class WTGenericSearchFormBaseNew : WTSearchForm
    {
        static readonly NLog.Logger log = NLog.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        int _RecordsCounter;
        int _AllRecordsCounter;
        /// <summary>
        /// Setting either counter redraws the label with both values, so row 5 of 20 shows "5 /
        /// 20".
        /// </summary>
        protected int RecordsCounter
        {
            get { return _RecordsCounter; }
            set { _RecordsCounter = value; SetCounter(value, AllRecordsCounter); }
        }
        protected int AllRecordsCounter
        {
            get { return _AllRecordsCounter; }
            set { _AllRecordsCounter = value; SetCounter(RecordsCounter, value); }
        }

        /// <summary>
        /// Redraw Counter
        /// </summary>
        void SetCounter(int records, int allRecords)
        {
            lbl_Counter.Text = string.Format("{0} / {1}", records, allRecords);
        }

        protected const int DataAreaPadding = 6;

        protected WTGenericSearchFormBaseNew()
        {
            // Must come first, because the handlers below attach to txtFilter, which
            // InitializeComponent creates.
            InitializeComponent();
            txtFilter.EnterPressed += btnSearch_Click;
            txtFilter.Validated += txtFilter_Validated;
            Activated += WTGenericSearchForm_Activated;
        }

        /// <summary>
        /// Changes the appearance of the filter to signal if the filter is valid or not
        /// </summary>
        protected virtual void DisplayFilterValidity(bool invalidate)
        {
            btnSearch.ForeColor = invalidate
                ? Color.Red
                : SystemColors.ControlText;
        }

        void WTGenericSearchForm_Activated(object sender, EventArgs e)
        {
            ActiveControl = txtFilter;
        }

        void txtFilter_Validated(object sender, EventArgs e)
        {
            // Keeps the last validated filter text in the static gTS state.
            WTSearchFormBase.gTS.SelFilter = txtFilter.Text;
        }

        void btnSearch_Click(object sender, System.EventArgs e)
        {
            DoSearch();
        }

        protected virtual void DoSearch() { Filter(); }

        protected void btnDetails_Click(object sender, EventArgs e)
        {
            RequestEntityBrowse();
        }

        protected override void DGV_Selection_Changed(DataGridView dgv)
        {
            // Y is -1 when there is no current cell, which shows 0; otherwise the zero-based row
            // index becomes one-based, so index 4 shows 5.
            var rowIndex = dgv.CurrentCellAddress.Y;
            if (rowIndex > -1)
                RecordsCounter = rowIndex+1;
            else RecordsCounter = 0;
        }

        protected override void DgvCounterChanged()
        {
            AllRecordsCounter = dgv_Entities.Counter;
        }

        protected override void SetupAccess()
        {
            base.SetupAccess();
            // Ties btnDetails to isItemSelectedEnabler in addition to the base access setup.
            SetupAccessForControls(isItemSelectedEnabler, btnDetails);
        }

        protected virtual Control DataAreaControl { get { return dgv_Entities; } }

        protected void btnEsc_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Layout hook for subclasses; the base version does nothing.
        /// </summary>
        protected virtual void UpdateDataHeightToParent() { }

        protected void btnDetails_LocationChanged(object sender, EventArgs e)
        {
        }

        protected virtual void UpdateDataWidthToParent() { }
    }

    public class WTGenericSearchFormBase : WTGenericSearchFormBaseNew
    {
        static readonly NLog.Logger log = NLog.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        protected WTGenericSearchFormBase()
        {
        }

        void DVCriteriaSet_FilterChanged(object sender, EventArgs e)
        {
            DisplayFilterValidity(true);
        }

        void dgv_Entities_FilteringCompleted(object sender, EventArgs e)
        {
            DisplayFilterValidity(false);
        }

        protected override void LoadDataSources()
        {
            // The handlers are attached before base.LoadDataSources so they are in place before
            // loading starts. dgv_Entities must be a WTDGVCriteriaSetDataGridView, or reading
            // DVCriteriaSet throws.
            dgv_Entities.FilteringCompleted += dgv_Entities_FilteringCompleted;
            (dgv_Entities as WTDGVCriteriaSetDataGridView).DVCriteriaSet.FilterChanged += DVCriteriaSet_FilterChanged;
            base.LoadDataSources();
        }

        protected override void DoSearch()
        {
            // Reloads from WTDP first, so Filter runs on fresh data.
            dgv_Entities.LoadData(WTDP);
            Filter();
        }
    }
}
