namespace GalviDex.Platform.Controls.WTProcess
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using GalviDex.Base.UI.Controls;

    public class ToolDuploUsagesDGVControl : UserControl
	{
		private IContainer components = null;

		private System.Windows.Forms.Panel pnlContainer;
		public ToolDuploUsagesDataGridView wtDgvUsage;
		private System.Windows.Forms.DataGridViewTextBoxColumn colOrderNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn colIdent;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLocationName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colEndDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn colQty;
		private System.Windows.Forms.DataGridViewTextBoxColumn JobType;
		private System.Windows.Forms.DataGridViewTextBoxColumn JobDuplosId;
		private System.Windows.Forms.DataGridViewTextBoxColumn colId;
		private System.Windows.Forms.DataGridViewButtonColumn How;

		#region Windows Form Designer generated code

		public ToolDuploUsagesDGVControl()
		{
			this.InitializeComponent();

            wtDgvUsage.AllowUserToResizeColumns = true;

            wtDgvUsage.SaveColumnWidthsOnDispose = true;
			wtDgvUsage.CellFormatting += (_, e) =>
			{
                if (e.ColumnIndex == colEndDate.Index)
                {
                    e.CellStyle.Format = "g";
                }
			};

            wtDgvUsage.LoadColumnWidths();
            wtDgvUsage.SizeChanged += WtDgvUsageOnSizeChanged;
        }

        #endregion Windows Form Designer generated code

        private void WtDgvUsageOnSizeChanged(object a, System.EventArgs ea)
        {
            var visibleColumnsToAdjust =
                wtDgvUsage.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.Name != colIdent.Name).ToList();
            var totalWidthWithoutIdent = visibleColumnsToAdjust.Sum(c => c.Width);
            var controlWidthAvailableForAutoExpandingColumn = wtDgvUsage.Width
                                                              - wtDgvUsage.Padding.Left 
                                                              - wtDgvUsage.Padding.Right
                                                              - (visibleColumnsToAdjust.Count - 2)
                                                              - wtDgvUsage.DefaultCellStyle.Padding.Horizontal;
            if (totalWidthWithoutIdent < controlWidthAvailableForAutoExpandingColumn)
            {
                colIdent.Width = controlWidthAvailableForAutoExpandingColumn - totalWidthWithoutIdent;
            }
        }

        public void SetColumnIdVisibility(bool visible)
        {
	        SetColumnVisibility(colId, visible);
        }

        public void SetColumnLocationNameVisibility(bool visible)
        {
	        SetColumnVisibility(colLocationName, visible);
        }

        private void SetColumnVisibility(DataGridViewColumn col, bool visible)
        {
	        col.Visible = visible;
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle wtDataGridViewCellStyle9 = new GalviDex.Base.UI.Controls.WTDataGridViewEvenRowsCellStyle();
			GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle10 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
			GalviDex.Base.UI.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle11 = new GalviDex.Base.UI.Controls.WTDataGridViewCellStyle();
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.wtDgvUsage = new global::GalviDex.Platform.Controls.ToolDuploUsagesDataGridView();
			this.colOrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colIdent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLocationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.JobType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.JobDuplosId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.How = new System.Windows.Forms.DataGridViewButtonColumn();
			this.pnlContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wtDgvUsage)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.Add(this.wtDgvUsage);
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(443, 166);
			this.pnlContainer.TabIndex = 0;
			// 
			// wtDgvUsage
			// 
			this.wtDgvUsage.AllowUserToAddRows = false;
			this.wtDgvUsage.AllowUserToDeleteRows = false;
			this.wtDgvUsage.AllowUserToResizeColumns = false;
			this.wtDgvUsage.AllowUserToResizeRows = false;
			wtDataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			wtDataGridViewCellStyle9.BackColor = System.Drawing.Color.WhiteSmoke;
			wtDataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			wtDataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
			wtDataGridViewCellStyle9.Format = "G";
			wtDataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			wtDataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			wtDataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.wtDgvUsage.AlternatingRowsDefaultCellStyle = wtDataGridViewCellStyle9;
			this.wtDgvUsage.AutoFilter = false;
			this.wtDgvUsage.AutoGenerateColumns = false;
			this.wtDgvUsage.BackgroundColor = System.Drawing.SystemColors.Window;
			this.wtDgvUsage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.wtDgvUsage.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.wtDgvUsage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.wtDgvUsage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOrderNo,
            this.colStatus,
            this.colIdent,
            this.colLocationName,
            this.colEndDate,
            this.colQty,
            this.JobType,
            this.JobDuplosId,
            this.colId,
            this.How});
			this.wtDgvUsage.Counter = 0;
			this.wtDgvUsage.CurrentHow = "";
			this.wtDgvUsage.Cursor = System.Windows.Forms.Cursors.Default;
			wtDataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			wtDataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
			wtDataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			wtDataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
			wtDataGridViewCellStyle10.Format = "G";
			wtDataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			wtDataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			wtDataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.wtDgvUsage.DefaultCellStyle = wtDataGridViewCellStyle10;
			this.wtDgvUsage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wtDgvUsage.DT = null;
			this.wtDgvUsage.Location = new System.Drawing.Point(0, 0);
			this.wtDgvUsage.MultiSelect = false;
			this.wtDgvUsage.Name = "wtDgvUsage";
			this.wtDgvUsage.ReadOnly = true;
			this.wtDgvUsage.RowHeadersVisible = false;
			wtDataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			wtDataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
			wtDataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			wtDataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
			wtDataGridViewCellStyle11.Format = "G";
			wtDataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			wtDataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			wtDataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.wtDgvUsage.RowsDefaultCellStyle = wtDataGridViewCellStyle11;
			this.wtDgvUsage.RowTemplate.Height = 16;
			this.wtDgvUsage.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.wtDgvUsage.SelectedValue = null;
			this.wtDgvUsage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.wtDgvUsage.ShowCellToolTips = false;
			this.wtDgvUsage.Size = new System.Drawing.Size(443, 166);
			this.wtDgvUsage.SortBy = "";
			this.wtDgvUsage.SQL = "";
			this.wtDgvUsage.TabIndex = 1;
			this.wtDgvUsage.Tag = "/T";
			this.wtDgvUsage.ValueMember = null;
			this.wtDgvUsage.ValueMemberColumnName = "colID";
			// 
			// colOrderNo
			// 
			this.colOrderNo.DataPropertyName = "OrderNo";
			this.colOrderNo.FillWeight = 86F;
			this.colOrderNo.HeaderText = "OrderNo";
			this.colOrderNo.Name = "colOrderNo";
			this.colOrderNo.ReadOnly = true;
			this.colOrderNo.Width = 86;
			// 
			// colStatus
			// 
			this.colStatus.DataPropertyName = "Status";
			this.colStatus.FillWeight = 105F;
			this.colStatus.HeaderText = "Status";
			this.colStatus.Name = "colStatus";
			this.colStatus.ReadOnly = true;
			this.colStatus.Width = 105;
			// 
			// colIdent
			// 
			this.colIdent.DataPropertyName = "Ident";
			this.colIdent.FillWeight = 120F;
			this.colIdent.HeaderText = "Ident";
			this.colIdent.Name = "colIdent";
			this.colIdent.ReadOnly = true;
			this.colIdent.Width = 120;
			// 
			// colLocationName
			// 
			this.colLocationName.DataPropertyName = "LocationName";
			this.colLocationName.FillWeight = 45F;
			this.colLocationName.HeaderText = "LocationName";
			this.colLocationName.Name = "colLocationName";
			this.colLocationName.ReadOnly = true;
			this.colLocationName.Width = 45;
			// 
			// colEndDate
			// 
			this.colEndDate.DataPropertyName = "EndDate";
			this.colEndDate.FillWeight = 81F;
			this.colEndDate.HeaderText = "EndDate";
			this.colEndDate.Name = "colEndDate";
			this.colEndDate.ReadOnly = true;
			this.colEndDate.Width = 81;
			// 
			// colQty
			// 
			this.colQty.DataPropertyName = "Qty";
			this.colQty.FillWeight = 48F;
			this.colQty.HeaderText = "Qty";
			this.colQty.Name = "colQty";
			this.colQty.ReadOnly = true;
			this.colQty.Width = 48;
			// 
			// JobType
			// 
			this.JobType.DataPropertyName = "JobType";
			this.JobType.HeaderText = "JobType";
			this.JobType.Name = "JobType";
			this.JobType.ReadOnly = true;
			this.JobType.Visible = false;
			// 
			// JobDuplosId
			// 
			this.JobDuplosId.DataPropertyName = "JobDuplosId";
			this.JobDuplosId.HeaderText = "JobDuplosId";
			this.JobDuplosId.Name = "JobDuplosId";
			this.JobDuplosId.ReadOnly = true;
			this.JobDuplosId.Visible = false;
			// 
			// colId
			// 
			this.colId.DataPropertyName = "Id";
			this.colId.HeaderText = "Id";
			this.colId.Name = "colId";
			this.colId.ReadOnly = true;
			this.colId.Visible = false;
			// 
			// How
			// 
			this.How.DataPropertyName = "How";
			this.How.HeaderText = "How";
			this.How.Name = "How";
			this.How.ReadOnly = true;
			this.How.Visible = false;
			// 
			// ToolDuploUsagesDGVControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.pnlContainer);
			this.Name = "ToolDuploUsagesDGVControl";
			this.Size = new System.Drawing.Size(443, 166);
			this.pnlContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.wtDgvUsage)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
