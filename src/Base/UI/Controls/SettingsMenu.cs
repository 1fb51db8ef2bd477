namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using GalviDex.Base.UI.Controls.Designers;
    using UIConstants = GalviDex.Shared.UIConstants;

    /// <summary>
    /// Class to show the Configure Menu in STS.
    /// </summary>
    [Designer(typeof(SettingsMenuDesigner))]
    public partial class SettingsMenu : UserControl
    {
        /// <summary>
        /// Margin ensuring that the FlowLayoutPanel is rendered just to the right of the vertical dividing line.
        /// </summary>
        private int _leftMarginForPanel;

        /// <summary>
        /// Spacing between panel and divider that reflects the desired design.
        /// </summary>
        private int _panelToDividerSpacing;

        private string _text;

        /// <summary>
        /// Returns the content panel of the CSL bubble.
        /// </summary>
        /// <returns>Content panel of the CSL bubble.</returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FlowLayoutPanel ControlsContainer => this.ContentPanel;

        /// <summary>
        /// The caption text.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => this._text;
            set
            {
                // The value is kept here and on the caption label only. Base Text is never set, so
                // the getter returns exactly what was last assigned.
                this._text = value;
                this.CaptionLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the left margin for the FlowLayoutPanel.
        /// </summary>
        public int LeftMarginForPanel
        {
            get => this._leftMarginForPanel;
            set
            {
                this._leftMarginForPanel = value;
                this.ContentPanel.Left = value;
            }
        }

        /// <summary>
        /// Gets or sets the panel to divider spacing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PanelToDividerSpacing
        {
            get => this._panelToDividerSpacing;

            set
            {
                this._panelToDividerSpacing = value;
                // X comes from the divider, so this replaces any Left set through
                // LeftMarginForPanel. Only the vertical spacing is added to the divider's
                // position.
                this.ContentPanel.Location = new Point(this.coloredDivider.Location.X, this.coloredDivider.Location.Y + value);
                this.Refresh();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsMenu"/> class.
        /// </summary>
        public SettingsMenu()
        {
            this.InitializeComponent();

            // Stretches the divider across the whole control. OnResize repeats this for later size
            // changes.
            this.coloredDivider.Width = this.Width;

            // STS Configure Menu - In order to ensure that the panel is showing up on the right-hand side of the vertical divider line of the window,
            // we need to move it 5 pixel to the right. Therefore, we set the left-hand margin to 5.
            this.LeftMarginForPanel = 5;

            // STS Configure Menu - The panel is placed 1 pixel below the horizontal divider line. Therefore, we set
            // the panel to divider spacing to 1.
            this.PanelToDividerSpacing = 1;
            this.Tag = "/T";

            // Items stack vertically, one per row.
            this.ContentPanel.FlowDirection = FlowDirection.TopDown;
            this.CaptionLabel.Font = UIConstants.Fonts.DefaultFonts.DefaultMenuHeaderFont;
            this.CaptionLabel.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;

            // Style labels that are added to the container
            this.ControlsContainer.ControlAdded += this.OnContentControlAdded;
        }

        /// <summary>
        /// Method to add a label to the settings menu.
        /// </summary>
        /// <param name="labelText">The label text.</param>
        /// <param name="name">The label name.</param>
        /// <param name="clickFunction">The function call on-click.</param>
        /// <returns>The created <see cref="Label"/>.</returns>
        public Label AddLabel(string labelText, string name, EventHandler clickFunction)
        {
            var menuLabel = new Label
            {
                Name = name,
            };

            var labelFont = SystemFonts.DefaultFont;
            // Subscribed before the label joins the panel. Adding a null handler with += is
            // ignored.
            menuLabel.Click += clickFunction;
            // Font, margin and padding are set again by OnContentControlAdded when the label is
            // added. That handler also wires the hover underline.
            menuLabel.Font = labelFont;
            menuLabel.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;
            menuLabel.BackColor = Color.Transparent;
            menuLabel.AutoSize = true;
            menuLabel.TabIndex = 1;
            menuLabel.Text = labelText;
            menuLabel.Name = name;
            menuLabel.Tag = "/T";
            menuLabel.Margin = new Padding(1);
            menuLabel.Padding = new Padding(0);

            // Add it to the content panel
            this.ContentPanel.Controls.Add(menuLabel);

            return menuLabel;
        }

        /// <summary>
        /// Triggered when a new control is added to the container.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event parameters.</param>
        private void OnContentControlAdded(object sender, ControlEventArgs e)
        {
            var commonFont = SystemFonts.DefaultFont;
            // Only labels are restyled. Any other control added to ContentPanel keeps its own look
            // and gets no hover effect.
            if (e.Control is Label)
            {
                e.Control.Font = commonFont;
                e.Control.Margin = new Padding(1);
                e.Control.Padding = new Padding(0);
                e.Control.MouseEnter += (s, args) =>
                {
                    // The cast holds because these handlers are attached only to labels.
                    var lbl = (Label)s;
                    // Built from the shared default font's name and point size, so only the style
                    // changes between hover and normal.
                    lbl.Font = new Font(commonFont.Name, commonFont.SizeInPoints, FontStyle.Underline);
                    this.Refresh();
                };
                e.Control.MouseLeave += (s, args) =>
                {
                    var lbl = (Label)s;
                    lbl.Font = new Font(commonFont.Name, commonFont.SizeInPoints, FontStyle.Regular);
                    this.Refresh();
                };
            }
        }

        /// <summary>
        /// Override method that is called when the panel is resized.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // With the designer size of 169 x 254, a margin of 5 and the panel at Y 22 (divider Y
            // 21 plus spacing 1), the panel gets width 164 and height 232.
            this.ContentPanel.Left = this.LeftMarginForPanel;
            this.ContentPanel.Height = this.Height - this.ContentPanel.Location.Y;
            this.ContentPanel.Width = this.Width - this.LeftMarginForPanel;

            /* We need to set the divider's width as well. This way the window is resized correctly if the settings menu's width gets increased. */
            this.coloredDivider.Width = this.Width;

            // Runs after the size update, so the final X again comes from the divider rather than
            // LeftMarginForPanel.
            this.ContentPanel.Location = new Point(this.coloredDivider.Location.X, this.coloredDivider.Location.Y + this.PanelToDividerSpacing);
        }
    }
}
