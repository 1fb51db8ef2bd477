using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.Controls;
using GalviDex.Shared;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform.Search
{
    /// <summary>
    /// Search form for the classes (table Classes); DataChanged hands over the Nr of the chosen
    /// class. One form is shared until it is disposed.
    /// </summary>
    [WTLanguageInfo("WT")]
    [SkinInfo(SkinIds.Tooling)]
    public class ClassSearch : WTGenericSearchFormBase
    {
        /// <summary>
        /// The one shared form; GetInstance makes a new one once it is disposed.
        /// </summary>
        private static ClassSearch instance;
        private WTClassesDataGridView dgv_Classes;

        protected override WTDataBoundDataGridViewBase dgv_Entities
        {
            get { return dgv_Classes; }
            // Only a WTClassesDataGridView is kept; any other grid sets the field to null.
            set { dgv_Classes = value as WTClassesDataGridView; }
        }

        protected override string ReportTreeLocation => ReportTreeLocations.Classes;

        protected override SearchContext BrowsingEntityType => SearchContext.Class;

        /// <summary>
        /// The Nr of the current row, matching the grid's ValueMember "Nr".
        /// </summary>
        protected override object SelectedValue => dgv_Classes.CurrentClassNr;

        public static ClassSearch GetInstance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new ClassSearch();
            return instance;
        }

        /// <summary>
        /// Outside derived classes the form is only obtained through GetInstance.
        /// </summary>
        protected ClassSearch()
        {
            InitializeComponent();
            // The class name is searched with * and ? as wildcards.
            Load += (_, __) => txtFilter.Criterion = dgv_Classes.DVCriteriaSet.AddCriterion(new StringTextCriterion("Name", "*", "?"));
        }

        protected override void Print()
        {
            WTPrint.Print(WTDP, WTPrint.FillIdList(WTDP, dgv_Entities), ReportTreeLocation);
        }

        private void InitializeComponent()
        {
            dgv_Classes = new WTClassesDataGridView();
            var dgvPanel = new Panel();
            WTViewContainer.SuspendLayout();
            SuspendLayout();

            cmtFilter.Location = new Point(12, 15);
            txtFilter.Location = new Point(70, 11);
            txtFilter.Size = new Size(392, 20);
            btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearch.Location = new Point(468, 8);
            btnSearch.Size = new Size(80, 23);
            btnOK.Location = new Point(291, 364);
            btnEsc.Location = new Point(376, 364);
            btnDetails.Location = new Point(462, 364);
            lbl_Counter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbl_Counter.Location = new Point(303, 380);
            Titlebar.Size = new Size(556, 24);
            WTViewContainer.Size = new Size(556, 332);

            dgv_Classes.AllowUserToAddRows = false;
            dgv_Classes.AllowUserToDeleteRows = false;
            dgv_Classes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_Classes.Columns.AddRange(
                new DataGridViewTextBoxColumn { Name = "colNr", DataPropertyName = "Nr", Visible = false },
                new DataGridViewTextBoxColumn { Name = "colName", DataPropertyName = "Name", HeaderText = "Name", Tag = "/T" },
                new DataGridViewTextBoxColumn { Name = "colComment", DataPropertyName = "Comment", HeaderText = "Comment", Tag = "/T" });
            dgv_Classes.Dock = DockStyle.Fill;
            dgv_Classes.Name = "dgv_Classes";
            dgv_Classes.ReadOnly = true;
            dgv_Classes.RowHeadersVisible = false;
            dgv_Classes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_Classes.ValueMember = "Nr";

            dgvPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvPanel.Controls.Add(dgv_Classes);
            dgvPanel.Location = new Point(8, 39);
            dgvPanel.Size = new Size(540, 292);
            WTViewContainer.Controls.Add(dgvPanel);

            ClientSize = new Size(558, 406);
            MinimumSize = new Size(352, 406);
            Name = "ClassSearch";
            Text = "Search for classes";
            WTViewContainer.ResumeLayout(false);
            WTViewContainer.PerformLayout();
            ResumeLayout(false);
        }
    }
}
