/*
 * Tooltip that carries a position and a parent control, with CopyTo to carry its display settings
 * over to another instance.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTDebugToolTip : WTToolTip
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Control ParentControl { get; set; }

        public void CopyTo( ref WTDebugToolTip targetTT )
        {
            // Only the parent, font, icon, colours, position and fill flag are copied; the target
            // instance is updated in place and is not replaced.
            targetTT.ParentControl = this.ParentControl;
            targetTT.CustomFont = this.CustomFont;
            targetTT.CustomIcon = this.CustomIcon;
            targetTT.ForeColor = this.ForeColor;
            targetTT.BackColor = this.BackColor;
            targetTT.X = this.X;
            targetTT.Y = this.Y;
            targetTT.FillBackground = this.FillBackground;
        }
    }
}
