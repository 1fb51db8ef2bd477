namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using UIConstants = GalviDex.Shared.UIConstants;

    /// <summary>
    /// Auxiliary class to create a flat button.
    /// </summary>
    public class WTButton : Button
    {
        private Color originalBackColor;
        private bool enableStoringBackColor = true;

        protected override bool ShowFocusCues
        {
            get
            {
                // Suppresses the dotted focus rectangle. Focus is shown through the hover look
                // instead (see OnGotFocus).
                return false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Keyboard focus reuses the mouse-over appearance.
            this.OnMouseEnter(e);
        }

        [Description("Change control's background when disabled")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        public bool EmphasizeWhenDisabled
        {
            get; set;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // The hover look is dropped only if the pointer is outside the button. If the mouse
            // still rests on it, the look stays.
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
#pragma warning disable S3242
                this.OnMouseLeave(e);
#pragma warning restore S3242
            }
        }

        /// <summary>
        /// Class property to override the control's FlatStyle setter to mantian it to be FlatStyle.Flat.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlatStyle FlatStyle { get; set; }

        /// <summary>
        /// This hides Control.Font rather than overriding it, so it holds a separate value. The
        /// base font is reached through BaseFont.
        /// </summary>
        public Font Font { get; set; }

        public Font BaseFont
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public WTButton()
        {
            // Written through base because the FlatStyle property above is a separate
            // auto-property that does not reach Button.
            base.FlatStyle = FlatStyle.Flat;
            this.ForeColor = UIConstants.Colors.Fonts.DefaultLabelColor;
            base.Font = UIConstants.Fonts.DefaultFonts.DefaultFont;
            this.FlatAppearance.BorderSize = 1;
            this.EmphasizeWhenDisabled = false;

            this.originalBackColor = this.BackColor;

            this.EnabledChanged += (_, __) =>
            {
                this.UpdateEmphasis();
            };

            this.BackColorChanged += (sender, __) =>
            {
                // Don't change the color if this.BackColor is being changed in the UpdateEmphasis method
                if (this.enableStoringBackColor)
                {
                    // Records colours set by callers so that re-enabling the button can restore
                    // them.
                    this.originalBackColor = ((Control)sender).BackColor;
                }
            };
        }

        /// <summary>
        /// Notify the control whether it is the default button so it can adjust its appearance if
        /// necessary.
        /// </summary>
        /// <param name="value">Whether the control should behave like the default button or not.</param>
        public override void NotifyDefault(bool value)
        {
            // Always passes false, so the button never takes the default-button look, whatever
            // value says.
            base.NotifyDefault(false);
        }

        /// <summary>
        /// Emphasize visually this button with a highlighted color, used for buttons where it is
        /// very important to notice them.
        /// </summary>
        private void UpdateEmphasis()
        {
            if (this.EmphasizeWhenDisabled)
            {
                // Blocks the BackColorChanged handler so the emphasis colour is not stored as the
                // original. The flag is cleared right after.
                this.enableStoringBackColor = false;
                this.BackColor = this.Enabled ? this.originalBackColor : UIConstants.Colors.DefaultSkinColors.EmphasizedButtonBackColor;
                this.enableStoringBackColor = true;
            }
        }
    }
}
