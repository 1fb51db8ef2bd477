/*
 * A generic search form that adds an export button, handling for an initial filter, and printing
 * of grid rows. A filter given to InitializeFilter is remembered and pushed into txtFilter.
 * RestoreUserSelectableControls reapplies that filter before the base class restores the other
 * controls. Print and export both gather ids through WTPrint.FillIdList: print passes loadIntoDB
 * false, while export uses the default true and discards the returned list. btnRequeryLbo is only
 * an alias for btnSearch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Constants;

namespace GalviDex.Platform.Controls
{
    public class WTGenericSearchForm : WTGenericSearchFormBase
    {
        private System.ComponentModel.IContainer components;
        protected GalviDex.Base.UI.Controls.WTButton btnExport;

        protected GalviDex.Base.UI.Controls.WTButton btnRequeryLbo
        {
            get { return btnSearch; }
            set { btnSearch = value; }
        }

        protected WTGenericSearchForm()
        {
            InitializeComponent();
            FixTranslations();

            btnExport.Click += new System.EventHandler(btnExport_Click);
            // Once the form is shown, focus goes to the filter box so the user can type at once.
            Shown += (_, __) => { this.txtFilter.Focus(); };
        }

        private void FixTranslations()
        {
            // Gives btnSearch the name of its btnRequeryLbo alias.
            btnSearch.Name = "btnRequeryLbo";
        }

        #region Initialization

        private String initialFilter = "";

        public void InitializeFilter(String filter)
        {
            // A null or empty filter leaves initialFilter as "" and runs no filtering at all.
            if (!String.IsNullOrEmpty(filter))
            {
                initialFilter = filter;
                SetFilter(initialFilter, true);
            }
        }

        public void SetFilter(String filter, Boolean forceFilter = true)
        {
            // Text is forced only when the filter is non-empty and txtFilter has a criterion.
            // Filter() below still runs whenever forceFilter is true, even if the text was
            // skipped.
            if (!String.IsNullOrEmpty(filter) && txtFilter.Criterion != null)
            {
                txtFilter.EnforceText(filter);
            }

            if (forceFilter)
            {
                Filter();
            }
        }

        protected override void RestoreUserSelectableControls()
        {
            // initialFilter stays "" unless InitializeFilter received a value, so only such a
            // filter is reapplied, ahead of the base restore.
            if (initialFilter.Length > 0)
            {
                txtFilter.EnforceText(initialFilter);
            }
            base.RestoreUserSelectableControls();
        }

        #endregion

        #region Printing

        private List<Object> FillIdList(Boolean loadIntoDB = true)
        {
            return WTPrint.FillIdList(WTDP, dgv_Entities, null, loadIntoDB);
        }

        protected override void Print()
        {
            WTPrint.Print(WTDP, FillIdList(loadIntoDB: false), this.ReportTreeLocation);
        }

        protected virtual void btnExport_Click(object sender, System.EventArgs e)
        {
            // The returned list is ignored; the call is made for its effect with loadIntoDB true.
            FillIdList();
        }
        #endregion

        protected override void SetupAccess()
        {
            base.SetupAccess();

            // btnExport is handed to isItemSelectedEnabler after the base access setup.
            WTForm.SetupAccessForControls(isItemSelectedEnabler, btnExport);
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
            this.btnExport = new GalviDex.Base.UI.Controls.WTButton();
            this.WTViewContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(552, 361);
            this.btnDetails.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
            // 
            // cmtFilter
            // 
            this.cmtFilter.Location = new System.Drawing.Point(15, 16);
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.txtFilter.Size = new System.Drawing.Size(160, 20);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(178, 33);
            this.btnSearch.Size = new System.Drawing.Size(161, 22);
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(466, 361);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(380, 361);
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Location = new System.Drawing.Point(193, 379);
            // 
            // btnPrint
            // 
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.Location = new System.Drawing.Point(12, 289);
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Print = true;
            this.Titlebar.Size = new System.Drawing.Size(646, 24);
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Size = new System.Drawing.Size(646, 330);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnExport.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnExport.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnExport.Image = global::GalviDex.Base.UI.Properties.cmono.BowlArrowOut_32x32;
            this.btnExport.Location = new System.Drawing.Point(13, 356);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(32, 32);
            this.btnExport.TabIndex = 29;
            this.btnExport.Tag = "/T";
            this.btnExport.UseVisualStyleBackColor = true;
            // 
            // WTGenericSearchForm
            // 
            this.ClientSize = new System.Drawing.Size(648, 404);
            this.Controls.Add(this.btnExport);
            this.Name = "WTGenericSearchForm";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnEsc, 0);
            this.Controls.SetChildIndex(this.Titlebar, 0);
            this.Controls.SetChildIndex(this.btnDetails, 0);
            this.Controls.SetChildIndex(this.WTViewContainer, 0);
            this.Controls.SetChildIndex(this.btnExport, 0);
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
