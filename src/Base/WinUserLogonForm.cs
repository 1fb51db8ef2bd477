/*
 * Collects a Windows user name and password and checks them through WinLogon.TryLogonUser. The
 * outcome is recorded in IsLogonSuccessful and ErrorMessage for the caller to read after the form
 * closes. The OK button and the Return key in the password box share one path, ProcessWinLogon,
 * which resets the result, tries the logon and counts down the remaining attempts. Cancel records
 * a cancellation message and closes the form. The translator is bound to the form and run on Load,
 * after InitializeComponent has built the controls.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using NLog;
using GalviDex.Base.UI.Controls;

namespace GalviDex.Base
{
    public class WinUserLogonForm : Form
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the attempts left. The parameterless constructor sets 0, so there the first try
        /// closes the form. With maxAttempts 3 the counter goes 3, 2, 1, and the third try reaches
        /// 0 and closes.
        /// </summary>
        private int attemptCounter;
        private readonly bool showWarning;
        private const string LOGON_FAILED = "Either username or password is not valid";

        private IFormTranslator Translator { get; set; }

        #region DeclareControlsForm
        private IContainer components = null;
        private WTButton btn_OK;
        private TextBox txt_Username;
        private TextBox txt_Password;
        private Label lbl_User;
        private Label lbl_Password;
        private WTButton btn_Cancel;
        #endregion

        public WinUserLogonForm()
        {
            // The controls must exist first, because the UserName setter writes straight into
            // txt_Username.
            InitializeComponent();
            Initialize();
            UserName = "";
            attemptCounter = 0;
            showWarning = false;
            Translator = new DummyFormTranslator();
        }
        /// <summary>
        /// Constuctor of Windows user logon dialog
        /// </summary>
        /// <param name="userName">Initial user name in the userbox of the dialog, the empty string indicates no default user</param>
        /// <param name="maxAttempts">Maximum number of allowed attempts from which user name assumps the value of last attempt</param>
        /// <param name="showWarning">Flag indicating whether to show or not a warning message for each unsuccessful logon attempt (except for last if maxAttempts is specified)</param>
        public WinUserLogonForm(string userName, int maxAttempts, bool showWarning, IFormTranslator translator)
            : this()
        {
            // this() has already run, so these values replace its defaults, including the dummy
            // translator.
            UserName = userName;
            attemptCounter = maxAttempts;
            this.showWarning = showWarning;
            Translator = translator;
        }
        /// <summary>
        /// Indicator whether logon succeeded from the last dialog window close attempt
        /// </summary>
        public bool IsLogonSuccessful { get; private set; }
        /// <summary>
        /// Error message from the last dialog window close attempt
        /// </summary>
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// user name from input control
        /// </summary>
        public string UserName
        {
            get { return txt_Username.Text; }
            set { txt_Username.Text = value; }
        }
        private void Initialize()
        {
            SetResult(false);
        }
        private void SetResult(bool successfulLogon, string errMsg = "")
        {
            IsLogonSuccessful = successfulLogon;
            ErrorMessage = errMsg;
        }
        private void btn_OK_Click(object sender, EventArgs e)
        {
            ProcessWinLogon();
        }
        private void ProcessWinLogon()
        {
            void ProcessEnteredData()
            {
                // Resets to failure with an empty message so nothing from an earlier attempt
                // remains.
                Initialize();
                try
                {
                    int lastWin32Error;
                    // A failed logon becomes a Win32Exception, whose Message is the system text
                    // for the error code; that text is stored as ErrorMessage.
                    if (WinLogon.TryLogonUser(txt_Username.Text, txt_Password.Text, out lastWin32Error))
                        SetResult(true);
                    else
                        ReportExceptionError(new Win32Exception(lastWin32Error));
                }
                catch (Exception ex)
                {
                    // Exceptions from the attempt are recorded as the error message instead of
                    // leaving the click handler.
                    ReportExceptionError(ex);
                }
            }

            ProcessEnteredData();


            if (IsLogonSuccessful)
                Close();
            else if (showWarning)
                WTForms.ShowErrorMessageBox(LOGON_FAILED);

            // The counter drops on every pass, including a successful one that has already called
            // Close.
            if (--attemptCounter < 1)
            {
                Close();
                return;
            }
            // Selecting the whole password lets the next try overwrite it.
            txt_Password.Select();
            txt_Password.SelectAll();
        }
        private void ReportExceptionError(Exception ex)
        {
            log.Debug("An exception is thrown: ", ex);
            SetResult(false, ex.Message);
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            SetResult(false, "User cancelled Windows logon");
            Close();
        }
        private void txt_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) // RETURN
            {
                // Stops the text box from handling the key further once the logon has been
                // started.
                e.Handled = true;
                ProcessWinLogon();
            }
        }
        private void WinUserLogonForm_Load(object sender, EventArgs e)
        {
            // A preset user name sends focus straight to the password box.
            if (UserName != "")
                txt_Password.Select();
            else
                txt_Username.Select();

            WTForms.CenterOnScreen(this);

            // Translation runs here, once the controls built by InitializeComponent are in place.
            Translator._containerControl = this;
            Translator.Translate();
        }

        #region Window Form Contorls Designs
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
            this.btn_OK = new WTButton();
            this.txt_Username = new System.Windows.Forms.TextBox();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.lbl_User = new System.Windows.Forms.Label();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.btn_Cancel = new WTButton();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btn_OK.Font = null;
            this.btn_OK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.btn_OK.Location = new System.Drawing.Point(124, 64);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 4;
            this.btn_OK.Tag = "/T";
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // txt_Username
            // 
            this.txt_Username.Location = new System.Drawing.Point(92, 12);
            this.txt_Username.Name = "txt_Username";
            this.txt_Username.Size = new System.Drawing.Size(188, 20);
            this.txt_Username.TabIndex = 1;
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(92, 38);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(188, 20);
            this.txt_Password.TabIndex = 3;
            this.txt_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Password_KeyPress);
            // 
            // lbl_User
            // 
            this.lbl_User.Location = new System.Drawing.Point(2, 15);
            this.lbl_User.Name = "lbl_User";
            this.lbl_User.Size = new System.Drawing.Size(90, 13);
            this.lbl_User.TabIndex = 0;
            this.lbl_User.Tag = "/T";
            this.lbl_User.Text = "Username";
            // 
            // lbl_Password
            // 
            this.lbl_Password.Location = new System.Drawing.Point(2, 41);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(90, 13);
            this.lbl_Password.TabIndex = 2;
            this.lbl_Password.Tag = "/T";
            this.lbl_Password.Text = "Password";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btn_Cancel.Font = null;
            this.btn_Cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.btn_Cancel.Location = new System.Drawing.Point(205, 64);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Tag = "/T";
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // WinUserLogonForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 94);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.lbl_User);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.txt_Username);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinUserLogonForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Tag = "/T";
            this.Text = "Logon";
            this.Load += new System.EventHandler(this.WinUserLogonForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Window Form Contorls Designs
    }
}
