namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GalviDex.Base.UI.Properties;
    using ValueTupleList =
        System.Collections.Generic.List<(
            System.Windows.Forms.Label ctrl,
            System.Drawing.Bitmap bmp,
            System.Drawing.Bitmap activeBmp)>;

    /// <summary>
    /// Summary description for TitlebarControl.
    /// </summary>
    public partial class TitlebarControl : UserControl
    {
        /// <summary>
        /// Holds one entry per label whose image follows window activation: the label, its image
        /// while inactive, and its image while active. Minimize and maximize are not listed and
        /// keep their designer images.
        /// </summary>
        private readonly ValueTupleList LabelBitmaps;

        #region Properties

        /// <summary>
        /// Gets or sets maximize button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets maximize button visibility")]
        public bool Maximize
        {
            // Visible reads false while this control or any parent is hidden. So these getters can
            // return false even after true was assigned.
            get => this.lblMaximize.Visible;
            set => this.lblMaximize.Visible = value;
        }

        /// <summary>
        /// Gets or sets minimize button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets minimize button visibility")]
        public bool Minimize
        {
            get => this.lblMinimize.Visible;
            set => this.lblMinimize.Visible = value;
        }

        /// <summary>
        /// Gets or sets close button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets close button visibility")]
        public bool Close
        {
            get => this.lblClose.Visible;
            set => this.lblClose.Visible = value;
        }

        /// <summary>
        /// Gets or sets help button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets help button visibility")]
        public bool Help
        {
            get => this.lblHelp.Visible;
            set => this.lblHelp.Visible = value;
        }

        /// <summary>
        /// Gets or sets print button visibility
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets print button visibility")]
        public bool Print
        {
            get => this.lblPrint.Visible;
            set => this.lblPrint.Visible = value;
        }
        #endregion

        #region Event Stuff

        /// <summary>
        /// Event handler for minimize button.
        /// </summary>
        public event EventHandler MinimizeClicked;

        /// <summary>
        /// Code to execute when the minimize button is clicked.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnMinimizeClicked(EventArgs ea)
        {
            this.MinimizeClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event handler for maximize button.
        /// </summary>
        public event EventHandler MaximizeClicked;

        /// <summary>
        /// Code to execute when the maximize button is clicked.
        /// <param name="ea">Event arguments.</param>
        /// </summary>
        private void OnMaximizeClicked(EventArgs ea)
        {
            this.MaximizeClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event handler for help button.
        /// </summary>
        public event EventHandler HelpClicked;

        /// <summary>
        /// Code to execute when the help button is clicked.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnHelpClicked(EventArgs ea)
        {
            this.HelpClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event handler for close button.
        /// </summary>
        public event EventHandler CloseClicked;

        /// <summary>
        /// Code to execute when the close button is clicked.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnCloseClicked(EventArgs ea)
        {
            this.CloseClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Event handler for print button.
        /// </summary>
        public event EventHandler PrintClicked;

        /// <summary>
        /// Code to execute when the print button is clicked.
        /// </summary>
        /// <param name="ea">Event arguments.</param>
        private void OnPrintClicked(EventArgs ea)
        {
            this.PrintClicked?.Invoke(this, ea);
        }

        /// <summary>
        /// Maximize button clicked.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void lblMaximize_Click(object sender, EventArgs e)
        {
            // Each click is passed on with its own EventArgs. Subscribers get this control as
            // sender, not the clicked label.
            this.OnMaximizeClicked(e);
        }

        /// <summary>
        /// Minimize button clicked.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void lblMinimize_Click(object sender, EventArgs e)
        {
            this.OnMinimizeClicked(e);
        }

        /// <summary>
        /// Help button clicked.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        public void lblHelp_Click(object sender, EventArgs e)
        {
            this.OnHelpClicked(e);
        }

        /// <summary>
        /// Close button clicked.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void lblClose_Click(object sender, EventArgs e)
        {
            this.OnCloseClicked(e);
        }

        /// <summary>
        /// Print button clicked.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void lblPrint_Click(object sender, EventArgs e)
        {
            this.OnPrintClicked(e);
        }

        /// <summary>
        /// Mouse moves over close button.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void lblClose_MouseMove(object sender, MouseEventArgs e)
        {
            // set background red
            this.lblClose.BackColor = Color.OrangeRed;
        }

        /// <summary>
        /// Mouse leaves the control.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void Control_MouseLeave(object sender, EventArgs e)
        {
            // Shared by every button label, including close. Going back to Transparent lets this
            // control's grey background show through again.
            var control = (Control)sender;
            control.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Mouse moves over the control.
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// </summary>
        private void Control_MouseHover(object sender, MouseEventArgs e)
        {
            // Despite the name, the designer wires this to MouseMove. It runs on every move over a
            // button rather than once after a hover delay. The close button has its own handler
            // with a different colour.
            var control = (Control)sender;
            control.BackColor = Color.LightGray;
        }
        #endregion
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TitlebarControl()
        {
            // Must run first. The tuples below copy the label fields, which are null until
            // InitializeComponent creates them.
            this.InitializeComponent();

            // Order within each tuple matters: SetLabelBitmaps shows the second item when inactive
            // and the third when active.
            this.LabelBitmaps = new ValueTupleList
            (
                new[]
                {
                    (this.lblHelp, cmono.QuestionButton_16x16, cmono.QuestionButton_16x16_I),
                    (this.lblPrint,  cmono.Printer_16x16, cmono.Printer_16x16_I),
                    (this.lblClose, img.tbarClose_42x29, img.tbarClose_42x29_I),
                }
            );
        }

        /// <summary>
        /// Method used to the label bitmaps to their default/inactive colors.
        /// </summary>
        /// <param name="active">Indicates if the window is currently active.</param>
        internal void SetLabelBitmaps(bool active)
        {
            // The designer starts each listed label on its inactive image, so they look inactive
            // until the first call with true.
            foreach ((var ctrl, var bmp, var activeBmp) in this.LabelBitmaps)
            {
                ctrl.Image = active ? activeBmp : bmp;
                ctrl.Invalidate();
            }
        }
    }
}
