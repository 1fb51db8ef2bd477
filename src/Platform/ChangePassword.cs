/*
 * Dialog that changes one user's password through IUserService. The constructor picks the user id
 * and pairs model properties with the three text boxes. InitModel then loads a ChangePasswordModel
 * for that id and DataBinding binds it. SetupAccess ties the OK button, the old-password box and
 * the mismatch label to model state and to text equality. On OK the service returns a PWDIssue,
 * which either closes the dialog or raises the mismatch flag and focuses the box at fault.
 * ChangeUserInternal and InitModel(int) are virtual, so subclasses can replace the service calls.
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
using GalviDex.Shared.Enums;
using GalviDex.Shared.UIConstants;

namespace GalviDex.Platform
{
    [SkinInfo(SkinIds.General)]
    public class ChangePassword : WTChildForm
    {
        protected readonly IUserService _userService;
        protected ChangePasswordModel _model;
        /// <summary>
        /// User whose password is changed; fixed at construction.
        /// </summary>
        private readonly int appUserId;

        protected readonly BindingFormat[] ChangePasswordBindingFormats;


        /// <summary>
        /// Builds only the controls; _userService, _model and appUserId are left unset.
        /// </summary>
        protected ChangePassword()
        {
            InitializeComponent();
        }

        public ChangePassword(IUserService userService) : this(userService, null) { }

        public ChangePassword(IUserService userService, int? _appUserId)
        {
            _userService = userService;
            InitializeComponent();
            // A null id falls back to DrabeRel.WTUserId, so the one-argument constructor edits
            // that user.
            appUserId = _appUserId ?? DrabeRel.WTUserId;
            // Model property names paired with the text boxes; DataBinding passes this array to
            // WTForms.BindControls.
            ChangePasswordBindingFormats = new BindingFormat[] {
                new BindingFormat("OldPassword", this.txtOldPwd)
                , new BindingFormat("NewPassword", this.txtNewPwd)
                , new BindingFormat("PasswordRepeat", this.txtRepeatPwd)
            };

            // Editing either new-password box clears PasswordsMismatch, which hides lblPWDNoMatch
            // through the rule set in SetupAccess.
            txtNewPwd.TextChanged += (_, __) => _model.PasswordsMismatch = false;
            txtRepeatPwd.TextChanged += (_, __) => _model.PasswordsMismatch = false;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var pwdIssue = ChangeUserInternal();
            // Any issue shows the mismatch label; a value not handled below leaves the dialog open
            // without moving focus.
            _model.PasswordsMismatch = pwdIssue != PWDIssue.None;

            switch (pwdIssue)
            {
                case PWDIssue.OldPwd:
                    txtOldPwd.Focus();
                    return;
                case PWDIssue.NewPwd:
                    txtNewPwd.Focus();
                    return;
                case PWDIssue.None:
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        protected virtual PWDIssue ChangeUserInternal()
        {
            return _userService.ChangePassword(_model);
        }

        /// <summary>
        /// Loads _model for the id chosen in the constructor before base.InitModel runs.
        /// </summary>
        protected override void InitModel() { InitModel(appUserId); base.InitModel(); }
        protected virtual void InitModel(int _appUserId)
        {
            _model = _userService.GetModel<ChangePasswordModel>(_appUserId);

        }

        protected override void DataBinding()
        {
            WTForms.BindControls(_model, ChangePasswordBindingFormats);
        }

        protected override void SetupAccess()
        {
            base.SetupAccess();

            // OK is enabled only while the new and repeated passwords hold the same text.
            var AllowOrDenyOK = new IsSameText(txtNewPwd, txtRepeatPwd);
            SetupAccessForControls(AllowOrDenyOK, this.btnOk);

            SetupAccessForControls(new BoolPropertyValue(_model, "IsOldPasswordEnabled"), this.txtOldPwd);
            // PasswordsMismatch drives the label's visibility rather than its enabled state.
            SetupAccessForControls(new BoolPropertyValue(_model, "PasswordsMismatch"), ControlVisibilityAction, this.lblPWDNoMatch);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        protected WTTextBox txtRepeatPwd;
        protected WTTextBox txtNewPwd;
        protected WTTextBox txtOldPwd;
        protected WTButton btnCancel;
        protected WTButton btnOk;
        protected WTLabel cmtRepeatPwd;
        protected WTLabel cmtNewPwd;
        protected WTLabel cmtOldPwd;
        protected WTLabel lblPWDNoMatch;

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
            this.txtRepeatPwd = new GalviDex.Base.UI.Controls.WTTextBox();
            this.txtNewPwd = new GalviDex.Base.UI.Controls.WTTextBox();
            this.txtOldPwd = new GalviDex.Base.UI.Controls.WTTextBox();
            this.btnCancel = new GalviDex.Base.UI.Controls.WTButton();
            this.btnOk = new GalviDex.Base.UI.Controls.WTButton();
            this.cmtRepeatPwd = new GalviDex.Base.UI.Controls.WTLabel();
            this.cmtNewPwd = new GalviDex.Base.UI.Controls.WTLabel();
            this.cmtOldPwd = new GalviDex.Base.UI.Controls.WTLabel();
            this.lblPWDNoMatch = new GalviDex.Base.UI.Controls.WTLabel();
            this.WTViewContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.lblPWDNoMatch);
            this.WTViewContainer.Controls.Add(this.txtRepeatPwd);
            this.WTViewContainer.Controls.Add(this.txtNewPwd);
            this.WTViewContainer.Controls.Add(this.txtOldPwd);
            this.WTViewContainer.Controls.Add(this.btnCancel);
            this.WTViewContainer.Controls.Add(this.btnOk);
            this.WTViewContainer.Controls.Add(this.cmtRepeatPwd);
            this.WTViewContainer.Controls.Add(this.cmtNewPwd);
            this.WTViewContainer.Controls.Add(this.cmtOldPwd);
            this.WTViewContainer.Location = new System.Drawing.Point(1, 25);
            this.WTViewContainer.Size = new System.Drawing.Size(272, 139);
            this.WTViewContainer.TabIndex = 11;
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(272, 24);
            this.Titlebar.TabIndex = 10;
            // 
            // txtRepeatPwd
            // 
            this.txtRepeatPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtRepeatPwd.Location = new System.Drawing.Point(137, 57);
            this.txtRepeatPwd.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtRepeatPwd.Name = "txtRepeatPwd";
            this.txtRepeatPwd.PasswordChar = '*';
            this.txtRepeatPwd.Size = new System.Drawing.Size(125, 20);
            this.txtRepeatPwd.TabIndex = 3;
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtNewPwd.Location = new System.Drawing.Point(137, 38);
            this.txtNewPwd.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Size = new System.Drawing.Size(125, 20);
            this.txtNewPwd.TabIndex = 2;
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtOldPwd.Location = new System.Drawing.Point(137, 12);
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.PasswordChar = '*';
            this.txtOldPwd.Size = new System.Drawing.Size(125, 20);
            this.txtOldPwd.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnCancel.Location = new System.Drawing.Point(189, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnOk.EmphasizeWhenDisabled = true;
            this.btnOk.Font = null;
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnOk.Location = new System.Drawing.Point(108, 110);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Tag = "/T";
            this.btnOk.Text = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cmtRepeatPwd
            // 
            this.cmtRepeatPwd.BackColor = System.Drawing.Color.White;
            this.cmtRepeatPwd.Bold = false;
            this.cmtRepeatPwd.Location = new System.Drawing.Point(4, 62);
            this.cmtRepeatPwd.Name = "cmtRepeatPwd";
            this.cmtRepeatPwd.Size = new System.Drawing.Size(127, 13);
            this.cmtRepeatPwd.TabIndex = 8;
            this.cmtRepeatPwd.Tag = "/T";
            this.cmtRepeatPwd.Text = "cmtRepeatPwd";
            this.cmtRepeatPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmtNewPwd
            // 
            this.cmtNewPwd.BackColor = System.Drawing.Color.White;
            this.cmtNewPwd.Bold = false;
            this.cmtNewPwd.Location = new System.Drawing.Point(4, 43);
            this.cmtNewPwd.Name = "cmtNewPwd";
            this.cmtNewPwd.Size = new System.Drawing.Size(127, 13);
            this.cmtNewPwd.TabIndex = 7;
            this.cmtNewPwd.Tag = "/T";
            this.cmtNewPwd.Text = "cmtNewPwd";
            this.cmtNewPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmtOldPwd
            // 
            this.cmtOldPwd.BackColor = System.Drawing.Color.White;
            this.cmtOldPwd.Bold = false;
            this.cmtOldPwd.Location = new System.Drawing.Point(4, 17);
            this.cmtOldPwd.Name = "cmtOldPwd";
            this.cmtOldPwd.Size = new System.Drawing.Size(127, 13);
            this.cmtOldPwd.TabIndex = 6;
            this.cmtOldPwd.Tag = "/T";
            this.cmtOldPwd.Text = "cmtOldPwd";
            this.cmtOldPwd.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPWDNoMatch
            // 
            this.lblPWDNoMatch.BackColor = System.Drawing.Color.White;
            this.lblPWDNoMatch.Bold = false;
            this.lblPWDNoMatch.ForeColor = System.Drawing.Color.Red;
            this.lblPWDNoMatch.Location = new System.Drawing.Point(17, 86);
            this.lblPWDNoMatch.Name = "lblPWDNoMatch";
            this.lblPWDNoMatch.Size = new System.Drawing.Size(245, 13);
            this.lblPWDNoMatch.TabIndex = 9;
            this.lblPWDNoMatch.Tag = "/T";
            this.lblPWDNoMatch.Text = "lblPWDNoMatch";
            this.lblPWDNoMatch.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPWDNoMatch.Visible = false;
            // 
            // ChangePassword
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(274, 165);
            this.MaximumSize = new System.Drawing.Size(274, 165);
            this.MinimumSize = new System.Drawing.Size(274, 165);
            this.Name = "ChangePassword";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Tag = "/T";
            this.Text = "ChangePassword";
            this.WTViewContainer.ResumeLayout(false);
            this.WTViewContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
