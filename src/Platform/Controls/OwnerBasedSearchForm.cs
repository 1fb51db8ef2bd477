/*
 * Adds an owner (catalog) filter to a search form. A combo box is tied to an OwnerCriterion on the
 * grid's criteria set, and a checkbox sets that criterion's All flag. LoadDataSources registers
 * the criterion first, then loads the base data. After that it fills the combo and preselects the
 * active owner, using 0 when there is none. Print hands the grid's entity ids to WTPrint with the
 * last FillIdList argument false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GalviDex.Shared.UIConstants;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Base.UI.Controls;
using GalviDex.Platform.Search;
using GalviDex.Platform.WTEntities;
using GalviDex.Base.UI.Constants;

namespace GalviDex.Platform.Controls
{
    [WTLanguageInfo("WTUS")]
    [SkinInfo(Shared.UIConstants.SkinIds.Tooling)]
    public class OwnerBasedSearchForm : WTGenericSearchFormBase
    {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox gbx_All;
        protected System.Windows.Forms.Label txt_Owner;
        protected CatalogsComboBox cbo_Owner;
        protected GalviDex.Base.UI.Search.AppUserSelectableCheckBox chk_AllOwners;
        protected System.Windows.Forms.Panel panel1;

        protected OwnerBasedSearchForm()
        {
            InitializeInstance();
        }

        private void InitializeInstance()
        {
            InitializeComponent();
            chk_AllOwners.SelPropertyName = "AllOwners";
            cbo_Owner.SelPropertyName = "SelOwnerNr";
            // The handler casts cbo_Owner.Criterion to OwnerCriterion, so it relies on
            // InitializeCriteria having assigned that criterion before the box is toggled.
            chk_AllOwners.CheckedChanged += new EventHandler(chk_AllOwners_CheckedChanged);
        }

        #region Initialization

        protected virtual void InitializeCriteria()
        {
            cbo_Owner.MasterCheckBox = chk_AllOwners;
            // The as-cast assumes dgv_Entities is a WTDGVCriteriaSetDataGridView. With any other
            // grid the cast yields null and reading DVCriteriaSet throws NullReferenceException.
            cbo_Owner.Criterion = (dgv_Entities as WTDGVCriteriaSetDataGridView).DVCriteriaSet.AddCriterion(new OwnerCriterion("OwnerNr"), true);
        }

        protected override void LoadDataSources()
        {
            // Runs before the rest of the method so that cbo_Owner.Criterion exists when it is
            // cast and set below.
            InitializeCriteria();
            base.LoadDataSources();
            // use active owner as default
            cbo_Owner.LoadData(WTDP);
            (cbo_Owner.Criterion as Criterion).Set(SelectedEntity<Owner>.KeyValue ?? 0);
            // The criterion and the combo get the same key. When no owner is active, KeyValue is
            // null and both are set to 0.
            cbo_Owner.SelectedValue = SelectedEntity<Owner>.KeyValue ?? 0;
        }

        private void chk_AllOwners_CheckedChanged(object sender, EventArgs e)
        {
            (cbo_Owner.Criterion as OwnerCriterion).All = (sender as CheckBox).Checked;
        }

        #endregion

        protected override void Print()
        {
            WTPrint.Print(WTDP, WTPrint.FillIdList(WTDP, dgv_Entities, null, false), this.ReportTreeLocation);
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
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.gbx_All = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_Owner = new System.Windows.Forms.Label();
            this.chk_AllOwners = new GalviDex.Base.UI.Search.AppUserSelectableCheckBox();
            this.cbo_Owner = new GalviDex.Platform.Controls.CatalogsComboBox();
            this.WTViewContainer.SuspendLayout();
            this.gbx_All.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(552, 369);
            this.btnDetails.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);            
            this.btnDetails.Text = "Show";
            // 
            // cmtFilter
            // 
            this.cmtFilter.Location = new System.Drawing.Point(5, 18);
            this.cmtFilter.TabIndex = 0;
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(6, 34);
            this.txtFilter.Size = new System.Drawing.Size(193, 20);
            this.txtFilter.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(205, 33);
            this.btnSearch.Size = new System.Drawing.Size(80, 23);
            this.btnSearch.Text = "Search";
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(466, 369);
            this.btnEsc.TabIndex = 19;
            this.btnEsc.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(380, 369);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Counter.Location = new System.Drawing.Point(50, 59);
            this.lbl_Counter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Counter.Size = new System.Drawing.Size(149, 13);
            this.lbl_Counter.TabIndex = 3;
            this.lbl_Counter.Visible = true;
            // 
            // btnPrint
            // 
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.Location = new System.Drawing.Point(7, 306);
            this.btnPrint.TabIndex = 22;
            this.btnPrint.Tag = "/T";
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Print = true;
            this.Titlebar.Size = new System.Drawing.Size(646, 24);
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.gbx_All);
            this.WTViewContainer.Size = new System.Drawing.Size(646, 338);
            this.WTViewContainer.Controls.SetChildIndex(this.gbx_All, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.btnSearch, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.btnPrint, 0);
            // 
            // gbx_All
            // 
            this.gbx_All.Controls.Add(this.panel1);
            this.gbx_All.Controls.Add(this.lbl_Counter);
            this.gbx_All.Controls.Add(this.txtFilter);
            this.gbx_All.Controls.Add(this.cmtFilter);
            this.gbx_All.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbx_All.Location = new System.Drawing.Point(1, 1);
            this.gbx_All.Name = "gbx_All";
            this.gbx_All.Padding = new System.Windows.Forms.Padding(0);
            this.gbx_All.Size = new System.Drawing.Size(644, 336);
            this.gbx_All.TabIndex = 20;
            this.gbx_All.TabStop = false;
            this.gbx_All.Controls.SetChildIndex(this.cmtFilter, 0);
            this.gbx_All.Controls.SetChildIndex(this.txtFilter, 0);
            this.gbx_All.Controls.SetChildIndex(this.lbl_Counter, 0);
            this.gbx_All.Controls.SetChildIndex(this.panel1, 0);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txt_Owner);
            this.panel1.Controls.Add(this.chk_AllOwners);
            this.panel1.Controls.Add(this.cbo_Owner);
            this.panel1.Location = new System.Drawing.Point(449, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 81);
            this.panel1.TabIndex = 10;
            // 
            // txt_Owner
            // 
            this.txt_Owner.AutoSize = true;
            this.txt_Owner.Location = new System.Drawing.Point(6, 8);
            this.txt_Owner.Name = "txt_Owner";
            this.txt_Owner.Size = new System.Drawing.Size(43, 13);
            this.txt_Owner.TabIndex = 8;
            this.txt_Owner.Tag = "/T";
            this.txt_Owner.Text = "Catalog";
            // 
            // chk_AllOwners
            // 
            this.chk_AllOwners.AppUserSelectionOperationsEnabled = true;
            this.chk_AllOwners.AutoSize = true;
            this.chk_AllOwners.Criterion = null;
            this.chk_AllOwners.Location = new System.Drawing.Point(7, 51);
            this.chk_AllOwners.Name = "chk_AllOwners";
            this.chk_AllOwners.ReverseLogic = false;
            this.chk_AllOwners.Size = new System.Drawing.Size(80, 17);
            this.chk_AllOwners.TabIndex = 6;
            this.chk_AllOwners.Tag = "/T";
            this.chk_AllOwners.Text = "All catalogs";
            this.chk_AllOwners.UseVisualStyleBackColor = true;
            // 
            // cbo_Owner
            // 
            this.cbo_Owner.AppUserSelectionOperationsEnabled = true;
            this.cbo_Owner.BackColor = System.Drawing.Color.White;
            this.cbo_Owner.ColumnPadding = 6;
            this.cbo_Owner.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cbo_Owner.DropDownHeight = 0;
            this.cbo_Owner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbo_Owner.DropDownWidth = 0;
            this.cbo_Owner.ForcePopDown = false;
            this.cbo_Owner.FormattingEnabled = true;
            this.cbo_Owner.IsDroppedDown = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.cbo_Owner.ItemStringFormat = stringFormat1;
            this.cbo_Owner.Location = new System.Drawing.Point(6, 24);
            this.cbo_Owner.MasterCheckBox = null;
            this.cbo_Owner.MaxDropDownItems = 0;
            this.cbo_Owner.MaximizeHeightWhenDroppingDown = false;
            this.cbo_Owner.Name = "cbo_Owner";
            this.cbo_Owner.NullValueEnabled = false;
            this.cbo_Owner.ReadOnly = true;
            this.cbo_Owner.RowPadding = 4;
            this.cbo_Owner.SelectedIndex = -1;
            this.cbo_Owner.SelectedItem = null;
            this.cbo_Owner.Size = new System.Drawing.Size(177, 21);
            this.cbo_Owner.Sorted = false;
            this.cbo_Owner.TabIndex = 7;
            this.cbo_Owner.TabStop = false;
            this.cbo_Owner.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // OwnerBasedSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 412);
            this.MaximumSize = new System.Drawing.Size(817, 682);
            this.MinimumSize = new System.Drawing.Size(502, 412);
            this.Name = "OwnerBasedSearchForm";
            this.Text = "PartPic search";
            this.WTViewContainer.ResumeLayout(false);
            this.gbx_All.ResumeLayout(false);
            this.gbx_All.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
