/*
 * A user control for choosing one material class, or "All". It reports the choice through
 * DataChanged as the key "MatClassNr" paired with the class number, or with null while All is
 * checked. The constructor restores the All checkbox and the last class from AppUserSelections;
 * when no class is stored, All is forced on and disabled. Choosing a class in the MaterialForm
 * dialog, or passing one to SetData, updates the checkbox, the saved selection and three read-only
 * text boxes filled from the MatClasses table. OnDataChanged suppresses a value equal to the last
 * one reported, and EndDataInit fires once the control's handle is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Base.UI.Properties;

namespace GalviDex.Platform.Controls.Search
{
    public class MatClassSelectionControl : UserControl, IPluginControl, IDataSelector<KeyValuePair<string, object>>
    {
        /// <summary>
        /// Last non-null class shown. It is kept while All is checked, so unchecking All reports
        /// this class again.
        /// </summary>
        private int? lastMatClassNr;

        private System.ComponentModel.IContainer components = null;
        private AppUserSelectableCheckBox cmtMaterialsAll;
        private Label cmtMaterial;
        private WTButton btnMaterialSearch;
        private WTTextBox txtMatClassDMC;
        private WTTextBox txtMatClassQuality;
        private WTTextBox txtMatClassDescription;
        private FlowLayoutPanel flowLayoutPanel1;

        private WTDataProvider wtdp => WTDataProvider.WTDP;

        #region IDataSelector
        public event EventHandler<ValueEventArgs<KeyValuePair<string, object>>> DataChanged;
        
        private static string ReturnedKeyName = "MatClassNr";
        
        /// <summary>
        /// Starts as null, so reporting null first (for example with All checked) raises no event.
        /// </summary>
        private int? lastReturnedValue;
        
        /// <summary>
        /// Raises the event only when the value differs from the last one reported, then records
        /// it.
        /// </summary>
        private void OnDataChanged(int? matClassNr)
        {
            if (matClassNr != lastReturnedValue)
            {
                DataChanged?.Invoke(this, new ValueEventArgs<KeyValuePair<string, object>>(new KeyValuePair<string, object>(ReturnedKeyName, matClassNr)));
                lastReturnedValue = matClassNr;
            }
        }

        #endregion IDataSelector

        #region IPluginControl
        public event EventHandler EndDataInit;

        private void DataInitEnded()
        {
            EndDataInit?.Invoke(this, EventArgs.Empty);
        }
        
        #endregion IPluginControl

        public MatClassSelectionControl()
        {
            InitializeComponent();

            InitDataOnLoad();

            // Fires after the constructor has already loaded the stored selection.
            HandleCreated += (_, __) =>
            {
                DataInitEnded();
            };
        }

        private void InitDataOnLoad()
        {
            int? matClassNr = AppUserSelections.GetInstance().SelMatClassNr;

            cmtMaterialsAll.SelPropertyName = nameof(AppUserSelections.SelMaterialsAll);
            // Restores the checked state from the saved SelMaterialsAll value.
            cmtMaterialsAll.RestoreAppUserSelection();

            // With no stored class, All is checked and disabled, so the user cannot uncheck it
            // into an empty selection.
            if (matClassNr == null)
            {
                cmtMaterialsAll.Checked = true;
                cmtMaterialsAll.Enabled = false;
            }
            else
            {
                // Passes false so the restored checkbox state is kept rather than overwritten by
                // SetCheckedAndSave.
                SetMatClassNr(matClassNr, false);
            }

            btnMaterialSearch.Click += (_, __) =>
            { CallMaterialSearch(); };

            // Subscribed last, so setting Checked during initialisation raises no DataChanged.
            cmtMaterialsAll.CheckedChanged += CmtMaterialsAllOnCheckedChanged;
        }

        private void CmtMaterialsAllOnCheckedChanged(object sender, EventArgs e)
        {
            // A user toggle enables or disables the text boxes and reports either null or
            // lastMatClassNr.
            HandleAllChecked(((CheckBox)sender).Checked, true);
        }

        private void CallMaterialSearch()
        {
            var materialForm = MaterialForm.GetInstance(MaterialFormPreviewMode.SelectOnly);

            materialForm.DataCommitted += (_, matFormResult) =>
            {
                // A committed class goes through SetMatClassNr, which also updates the checkbox.
                SetMatClassNr(matFormResult.ClassNr);
            };

            materialForm.Cancelled += (_, __) =>
            {
                ParentForm?.Activate();
            };

            materialForm.ShowDialog();
        }
    
        /// <summary>
        /// The handler is detached while the checkbox is set, so HandleAllChecked runs without
        /// firing and a single report is made at the end. For example, choosing class 7 while All
        /// is checked unchecks and saves All, enables the text boxes, stores 7, loads its texts and
        /// reports 7.
        /// </summary>
        internal void SetMatClassNr(int? matClassNr, bool affectMasterCheckBox = true)
        {
            if (affectMasterCheckBox)
            {
                cmtMaterialsAll.CheckedChanged -= CmtMaterialsAllOnCheckedChanged;
                cmtMaterialsAll.SetCheckedAndSave(matClassNr == null);
                HandleAllChecked(cmtMaterialsAll.Checked, false);
                cmtMaterialsAll.CheckedChanged += CmtMaterialsAllOnCheckedChanged;
            }

            if (matClassNr != null)
            {
                // Re-selecting the class already shown skips the query and the saved-selection
                // write.
                if (matClassNr != lastMatClassNr)
                {
                    cmtMaterialsAll.Enabled = true;
                    lastMatClassNr = matClassNr;
                    AppUserSelections.GetInstance().SelMatClassNr = matClassNr;
                    SetTextForMatClass(matClassNr);
                }
            }
            
            // From the load path the restored All may still be checked, in which case null is
            // reported instead of the class.
            OnDataChanged(cmtMaterialsAll.Checked ? null : matClassNr);
        }

        /// <summary>
        /// A bool sets Checked, which fires the subscribed handler; an int goes through
        /// SetMatClassNr. Values of any other type are ignored.
        /// </summary>
        public void SetData(object value)
        {
            if (value is bool)
            {
                bool matClassSelIsForAll = (bool) value;
                cmtMaterialsAll.Checked = matClassSelIsForAll;
                return;
            }

            if (value is int)
            {
                int matClassNr = (int)value;
                SetMatClassNr(matClassNr);
            }
        }

        /// <summary>
        /// A null class clears all three text boxes to empty strings.
        /// </summary>
        private void SetTextForMatClass(int? matClassNr)
        {
            (string dmc, string description, string quality) matClassData = (string.Empty, string.Empty, string.Empty);
            
            if (matClassNr != null)
            {
                // Reads one row's DMC, Description and Quality as three strings.
                matClassData = wtdp.GetValues<string, string, string>($"SELECT DMC, Description, Quality FROM MatClasses WHERE Nr={matClassNr}");
            }

            SetTextForMatClass(matClassData.dmc, matClassData.description, matClassData.quality);
        }

        private void SetTextForMatClass(string dmc, string description, string quality)
        {
            txtMatClassDMC.Text = dmc;
            txtMatClassDescription.Text = description;
            txtMatClassQuality.Text = quality;
        }

        private void HandleAllChecked(bool allIsChecked, bool fireDataChanged)
        {
            txtMatClassDMC.Enabled = txtMatClassDescription.Enabled = txtMatClassQuality.Enabled = !allIsChecked;

            if (fireDataChanged)
            {
                // When All is unchecked this reports lastMatClassNr, which is null if no class has
                // been chosen yet.
                OnDataChanged(allIsChecked ? null : lastMatClassNr);
            }
        }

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
        /// The flow panel runs right to left, so the controls added first sit at the right edge.
        /// The checkbox starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmtMaterialsAll = new GalviDex.Base.UI.Search.AppUserSelectableCheckBox();
            this.cmtMaterial = new System.Windows.Forms.Label();
            this.btnMaterialSearch = new GalviDex.Base.UI.Controls.WTButton();
            this.txtMatClassDMC = new GalviDex.Base.UI.Controls.WTTextBox();
            this.txtMatClassQuality = new GalviDex.Base.UI.Controls.WTTextBox();
            this.txtMatClassDescription = new GalviDex.Base.UI.Controls.WTTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmtMaterialsAll
            // 
            this.cmtMaterialsAll.AppUserSelectionOperationsEnabled = true;
            this.cmtMaterialsAll.AutoSize = true;
            this.cmtMaterialsAll.Checked = true;
            this.cmtMaterialsAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmtMaterialsAll.Criterion = null;
            this.cmtMaterialsAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmtMaterialsAll.Location = new System.Drawing.Point(483, 3);
            this.cmtMaterialsAll.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cmtMaterialsAll.Name = "cmtMaterialsAll";
            this.cmtMaterialsAll.ReverseLogic = false;
            this.cmtMaterialsAll.SelPropertyName = null;
            this.cmtMaterialsAll.Size = new System.Drawing.Size(37, 23);
            this.cmtMaterialsAll.TabIndex = 78;
            this.cmtMaterialsAll.TabStop = false;
            this.cmtMaterialsAll.Tag = "/T";
            this.cmtMaterialsAll.Text = "All";
            this.cmtMaterialsAll.UseVisualStyleBackColor = true;
            // 
            // cmtMaterial
            // 
            this.cmtMaterial.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmtMaterial.AutoSize = true;
            this.cmtMaterial.Location = new System.Drawing.Point(48, 8);
            this.cmtMaterial.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.cmtMaterial.Name = "cmtMaterial";
            this.cmtMaterial.Size = new System.Drawing.Size(44, 13);
            this.cmtMaterial.TabIndex = 73;
            this.cmtMaterial.Tag = "/T";
            this.cmtMaterial.Text = "Material";
            this.cmtMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnMaterialSearch
            // 
            this.btnMaterialSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaterialSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMaterialSearch.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnMaterialSearch.Font = null;
            this.btnMaterialSearch.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnMaterialSearch.Image = cmono.FolderAOpen_16x16;
            this.btnMaterialSearch.Location = new System.Drawing.Point(455, 3);
            this.btnMaterialSearch.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnMaterialSearch.Name = "btnMaterialSearch";
            this.btnMaterialSearch.Size = new System.Drawing.Size(25, 23);
            this.btnMaterialSearch.TabIndex = 77;
            this.btnMaterialSearch.TabStop = false;
            this.btnMaterialSearch.Tag = "/T";
            this.btnMaterialSearch.UseVisualStyleBackColor = true;
            // 
            // txtMatClassDMC
            // 
            this.txtMatClassDMC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMatClassDMC.BackColor = System.Drawing.SystemColors.Control;
            this.txtMatClassDMC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtMatClassDMC.Location = new System.Drawing.Point(95, 3);
            this.txtMatClassDMC.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtMatClassDMC.Name = "txtMatClassDMC";
            this.txtMatClassDMC.ReadOnly = true;
            this.txtMatClassDMC.Size = new System.Drawing.Size(63, 20);
            this.txtMatClassDMC.TabIndex = 74;
            // 
            // txtMatClassQuality
            // 
            this.txtMatClassQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMatClassQuality.BackColor = System.Drawing.SystemColors.Control;
            this.txtMatClassQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtMatClassQuality.Location = new System.Drawing.Point(310, 3);
            this.txtMatClassQuality.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtMatClassQuality.Name = "txtMatClassQuality";
            this.txtMatClassQuality.ReadOnly = true;
            this.txtMatClassQuality.Size = new System.Drawing.Size(142, 20);
            this.txtMatClassQuality.TabIndex = 76;
            // 
            // txtMatClassDescription
            // 
            this.txtMatClassDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMatClassDescription.BackColor = System.Drawing.SystemColors.Control;
            this.txtMatClassDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtMatClassDescription.Location = new System.Drawing.Point(161, 3);
            this.txtMatClassDescription.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtMatClassDescription.Name = "txtMatClassDescription";
            this.txtMatClassDescription.ReadOnly = true;
            this.txtMatClassDescription.Size = new System.Drawing.Size(146, 20);
            this.txtMatClassDescription.TabIndex = 75;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.cmtMaterialsAll);
            this.flowLayoutPanel1.Controls.Add(this.btnMaterialSearch);
            this.flowLayoutPanel1.Controls.Add(this.txtMatClassQuality);
            this.flowLayoutPanel1.Controls.Add(this.txtMatClassDescription);
            this.flowLayoutPanel1.Controls.Add(this.txtMatClassDMC);
            this.flowLayoutPanel1.Controls.Add(this.cmtMaterial);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(520, 26);
            this.flowLayoutPanel1.TabIndex = 80;
            // 
            // MatClassSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(1800, 26);
            this.MinimumSize = new System.Drawing.Size(520, 26);
            this.Name = "MatClassSelectionControl";
            this.Size = new System.Drawing.Size(520, 26);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
