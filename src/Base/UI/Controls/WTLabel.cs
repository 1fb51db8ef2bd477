namespace GalviDex.Base.UI.Controls
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using UIConstants = GalviDex.Shared.UIConstants;

    /// <summary>
    /// Class describing a Label based on the UI requirements.
    /// </summary>
    public class WTLabel : Label
    {
        /// <summary>
        /// Optional boolean to determine the Label's style. Inspired by Protection Configure
        /// bubbles when creating this.
        /// </summary>
        private bool _bold;

        /// <summary>
        /// Backing field of the label's foreground color.
        /// </summary>
        private Color _foreColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="WTLabel" /> class.
        /// </summary>
        public WTLabel()
        {
            // These run before any designer code, which may replace them. A designer black
            // ForeColor still ends up as the house colour.
            this.Font = UIConstants.Fonts.DefaultFonts.DefaultFont;
            this.BackColor = UIConstants.Colors.Forms.MainBackgroundColor;
            this.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [text as bold].
        /// </summary>
        /// <value><c>true</c> if [text as bold]; otherwise, <c>false</c>.</value>
        public bool Bold
        {
            get => this._bold;
            set
            {
                this._bold = value;
                if (this._bold)
                {
                    // Switches between the two shared house fonts. Setting Font directly
                    // afterwards does not update Bold.
                    this.Font = UIConstants.Fonts.DefaultFonts.DefaultFontBold;
                }
                else
                {
                    this.Font = UIConstants.Fonts.DefaultFonts.DefaultFont;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the label's foreground.
        /// </summary>
        /// <value>The color of the foreground.</value>
        [SuppressMessage("ReSharper", "ValueParameterNotUsed")]
        public override Color ForeColor
        {
            get => this._foreColor;
            set
            {
                // Black is mapped to the house label colour, so a label cannot be made plain black
                // through this setter. ShouldSerializeForeColor and ResetForeColor compare against
                // that same colour.
                if (value == Color.Black || value == UIConstants.Colors.Fonts.DefaultLabelColor)
                {
                    this._foreColor = UIConstants.Colors.Fonts.DefaultLabelColor;
                }
                else
                {
                    this._foreColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font of the text displayed by the control.
        /// </summary>
        /// <returns>The <see cref="Font" /> to apply to the text displayed by the control. The
        /// default is the value of the <see cref="Control.DefaultFont">DefaultFont</see>
        /// property.</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font { get; set; }

        /// <summary>
        /// Resets the ForeColor property to its default value.
        /// </summary>
        public override void ResetForeColor() => this.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;

        /// <summary>
        /// Determines if ForeColor property has been changed from its default value.
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeForeColor() => this.ForeColor != UIConstants.Colors.Fonts.DefaultLabelColor;

        /// <summary>
        /// Hides the ResetFont method from the property grid.
        /// </summary>
        public override void ResetFont() => this.Font = UIConstants.Fonts.DefaultFonts.DefaultFont;

        /// <summary>
        /// Returns true if the font for this control should be persisted in code gen.
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeFont() => !Equals(this.Font, UIConstants.Fonts.DefaultFonts.DefaultFont);
    }
}
