namespace GalviDex.Platform
{
    partial class frmRolesAdd
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new GalviDex.Base.UI.Controls.WTButton();
            this.btnOK = new GalviDex.Base.UI.Controls.WTButton();
            this.txtRoleName = new GalviDex.Base.UI.Controls.WTTextBox();
            this.lblName = new GalviDex.Base.UI.Controls.WTLabel();
            this.WTViewContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(396, 24);
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.lblName);
            this.WTViewContainer.Controls.Add(this.txtRoleName);
            this.WTViewContainer.Controls.Add(this.btnOK);
            this.WTViewContainer.Controls.Add(this.btnCancel);
            this.WTViewContainer.Location = new System.Drawing.Point(1, 25);
            this.WTViewContainer.Size = new System.Drawing.Size(396, 36);
            // 
            // btnCancel
            // 
            this.btnCancel.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnCancel.Location = new System.Drawing.Point(314, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnOK.Font = null;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnOK.Location = new System.Drawing.Point(233, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 22);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtRoleName
            // 
            this.txtRoleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtRoleName.Location = new System.Drawing.Point(105, 8);
            this.txtRoleName.Margin = new System.Windows.Forms.Padding(0);
            this.txtRoleName.Name = "txtRoleName";
            this.txtRoleName.Size = new System.Drawing.Size(125, 20);
            this.txtRoleName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.White;
            this.lblName.Bold = false;
            this.lblName.Location = new System.Drawing.Point(12, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(90, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Tag = "/T";
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmRolesAdd
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(398, 62);
            this.MaximumSize = new System.Drawing.Size(398, 62);
            this.MinimumSize = new System.Drawing.Size(398, 62);
            this.Name = "frmRolesAdd";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Tag = "/T";
            this.Text = "frmRolesAdd";
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private GalviDex.Base.UI.Controls.WTButton btnCancel;
        private GalviDex.Base.UI.Controls.WTButton btnOK;
        private GalviDex.Base.UI.Controls.WTTextBox txtRoleName;
        private GalviDex.Base.UI.Controls.WTLabel lblName;
    }
}
