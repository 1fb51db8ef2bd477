using System;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform
{
    /// <summary>
    /// Logon of a user of the database: the name and the password are checked with
    /// AppUser.GetUserByName and IsPasswordValid; after maxAttempts failures the dialog gives up.
    /// </summary>
    public class frmLogon : Form
    {
        private readonly TextBox txtUser = new TextBox { Location = new Point(100, 12), Width = 180 };
        private readonly TextBox txtPassword = new TextBox { Location = new Point(100, 40), Width = 180, UseSystemPasswordChar = true };
        private readonly Label lblMessage = new Label { Location = new Point(12, 68), Size = new Size(268, 20), ForeColor = Color.DarkRed };
        private readonly WTDataProvider wtdp;
        private int attemptsLeft;

        public AppUser LoggedOnUser { get; private set; }

        public frmLogon(WTDataProvider wtdp, string userName, int maxAttempts)
        {
            this.wtdp = wtdp;
            attemptsLeft = maxAttempts;
            Text = WTForms.DefaultMessageHeader;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(292, 126);
            // DialogResult.None keeps OK from closing the form; TryLogon sets the result.
            var btnOK = new Button { Text = "OK", Location = new Point(124, 92), DialogResult = DialogResult.None };
            var btnCancel = new Button { Text = "Cancel", Location = new Point(205, 92), DialogResult = DialogResult.Cancel };
            btnOK.Click += (_, __) => TryLogon();
            Controls.AddRange(new Control[] {
                new Label { Text = "User", Location = new Point(12, 15), AutoSize = true }, txtUser,
                new Label { Text = "Password", Location = new Point(12, 43), AutoSize = true }, txtPassword,
                lblMessage, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            txtUser.Text = userName;
            // With a name given, input starts in the password box.
            ActiveControl = string.IsNullOrEmpty(userName) ? txtUser : txtPassword;
        }

        private void TryLogon()
        {
            // The name is trimmed, but the password is taken as typed.
            var user = AppUser.GetUserByName(wtdp, txtUser.Text.Trim());
            if (user != null && user.IsPasswordValid(txtPassword.Text))
            {
                LoggedOnUser = user;
                DialogResult = DialogResult.OK;
                return;
            }
            lblMessage.Text = "Either username or password is not valid";
            txtPassword.Clear();
            // With maxAttempts 3, the third failure returns Abort; with 0 or less, the first
            // failure does. LoggedOnUser stays null then.
            if (--attemptsLeft <= 0)
                DialogResult = DialogResult.Abort;
        }
    }
}
