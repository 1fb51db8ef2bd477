/*
 * Dialog that creates a user through IUserService. InitModel loads a fresh AddUserModel, and
 * DataBinding binds the name, the no-login flag and both password boxes to it. SetupAccess lets
 * the model's flags enable the password boxes and show the mismatch label. Checking no-login
 * clears the passwords and has the service refresh the model. On OK the name is checked for
 * emptiness and uniqueness before AddUser runs, and a reported mismatch keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UserAccess;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.UserAccess;
using GalviDex.Models;

namespace GalviDex.Platform
{
    public sealed class frmAddUser : WTTechForm
    {
        private readonly IUserService _userService;
        private AddUserModel _model;

        public frmAddUser(IUserService userService)
        {
            _userService = userService;
            InitializeComponent();
            btnOK.EmphasizeWhenDisabled = true;
        }

        protected override void InitModel()
        {
            _model = _userService.GetModel<AddUserModel>();
            base.InitModel();
        }

        protected override void DataBinding()
        {
            WTForms.BindControls(_model, new BindingFormat("Name", this.txtName), new BindingFormat("IsNoLogin", this.chkNoLogin), new BindingFormat("NewPassword", this.txtNewPwd), new BindingFormat("PasswordRepeat", this.txtRepeatPwd));

            // Typing in either password box clears the mismatch flag, which hides lblPWDNoMatch.
            txtNewPwd.TextChanged += (_, __) => _model.PasswordsMismatch = false;
            txtRepeatPwd.TextChanged += (_, __) => _model.PasswordsMismatch = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty name ends the click without any message.
            if (_model.Name == "")
                return;
            if (_userService.UserExists(_model.Name))
            {
                // The <1> placeholder in the localized text is replaced with the typed name.
                ShowMessageBox(WTLang.GetMsg(Msg.WTT.ExRoleAlreadyExists, "There already exists a User Role stored as \"<1>\"").Replace("<1>", txtName.Text));
                return;
            }

            // A null result keeps the current model, so that model's PasswordsMismatch value
            // decides the next step.
            _model = _userService.AddUser(_model) ?? _model;
            if (_model.PasswordsMismatch)
            {
                txtNewPwd.Focus();
                return;
            }

            // Setting DialogResult closes a modally shown form with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void chkNoLogin_CheckedChanged(object sender, EventArgs e)
        {
            _model.IsNoLogin = ((CheckBox)sender).Checked;
            if (_model.IsNoLogin)
            {
                // Empty boxes count as the same text, so the IsSameText rule keeps OK enabled.
                txtNewPwd.Text = txtRepeatPwd.Text = "";
            }
            // The model returned by the service replaces the current one.
            _model = _userService.Refresh(_model);
        }

        protected override void SetupAccess()
        {
            base.SetupAccess();

            // OK is enabled only while both password boxes hold the same text.
            var AllowOrDenyOK = new IsSameText(txtNewPwd,txtRepeatPwd);
            SetupAccessForControls(AllowOrDenyOK, this.btnOK);

            SetupAccessForControls(new BoolPropertyValue(_model, "IsNewPasswordEnabled"), this.txtNewPwd);
            SetupAccessForControls(new BoolPropertyValue(_model, "IsRepeatPasswordEnabled"), this.txtRepeatPwd);
            SetupAccessForControls(new BoolPropertyValue(_model, "PasswordsMismatch"), ControlVisibilityAction, this.lblPWDNoMatch);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private WTButton btnCancel;
        private WTButton btnOK;
        private WTTextBox txtName;
        private WTLabel lblName;
        private WTTextBox txtRepeatPwd;
        private WTTextBox txtNewPwd;
        private WTLabel cmtRepeatPwd;
        private WTLabel cmtNewPwd;
        private CheckBox chkNoLogin;
        private WTLabel lblPWDNoMatch;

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
            this.btnCancel = new GalviDex.Base.UI.Controls.WTButton();
            this.btnOK = new GalviDex.Base.UI.Controls.WTButton();
            this.txtName = new GalviDex.Base.UI.Controls.WTTextBox();
            this.lblName = new GalviDex.Base.UI.Controls.WTLabel();
            this.txtRepeatPwd = new GalviDex.Base.UI.Controls.WTTextBox();
            this.txtNewPwd = new GalviDex.Base.UI.Controls.WTTextBox();
            this.cmtRepeatPwd = new GalviDex.Base.UI.Controls.WTLabel();
            this.cmtNewPwd = new GalviDex.Base.UI.Controls.WTLabel();
            this.chkNoLogin = new System.Windows.Forms.CheckBox();
            this.lblPWDNoMatch = new GalviDex.Base.UI.Controls.WTLabel();
            this.WTViewContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.lblPWDNoMatch);
            this.WTViewContainer.Controls.Add(this.chkNoLogin);
            this.WTViewContainer.Controls.Add(this.txtRepeatPwd);
            this.WTViewContainer.Controls.Add(this.txtNewPwd);
            this.WTViewContainer.Controls.Add(this.cmtRepeatPwd);
            this.WTViewContainer.Controls.Add(this.cmtNewPwd);
            this.WTViewContainer.Controls.Add(this.lblName);
            this.WTViewContainer.Controls.Add(this.txtName);
            this.WTViewContainer.Controls.Add(this.btnOK);
            this.WTViewContainer.Controls.Add(this.btnCancel);
            this.WTViewContainer.Location = new System.Drawing.Point(1, 25);
            this.WTViewContainer.Size = new System.Drawing.Size(273, 141);
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(273, 24);
            // 
            // btnCancel
            // 
            this.btnCancel.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnCancel.Location = new System.Drawing.Point(188, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnOK.Font = null;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnOK.Location = new System.Drawing.Point(107, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtName.Location = new System.Drawing.Point(138, 7);
            this.txtName.Margin = new System.Windows.Forms.Padding(0);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(125, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.White;
            this.lblName.Bold = false;
            this.lblName.Location = new System.Drawing.Point(8, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(127, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Tag = "/T";
            this.lblName.Text = "lblName";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtRepeatPwd
            // 
            this.txtRepeatPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtRepeatPwd.Location = new System.Drawing.Point(138, 72);
            this.txtRepeatPwd.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtRepeatPwd.Name = "txtRepeatPwd";
            this.txtRepeatPwd.PasswordChar = '*';
            this.txtRepeatPwd.Size = new System.Drawing.Size(125, 20);
            this.txtRepeatPwd.TabIndex = 8;
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtNewPwd.Location = new System.Drawing.Point(138, 53);
            this.txtNewPwd.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Size = new System.Drawing.Size(125, 20);
            this.txtNewPwd.TabIndex = 6;
            // 
            // cmtRepeatPwd
            // 
            this.cmtRepeatPwd.BackColor = System.Drawing.Color.White;
            this.cmtRepeatPwd.Bold = false;
            this.cmtRepeatPwd.Location = new System.Drawing.Point(5, 77);
            this.cmtRepeatPwd.Name = "cmtRepeatPwd";
            this.cmtRepeatPwd.Size = new System.Drawing.Size(127, 13);
            this.cmtRepeatPwd.TabIndex = 7;
            this.cmtRepeatPwd.Tag = "/T";
            this.cmtRepeatPwd.Text = "cmtRepeatPwd";
            this.cmtRepeatPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmtNewPwd
            // 
            this.cmtNewPwd.BackColor = System.Drawing.Color.White;
            this.cmtNewPwd.Bold = false;
            this.cmtNewPwd.Location = new System.Drawing.Point(5, 58);
            this.cmtNewPwd.Name = "cmtNewPwd";
            this.cmtNewPwd.Size = new System.Drawing.Size(127, 13);
            this.cmtNewPwd.TabIndex = 5;
            this.cmtNewPwd.Tag = "/T";
            this.cmtNewPwd.Text = "cmtNewPwd";
            this.cmtNewPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkNoLogin
            // 
            this.chkNoLogin.Location = new System.Drawing.Point(8, 32);
            this.chkNoLogin.Name = "chkNoLogin";
            this.chkNoLogin.Size = new System.Drawing.Size(255, 18);
            this.chkNoLogin.TabIndex = 4;
            this.chkNoLogin.Tag = "/T";
            this.chkNoLogin.Text = "chkNoLogin";
            this.chkNoLogin.UseVisualStyleBackColor = true;
            this.chkNoLogin.CheckedChanged += new System.EventHandler(this.chkNoLogin_CheckedChanged);
            // 
            // lblPWDNoMatch
            // 
            this.lblPWDNoMatch.BackColor = System.Drawing.Color.White;
            this.lblPWDNoMatch.Bold = false;
            this.lblPWDNoMatch.ForeColor = System.Drawing.Color.Red;
            this.lblPWDNoMatch.Location = new System.Drawing.Point(12, 96);
            this.lblPWDNoMatch.Name = "lblPWDNoMatch";
            this.lblPWDNoMatch.Size = new System.Drawing.Size(251, 13);
            this.lblPWDNoMatch.TabIndex = 9;
            this.lblPWDNoMatch.Tag = "/T";
            this.lblPWDNoMatch.Text = "lblPWDNoMatch";
            this.lblPWDNoMatch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAddUser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(275, 167);
            this.MaximumSize = new System.Drawing.Size(275, 167);
            this.MinimumSize = new System.Drawing.Size(275, 167);
            this.Name = "frmAddUser";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Tag = "/T";
            this.Text = "New user";
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
