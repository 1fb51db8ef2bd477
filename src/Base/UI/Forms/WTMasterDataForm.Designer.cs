using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Properties;

namespace GalviDex.Base.UI.Forms {
    public partial class WTMasterDataForm {
        public WTMasterDataHeader wtMasterDataHeader;
        protected ColoredDivider StatusColoredDivider;

        public RibbonPanel rbpDataset;
        public RowlayoutPanel rowLayoutPanel_DataSet;
        public WTButton btnNew;
        public WTButton btnSave;
        public WTButton btnCopy;
        public WTButton btnDelete;
        public WTButton btnRCStatus;
        public RibbonPanel rbpNavigation;
        public WTButton btnPrev;
        public WTButton btnNext;
        public WTButton btnSWin;


        private IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            wtMasterDataHeader = new WTMasterDataHeader();
            rbpNavigation = new RibbonPanel();
            btnPrev = new WTButton();
            btnNext = new WTButton();
            btnSWin = new WTButton();
            rbpDataset = new RibbonPanel();
            rowLayoutPanel_DataSet = new RowlayoutPanel();
            btnNew = new WTButton();
            btnSave = new WTButton();
            btnCopy = new WTButton();
            btnDelete = new WTButton();
            btnRCStatus = new WTButton();
            StatusColoredDivider = new ColoredDivider();
            wtMasterDataHeader.SuspendLayout();
            rbpNavigation.ControlsContainer.SuspendLayout();
            rbpNavigation.SuspendLayout();
            rbpDataset.ControlsContainer.SuspendLayout();
            rbpDataset.SuspendLayout();
            rowLayoutPanel_DataSet.SuspendLayout();
            SuspendLayout();
            // 
            // WTViewContainer
            // 
            WTViewContainer.Location = new Point(1, 112);
            WTViewContainer.Size = new Size(645, 336);
            WTViewContainer.TabIndex = 7;
            // 
            // Titlebar
            // 
            Titlebar.Help = true;
            Titlebar.Size = new Size(645, 24);
            // 
            // wtMasterDataHeader
            // 
            wtMasterDataHeader.BackColor = Color.FromArgb(237, 237, 237);
            wtMasterDataHeader.Controls.Add(rbpNavigation);
            wtMasterDataHeader.Controls.Add(rbpDataset);
            wtMasterDataHeader.Dock = DockStyle.Top;
            wtMasterDataHeader.Location = new Point(1, 25);
            wtMasterDataHeader.Margin = new Padding(0);
            wtMasterDataHeader.Name = "wtMasterDataHeader";
            wtMasterDataHeader.Size = new Size(645, 85);
            wtMasterDataHeader.TabIndex = 0;
            wtMasterDataHeader.DoubleClick += wtMasterDataHeader_DoubleClick;
            // 
            // rbpNavigation
            // 
            rbpNavigation.ControlsContainer.AutoSize = true;
            rbpNavigation.ControlsContainer.Controls.Add(btnPrev);
            rbpNavigation.ControlsContainer.Controls.Add(btnNext);
            rbpNavigation.ControlsContainer.Controls.Add(btnSWin);
            rbpNavigation.ControlsContainer.FlowDirection = FlowDirection.TopDown;
            rbpNavigation.ControlsContainer.Location = new Point(10, 0);
            rbpNavigation.ControlsContainer.Name = "ControlsContainer";
            rbpNavigation.ControlsContainer.NumberOfAllowedRows = 2;
            rbpNavigation.ControlsContainer.Size = new Size(60, 68);
            rbpNavigation.ControlsContainer.TabIndex = 0;
            rbpNavigation.DisplayRightDivider = true;
            rbpNavigation.Location = new Point(0, 0);
            rbpNavigation.Name = "rbpNavigation";
            rbpNavigation.Padding = new Padding(1, 0, 1, 0);
            rbpNavigation.PanelSpacing = 10;
            rbpNavigation.Size = new Size(80, 85);
            rbpNavigation.TabIndex = 11;
            rbpNavigation.Tag = "/T";
            rbpNavigation.Text = "Navigation";
            // 
            // btnPrev
            // 
            btnPrev.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnPrev.FlatAppearance.BorderSize = 0;
            btnPrev.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnPrev.ForeColor = Color.FromArgb(66, 66, 66);
            btnPrev.Image = cmono.ButtonArrowAUp_24x24;
            btnPrev.Location = new Point(3, 3);
            btnPrev.Name = "btnPrev";
            btnPrev.Size = new Size(24, 24);
            btnPrev.TabIndex = 11;
            btnPrev.Tag = "/L1";
            btnPrev.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            btnNext.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnNext.FlatAppearance.BorderSize = 0;
            btnNext.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnNext.ForeColor = Color.FromArgb(66, 66, 66);
            btnNext.Image = cmono.ButtonArrowADown_24x24;
            btnNext.Location = new Point(3, 33);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(24, 24);
            btnNext.TabIndex = 12;
            btnNext.Tag = "/L1";
            btnNext.UseVisualStyleBackColor = true;
            // 
            // btnSWin
            // 
            btnSWin.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnSWin.FlatAppearance.BorderSize = 0;
            btnSWin.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnSWin.ForeColor = Color.FromArgb(66, 66, 66);
            btnSWin.Image = cmono.BackToSearch_24x24;
            btnSWin.Location = new Point(33, 3);
            btnSWin.Name = "btnSWin";
            btnSWin.Size = new Size(24, 54);
            btnSWin.TabIndex = 8;
            btnSWin.Tag = "/L1";
            btnSWin.UseVisualStyleBackColor = true;
            // 
            // rbpDataset
            // 
            rbpDataset.ControlsContainer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            rbpDataset.ControlsContainer.AutoSize = true;
            rbpDataset.ControlsContainer.Controls.Add(rowLayoutPanel_DataSet);
            rbpDataset.ControlsContainer.Controls.Add(btnRCStatus);
            rbpDataset.ControlsContainer.Location = new Point(10, 0);
            rbpDataset.ControlsContainer.Name = "ControlsContainer";
            rbpDataset.ControlsContainer.NumberOfAllowedRows = 1;
            rbpDataset.ControlsContainer.Size = new Size(118, 68);
            rbpDataset.ControlsContainer.TabIndex = 0;
            rbpDataset.DisplayRightDivider = true;
            rbpDataset.Location = new Point(253, 0);
            rbpDataset.Name = "rbpDataset";
            rbpDataset.Padding = new Padding(1, 0, 1, 0);
            rbpDataset.PanelSpacing = 10;
            rbpDataset.Size = new Size(138, 85);
            rbpDataset.TabIndex = 11;
            rbpDataset.Tag = "/T";
            rbpDataset.Text = "Datensatz";
            // 
            // rowLayoutPanel_DataSet
            // 
            rowLayoutPanel_DataSet.AutoSize = true;
            rowLayoutPanel_DataSet.Controls.Add(btnNew);
            rowLayoutPanel_DataSet.Controls.Add(btnSave);
            rowLayoutPanel_DataSet.Controls.Add(btnCopy);
            rowLayoutPanel_DataSet.Controls.Add(btnDelete);
            rowLayoutPanel_DataSet.Location = new Point(0, 0);
            rowLayoutPanel_DataSet.Margin = new Padding(0);
            rowLayoutPanel_DataSet.Name = "rowLayoutPanel_DataSet";
            rowLayoutPanel_DataSet.NumberOfAllowedRows = 2;
            rowLayoutPanel_DataSet.Size = new Size(62, 65);
            rowLayoutPanel_DataSet.TabIndex = 8;
            // 
            // btnNew
            // 
            btnNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnNew.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnNew.FlatAppearance.BorderSize = 0;
            btnNew.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnNew.ForeColor = Color.FromArgb(66, 66, 66);
            btnNew.Image = cmono.DocumentEmpty_24x24;
            btnNew.Location = new Point(3, 3);
            btnNew.Name = "btnNew";
            btnNew.Size = new Size(24, 24);
            btnNew.TabIndex = 5;
            btnNew.Tag = "/T";
            btnNew.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSave.BackColor = Color.FromArgb(237, 237, 237);
            btnSave.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnSave.FlatAppearance.BorderSize = 0;
            btnSave.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnSave.ForeColor = Color.FromArgb(66, 66, 66);
            btnSave.Image = cmono.Diskette_24x24;
            btnSave.Location = new Point(33, 3);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(24, 24);
            btnSave.TabIndex = 1;
            btnSave.Tag = "/T";
            btnSave.UseVisualStyleBackColor = false;
            // 
            // btnCopy
            // 
            btnCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCopy.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnCopy.FlatAppearance.BorderSize = 0;
            btnCopy.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnCopy.ForeColor = Color.FromArgb(66, 66, 66);
            btnCopy.Image = cmono.TwoDocuments_24x24;
            btnCopy.Location = new Point(3, 33);
            btnCopy.Name = "btnCopy";
            btnCopy.Size = new Size(24, 24);
            btnCopy.TabIndex = 6;
            btnCopy.Tag = "/T";
            btnCopy.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDelete.BaseFont = new Font("Microsoft Sans Serif", 8.25F);
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.Font = new Font("Microsoft Sans Serif", 8.25F);
            btnDelete.ForeColor = Color.FromArgb(66, 66, 66);
            btnDelete.Image = cmono.Trashcan_24x24;
            btnDelete.Location = new Point(33, 33);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(24, 24);
            btnDelete.TabIndex = 2;
            btnDelete.Tag = "/T";
            btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnRCStatus
            // 
            btnRCStatus.Anchor = AnchorStyles.Left;
            btnRCStatus.BaseFont = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnRCStatus.FlatAppearance.BorderSize = 0;
            btnRCStatus.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnRCStatus.ForeColor = Color.White;
            btnRCStatus.Image = cmono.Lock_48x48;
            btnRCStatus.Location = new Point(65, 8);
            btnRCStatus.Name = "btnRCStatus";
            btnRCStatus.Size = new Size(48, 48);
            btnRCStatus.TabIndex = 7;
            btnRCStatus.Tag = "/T";
            btnRCStatus.TextAlign = ContentAlignment.TopCenter;
            btnRCStatus.UseVisualStyleBackColor = true;
            btnRCStatus.Visible = false;
            // 
            // StatusColoredDivider
            // 
            StatusColoredDivider.Color = Color.Black;
            StatusColoredDivider.Dock = DockStyle.Top;
            StatusColoredDivider.Location = new Point(1, 110);
            StatusColoredDivider.Name = "StatusColoredDivider";
            StatusColoredDivider.Size = new Size(645, 2);
            StatusColoredDivider.TabIndex = 3;
            // 
            // WTMasterDataForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(647, 465);
            Controls.Add(StatusColoredDivider);
            Controls.Add(wtMasterDataHeader);
            MinimumSize = new Size(647, 465);
            Name = "WTMasterDataForm";
            Text = "WTMasterDataForm";
            Controls.SetChildIndex(Titlebar, 0);
            Controls.SetChildIndex(wtMasterDataHeader, 0);
            Controls.SetChildIndex(StatusColoredDivider, 0);
            Controls.SetChildIndex(WTViewContainer, 0);
            wtMasterDataHeader.ResumeLayout(false);
            rbpNavigation.ControlsContainer.ResumeLayout(false);
            rbpNavigation.ResumeLayout(false);
            rbpNavigation.PerformLayout();
            rbpDataset.ControlsContainer.ResumeLayout(false);
            rbpDataset.ControlsContainer.PerformLayout();
            rbpDataset.ResumeLayout(false);
            rbpDataset.PerformLayout();
            rowLayoutPanel_DataSet.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
