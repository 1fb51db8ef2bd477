/*
 * Text box that owns a ValidatorContainer, wires each added validator to one trigger event, and
 * relays its results through ValidatorsValidated. All validators run together when the box gains
 * focus or when Validate is called. A flag raised between DataBindings' CollectionChanging and
 * CollectionChanged events is combined with Focused to tell typed or pasted text apart from text
 * written by data binding.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace GalviDex.Base.UI.Controls
{
    public class ValidatableTextBox : WTTextBox
    {
        #region properties
        public ValidatorContainer Validators { get; } = new ValidatorContainer();

        // workaround for .Net issue: Validation does immediately work after a DataBindingEvent
        private bool IsBindingChangeInProgress;
        #endregion properties

        public ValidatableTextBox() : base()
        {
            Enter += delegate
            {
                Validate();
            };

            DataBindings.CollectionChanging += (object sender, CollectionChangeEventArgs args) =>
            {
                IsBindingChangeInProgress = true;
            };
            DataBindings.CollectionChanged += (object sender, CollectionChangeEventArgs args) =>
            {
                IsBindingChangeInProgress = false;
            };
        }

        /// <summary>
        /// registers a validator
        /// </summary>
        protected IValidator AddValidator(IValidator validator, VALIDATE_ON validateOn = VALIDATE_ON.TEXT_CHANGED)
        {
            Validators.Add(validator);
            // The flags are tested in an else-if chain, so only the first one set among
            // TEXT_CHANGED, LEAVE and VALIDATING gets wired. For example, TEXT_CHANGED | LEAVE
            // behaves like TEXT_CHANGED alone.
            if (validateOn.HasFlag(VALIDATE_ON.TEXT_CHANGED))
            {
                TextChanged += delegate
                {
                    if (IsUserInput)
                    {
                        validator.Validate(Text);
                    }
                };
            }
            else if (validateOn.HasFlag(VALIDATE_ON.LEAVE))
            {
                Leave += (sender, args) =>
                {
                    validator.Validate(Text);
                };
            }
            else if (validateOn.HasFlag(VALIDATE_ON.VALIDATING))
            {
                CausesValidation = true;
                Validating += (sender, args) =>
                {
                    // Only an Exception result keeps focus in the box; null or any other value
                    // lets focus leave.
                    args.Cancel = validator.Validate(Text) is Exception;
                };
                TextChanged += delegate
                {
                    // Typed text waits for Validating, while text set by code or binding is
                    // checked immediately.
                    if (!IsUserInput)
                    {
                        validator.Validate(Text);
                    }
                };
            }

            // Subscribers see the validator as the sender, not the text box.
            validator.Validated += (_, args) => OnValidatorsValidated(validator, args);

            return validator;
        }

        /// <summary>
        /// true when the content changes from input or paste, not when content is changed due to databinding
        /// </summary>
        private bool IsUserInput => Focused && !IsBindingChangeInProgress;

        /// <summary>
        /// Yields null when no validator is registered.
        /// </summary>
        public object Validate() => Validators.Any() ? Validators.Validate(Text) : null;

        #region EventHandler
        public event EventHandler<ValueEventArgs<object>> ValidatorsValidated;
        private void OnValidatorsValidated(object sender, ValueEventArgs<object> ea)
        {
            ValidatorsValidated?.Invoke(sender, ea);
        }
        #endregion EventHandler
    }
}
