/*
 * Read-only text box. BackColor is overridden only to seal it, so the constructor's virtual call
 * cannot reach an override in a subclass.
 */
using System.ComponentModel;
using System.Drawing;

namespace GalviDex.Base.UI.Controls
{
    public class InactiveTextBox : WTTextBox
    {
        public InactiveTextBox() : base()
        {
            BackColor = SystemColors.ControlLight;
            ReadOnly = true;
        }
        public sealed override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
    }
}
