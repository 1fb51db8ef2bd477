/*
 * Right-aligned text box whose text is checked as a nullable Single on every change.
 */
using System;

namespace GalviDex.Base.UI.Controls
{
    public class NullableSingleTextBox : RightAlignBlinkOnErrorTextBox
    {
        public NullableSingleTextBox() : base()
        {
            RegisterValidator(new NumericTypeValidator<Single?>(), VALIDATE_ON.TEXT_CHANGED);
        }
    }
}
