/*
 * Extends the password-change dialog with a read-only user name and two checkboxes, one for the
 * no-login flag and one for requesting a password change, all backed by a ChangeUserModel from the
 * user service. It overrides the base class's hooks. InitModel loads the model and asks the
 * service to refresh it when either flag changes. DataBinding binds both the inherited and the new
 * controls, SetupAccess ties each control's enabled state to a model flag, and ChangeUserInternal
 * submits the model through the service.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UserAccess;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform.UserAccess;
using GalviDex.Shared.Enums;
using static GalviDex.Base.ListExtensions;
using static GalviDex.Base.WTForm;
using static GalviDex.Base.WTForms;

namespace GalviDex.Platform.Controls;

public class ChangeUser : ChangePassword
{
    /// <summary>
    /// Typed view of the inherited _model; if _model holds any other model type, the cast throws
    /// InvalidCastException.
    /// </summary>
    private ChangeUserModel userModel => (ChangeUserModel)_model;

    public ChangeUser() => InitializeComponent();

    public ChangeUser(IUserService userService, int appUserId) : base(userService, appUserId) => InitializeComponent();

    /// <summary>
    /// Sends the whole model, flags included, to the service and passes its PWDIssue result back to
    /// the base dialog.
    /// </summary>
    protected override PWDIssue ChangeUserInternal() => _userService.ChangeUser(userModel);

    protected override void InitModel(int appUserId)
    {
        _model = _userService.GetModel<ChangeUserModel>(appUserId);
        // Either flag can change which fields are allowed, so the service recomputes the model;
        // the Is*Enabled properties used in SetupAccess are read from it.
        userModel.PropertyChanged += (_, args) =>
        {
            if (args.PropertyName.IsOneOf(nameof(userModel.IsNoLogin), nameof(userModel.PasswordChangeRequested)))
            {
                _userService.Refresh(userModel);
            }
        };
    }

    protected override void DataBinding()
    {
        // The inherited password bindings come first, then the user name and the two checkboxes
        // bound to their model properties.
        BindControls(userModel, ChangePasswordBindingFormats);
        BindControls(userModel, new BindingFormat(nameof(userModel.AppUserName), txtUserName),
            new BindingFormat(nameof(userModel.IsNoLogin), chkNoLogin),
            new BindingFormat(nameof(userModel.PasswordChangeRequested), chkChangePwd));
    }
    protected override void SetupAccess()
    {
        base.SetupAccess();
        // OK is enabled only while the new and repeated passwords hold the same text.
        SetupAccessForControls(new IsSameText(txtNewPwd, txtRepeatPwd), btnOk);
        SetupAccessForControls(new BoolPropertyValue(userModel, nameof(userModel.IsNewPasswordEnabled)), txtNewPwd);
        SetupAccessForControls(new BoolPropertyValue(userModel, nameof(userModel.IsRepeatPasswordEnabled)), txtRepeatPwd);
        SetupAccessForControls(new BoolPropertyValue(userModel, nameof(userModel.IsNoLoginEnabled)), chkNoLogin);
        SetupAccessForControls(new BoolPropertyValue(userModel, nameof(userModel.IsChangePasswordEnabled)), chkChangePwd);
    }
    #region WinForms generated code

#pragma warning disable IDE1006 // Benennungsstile
    private IContainer components;
    private WTTextBox txtUserName;
    private WTLabel cmtUserName;
    private CheckBox chkChangePwd;
    private CheckBox chkNoLogin;

#pragma warning restore IDE1006 // Benennungsstile
    [DebuggerNonUserCode]
#pragma warning disable CA1061 // Do not hide base class methods
    protected override void Dispose(bool disposing)
#pragma warning restore CA1061 // Do not hide base class methods
    {
        // components is only created when the designer adds such parts, so it may be null.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Each SetChildIndex(x, 0) moves x to the front of the z-order, so lblPWDNoMatch, set last,
    /// ends frontmost.
    /// </summary>
    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        txtUserName = new WTTextBox();
        cmtUserName = new WTLabel();
        chkChangePwd = new CheckBox();
        chkNoLogin = new CheckBox();
        WTViewContainer.SuspendLayout();
        SuspendLayout();
        //
        //txtRepeatPwd
        //
        txtRepeatPwd.Location = new System.Drawing.Point(137, 131);
        //
        //txtNewPwd
        //
        txtNewPwd.Location = new System.Drawing.Point(137, 112);
        txtNewPwd.TabIndex = 4;
        //
        //txtOldPwd
        //
        txtOldPwd.Location = new System.Drawing.Point(137, 86);
        txtOldPwd.TabIndex = 3;
        //
        //btnCancel
        //
        btnCancel.Location = new System.Drawing.Point(187, 189);
        btnCancel.TabIndex = 7;
        //
        //btnOk
        //
        btnOk.Location = new System.Drawing.Point(106, 189);
        btnOk.TabIndex = 6;
        //
        //cmtRepeatPwd
        //
        cmtRepeatPwd.Location = new System.Drawing.Point(4, 136);
        //
        //cmtNewPwd
        //
        cmtNewPwd.Location = new System.Drawing.Point(4, 117);
        //
        //cmtOldPwd
        //
        cmtOldPwd.Location = new System.Drawing.Point(4, 91);
        //
        //lblPWDNoMatch
        //
        lblPWDNoMatch.Location = new System.Drawing.Point(17, 160);
        //
        //WTViewContainer
        //
        WTViewContainer.Controls.Add(chkNoLogin);
        WTViewContainer.Controls.Add(chkChangePwd);
        WTViewContainer.Controls.Add(txtUserName);
        WTViewContainer.Controls.Add(cmtUserName);
        WTViewContainer.Size = new System.Drawing.Size(272, 224);
        WTViewContainer.Controls.SetChildIndex(cmtUserName, 0);
        WTViewContainer.Controls.SetChildIndex(txtUserName, 0);
        WTViewContainer.Controls.SetChildIndex(chkChangePwd, 0);
        WTViewContainer.Controls.SetChildIndex(chkNoLogin, 0);
        WTViewContainer.Controls.SetChildIndex(cmtOldPwd, 0);
        WTViewContainer.Controls.SetChildIndex(cmtNewPwd, 0);
        WTViewContainer.Controls.SetChildIndex(cmtRepeatPwd, 0);
        WTViewContainer.Controls.SetChildIndex(btnOk, 0);
        WTViewContainer.Controls.SetChildIndex(btnCancel, 0);
        WTViewContainer.Controls.SetChildIndex(txtOldPwd, 0);
        WTViewContainer.Controls.SetChildIndex(txtNewPwd, 0);
        WTViewContainer.Controls.SetChildIndex(txtRepeatPwd, 0);
        WTViewContainer.Controls.SetChildIndex(lblPWDNoMatch, 0);
        //
        //Titlebar
        //
        Titlebar.Help = true;
        //
        //txtUserName
        //
        txtUserName.BackColor = System.Drawing.SystemColors.Control;
        txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        txtUserName.Location = new System.Drawing.Point(137, 12);
        txtUserName.Name = "txtUserName";
        txtUserName.ReadOnly = true;
        txtUserName.Size = new System.Drawing.Size(125, 20);
        txtUserName.TabIndex = 0;
        txtUserName.Text = "txtUserName";
        //
        //cmtUserName
        //
        cmtUserName.BackColor = System.Drawing.Color.White;
        cmtUserName.Bold = false;
        cmtUserName.Location = new System.Drawing.Point(4, 15);
        cmtUserName.Name = "cmtUserName";
        cmtUserName.Size = new System.Drawing.Size(131, 13);
        cmtUserName.TabIndex = 0;
        cmtUserName.Tag = "/T";
        cmtUserName.Text = "cmtUserName";
        cmtUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
        //
        //chkChangePwd
        //
        chkChangePwd.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        chkChangePwd.FlatStyle = FlatStyle.Flat;
        chkChangePwd.Location = new System.Drawing.Point(2, 60);
        chkChangePwd.Name = "chkChangePwd";
        chkChangePwd.Size = new System.Drawing.Size(151, 20);
        chkChangePwd.TabIndex = 2;
        chkChangePwd.Tag = "/T";
        chkChangePwd.Text = "chkChangePwd";
        chkChangePwd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        chkChangePwd.UseVisualStyleBackColor = true;
        //
        //chkNoLogin
        //
        chkNoLogin.FlatStyle = FlatStyle.Flat;
        chkNoLogin.Location = new System.Drawing.Point(5, 36);
        chkNoLogin.Name = "chkNoLogin";
        chkNoLogin.Size = new System.Drawing.Size(257, 18);
        chkNoLogin.TabIndex = 1;
        chkNoLogin.Tag = "/T";
        chkNoLogin.Text = "chkNoLogin";
        chkNoLogin.UseVisualStyleBackColor = true;
        //
        //ChangeUser
        //
        ClientSize = new System.Drawing.Size(274, 250);
        MaximumSize = new System.Drawing.Size(274, 250);
        MinimumSize = new System.Drawing.Size(274, 250);
        Name = "ChangeUser";
        Text = "ChangeUser";
        WTViewContainer.ResumeLayout(false);
        WTViewContainer.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
