using System.Diagnostics.CodeAnalysis;
using GalviDex.Base;
using GalviDex.Shared.Enums;
using GalviDex.Shared.UIConstants;
using static GalviDex.Base.WTLanguage;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Platform.Controls;

[SkinInfo(SkinIds.Tooling)]
public class RCWarningDialog : WTChildForm
{
    private string _Message = GetDefaultInstance().GetMsg(Msg.WT.EntityArchivedOrLocked, "Selected {0} is in Archived or Locked state!\r\n\r\nDo you really want to proceed?");
    public string Message
    {
        get { return _Message; }
        set { _Message = string.IsNullOrWhiteSpace(value) ? _Message : value; }
    }

    private string _EntityName = "component";

    public string EntityName
    {
        get { return _EntityName; }
        set { _EntityName = string.IsNullOrWhiteSpace(value) ? _EntityName : value; }
    }

    public static bool DisplayItAgain = true;

    public RCWarningDialog()
    {
        InitializeComponent();
        chkDoNotDisplayAgain.Checked = !DisplayItAgain;
        chkDoNotDisplayAgain.CheckedChanged += (chkObj, _) => DisplayItAgain = !((CheckBox)chkObj).Checked;
        Load += (_, __) => txtMessage.Text = string.Format(Message, EntityName);
    }

    public static bool ResultIsOK(Skin skin = null, string msg = null, string entityName = null)
    {
        return new RCWarningDialog { Message = msg, EntityName = entityName }.SetSkin(skin).ShowDialog() == DialogResult.OK;
    }

    #region Windows Forms Designer generated code
    #region WinForms generated code
    private System.ComponentModel.IContainer components;
    private WTTextBox txtMessage;
    private WTButton btnCancel;
    private WTButton btnOK;
    private WTCheckBox chkDoNotDisplayAgain;

    //Required by the Windows Form Designer
    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        this.btnOK = new WTButton();
        this.btnCancel = new WTButton();
        this.txtMessage = new WTTextBox();
        this.chkDoNotDisplayAgain = new WTCheckBox();
        this.WTViewContainer.SuspendLayout();
        this.SuspendLayout();
        //
        // WTViewContainer
        //
        this.WTViewContainer.Controls.Add(chkDoNotDisplayAgain);
        this.WTViewContainer.Controls.Add(this.txtMessage);
        this.WTViewContainer.Controls.Add(this.btnCancel);
        this.WTViewContainer.Controls.Add(this.btnOK);
        this.WTViewContainer.Location = new System.Drawing.Point(0, 24);
        this.WTViewContainer.Size = new System.Drawing.Size(415, 139);
        //
        // Titlebar
        //
        this.Titlebar.Help = true;
        this.Titlebar.Size = new System.Drawing.Size(415, 24);
        //
        // btnOK
        //
        this.btnOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        this.btnOK.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnOK.DialogResult = DialogResult.OK;
        this.btnOK.Font = null;
        this.btnOK.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
        this.btnOK.Location = new System.Drawing.Point(247, 102);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 0;
        this.btnOK.Tag = "/T";
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        //
        // btnCancel
        //
        this.btnCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        this.btnCancel.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Font = null;
        this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
        this.btnCancel.Location = new System.Drawing.Point(328, 102);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Tag = "/T";
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        //
        // txtMessage
        //
        this.txtMessage.AcceptsReturn = true;
        this.txtMessage.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right);
        this.txtMessage.BorderStyle = BorderStyle.None;
        this.txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtMessage.Location = new System.Drawing.Point(47, 29);
        this.txtMessage.Multiline = true;
        this.txtMessage.Name = "txtMessage";
        this.txtMessage.Size = new System.Drawing.Size(321, 50);
        this.txtMessage.TabIndex = 2;
        this.txtMessage.Text = "Selected {0} is in Archived or Locked state!\r\n\r\nDo you really want to add it?";
        this.txtMessage.TextAlign = HorizontalAlignment.Center;
        //
        // chkDoNotDisplayAgain
        //
        chkDoNotDisplayAgain.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
        chkDoNotDisplayAgain.Font = new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        chkDoNotDisplayAgain.Location = new System.Drawing.Point(12, 93);
        chkDoNotDisplayAgain.Name = "chkDoNotDisplayAgain";
        chkDoNotDisplayAgain.Size = new System.Drawing.Size(229, 45);
        chkDoNotDisplayAgain.TabIndex = 3;
        chkDoNotDisplayAgain.Tag = "/T";
        chkDoNotDisplayAgain.Text = "Do not display this warning until restart";
        chkDoNotDisplayAgain.UseVisualStyleBackColor = true;
        //
        // RCWarningDialog
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.ClientSize = new System.Drawing.Size(415, 163);
        this.MaximumSize = new System.Drawing.Size(415, 163);
        this.MinimumSize = new System.Drawing.Size(415, 163);
        this.Name = "RCWarningDialog";
        this.Text = "Warning!";
        this.WTViewContainer.ResumeLayout(false);
        this.WTViewContainer.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
