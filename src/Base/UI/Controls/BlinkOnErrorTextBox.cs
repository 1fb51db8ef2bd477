/*
 * Text box base whose RegisterValidator sends every result of a validator to two error providers
 * built for this control: a BlinkControlErrorProvider and an UndoLastEnteredCharErrorProvider. It
 * then hands the validator to AddValidator, which wires the trigger. Text is left-aligned unless a
 * subclass changes it.
 */
namespace GalviDex.Base.UI.Controls
{
    public class BlinkOnErrorTextBox : ValidatableTextBox
    {
        protected BlinkOnErrorTextBox()
        {
            TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
        }
        /// <summary>
        /// registers a validator that blinks the control on errors (red colors are switched periodically)
        /// </summary>
        protected void RegisterValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            BlinkControlErrorProvider ep = new BlinkControlErrorProvider(this);
            validator.Validated += (object sender, ValueEventArgs<object> arg) =>
            {
                ep.SetResult(arg.Value);
            };

            // The second provider is told whether TEXT_CHANGED is among the trigger flags. For
            // example, TEXT_CHANGED | LEAVE gives true, and LEAVE alone gives false.
            UndoLastEnteredCharErrorProvider ep2 = new UndoLastEnteredCharErrorProvider(this, (validateOn & VALIDATE_ON.TEXT_CHANGED) == VALIDATE_ON.TEXT_CHANGED);
            validator.Validated += (object sender, ValueEventArgs<object> arg) =>
            {
                ep2.SetResult(arg.Value);
            };
            AddValidator(validator, validateOn);
        }
    }
}
