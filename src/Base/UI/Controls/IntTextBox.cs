/*
 * Right-aligned text box whose text is checked as an int on every change.
 */
namespace GalviDex.Base.UI.Controls
{
    public class IntTextBox : RightAlignBlinkOnErrorTextBox
    {
        public IntTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<int>(), VALIDATE_ON.TEXT_CHANGED);
        }
    }
}
