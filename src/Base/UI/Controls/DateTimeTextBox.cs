using System;

namespace GalviDex.Base.UI.Controls
{
    public class DateTimeTextBox : RightAlignBlinkOnErrorTextBox
    {
        public DateTimeTextBox() : base()
        {
            // Checks the text against DateTime parsing when the user leaves the box, as a date
            // typed one character at a time does not parse before it is whole.
            RegisterValidator(new BaseTypeValidator<DateTime>(), VALIDATE_ON.LEAVE);
        }
    }
}
