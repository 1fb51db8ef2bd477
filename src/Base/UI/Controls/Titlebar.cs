namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using UIConstants = GalviDex.Shared.UIConstants;

    /// <summary>
    /// Summary description for TitleBar.
    /// </summary>
    public partial class Titlebar : UserControl
    {
        /// <summary>
        /// This is the Win32 non-client left-button-down message. Sent with HT_CAPTION, it makes
        /// the system treat the press as a press on the caption and start moving the window.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        /// <summary>
        /// Auxiliary variable to determine if the control is active.
        /// </summary>
        private bool active;

        #region Event stuff

        /// <summary>
        /// Gets or sets the Caption Text
        /// </summary>
        [Description("Gets or sets the Caption Text")]
        [Category("Appearance")]
        public override string Text
        {
            get => this.lbl_Caption.Text;
            set => this.lbl_Caption.Text = value;
        }

        /// <summary>
        /// Gets or sets maximize button visibility
        /// </summary>
        [Description("Gets or sets maximize button visibility")]
        [Category("Appearance")]
        public bool Maximize
        {
            get => this.TitlebarControl.Maximize;

            set => this.TitlebarControl.Maximize = value;
        }

        /// <summary>
        /// Gets or sets minimize button visibility
        /// </summary>
        [Description("Gets or sets minimize button visibility")]
        [Category("Appearance")]
        public bool Minimize
        {
            get => this.TitlebarControl.Minimize;

            set => this.TitlebarControl.Minimize = value;
        }

        /// <summary>
        /// Gets or sets help button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets help button visibility")]
        public bool Help
        {
            get => this.TitlebarControl.Help;

            set => this.TitlebarControl.Help = value;
        }

        /// <summary>
        /// Gets or sets print button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets print button visibility")]
        public bool Print
        {
            get => this.TitlebarControl.Print;

            set => this.TitlebarControl.Print = value;
        }

        /// <summary>
        /// Event when the minimize button is clicked.
        /// </summary>
        public event EventHandler MinimizeClicked;

        /// <summary>
        /// Raises the minimize clicked event.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnMinimizeClicked(EventArgs ea)
        {
            this.MinimizeClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event when the maximize button is clicked.
        /// </summary>
        public event EventHandler MaximizeClicked;

        /// <summary>
        /// Raises the maximize clicked event.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnMaximizeClicked(EventArgs ea)
        {
            this.MaximizeClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event when the help button is clicked.
        /// </summary>
        public event EventHandler HelpClicked;

        /// <summary>
        /// Raises the help clicked event.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnHelpClicked(EventArgs ea)
        {
            this.HelpClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event when the close button is clicked.
        /// </summary>
        public event EventHandler CloseClicked;

        /// <summary>
        /// Code to close the window.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnCloseClicked(EventArgs ea)
        {
            this.CloseClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event when the print button is clicked.
        /// </summary>
        public event EventHandler PrintClicked;

        /// <summary>
        /// Raises the print clicked event.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnPrintClicked(EventArgs ea)
        {
            this.PrintClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// These public fields are read by the Active setter. Assign them before toggling Active
        /// for them to take effect.
        /// </summary>
        public Color ActiveForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;
        public Color InactiveForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;

        public Color ActiveBackColor = Color.White;
        public Color InactiveBackColor = Color.White;
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Titlebar()
        {
            this.InitializeComponent();

            // Child button events are re-raised from this control, so subscribers get the Titlebar
            // as sender, not the inner TitlebarControl.
            this.TitlebarControl.MinimizeClicked += (_, ea) => this.OnMinimizeClicked(ea);
            this.TitlebarControl.MaximizeClicked += (_, ea) => this.OnMaximizeClicked(ea);
            this.TitlebarControl.CloseClicked += (_, ea) => this.OnCloseClicked(ea);
            this.TitlebarControl.HelpClicked += (_, ea) => this.OnHelpClicked(ea);
            this.TitlebarControl.PrintClicked += (_, ea) => this.OnPrintClicked(ea);

            this.ForeColorChanged += (_, args) =>
            {
                // The designer gives the caption label its own ForeColor, so it no longer inherits
                // this control's colour. The change has to be copied here.
                this.lbl_Caption.ForeColor = this.ForeColor;
            };
        }

        /// <summary>
        /// Method used to the label bitmaps to their default/inactive colors.
        /// </summary>
        /// <param name="isActive">Indicates if the window is currently active.</param>
        private void SetLabelBitmaps(bool isActive)
        {
            // Only forwards the call. The images that swap are listed in TitlebarControl.
            this.TitlebarControl.SetLabelBitmaps(isActive);
        }

        /// <summary>
        /// Determines if the control is active.
        /// </summary>
        public bool Active
        {
            get => this.active;
            set
            {
                this.active = value;

                // Batches the colour and image changes into one layout pass.
                this.SuspendLayout();

                // Setting ForeColor fires ForeColorChanged, which recolours the caption. Both
                // colour pairs default to the same values, so unless they are changed, switching
                // Active only swaps the button images.
                this.ForeColor = value ? this.ActiveForeColor : this.InactiveForeColor;
                this.BackColor = value ? this.ActiveBackColor : this.InactiveBackColor;
                this.SetLabelBitmaps(value);

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Event handler for mouse clicks on the titlebar region.
        /// </summary>
        /// <param name="sender">Object triggering the event.</param>
        /// <param name="e">Event parameters.</param>
        private void Caption_MouseDown(object sender, MouseEventArgs e)
        {
            // Only single left clicks start a drag, so a double click is not turned into a move. A
            // maximized window is never dragged from here.
            if (e.Button == MouseButtons.Left && e.Clicks == 1 && this.ParentForm.WindowState != FormWindowState.Maximized)
            {
                // Capture is released first so the system can take over the mouse for the window
                // move.
                NativeMethods.ReleaseCapture();
                NativeMethods.SendMessage(this.ParentForm.Handle, WM_NCLBUTTONDOWN, (IntPtr)HT_CAPTION, IntPtr.Zero);
            }
        }
    }
}
