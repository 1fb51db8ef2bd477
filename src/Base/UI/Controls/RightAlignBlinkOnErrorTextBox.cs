/*
 * Abstract base that right-aligns text. Its constructor runs after BlinkOnErrorTextBox's, so this
 * alignment replaces the left one.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public abstract class RightAlignBlinkOnErrorTextBox : BlinkOnErrorTextBox
    {
        protected RightAlignBlinkOnErrorTextBox()
        {
            TextAlign = HorizontalAlignment.Right;
        }
    }
}
