/*
 * An owner-drawn tooltip that shows an optional icon to the left of single-line text in a chosen
 * font. The Popup handler sizes the tip from the measured text plus the icon width and a margin.
 * The Draw handler then paints the icon, vertically centred, with the text after it. CustomIcon
 * and CustomFont are disposed together with the tooltip.
 */
using NLog;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTToolTip : ToolTip
    {
        private const int MiddleMargin = 3;

        public Icon CustomIcon { get; set; }
        public Font CustomFont { get; set; }

        public bool FillBackground { get; set; }

        public WTToolTip()
        {
            this.Active = true;
            this.OwnerDraw = true;
            this.Draw += OnDraw;

            this.Popup += (object sender, PopupEventArgs e) =>
            {
                if (this.CustomFont == null)
                {
                    // The font is created only when none is set, so later popups reuse it.
                    this.CustomFont = new Font("Sans Serif", 8.25f);
                }
                var text = this.GetToolTip(e.AssociatedControl);
                Size cs = TextRenderer.MeasureText(text, this.CustomFont);

                if (this.CustomIcon != null)
                {
                    // For example, 60x13 text with a 16x16 icon gives 60+16+3 = 79 wide and 16
                    // high.
                    cs = new Size(cs.Width + this.CustomIcon.Size.Width + MiddleMargin, Math.Max(cs.Height, this.CustomIcon.Size.Height));
                }

                e.ToolTipSize = cs;
            };
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            // Does areas outside text sizing area need coloring as well?
            if (this.FillBackground)
            {
                // Without FillBackground, only the icon and the text are painted.
                e.DrawBackground();
            }

            try
            {
                using (var format = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center,
                    HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None,
                    FormatFlags = StringFormatFlags.NoWrap,
                })
                {
                    int middleMargin = 0;

                    if (this.CustomIcon != null)
                    {
                        e.Graphics.DrawIcon(this.CustomIcon, 0, (e.Bounds.Height - this.CustomIcon.Height) / 2);
                        middleMargin = this.CustomIcon.Width + MiddleMargin;
                    }

                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    // The text starts after the icon and its margin, and LineAlignment Center
                    // centres the line on the bounds' vertical midpoint.
                    e.Graphics.DrawString(e.ToolTipText, this.CustomFont, new SolidBrush(this.ForeColor), new Point(middleMargin, e.Bounds.Height / 2), format);
                }
            }
            catch (Exception)
            {
                // On any drawing failure, the bounds are filled with red at alpha 1 instead of
                // letting the exception escape.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(1, 255, 0, 0)), e.Bounds);
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.CustomIcon?.Dispose();
            this.CustomFont?.Dispose();
            base.Dispose(disposing);
        }
    }
}
