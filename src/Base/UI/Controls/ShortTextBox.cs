/*
 * Right-aligned text box whose text is checked by NumericTypeValidator as a short on every text
 * change.
 */
namespace GalviDex.Base.UI.Controls
{
    public class ShortTextBox : RightAlignBlinkOnErrorTextBox
    {
        /// <summary>
        /// Integer number text box
        /// </summary>
        public ShortTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<short>(), VALIDATE_ON.TEXT_CHANGED);
        }
    }
}
