using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Properties;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Controls.Search;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform.Search
{
    /// <summary>
    /// The search of an EntitySearchContext: a grid over the rows of the context's data source,
    /// filtered by the text in every text column, by the context's persistent criteria and by
    /// explicit column filters. Plug-in controls that report name/value pairs (IDataSelector of
    /// KeyValuePair) hand their values to the data source as parameters and reload it. In Browse
    /// mode the chosen key is handed on and the search stays open; otherwise it closes after the
    /// choice.
    /// </summary>
    [WTLanguageInfo("WT")]
    [SkinInfo(SkinIds.Tooling)]
    public class DXSearchForm : WTGenericSearchFormBase, IDXSearch
    {
        private readonly EntitySearchContext context;
        private SourceGrid dgv = new SourceGrid();
        private readonly Panel dataPanel = new Panel();
        private readonly FlowLayoutPanel pluginPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private IDXSearchPreviewPanel previewPanel;
        private EventHandler cancelled;
        private bool valueShown;

        protected override WTDataBoundDataGridViewBase dgv_Entities
        {
            get { return dgv; }
            set { dgv = value as SourceGrid; }
        }

        public DXSearchForm(EntitySearchContext context)
        {
            this.context = context;
            context.DataSourceProvider.ResetParameters();
            // A plug-in value may be a function (e.g. of the active entity); it is read at each load.
            dgv.Source = () => context.DataSourceProvider.GetDataSourceFunc(context.DataSourceContext,
                parameters.Select(p => new KeyValuePair<string, object>(p.Key, p.Value is Func<object> f ? f() : p.Value)).ToArray())() as DataTable;
            dgv.ValueMember = context.KeyFieldName;
            InitializeComponent();
            btnDetails.Visible = context.BrowsingContext != SearchContext.NONE;
            Cancelled += (sender, e) => cancelled?.Invoke(sender, e);
        }

        public SearchContext SearchContext => context.Context;

        public Form Form => this;

        public bool ModalView { get; set; }

        public string InitialSearchText { get; set; }

        event EventHandler IDataSelectorDialog.Cancelled
        {
            add { cancelled += value; }
            remove { cancelled -= value; }
        }

        public event EventHandler MdiModeSwitchRequested;

        protected override string ReportTreeLocation => context.ReportTreeLocation;

        protected override SearchContext BrowsingEntityType => context.BrowsingContext;

        /// <summary>
        /// Modal when ModalView is set; otherwise a child of mdiParent, or a window of its own
        /// when mdiParent is null.
        /// </summary>
        public void DisplayThis(Form mdiParent)
        {
            if (ModalView)
            {
                ShowDialog();
                return;
            }
            if (MdiParent != mdiParent)
            {
                if (mdiParent == null)
                    DropMdiWindowManagerHandlers();
                MdiParent = mdiParent;
            }
            this.ShowAndBringToFront();
        }

        public IDXSearch SetupPluginControlSources(params Func<Control[]>[] pluginControlSources)
        {
            foreach (var control in pluginControlSources.SelectMany(source => source()))
            {
                pluginPanel.Controls.Add(control);
                // The row criteria of a filter control (its Criteria set) join those of the search; the
                // catalog's owner goes to the data source as a parameter (its rows have no OwnerNr column).
                if (!(control is CatalogFilterControl) && control.GetType().GetField("Criteria")?.GetValue(control) is ICriterion criteria)
                    dgv.DVCriteriaSet.AddCriterion(criteria);
                if (control is IDataSelector<KeyValuePair<string, object>> selector)
                    selector.DataChanged += (_, e) =>
                    {
                        parameters[e.Value.Key] = e.Value.Value;
                        if (dgv.DT != null)
                            DoSearch();
                    };
            }
            return this;
        }

        /// <summary>
        /// Hands the value to the plug-in control of that name (its SetData).
        /// </summary>
        public IDXSearch SetPluginControlValue(string pluginControlName, object value)
        {
            ((dynamic)pluginPanel.Controls[pluginControlName]).SetData(value);
            return this;
        }

        public void SetupPreviewPanel(IDXSearchPreviewPanel previewPanel)
        {
            this.previewPanel = previewPanel;
            previewPanel.Panel.Dock = DockStyle.Right;
            dataPanel.Controls.Add(previewPanel.Panel);
        }

        /// <summary>
        /// Each filter is a text pattern (* and ? as wildcards) for its column.
        /// </summary>
        public void SetExplicitColumnFilters(params (string filterToApply, string columnName)[] columnFilterSources)
        {
            foreach (var (filterToApply, columnName) in columnFilterSources)
                dgv.DVCriteriaSet.AddCriterion(new StringTextCriterion($"[{columnName}]")).Set(filterToApply);
            if (dgv.DT != null)
                Filter();
        }

        /// <summary>
        /// The text criterion needs the columns of the data, so it is made at the first filtering.
        /// </summary>
        protected override void Filter()
        {
            if (txtFilter.Criterion == null && dgv.DT != null)
            {
                var textColumns = dgv.DT.Columns.Cast<DataColumn>().Where(c => c.DataType == typeof(string)).Select(c => $"[{c.ColumnName}]").ToArray();
                if (!string.IsNullOrEmpty(context.PersistentCriteria))
                    dgv.DVCriteriaSet.AddCriterion(new FixedCriterion(context.PersistentCriteria));
                if (textColumns.Length > 0)
                {
                    txtFilter.Criterion = dgv.DVCriteriaSet.AddCriterion(new MultiStringCriterion("Text", "*", "?", textColumns));
                    txtFilter.EnforceText(InitialSearchText ?? "");
                }
            }
            base.Filter();
            if (!valueShown && context.Mode == SearchMode.Browse && context.Value != null)
            {
                valueShown = true;
                dgv.SelectedValue = Convert.ChangeType(context.Value, dgv.DT.Columns[context.KeyFieldName].DataType);
            }
        }

        protected override void btnOK_ClickedProc()
        {
            if (context.Mode == SearchMode.Browse)
                ChangeData();
            else
                base.btnOK_ClickedProc();
        }

        protected override void DGV_Selection_Changed(DataGridView dgv)
        {
            base.DGV_Selection_Changed(dgv);
            previewPanel?.PossibleNeedRedraw?.Invoke(new SearchValueEventArgs<object>(SelectedValue));
        }

        protected override void SetupPrintAccess()
        {
            if (string.IsNullOrEmpty(ReportTreeLocation))
                Titlebar.Print = false;
            else
                base.SetupPrintAccess();
        }

        protected override void Print()
        {
            var ids = WTPrint.FillIdList(WTDP, dgv, context.PrintKeyFieldName, false);
            WTPrint.Print(WTDP, context.IdsToPrintIdsMapper.Map(ids).ToList(), ReportTreeLocation);
        }

        private void InitializeComponent()
        {
            var btnMdiMode = DXSearchHelpers.GetDxCommandButton("btnMdiMode", cmono.TwoDocuments_24x24);
            WTViewContainer.SuspendLayout();
            SuspendLayout();

            cmtFilter.Location = new Point(12, 15);
            txtFilter.Location = new Point(70, 11);
            txtFilter.Size = new Size(362, 20);
            btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearch.Location = new Point(438, 8);
            btnSearch.Size = new Size(80, 23);
            btnMdiMode.Location = new Point(524, 8);
            btnMdiMode.Click += (_, __) => MdiModeSwitchRequested?.Invoke(this, EventArgs.Empty);
            btnOK.Location = new Point(291, 364);
            btnEsc.Location = new Point(376, 364);
            btnDetails.Location = new Point(462, 364);
            Titlebar.Size = new Size(556, 24);
            WTViewContainer.Size = new Size(556, 332);

            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AutoGenerateColumns = true;
            dgv.Dock = DockStyle.Fill;
            dgv.Name = "dgv_Entities";
            dgv.ReadOnly = true;
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.DataBindingComplete += (_, __) =>
            {
                foreach (var format in context.CustomColumnFormats.Where(f => dgv.Columns.Contains(f.FieldName)))
                {
                    // "{0:p0}" as a cell format is "p0".
                    var cellFormat = format.FormatString.Trim('{', '}');
                    dgv.Columns[format.FieldName].DefaultCellStyle.Format = cellFormat.StartsWith("0:") ? cellFormat.Substring(2) : cellFormat;
                }
            };

            dataPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataPanel.Controls.Add(dgv);
            dataPanel.Controls.Add(pluginPanel);
            dataPanel.Location = new Point(8, 39);
            dataPanel.Size = new Size(540, 292);
            WTViewContainer.Controls.Add(dataPanel);
            WTViewContainer.Controls.Add(btnMdiMode);

            ClientSize = new Size(558, 406);
            MinimumSize = new Size(352, 406);
            Name = "DXSearchForm";
            Text = context.Context.ToString();
            WTViewContainer.ResumeLayout(false);
            WTViewContainer.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// The grid of the search: its rows come from the search's data source.
        /// </summary>
        private class SourceGrid : WTDGVCriteriaSetDataGridViewSimple
        {
            public Func<DataTable> Source;

            public override void LoadData(WTDataProvider wtdp = null)
            {
                if (!DataLoadSuspended)
                    LoadData(Source());
            }
        }

        /// <summary>
        /// A filter expression that always applies.
        /// </summary>
        private class FixedCriterion : Criterion
        {
            public FixedCriterion(string filterExpression) : base(filterExpression) { }

            public override bool HasValue => true;

            public override string FilterString => $"({Name})";
        }
    }
}
