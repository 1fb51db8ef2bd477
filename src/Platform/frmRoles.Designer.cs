using GalviDex.Base.UI.Properties;
namespace GalviDex.Platform
{
    partial class frmRoles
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
            this.components = new System.ComponentModel.Container();
            this.btnRUChange = new GalviDex.Base.UI.Controls.WTButton();
            this.cmtNameWithStar = new System.Windows.Forms.Label();
            this.btnUChange = new GalviDex.Base.UI.Controls.WTButton();
            this.lblAvailUsers = new System.Windows.Forms.Label();
            this.lblAssignedUsers = new System.Windows.Forms.Label();
            this.btnUDelete = new GalviDex.Base.UI.Controls.WTButton();
            this.btnUNew = new GalviDex.Base.UI.Controls.WTButton();
            this.lstUsers = new GalviDex.Base.UI.Controls.WTListBox();
            this.lstUsersToRole = new GalviDex.Base.UI.Controls.WTListBox();
            this.btnRemove = new GalviDex.Base.UI.Controls.WTButton();
            this.btnAdd = new GalviDex.Base.UI.Controls.WTButton();
            this.btnClose = new GalviDex.Base.UI.Controls.WTButton();
            this.btnDelete = new GalviDex.Base.UI.Controls.WTButton();
            this.btnNew = new GalviDex.Base.UI.Controls.WTButton();
            this.lblAvailRoles = new System.Windows.Forms.Label();
            this.lstRoles = new GalviDex.Base.UI.Controls.WTListBox();
            this.rolesBS = new System.Windows.Forms.BindingSource(this.components);
            this.usersBS = new System.Windows.Forms.BindingSource(this.components);
            this.usersToRoleBS = new System.Windows.Forms.BindingSource(this.components);
            this.WTViewContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rolesBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersToRoleBS)).BeginInit();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.btnRUChange);
            this.WTViewContainer.Controls.Add(this.cmtNameWithStar);
            this.WTViewContainer.Controls.Add(this.btnUChange);
            this.WTViewContainer.Controls.Add(this.lblAvailUsers);
            this.WTViewContainer.Controls.Add(this.lblAssignedUsers);
            this.WTViewContainer.Controls.Add(this.btnUDelete);
            this.WTViewContainer.Controls.Add(this.btnUNew);
            this.WTViewContainer.Controls.Add(this.lstUsers);
            this.WTViewContainer.Controls.Add(this.lstUsersToRole);
            this.WTViewContainer.Controls.Add(this.btnRemove);
            this.WTViewContainer.Controls.Add(this.btnAdd);
            this.WTViewContainer.Controls.Add(this.btnClose);
            this.WTViewContainer.Controls.Add(this.btnDelete);
            this.WTViewContainer.Controls.Add(this.btnNew);
            this.WTViewContainer.Controls.Add(this.lblAvailRoles);
            this.WTViewContainer.Controls.Add(this.lstRoles);
            this.WTViewContainer.Location = new System.Drawing.Point(1, 25);
            this.WTViewContainer.Size = new System.Drawing.Size(687, 328);
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(687, 24);
            // 
            // btnRUChange
            // 
            this.btnRUChange.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnRUChange.Font = null;
            this.btnRUChange.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnRUChange.Location = new System.Drawing.Point(347, 243);
            this.btnRUChange.Margin = new System.Windows.Forms.Padding(0);
            this.btnRUChange.Name = "btnRUChange";
            this.btnRUChange.Size = new System.Drawing.Size(75, 23);
            this.btnRUChange.TabIndex = 7;
            this.btnRUChange.Tag = "/T";
            this.btnRUChange.Text = "Change...";
            this.btnRUChange.UseVisualStyleBackColor = true;
            this.btnRUChange.Click += new System.EventHandler(this.btnRUChange_Click);
            // 
            // cmtNameWithStar
            // 
            this.cmtNameWithStar.AutoSize = true;
            this.cmtNameWithStar.Location = new System.Drawing.Point(458, 266);
            this.cmtNameWithStar.Name = "cmtNameWithStar";
            this.cmtNameWithStar.Size = new System.Drawing.Size(149, 26);
            this.cmtNameWithStar.TabIndex = 14;
            this.cmtNameWithStar.Tag = "/T";
            this.cmtNameWithStar.Text = "* = No password assigned\r\n! = Login only allowed with AD";
            // 
            // btnUChange
            // 
            this.btnUChange.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnUChange.Font = null;
            this.btnUChange.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnUChange.Location = new System.Drawing.Point(529, 243);
            this.btnUChange.Margin = new System.Windows.Forms.Padding(0);
            this.btnUChange.Name = "btnUChange";
            this.btnUChange.Size = new System.Drawing.Size(75, 23);
            this.btnUChange.TabIndex = 12;
            this.btnUChange.Tag = "/T";
            this.btnUChange.Text = "btnUChange";
            this.btnUChange.UseVisualStyleBackColor = true;
            this.btnUChange.Click += new System.EventHandler(this.btnUChange_Click);
            // 
            // lblAvailUsers
            // 
            this.lblAvailUsers.AutoSize = true;
            this.lblAvailUsers.Location = new System.Drawing.Point(452, 23);
            this.lblAvailUsers.Name = "lblAvailUsers";
            this.lblAvailUsers.Size = new System.Drawing.Size(80, 13);
            this.lblAvailUsers.TabIndex = 8;
            this.lblAvailUsers.Tag = "/T";
            this.lblAvailUsers.Text = "Available Users";
            // 
            // lblAssignedUsers
            // 
            this.lblAssignedUsers.AutoSize = true;
            this.lblAssignedUsers.Location = new System.Drawing.Point(195, 23);
            this.lblAssignedUsers.Name = "lblAssignedUsers";
            this.lblAssignedUsers.Size = new System.Drawing.Size(80, 13);
            this.lblAssignedUsers.TabIndex = 4;
            this.lblAssignedUsers.Tag = "/T";
            this.lblAssignedUsers.Text = "Assigned Users";
            // 
            // btnUDelete
            // 
            this.btnUDelete.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnUDelete.Font = null;
            this.btnUDelete.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnUDelete.Location = new System.Drawing.Point(604, 243);
            this.btnUDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnUDelete.Name = "btnUDelete";
            this.btnUDelete.Size = new System.Drawing.Size(75, 23);
            this.btnUDelete.TabIndex = 13;
            this.btnUDelete.Tag = "/T";
            this.btnUDelete.Text = "btnUDelete";
            this.btnUDelete.UseVisualStyleBackColor = true;
            this.btnUDelete.Click += new System.EventHandler(this.btnUDelete_Click);
            // 
            // btnUNew
            // 
            this.btnUNew.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnUNew.Font = null;
            this.btnUNew.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnUNew.Location = new System.Drawing.Point(454, 243);
            this.btnUNew.Margin = new System.Windows.Forms.Padding(0);
            this.btnUNew.Name = "btnUNew";
            this.btnUNew.Size = new System.Drawing.Size(75, 23);
            this.btnUNew.TabIndex = 11;
            this.btnUNew.Tag = "/T";
            this.btnUNew.Text = "btnUNew";
            this.btnUNew.UseVisualStyleBackColor = true;
            this.btnUNew.Click += new System.EventHandler(this.btnUNew_Click);
            // 
            // lstUsers
            // 
            this.lstUsers.FormattingEnabled = true;
            this.lstUsers.IntegralHeight = false;
            this.lstUsers.Location = new System.Drawing.Point(455, 39);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(224, 201);
            this.lstUsers.TabIndex = 9;
            this.lstUsers.DoubleClick += new System.EventHandler(this.AddUserToRole);
            // 
            // lstUsersToRole
            // 
            this.lstUsersToRole.FormattingEnabled = true;
            this.lstUsersToRole.IntegralHeight = false;
            this.lstUsersToRole.Location = new System.Drawing.Point(198, 39);
            this.lstUsersToRole.Name = "lstUsersToRole";
            this.lstUsersToRole.Size = new System.Drawing.Size(224, 201);
            this.lstUsersToRole.TabIndex = 5;
            this.lstUsersToRole.DoubleClick += new System.EventHandler(this.RemoveUserFromRole);
            // 
            // btnRemove
            // 
            this.btnRemove.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.Font = null;
            this.btnRemove.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnRemove.Image = cmono.ArrowRight_32x32;
            this.btnRemove.Location = new System.Drawing.Point(426, 127);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(25, 23);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Tag = "";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.RemoveUserFromRole);
            // 
            // btnAdd
            // 
            this.btnAdd.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.Font = null;
            this.btnAdd.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnAdd.Image = cmono.ArrowLeft_32x32;
            this.btnAdd.Location = new System.Drawing.Point(426, 98);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(25, 23);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Tag = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.AddUserToRole);
            // 
            // btnClose
            // 
            this.btnClose.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnClose.Font = null;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnClose.Location = new System.Drawing.Point(604, 294);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Tag = "/T";
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnDelete.Font = null;
            this.btnDelete.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnDelete.Location = new System.Drawing.Point(117, 243);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Tag = "/T";
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnNew.Font = null;
            this.btnNew.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnNew.Location = new System.Drawing.Point(6, 243);
            this.btnNew.Margin = new System.Windows.Forms.Padding(0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.Tag = "/T";
            this.btnNew.Text = "New...";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // lblAvailRoles
            // 
            this.lblAvailRoles.AutoSize = true;
            this.lblAvailRoles.Location = new System.Drawing.Point(3, 23);
            this.lblAvailRoles.Name = "lblAvailRoles";
            this.lblAvailRoles.Size = new System.Drawing.Size(80, 13);
            this.lblAvailRoles.TabIndex = 0;
            this.lblAvailRoles.Tag = "/T";
            this.lblAvailRoles.Text = "Available Roles";
            // 
            // lstRoles
            // 
            this.lstRoles.FormattingEnabled = true;
            this.lstRoles.IntegralHeight = false;
            this.lstRoles.Location = new System.Drawing.Point(6, 39);
            this.lstRoles.Name = "lstRoles";
            this.lstRoles.Size = new System.Drawing.Size(186, 201);
            this.lstRoles.TabIndex = 1;
            this.lstRoles.SelectedIndexChanged += new System.EventHandler(this.lstRoles_SelectedIndexChanged);
            this.lstRoles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstRoles_MouseDoubleClick);
            // 
            // frmRoles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 354);
            this.MaximumSize = new System.Drawing.Size(689, 354);
            this.MinimumSize = new System.Drawing.Size(689, 354);
            this.Name = "frmRoles";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Tag = "/T";
            this.Text = "User Roles";
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rolesBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersToRoleBS)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource usersToRoleBS;
        private System.Windows.Forms.BindingSource usersBS;
        private System.Windows.Forms.BindingSource rolesBS;
        private System.Windows.Forms.Label lblAvailRoles;
        private GalviDex.Base.UI.Controls.WTListBox lstRoles;
        private GalviDex.Base.UI.Controls.WTButton btnNew;
        private GalviDex.Base.UI.Controls.WTButton btnDelete;
        private GalviDex.Base.UI.Controls.WTButton btnClose;
        private GalviDex.Base.UI.Controls.WTButton btnAdd;
        private GalviDex.Base.UI.Controls.WTButton btnRemove;
        private GalviDex.Base.UI.Controls.WTListBox lstUsersToRole;
        private GalviDex.Base.UI.Controls.WTListBox lstUsers;
        private GalviDex.Base.UI.Controls.WTButton btnUDelete;
        private GalviDex.Base.UI.Controls.WTButton btnUNew;
        private System.Windows.Forms.Label lblAssignedUsers;
        private System.Windows.Forms.Label lblAvailUsers;
        private GalviDex.Base.UI.Controls.WTButton btnUChange;
        private System.Windows.Forms.Label cmtNameWithStar;
        private GalviDex.Base.UI.Controls.WTButton btnRUChange;
    }
}
