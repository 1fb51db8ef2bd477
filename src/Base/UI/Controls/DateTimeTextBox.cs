using System;

namespace GalviDex.Base.UI.Controls
{
    public class DateTimeTextBox : RightAlignBlinkOnErrorTextBox
    {
        public DateTimeTextBox() : base()
        {
            // Checks each user keystroke against DateTime parsing.
            RegisterValidator(new BaseTypeValidator<DateTime>(), VALIDATE_ON.TEXT_CHANGED);
        }
    }
}
