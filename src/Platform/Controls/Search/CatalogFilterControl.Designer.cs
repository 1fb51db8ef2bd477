namespace GalviDex.Platform.Controls.Search
{
    partial class CatalogFilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CatalogsComboBox cboCatalogs;
        private GalviDex.Base.UI.Search.AppUserSelectableCheckBox chkAllCatalogs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.chkAllCatalogs = new GalviDex.Base.UI.Search.AppUserSelectableCheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cboCatalogs = new GalviDex.Platform.Controls.CatalogsComboBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkAllCatalogs
            // 
            this.chkAllCatalogs.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chkAllCatalogs.AppUserSelectionOperationsEnabled = true;
            this.chkAllCatalogs.AutoSize = true;
            this.chkAllCatalogs.Criterion = null;
            this.chkAllCatalogs.Location = new System.Drawing.Point(202, 1);
            this.chkAllCatalogs.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.chkAllCatalogs.Name = "chkAllCatalogs";
            this.chkAllCatalogs.ReverseLogic = false;
            this.chkAllCatalogs.SelPropertyName = null;
            this.chkAllCatalogs.Size = new System.Drawing.Size(80, 17);
            this.chkAllCatalogs.TabIndex = 33;
            this.chkAllCatalogs.Tag = "/T";
            this.chkAllCatalogs.Text = "All libraries";
            this.chkAllCatalogs.UseVisualStyleBackColor = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.chkAllCatalogs);
            this.flowLayoutPanel1.Controls.Add(this.cboCatalogs);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(282, 20);
            this.flowLayoutPanel1.TabIndex = 36;
            // 
            // cboCatalogs
            // 
            this.cboCatalogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCatalogs.AppUserSelectionOperationsEnabled = true;
            this.cboCatalogs.BackColor = System.Drawing.Color.White;
            this.cboCatalogs.ColumnPadding = 6;
            this.cboCatalogs.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboCatalogs.DropDownHeight = 0;
            this.cboCatalogs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cboCatalogs.DropDownWidth = 0;
            this.cboCatalogs.ForcePopDown = false;
            this.cboCatalogs.IsDroppedDown = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.cboCatalogs.ItemStringFormat = stringFormat1;
            this.cboCatalogs.Location = new System.Drawing.Point(3, 0);
            this.cboCatalogs.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.cboCatalogs.MasterCheckBox = null;
            this.cboCatalogs.MaxDropDownItems = 0;
            this.cboCatalogs.MaximizeHeightWhenDroppingDown = false;
            this.cboCatalogs.MinimumSize = new System.Drawing.Size(196, 20);
            this.cboCatalogs.Name = "cboCatalogs";
            this.cboCatalogs.NullValueEnabled = false;
            this.cboCatalogs.ReadOnly = true;
            this.cboCatalogs.RowPadding = 4;
            this.cboCatalogs.SelectedIndex = -1;
            this.cboCatalogs.SelectedItem = null;
            this.cboCatalogs.SelPropertyName = null;
            this.cboCatalogs.Size = new System.Drawing.Size(196, 20);
            this.cboCatalogs.Sorted = false;
            this.cboCatalogs.TabIndex = 32;
            this.cboCatalogs.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // CatalogFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CatalogFilterControl";
            this.Size = new System.Drawing.Size(282, 20);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
