using System;

namespace GalviDex.Base.UI.Controls
{
    public class NullableIntTextBox : RightAlignBlinkOnErrorTextBox
    {
        /// <summary>
        /// TextBox that is allowed to validate on an null value
        /// </summary>
        public NullableIntTextBox() : base()
        {
            // Uses a nullable int type, so a null value can also pass validation.
            RegisterValidator(new NumericTypeValidator<Int32?>(), VALIDATE_ON.TEXT_CHANGED);
        }
    }
}
