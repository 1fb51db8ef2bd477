/*
 * Text boxes whose validation results go to a BGColorErrorProvider built for the control, which
 * per the summary switches the background while the box is not ready. Besides the validator's own
 * trigger, the base class validates once when its first data binding completes, and again each
 * time that binding's manager changes its current item. This means values loaded from a data
 * source are checked, not only typed ones. Each of the four subclasses registers one validator;
 * the int and float boxes keep theirs to read the parsed value back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    /// <summary>
    /// textbox that switches its background color when not in ready state
    /// </summary>
    public class SwitchBGOnErrorTextBox : ValidatableTextBox
    {
        private bool isCurrentChangedSubscribed = false;
        private readonly IErrorProvider errorProvider;

        protected SwitchBGOnErrorTextBox()
        {
            TextAlign = HorizontalAlignment.Right;
            errorProvider = new BGColorErrorProvider(this);
            DataBindings.CollectionChanged += DataBindingsOnCollectionChanged;
        }

        /// <summary>
        /// Adding any binding attaches BindingCompleted to the first binding. Removing all bindings
        /// clears the flag, so a later binding subscribes CurrentChanged anew.
        /// </summary>
        private void DataBindingsOnCollectionChanged(object sender, CollectionChangeEventArgs collectionChangeEventArgs)
        {
            if (DataBindings.Count > 0)
            {
                DataBindings[0].BindingComplete += BindingCompleted;
            }
            else
            {
                isCurrentChangedSubscribed = false;
            }
        }

        private void BindingCompleted(object sender, BindingCompleteEventArgs bindingCompleteEventArgs)
        {
            // The flag keeps CurrentChanged from being subscribed again on later completions. The
            // immediate Validate checks the value the binding has just pushed.
            if (!isCurrentChangedSubscribed && DataBindings.Count > 0 && DataBindings[0].BindingManagerBase != null)
            {
                isCurrentChangedSubscribed = true;
                Validate();
                DataBindings[0].BindingManagerBase.CurrentChanged += (o, args) =>
                {
                    Validate();
                };
            }
        }

        /// <summary>
        /// registers a validator that switches the background color of the control on an error state
        /// </summary>
        protected IValidator RegisterValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            validator.Validated += (object sender, ValueEventArgs<object> arg) =>
            {
                errorProvider.SetResult(arg.Value);
            };
            // Returns the same instance that AddValidator received, so subclasses can keep a typed
            // reference through the as cast.
            return AddValidator(validator, validateOn);
        }
    }

    public class BGIntTextBox : SwitchBGOnErrorTextBox
    {
        private readonly IntValueDefinedValidator valueValidator;

        public BGIntTextBox() : base()
        {
            valueValidator = RegisterValidator(new IntValueDefinedValidator()) as IntValueDefinedValidator;
        }

        public int GetValue()
        {
            return valueValidator.GetValue();
        }
    }

    public class BGFloatTextBox : SwitchBGOnErrorTextBox
    {
        private readonly FloatValueDefinedValidator valueValidator;

        public BGFloatTextBox() : base()
        {
            valueValidator = RegisterValidator(new FloatValueDefinedValidator()) as FloatValueDefinedValidator;
        }

        public float GetValue()
        {
            return valueValidator.GetValue();
        }
    }

    public class BGTimeSpanTextBox : SwitchBGOnErrorTextBox
    {
        private readonly WTTimeSpanValidator valueValidator;

        public BGTimeSpanTextBox() : base()
        {
            // With VALIDATING, leaving the box with invalid text is cancelled, and text changes
            // made by code are validated at once.
            valueValidator = RegisterValidator(new WTTimeSpanValidator(), VALIDATE_ON.VALIDATING) as WTTimeSpanValidator;
            Leave += (object sender, EventArgs __) => this.RefreshBoundValue();
        }
    }

    public class BGPercentTextBox : SwitchBGOnErrorTextBox
    {
        private readonly WTPercentValueValidator valueValidator;

        public BGPercentTextBox() : base()
        {
            valueValidator = RegisterValidator(new WTPercentValueValidator(), VALIDATE_ON.VALIDATING) as WTPercentValueValidator;
        }
    }
}
