using System.Windows.Forms;
using System.ComponentModel;
using GalviDex.Base.UI.Controls;
using System.Drawing;

namespace GalviDex.Base.UI.Search
{
    partial class WTGenericSearchFormBaseNew
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDetails = new Controls.WTButton();
            this.cmtFilter = new System.Windows.Forms.Label();
            this.txtFilter = new GalviDex.Base.UI.Search.CriterionTextBox();
            this.btnSearch = new Controls.WTButton();
            this.WTViewContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.cmtFilter);
            this.WTViewContainer.Controls.Add(this.txtFilter);
            this.WTViewContainer.Controls.Add(this.btnSearch);
            this.WTViewContainer.Size = new System.Drawing.Size(662, 369);
            this.WTViewContainer.Controls.SetChildIndex(this.btnPrint, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.btnSearch, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.txtFilter, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.cmtFilter, 0);
            this.WTViewContainer.Controls.SetChildIndex(this.lbl_Counter, 0);
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(571, 403);
            this.btnEsc.Size = new System.Drawing.Size(80, 23);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(485, 403);
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl_Counter.AutoSize = false;
            this.lbl_Counter.Location = new System.Drawing.Point(672, 36);
            this.lbl_Counter.Size = new System.Drawing.Size(156, 13);
            this.lbl_Counter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Counter.Visible = false;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.Location = new System.Drawing.Point(12, 519);
            this.btnPrint.Tag = "";
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Print = true;
            this.Titlebar.Size = new System.Drawing.Size(662, 24);
            // 
            // btnDetails
            // 
            this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetails.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnDetails.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66))))); 
            this.btnDetails.Location = new System.Drawing.Point(399, 403);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(80, 23);
            this.btnDetails.TabIndex = 30;
            this.btnDetails.Tag = "/T";
            this.btnDetails.Text = "btnDetails";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // cmtFilter
            // 
            this.cmtFilter.AutoSize = true;
            this.cmtFilter.Location = new System.Drawing.Point(9, 18);
            this.cmtFilter.Name = "cmtFilter";
            this.cmtFilter.Size = new System.Drawing.Size(46, 13);
            this.cmtFilter.TabIndex = 31;
            this.cmtFilter.Tag = "/T";
            this.cmtFilter.Text = "cmtFilter";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Criterion = null;
            this.txtFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtFilter.Location = new System.Drawing.Point(12, 34);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(380, 20);
            this.txtFilter.TabIndex = 32;
            // 
            // btnSearch
            // 
            this.btnSearch.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.btnSearch.Location = new System.Drawing.Point(174, 60);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(161, 23);
            this.btnSearch.TabIndex = 33;
            this.btnSearch.Tag = "/T";
            this.btnSearch.Text = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // WTGenericSearchFormBase
            // 
            this.AcceptButton = this.btnSearch;
            this.ClientSize = new System.Drawing.Size(664, 443);
            this.Controls.Add(this.btnDetails);
            this.Name = "WTGenericSearchFormBase";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnEsc, 0);
            this.Controls.SetChildIndex(this.Titlebar, 0);
            this.Controls.SetChildIndex(this.btnDetails, 0);
            this.Controls.SetChildIndex(this.WTViewContainer, 0);
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected WTButton btnDetails;
        protected Label cmtFilter;
        protected CriterionTextBox txtFilter;
        protected WTButton btnSearch;
    }
}
