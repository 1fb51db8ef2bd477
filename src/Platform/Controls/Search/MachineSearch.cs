/*
 * A Windows Forms search dialog that lists machines from the Machines table in a grid and narrows
 * the list with a name filter. GetInstance keeps one live form, creating a new one only when none
 * exists or the old one is disposed, and stores the caller's context on every call. On Load, in
 * Filter and in SetActiveValues that context decides three things: which query fills the grid,
 * which stored machine key is highlighted, and whether a grid selection is written back. In tool
 * context a DataChanged event stores the chosen machine number and, depending on that machine's
 * DisableTools and DisableToolLists flags, copies it into the user's tool and tool-list machine
 * selections.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Base.UI.Controls;
using GalviDex.Database;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform.Controls.Search
{
    [WTLanguageInfo("WT")]
    [SkinInfo(SkinIds.Tooling)]
    public class MachineSearch : WTGenericSearchFormBase
    {
        #region class fields
        /// <summary>
        /// Read on Load, in Filter and in SetActiveValues, so GetInstance must set it before the
        /// form loads.
        /// </summary>
        private EntityContext CallingContext;
        //singleton support
        private static MachineSearch instance;
        #endregion
       
        #region Design survived class fields
        //Required designer variable.
        private System.ComponentModel.IContainer components = null;
        protected WTMachinesDataGridView dgv_Machines;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colRem;
        protected Panel dgvPanel;
        protected override WTDataBoundDataGridViewBase dgv_Entities
        {
            get { return dgv_Machines;}
            set { dgv_Machines = value as WTMachinesDataGridView;}
        }
        #endregion Design survived class fields

        protected override string ReportTreeLocation => ReportTreeLocations.MachineTypes;
        
        protected override SearchContext BrowsingEntityType => SearchContext.Machine;


        /// <summary>
        /// The context is overwritten on every call, so a later caller changes how an already shown
        /// form behaves on its next Load, Filter or selection.
        /// </summary>
        public static MachineSearch GetInstance(EntityContext callingContext)
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new MachineSearch();
            }

            instance.CallingContext = callingContext; //save the calling context
            return instance;
        }
        
        /// <summary>
        /// Protected, so only subclasses can construct the form directly; other callers go through
        /// GetInstance.
        /// </summary>
        protected MachineSearch()
        {
            InitializeComponent();

            Load += MachineSearchForm_Load;

            // The event value is used directly as the machine number.
            DataChanged += (_, e) =>
            {
                SetActiveValues(e.ValueAsInt);
            };
        }

        /// <summary>
        /// Outside tool context nothing is stored, so a grid selection changes neither
        /// SelectedEntity nor the user selections.
        /// </summary>
        private void SetActiveValues(int selectedMachineNr)
        {
            if (CallingContext != EntityContext.Tool)
            {
                return;
            }

            SelectedEntity<Machine>.KeyValue = selectedMachineNr;

            // Falls back to machine 0 if KeyValue reads back null.
            MachineBase machinBase = new MachineBase(WTDP, SelectedEntity<Machine>.KeyValue ?? 0);
            // Loads only the two flags that the checks below need.
            machinBase.FillSomeData(new [] {"DisableTools", "DisableToolLists"});

            // For example, a machine with DisableTools true and DisableToolLists false updates
            // only SelMachineNrL.
            if (!machinBase.DisableTools)
            {
                AppUserSel.SelMachineNrT = SelectedEntity<Machine>.KeyValue;
            }
            if (!machinBase.DisableToolLists)
            {
                AppUserSel.SelMachineNrL = SelectedEntity<Machine>.KeyValue;
            }
        }

        #region form events
        private void MachineSearchForm_Load(object sender, EventArgs e)
        {
            // Returns early in the designer so no database query runs there.
            if (IsDesignMode)
            {
                return;
            }

            // ring them up...
            dgv_Machines.SQL = CallingContext == EntityContext.Tool ? "SELECT Nr, Name, Rem FROM Machines WHERE DisableTools = 0 ORDER BY Name;" : "SELECT Nr, Name, Rem FROM Machines ORDER BY Name";
            // The query set just above replaces the designer's unordered one. In tool context it
            // keeps only machines whose DisableTools is 0, and it sorts by Name.
            dgv_Machines.LoadData();

            // Binds the filter text box to a criterion in the grid's criteria set once the rows
            // are loaded.
            InitializeCriteria();

            // find the act tool editing... in the list
            if (CallingContext == EntityContext.Tool)
            {
                // for tool editing we should show the machine selection from tool's details
                if (SelectedEntity<Machine>.KeyValue != null)
                    dgv_Machines.SelectMachineInList((int)SelectedEntity<Machine>.KeyValue);
            }
            else
            {
                // When the stored key is null, no row is highlighted on load.
                if (ActiveEntity<Machine>.KeyValue != null)
                    dgv_Machines.SelectMachineInList((int)ActiveEntity<Machine>.KeyValue);
            }
        }

        #endregion

        #region private methods

        private void InitializeCriteria()
        {
            // The text box's Criterion becomes the criterion added on the Name column, so text
            // typed into it filters the grid by name.
            txtFilter.Criterion = dgv_Machines.DVCriteriaSet.AddCriterion(new StringTextCriterion("Name", "*", "?"));
        }
        #endregion
    
        #region protected/public override methods
        /// <summary>
        /// The value returned to the caller is the machine number of the grid's current row.
        /// </summary>
        protected override object SelectedValue => dgv_Machines.CurrentMachineNr;

        /// <summary>
        /// After filtering, the machine chosen on load (the tool's selected one in tool context,
        /// otherwise the active one) is highlighted again when one is set; with none, the
        /// grid keeps its own selection.
        /// </summary>
        protected override void Filter()
        {
            base.Filter();
            int? machineNr = CallingContext == EntityContext.Tool ? SelectedEntity<Machine>.KeyValue : ActiveEntity<Machine>.KeyValue;
            if (machineNr.HasValue)
            {
                dgv_Machines.SelectMachineInList(machineNr.Value);
            }
        }
     
        #endregion

        #region Print

        protected override void Print()
        {
            // Collects the ids from the grid (dgv_Entities resolves to dgv_Machines) and prints
            // them under the machine-type report location.
            WTPrint.Print(WTDP, WTPrint.FillIdList(WTDP, dgv_Entities), ReportTreeLocation);
        }

        #endregion

        #region InitializeComponent & Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer sets the grid's ValueMember to Nr. The SQL assigned here is replaced on
        /// Load.
        /// </summary>
        private void InitializeComponent()
        {
            var wtDataGridViewCellStyle1 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
            var wtDataGridViewCellStyle2 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            var wtDataGridViewCellStyle3 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
            this.dgv_Machines = new GalviDex.Platform.Controls.WTMachinesDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvPanel = new System.Windows.Forms.Panel();
            this.WTViewContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Machines)).BeginInit();
            this.dgvPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(462, 364);
            this.btnDetails.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
            this.btnDetails.TabIndex = 4;
            // 
            // cmtFilter
            // 
            this.cmtFilter.Location = new System.Drawing.Point(12, 15);
            this.cmtFilter.TabIndex = 0;
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(70, 11);
            this.txtFilter.Size = new System.Drawing.Size(392, 20);
            this.txtFilter.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(468, 8);
            this.btnSearch.Size = new System.Drawing.Size(80, 23);
            this.btnSearch.TabIndex = 2;
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(376, 364);
            this.btnEsc.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(291, 364);
            this.btnOK.TabIndex = 5;
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Counter.Location = new System.Drawing.Point(303, 380);
            this.lbl_Counter.Size = new System.Drawing.Size(19, 13);
            this.lbl_Counter.TabIndex = 8;
            // 
            // btnPrint
            // 
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.Location = new System.Drawing.Point(12, 416);
            this.btnPrint.TabIndex = 7;
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Print = true;
            this.Titlebar.Size = new System.Drawing.Size(556, 24);
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.dgvPanel);
            this.WTViewContainer.Size = new System.Drawing.Size(556, 332);
            this.WTViewContainer.Controls.SetChildIndex(this.dgvPanel, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.btnSearch, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.txtFilter, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.cmtFilter, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.btnPrint, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.lbl_Counter, 0);
            // 
            // dgv_Machines
            // 
            this.dgv_Machines.AllowUserToAddRows = false;
            this.dgv_Machines.AllowUserToDeleteRows = false;
            this.dgv_Machines.AllowUserToResizeColumns = false;
            wtDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            wtDataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle1.Format = "G";
            wtDataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Machines.AlternatingRowsDefaultCellStyle = wtDataGridViewCellStyle1;
            this.dgv_Machines.AutoFilter = false;
            this.dgv_Machines.AutoGenerateColumns = false;
            this.dgv_Machines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgv_Machines.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv_Machines.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgv_Machines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Machines.ColumnHeadersVisible = false;
            this.dgv_Machines.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colRem});
            this.dgv_Machines.Counter = 0;
            this.dgv_Machines.Cursor = System.Windows.Forms.Cursors.Arrow;
            wtDataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            wtDataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle2.Format = "G";
            wtDataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Machines.DefaultCellStyle = wtDataGridViewCellStyle2;
            this.dgv_Machines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Machines.DT = null;
            this.dgv_Machines.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_Machines.Location = new System.Drawing.Point(0, 0);
            this.dgv_Machines.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_Machines.MultiSelect = false;
            this.dgv_Machines.Name = "dgv_Machines";
            this.dgv_Machines.ReadOnly = true;
            this.dgv_Machines.RowHeadersVisible = false;
            wtDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle3.Format = "G";
            wtDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Machines.RowsDefaultCellStyle = wtDataGridViewCellStyle3;
            this.dgv_Machines.RowTemplate.Height = 16;
            this.dgv_Machines.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Machines.SelectedValue = null;
            this.dgv_Machines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Machines.ShowCellToolTips = false;
            this.dgv_Machines.Size = new System.Drawing.Size(540, 292);
            this.dgv_Machines.SortBy = "Name";
            this.dgv_Machines.SQL = "SELECT Nr, Name, Rem FROM Machines;";
            this.dgv_Machines.TabIndex = 3;
            this.dgv_Machines.ValueMember = "Nr";
            this.dgv_Machines.ValueMemberColumnName = "colID";
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colRem
            // 
            this.colRem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRem.DataPropertyName = "Rem";
            this.colRem.HeaderText = "Rem";
            this.colRem.Name = "colRem";
            this.colRem.ReadOnly = true;
            // 
            // dgvPanel
            // 
            this.dgvPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPanel.Controls.Add(this.dgv_Machines);
            this.dgvPanel.Location = new System.Drawing.Point(8, 39);
            this.dgvPanel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.dgvPanel.Name = "dgvPanel";
            this.dgvPanel.Size = new System.Drawing.Size(540, 292);
            this.dgvPanel.TabIndex = 9;
            // 
            // MachineSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 406);
            this.MinimumSize = new System.Drawing.Size(352, 406);
            this.Name = "MachineSearch";
            this.Text = "Search for machine types";
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Machines)).EndInit();
            this.dgvPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
