/*
 * Creates a borderless, text-less 24 by 24 image button anchored to the top right, carrying the
 * given name and image for the caller to place and wire up.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Search
{
    public static class DXSearchHelpers
    {
        public static Control GetDxCommandButton(string name, Image image)
        {
            var res = new Controls.WTButton
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                BaseFont = new Font("Microsoft Sans Serif", 8.25F),
                FlatAppearance = { BorderSize = 0 },
                ForeColor = Color.FromArgb(66, 66, 66),
                Image = image,
                Margin = new Padding(1, 0, 0, 0),
                Name = name,
                Size = new Size(24, 24),
                UseVisualStyleBackColor = true,
            };
            return res;
        }
    }
}
