/*
 * Validators that report their outcome both as the return value and through the Validated event:
 * success returns a converted value (or null), and failure returns the exception instead of
 * throwing it. DummyValidator supplies this reporting through ReturnResult. The typed validators
 * convert input with Convert.ChangeType, the time-span and percent formatters, or
 * Cvt.ConvertValue, and ValueDefinedValidator also requires a minimum value. ValidatorContainer
 * runs a list of validators on the same input and merges their results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static GalviDex.Base.DataExtensions;

namespace GalviDex.Base.UI
{
    public class ValidatorContainer : List<IValidator>, IValidator
    {
        /// <summary>
        /// Keyed by validator, so a validator listed twice keeps only its last result.
        /// </summary>
        private readonly Dictionary<IValidator, object> LastResultList = new Dictionary<IValidator, object>();

        public ValidatorContainer() : base() { }
        public ValidatorContainer(IEnumerable<IValidator> iValidators) : base(iValidators) { }
        public object Validate(object value)
        {
            LastResultList.Clear();
            object result = null;
            foreach (IValidator iv in this)
                LastResultList[iv] = iv.Validate(value);

            // The messages of all failures are joined with line breaks into one
            // WTValidationException. Otherwise the first stored result is returned, and an empty
            // container throws InvalidOperationException from First.
            if (LastResultList.Any(res => res.Value is Exception))
                result = new WTValidationException(string.Join(WTConst.CrLf,
                                                        LastResultList.Values
                                                                .Where(res => res is Exception)
                                                                .Cast<Exception>().Select(ex => ex.Message)));
            else
                result = LastResultList.Values.First();

            OnValidated(this, new ValueEventArgs<object>(result));

            return result;
        }

        public event EventHandler<ValueEventArgs<object>> Validated;
        void OnValidated(object sender, ValueEventArgs<object> ea) => Validated?.Invoke(sender, ea);

    }

    public class DummyValidator : IValidator
    {
        /// <summary>
        /// Accepts everything; the result is always null.
        /// </summary>
        public virtual object Validate(object value) => ReturnResult(null);

        protected object ReturnResult(object validationResult)
        {
            OnValidated(this, new ValueEventArgs<object>(validationResult));
            return validationResult;
        }

        public event EventHandler<ValueEventArgs<object>> Validated;
        private void OnValidated(object sender, ValueEventArgs<object> ea) => Validated?.Invoke(sender, ea);

    }

    public class BaseTypeValidator<T> : DummyValidator
    {
        /// <summary>
        /// For a nullable T, the conversion targets the underlying type, for example int for int?.
        /// </summary>
        private static readonly Type UnderlyingType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        private static readonly bool IsNullableType = Nullable.GetUnderlyingType(typeof(T)) != null;
        protected T Value { get; set; }

        public override object Validate(object value)
        {
            // For nullable types, empty input is a valid null: with T as int?, "" gives null, "12"
            // gives 12, and "x" returns the FormatException.
            if (IsNullableType && string.IsNullOrEmpty(value.ToString()))
            {
                Value = default;
                return ReturnResult(Value);
            }

            try
            {
                // Convert.ChangeType uses the current culture when parsing strings.
                Value = (T)Convert.ChangeType(value, UnderlyingType);
                return ReturnResult(Value);
            }
            catch (Exception e)
            {
                return ReturnResult(e);
            }
        }
    }

    public class NumericTypeValidator<T> : BaseTypeValidator<T>
    {
        public bool IsSigned = true;

        public override object Validate(object value)
        {
            // The value must be a string. Trimming affects only the partial-input check, and the
            // plain path converts the original value. Because && binds tighter than ||, IsSigned
            // gates only the two forms with a minus sign. For example, "." becomes ".0", which
            // converts for float but fails for int.
            string s = ((string)value).Trim();

            // if '-' was at the first position supposing, we were entering a negative number
            // but failed to then, so check if this is the only char in the string and 
            // set it to 0 if so
            if (IsSigned && s == "-" ||
                // if decimal separator was entered at first position for float supposing
                // that the whole number would be zero but integer part wasn't entered then,
                // we set it to 0 and consider the value is valid
                s == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator ||
                // same for negative float
                IsSigned && s == "-" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                return base.Validate(s + "0");

            return base.Validate(value);
        }
    }

    public class WTTimeSpanValidator : DummyValidator
    {
        public override object Validate(object value)
        {
            try
            {
                // Parsing and its errors come from WTTimeSpanFormatter; any exception is returned,
                // not thrown.
                TimeSpan result = WTTimeSpanFormatter.Parse(value.ToString(), "d");
                return ReturnResult(result);
            }
            catch (Exception e)
            {
                return ReturnResult(e);
            }
        }

    }

    public class WTPercentValueValidator : DummyValidator
    {
        public override object Validate(object value)
        {
            try
            {
                // Any parsing exception is returned as the result, not thrown.
                float result = WTPercentValueFormatter.Parse(value.ToString());
                return ReturnResult(result);
            }
            catch (Exception e)
            {
                return ReturnResult(e);
            }
        }

    }

    /// <summary>
    /// Requires that a converted value also pass IsValueDefined. Every failure is returned as a
    /// WTValidationException carrying the original value.
    /// </summary>
    public class ValueDefinedValidator<T> : DummyValidator
    {
        private T Value;
        private Exception exceptionResult = null;

        public override object Validate(object value)
        {
            try
            {
                // A null value throws in ToString and ends up in the catch below as a
                // WTValidationException.
                if (String.IsNullOrEmpty(value.ToString()))
                    exceptionResult = new WTValidationException("Value is empty", null, value);
                else
                {
                    var newValue = Cvt.ConvertValue<T>(value);
                    if (IsValueDefined(newValue))
                    {
                        exceptionResult = null;
                        Value = newValue;
                        return ReturnResult(newValue);
                    }

                    // Reached when the value converted but IsValueDefined rejected it, for example
                    // 0 for IntValueDefinedValidator.
                    exceptionResult = new WTValidationException("Value is less than necessary", null, value);
                }

            }
            catch (Exception e)
            {
                exceptionResult = new WTValidationException(e.Message, e, value);

            }
            return ReturnResult(exceptionResult);
        }

        /// <summary>
        /// If not overridden, this throws inside Validate's try block, so the call returns a
        /// WTValidationException with this message.
        /// </summary>
        virtual protected bool IsValueDefined(T value) => throw new NotImplementedException("Implement it for each particular type");

        /// <summary>
        /// Returns the last accepted value only while the latest validation succeeded; after a
        /// failure it gives default, even though the earlier value is still held.
        /// </summary>
        public T GetValue() => (exceptionResult == null) ? Value : default;

        
    }

    public class FloatValueDefinedValidator : ValueDefinedValidator<float>
    {
        /// <summary>
        /// The bound is exclusive: 0.0001 itself is rejected and 0.5 is accepted.
        /// </summary>
        protected override bool IsValueDefined(float value) => value > 0.0001f;

    }

    public class IntValueDefinedValidator : ValueDefinedValidator<int>
    {
        /// <summary>
        /// Zero and negative values are rejected.
        /// </summary>
        protected override bool IsValueDefined(int value) => value > 0;

    }
}
