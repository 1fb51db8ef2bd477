using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls.Search
{
    partial class SitesFilterControl
    {
        private System.ComponentModel.IContainer components = null;

        private SitesComboBox cboSites;
        private AppUserSelectableCheckBox chkSiteFilterAll;
        private StockComboBox cboUseOrStock;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.chkSiteFilterAll = new AppUserSelectableCheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cboSites = new SitesComboBox();
            this.cboUseOrStock = new StockComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkSiteFilterAll
            // 
            this.chkSiteFilterAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chkSiteFilterAll.AppUserSelectionOperationsEnabled = true;
            this.chkSiteFilterAll.Criterion = null;
            this.chkSiteFilterAll.Location = new System.Drawing.Point(305, 0);
            this.chkSiteFilterAll.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.chkSiteFilterAll.Name = "chkSiteFilterAll";
            this.chkSiteFilterAll.ReverseLogic = false;
            this.chkSiteFilterAll.SelPropertyName = null;
            this.chkSiteFilterAll.Size = new System.Drawing.Size(133, 20);
            this.chkSiteFilterAll.TabIndex = 33;
            this.chkSiteFilterAll.Tag = "/T";
            this.chkSiteFilterAll.Text = "All sites";
            this.chkSiteFilterAll.UseVisualStyleBackColor = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.chkSiteFilterAll);
            this.flowLayoutPanel1.Controls.Add(this.cboSites);
            this.flowLayoutPanel1.Controls.Add(this.cboUseOrStock);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(438, 20);
            this.flowLayoutPanel1.TabIndex = 36;
            // 
            // cboSites
            // 
            this.cboSites.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboSites.AppUserSelectionOperationsEnabled = true;
            this.cboSites.BackColor = System.Drawing.Color.White;
            this.cboSites.ColumnPadding = 6;
            this.cboSites.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboSites.DropDownHeight = 0;
            this.cboSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cboSites.DropDownWidth = 0;
            this.cboSites.ForcePopDown = false;
            this.cboSites.IsDroppedDown = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.cboSites.ItemStringFormat = stringFormat1;
            this.cboSites.Location = new System.Drawing.Point(106, 0);
            this.cboSites.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.cboSites.MasterCheckBox = null;
            this.cboSites.MaxDropDownItems = 0;
            this.cboSites.MaximizeHeightWhenDroppingDown = false;
            this.cboSites.MinimumSize = new System.Drawing.Size(196, 20);
            this.cboSites.Name = "cboSites";
            this.cboSites.NullValueEnabled = false;
            this.cboSites.ReadOnly = true;
            this.cboSites.RowPadding = 4;
            this.cboSites.SelectedIndex = -1;
            this.cboSites.SelectedItem = null;
            this.cboSites.SelPropertyName = null;
            this.cboSites.Size = new System.Drawing.Size(196, 20);
            this.cboSites.Sorted = false;
            this.cboSites.TabIndex = 32;
            this.cboSites.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // cboUseOrStock
            // 
            this.cboUseOrStock.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboUseOrStock.AppUserSelectionOperationsEnabled = true;
            this.cboUseOrStock.BackColor = System.Drawing.Color.White;
            this.cboUseOrStock.ColumnPadding = 6;
            this.cboUseOrStock.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboUseOrStock.DropDownHeight = 0;
            this.cboUseOrStock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cboUseOrStock.DropDownWidth = 0;
            this.cboUseOrStock.ForcePopDown = false;
            this.cboUseOrStock.IsDroppedDown = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.cboUseOrStock.ItemStringFormat = stringFormat2;
            this.cboUseOrStock.Location = new System.Drawing.Point(3, 0);
            this.cboUseOrStock.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.cboUseOrStock.MasterCheckBox = null;
            this.cboUseOrStock.MaxDropDownItems = 0;
            this.cboUseOrStock.MaximizeHeightWhenDroppingDown = false;
            this.cboUseOrStock.Name = "cboUseOrStock";
            this.cboUseOrStock.NullValueEnabled = false;
            this.cboUseOrStock.ReadOnly = true;
            this.cboUseOrStock.RowPadding = 4;
            this.cboUseOrStock.SelectedIndex = -1;
            this.cboUseOrStock.SelectedItem = null;
            this.cboUseOrStock.SelPropertyName = "SelStockModeNr";
            this.cboUseOrStock.Size = new System.Drawing.Size(100, 20);
            this.cboUseOrStock.Sorted = false;
            this.cboUseOrStock.TabIndex = 35;
            this.cboUseOrStock.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // SitesFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SitesFilterControl";
            this.Size = new System.Drawing.Size(438, 20);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
