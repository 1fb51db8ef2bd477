/*
 * Right-aligned float text box. AddValidator's else-if chain takes TEXT_CHANGED first, so the
 * LEAVE flag here wires no trigger.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class SingleTextBox : RightAlignBlinkOnErrorTextBox
    {
        /// <summary>
        /// Floating Point number text box
        /// </summary>
        public SingleTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<float>(), VALIDATE_ON.TEXT_CHANGED | VALIDATE_ON.LEAVE);
        }
    }
}
