/*
 * Models search criteria that each turn a user-entered value into a filter fragment, which is
 * combined with the criterion's Name into FilterString. Callers pass raw input to Set, either
 * directly or through Validate; Validate reports ArgumentException failures through the Validated
 * event instead of throwing. Set stores a clause in FilterClause. Every real change to
 * FilterClause or All raises FilterChanged unless FireFilterChanged is false, and HasValue decides
 * whether FilterString is produced or left empty. Subclasses differ in how Set builds the clause
 * (equality, booleans, typed numbers, pattern-checked text, LIKE patterns) and in how FilterString
 * is assembled. FilterCriteriaSet is a separate ICriterion base for composite sets.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace GalviDex.Base.UI.Search
{
    /// <summary>
    /// Base criterion whose Set does nothing, so FilterClause and FilterString stay empty until a
    /// subclass supplies a clause.
    /// </summary>
    public class Criterion : ICriterion, IValidator
    {

        public string Name { get; set; }

        private string _FilterClause;

        /// <summary>
        /// Clause appended to Name to form FilterString; for example "=5" with Name "Qty" gives
        /// "Qty=5". An empty clause means no value.
        /// </summary>
        protected string FilterClause
        {
            get => _FilterClause;
            set
            {
                // Assigning the same string again raises nothing, so repeated Set calls with equal
                // input stay silent.
                if (value != _FilterClause)
                {
                    _FilterClause = value;
                    if (FireFilterChanged)
                        OnFilterChanged();
                }
            }
        }

        public event EventHandler FilterChanged;

        private void OnFilterChanged()
        {
            // Copies the delegate before the null check, so a handler removed in between cannot
            // lead to a call on null.
            EventHandler handler = FilterChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// The new value is still stored when raising is suppressed; only the notification is
        /// skipped.
        /// </summary>
        public bool FireFilterChanged = true; // allows for preventing FilterChanged event raising

        /// <summary>
        /// Private, so every construction goes through the name constructor, which chains here to
        /// start with an empty clause.
        /// </summary>
        private Criterion() => FilterClause = "";

        public Criterion(string name) : this() => Name = name;

        public virtual void Set(object valueExpression)
        {
        }

        /// <summary>
        /// Runs Set on the input and reports the outcome both as the return value and through
        /// Validated: null on success, the ArgumentException on failure. Exceptions of other types
        /// are not caught and reach the caller.
        /// </summary>
        public object Validate(object value)
        {
            try
            {
                Set(value);
                OnValidated(this, new ValueEventArgs<Object>(null));
                return null;
            }
            catch (ArgumentException e)
            {
                OnValidated(this, new ValueEventArgs<Object>(e));
                return e;
            }
        }
        public event EventHandler<ValueEventArgs<object>> Validated;
        void OnValidated(object sender, ValueEventArgs<object> ea) => Validated?.Invoke(sender, ea);


        /// <summary>
        /// Clears the clause, which makes HasValue false for criteria that use EnabledAndNotEmpty;
        /// subclasses extend this to clear their own cached values.
        /// </summary>
        public virtual void Reset()
        {
            FilterClause = "";
        }

        /// <summary>
        /// Nullable, so the first assignment counts as a change and raises FilterChanged, even when
        /// false is assigned; reading an unset value gives false.
        /// </summary>
        private bool? _All;

        /// <summary>
        /// HasValue is false whenever All is true, in this class and in every subclass shown.
        /// </summary>
        public bool All
        {
            get => _All ?? false;
            set
            {
                if (value != _All)
                {
                    _All = value;
                    if (FireFilterChanged)
                        OnFilterChanged();
                }
            }
        }

        private bool IsEmpty
        {
            get => FilterClause.Length == 0;
        }

        public virtual bool HasValue
        {
            get => EnabledAndNotEmpty;
        }

        protected bool EnabledAndNotEmpty
        {
            // A criterion counts as filled only when All is off and a clause exists.
            get => !All && !IsEmpty;
        }

        /// <summary>
        /// Example output: SimpleCriterion('Qty':"Qty=5"), HasValue=True, All=False.
        /// </summary>
        public override string ToString() => string.Format("{0}('{1}':\"{2}\"), HasValue={3}, All={4}", GetType().Name, Name, FilterString, HasValue, All);

        public virtual string FilterString
        {
            // Default assembly is Name followed by the clause, or empty when HasValue is false;
            // subclasses override it where the name must go elsewhere or be repeated.
            get => HasValue ? Name + FilterClause : "";
        }

    }

    public class SimpleCriterion : Criterion
    {
        public SimpleCriterion(string name) : base(name) { }

        /// <summary>
        /// string.Format renders both null and "" as nothing, so both produce "=" and clear the
        /// clause instead; 5 gives "=5".
        /// </summary>
        public override void Set(object valueExpression)
        {
            string s = string.Format("={0}", valueExpression);
            if (s == "=")
                FilterClause = "";
            else
                FilterClause = s;
        }
    }

    public class ExactStringCriterion : Criterion
    {
        public ExactStringCriterion(string name) : base(name) { }

        /// <summary>
        /// Quotes the value as a string literal and doubles embedded single quotes, so O'Neil
        /// becomes ='O''Neil'. Null gives ='' because Convert.ToString returns an empty string for
        /// null.
        /// </summary>
        public override void Set(object valueExpression) => FilterClause = string.Format("='{0}'", Convert.ToString(valueExpression).Replace("'", "''"));
    }

    /// <summary>
    /// Maps a bool to one of two clauses. It remembers the last value, so repeated Set calls with
    /// the same value neither rewrite the clause nor raise ValueChanged.
    /// </summary>
    public class BoolValueCriterion : SimpleCriterion
    {
        protected bool? LastValue = null;

        public event EventHandler<ValueEventArgs<bool>> ValueChanged;

        public BoolValueCriterion(string name) : base(name) { }

        virtual protected void OnValueChanged(bool Value) => ValueChanged?.Invoke(this, new ValueEventArgs<bool>(Value));

        /// <summary>
        /// Clause for true; with Name "Active", FilterString becomes "Active&lt;&gt;0". Subclasses
        /// override the getter, while the setter here is not supported.
        /// </summary>
        virtual protected string FilterStringForTrue
        {
            get => "<>0";
            set => throw new NotImplementedException();
        }

        virtual protected string FilterStringForFalse
        {
            get => "=0";
            set => throw new NotImplementedException();
        }

        public override void Set(object valueExpression)
        {
            // The cast requires a boxed bool; any other type throws InvalidCastException, which
            // Validate does not catch.
            var value = (bool)valueExpression;
            if (value != LastValue)
            {
                LastValue = value;
                FilterClause = (value) ? FilterStringForTrue : FilterStringForFalse;
                OnValueChanged(value);
            }
        }

        /// <summary>
        /// Forgetting LastValue lets the next Set reapply the clause and raise ValueChanged, even
        /// if the value equals the one before the reset.
        /// </summary>
        public override void Reset()
        {
            LastValue = null;
            base.Reset();
        }
    }

    /// <summary>
    /// True filters by "&lt;&gt;0"; false yields an empty clause, so HasValue is false and
    /// FilterString is empty.
    /// </summary>
    public class SubsetBoolCriterion : BoolValueCriterion
    {
        public SubsetBoolCriterion(string name) : base(name) { }

        protected override string FilterStringForFalse => "";   // for false value, no filtering should be performed, all is shown
    }

    /// <summary>
    /// Uses a caller-supplied clause for true, in which {0} marks where Name goes; false inherits
    /// the empty clause and so adds no filter.
    /// </summary>
    public class BoolExpressionCriterion : SubsetBoolCriterion
    {
        private string _FilterStringForTrue;

        protected override string FilterStringForTrue
        {
            get => _FilterStringForTrue;
            set => _FilterStringForTrue = value;
        }

        public BoolExpressionCriterion(string name, string trueExpression): base(name)
        {
            _FilterStringForTrue = trueExpression;            
        }
        public override string FilterString
        {
            // The clause is a format string, so Name is inserted at {0} instead of being prefixed:
            // trueExpression "NOT {0} IS NULL" with Name "Col" gives "NOT Col IS NULL".
            get => (HasValue) ? string.Format(FilterClause, Name) : "";
        }

    }

    /// <summary>
    /// Mirror of SubsetBoolCriterion: false filters by "=0", and true adds no filter.
    /// </summary>
    public class SubsetReverseBoolCriterion : BoolValueCriterion
    {
        public SubsetReverseBoolCriterion(string name) : base(name) { }

        protected override string FilterStringForTrue => ""; // for true value, no filtering should be performed, all is shown
    }

    /// <summary>
    /// Set(true) yields "NOT Name IS NULL" with the actual Name substituted; Set(false) yields no
    /// filter.
    /// </summary>
    public class NotNullBoolCriterion : BoolExpressionCriterion
    {
        public NotNullBoolCriterion(string name) : base(name, "NOT {0} IS NULL")
        {            
        }
    }

    /// <summary>
    /// Three-state variant: true gives "&lt;&gt;0", false gives "=0", and null clears the clause
    /// through Reset. ValueChanged is raised for every change, including a change to null.
    /// </summary>
    public class TriStateValueCriterion : SimpleCriterion
    {
        protected bool? LastValue = null;
        public event EventHandler<ValueEventArgs<bool?>> ValueChanged;

        public TriStateValueCriterion(string name) : base(name) { }

        virtual protected void OnValueChanged(bool? Value) => ValueChanged?.Invoke(this, new ValueEventArgs<bool?>(Value));

        public override void Set(object valueExpression)
        {
            // The cast accepts a boxed bool or null. LastValue starts as null, so a first
            // Set(null) changes nothing and raises no event.
            var value = (bool?)valueExpression;
            if (value != LastValue)
            {
                LastValue = (bool?)valueExpression;
                if (!LastValue.HasValue)
                    Reset();
                else
                    FilterClause = (LastValue.Value) ? "<>0" : "=0";

                OnValueChanged(LastValue);
            }
        }
    }

    /// <summary>
    /// Adds a typed Value that is announced through ValueChanged when it changes. The clause itself
    /// still comes from SimpleCriterion's "=value" formatting of the raw input.
    /// </summary>
    public class TValueCriterion<T> : SimpleCriterion
    {
        public event EventHandler<ValueEventArgs<T>> ValueChanged;

        public TValueCriterion(string name) : base(name) { }

        virtual protected void OnValueChanged(T Value) => ValueChanged?.Invoke(this, new ValueEventArgs<T>(Value));

        T _Value;
        public T Value
        {
            get => _Value;
            protected set
            {
                // Only a different value is stored and announced; assigning the current value
                // raises no event.
                if (!value.Equals(_Value))
                {
                    _Value = value;
                    OnValueChanged(_Value);
                }
            }
        }

        /// <summary>
        /// The default of T counts as no value: for an int criterion, Set(0) stores the clause
        /// "=0", yet HasValue is false and FilterString is empty.
        /// </summary>
        public override bool HasValue => (!All && Value!=null) ? !Value.Equals(default(T)) : false;
    }

    public class IntValueCriterion : TValueCriterion<int>
    {
        public IntValueCriterion(string name) : base(name)
        {
            // 0 equals the field's default, so this assignment raises no ValueChanged.
            Value = 0;
        }
        public override void Reset()
        {
            // Value is reset before the clause so that both read as empty; ValueChanged fires only
            // if Value was non-zero.
            Value = 0;
            base.Reset();
        }

        public override void Set(object valueExpression)
        {
            // The clause is built from the original input, not the converted number, so Set("012")
            // stores Value 12 but the clause "=012". Conversion errors are FormatException or
            // OverflowException, which Validate does not catch.
            Value = Convert.ToInt32(valueExpression);
            base.Set(valueExpression);
        }
    }

    /// <summary>
    /// Same pattern as IntValueCriterion but with Int16 conversion, so values outside -32768..32767
    /// throw OverflowException.
    /// </summary>
    public class ShortValueCriterion : TValueCriterion<short>
    {
        public ShortValueCriterion(string name) : base(name)
        {
            Value = 0;
        }
        public override void Reset()
        {
            Value = 0;
            base.Reset();
        }

        public override void Set(object valueExpression)
        {
            Value = Convert.ToInt16(valueExpression);
            base.Set(valueExpression);
        }
    }

    /// <summary>
    /// Here null is a real value: it produces the clause " IS NULL", so FilterString reads, for
    /// example, "Col IS NULL".
    /// </summary>
    public class NullableIntValueCriterion : TValueCriterion<int?>
    {
        public NullableIntValueCriterion(string name) : base(name)
        {
            Value = null;
        }
        public override void Reset()
        {
            Value = null;
            base.Reset();
        }

        /// <summary>
        /// Replaces the default-of-T test, because default(int?) is null and that test would hide
        /// the IS NULL filter.
        /// </summary>
        public override bool HasValue => EnabledAndNotEmpty;

        public override void Set(object valueExpression)
        {
            // The cast accepts only null or a boxed int; a non-null value goes through
            // SimpleCriterion and gives, for example, "=7".
            Value = (int?)valueExpression;
            if (!Value.HasValue)
                FilterClause = " IS NULL";
            else
                base.Set(valueExpression);
        }
    }

    /// <summary>
    /// Accepts free text checked against a regular expression: MatchingRegExp while the value is
    /// set, SQLMatchingRegExp where subclasses build filter text. Both match anything here, and
    /// subclasses narrow them.
    /// </summary>
    public class TextCriterion : Criterion
    {
        virtual protected string MatchingRegExp
        {
            get => @"^.*$";
        }

        virtual protected string SQLMatchingRegExp
        {
            get => @"^.*$";
        }

        public TextCriterion(string name) : base(name) => FilterClause = "";

        virtual public bool TryParse(string stringExpression, out string filterExpression) => TryParse(stringExpression, out filterExpression, MatchingRegExp);
        virtual public bool TryParseAsSQL(string stringExpression, out string filterExpression) => TryParse(stringExpression, out filterExpression, SQLMatchingRegExp);

        virtual protected bool TryParse(string stringExpression, out string filterExpression, string matchingRegExp)
        {
            // On success the input passes through unchanged; on failure the out value is empty.
            bool ret = Regex.IsMatch(stringExpression, matchingRegExp);
            filterExpression = (ret) ? stringExpression : "";
            return ret;
        }

        public override void Set(object stringExpression)
        {
            string txt = "";
            // The value must be a non-null string. Empty text is accepted and clears the clause,
            // since txt keeps its initial empty value.
            if (((string)stringExpression).Length == 0 || TryParse((string)stringExpression, out txt))
                FilterClause = txt;
            else
            {
                // The clause is cleared before throwing, so after invalid input the criterion
                // yields no filter; Validate turns the ArgumentException into a Validated result.
                Reset();
                throw new ArgumentException(string.Format("Argument is not valid: '{0}'", stringExpression));
            }
        }
    }

    /// <summary>
    /// The entry pattern allows incomplete input such as "&gt;", "-" or "1."; the SQL pattern
    /// requires a final digit, so such partial text produces no filter.
    /// </summary>
    public class NumericTextCriterion : TextCriterion
    {

        override protected string MatchingRegExp
        {
            get => @"^\s*(=|==|>|<|>=|<=|<>)?\s*-?[0-9]*(\.|\,)?[0-9]*\s*$";
        }

        override protected string SQLMatchingRegExp
        {
            get => @"^\s*(=|==|>|<|>=|<=|<>)?\s*-?[0-9]*(\.|\,)?[0-9]+\s*$";
        }
        /// <summary>
        /// Detects a leading comparison operator; without one, FilterString inserts "=" between
        /// Name and the number.
        /// </summary>
        protected virtual bool HasSign => Regex.IsMatch(FilterClause, @"^(>|<|=)+");

        public NumericTextCriterion(string name) : base(name) { }

        public override string FilterString
        {
            get
            {
                string exp;
                // Examples with Name "Qty": clause "5" gives "Qty=5" and ">=5" gives "Qty>=5"; ">"
                // alone fails the SQL pattern and gives an empty string.
                return (HasValue && TryParseAsSQL(FilterClause, out exp)) ? Name + ((HasSign) ? "" : @"=") + exp : "";
            }
        }
    }

    /// <summary>
    /// Same as NumericTextCriterion but without a minus sign or a decimal separator.
    /// </summary>
    public class IntTextCriterion : NumericTextCriterion
    {
        public IntTextCriterion(string name) : base(name) { }

        override protected string MatchingRegExp
        {
            get => @"^\s*(=|==|>|<|>=|<=|<>)?\s*[0-9]*\s*$";
        }

        override protected string SQLMatchingRegExp
        {
            get => @"^\s*(=|==|>|<|>=|<=|<>)?\s*[0-9]+\s*$";
        }
    }

    /// <summary>
    /// Accepts digits only, with no operator, so FilterString always inserts "=", as in "Qty=12".
    /// </summary>
    public class DecimalTextCriterion : NumericTextCriterion
    {
        public DecimalTextCriterion(string name) : base(name) { }

        override protected string MatchingRegExp
        {
            get => @"^\s*[0-9]*\s*$";
        }

        override protected string SQLMatchingRegExp
        {
            get => @"^\s*[0-9]+\s*$";
        }
    }

    public class PositiveIntTextCriterion : IntTextCriterion
    {
        public PositiveIntTextCriterion(string name) : base(name) { }

        public override bool HasValue => !All;  // value is optional for this type of critrion. if user doesn't enter value, automatically > 0 criterion is applied


        /// <summary>
        /// Typed text takes the normal numeric path, so "5" gives "Qty=5", and an empty box gives
        /// "Qty &gt; 0". Incomplete text such as "&gt;" still yields an empty string, because
        /// base.HasValue is true but the SQL pattern fails.
        /// </summary>
        public override string FilterString=> (!HasValue) ? "" : (base.HasValue) ? base.FilterString : Name + " > 0";
    }

    public class FloatTextCriterion: NumericTextCriterion
    {
        public FloatTextCriterion(string name) : base(name) { }

        /// <summary>
        /// Converts comma-separated notation of float values into dot-separated one (required for SQL engine to understand it properly)
        /// </summary>
        /// <param name="stringExpression"> String value expression typed by user</param>
        public override void Set(object stringExpression)
        {
            // The base Set validates first, so invalid text throws before the replacement and
            // "1,5" is stored as "1.5". Valid text is written to FilterClause twice, which can
            // raise FilterChanged twice.
            base.Set(stringExpression);
            FilterClause = FilterClause.Replace(',', '.');
        }

    }
    /// <summary>
    /// Builds LIKE filters. User wildcards are accepted only at the start and end of the text, so
    /// "*abc*" passes and "a*b" is rejected.
    /// </summary>
    public class StringTextCriterion : TextCriterion
    {
        /// <summary>
        /// Strings written into the LIKE pattern in place of the user's * and ?.
        /// </summary>
        protected string StringWildCard, CharWildCard;

        public StringTextCriterion(string name, string stringWildCard = "*", string charWildCard = "?") : base(name) { StringWildCard = stringWildCard; CharWildCard = charWildCard; }

        protected override string MatchingRegExp
        {
            get => string.Format(@"^\{0}?[^\{0}]*\{0}?$", StringWildCard);
        }

        protected override string SQLMatchingRegExp
        {
            get => string.Format(@"^\{0}?[^\{0}]*\{0}?$", StringWildCard);
        }

        /// <summary>
        /// A lone "*" means match everything, so no filter is produced.
        /// </summary>
        public override string FilterString => (HasValue && !FilterClause.Equals("*")) ? BuildFilterString(Name) : "";

        protected string BuildFilterString(string token)
        {
            // Brackets [, ] and % so they match literally. This runs before * and ? are mapped, so
            // the user's wildcards stay active.
            var exp = Regex.Replace(FilterClause, @"(?<chr>[\[\]%])", "[${chr}]").TrimEnd();
            exp = exp.Replace("*", StringWildCard).Replace("?", CharWildCard);
            // Single quotes are doubled for the string literal.
            exp = exp.Replace("'", "''");
            // Wraps the pattern in StringWildCard on any side that lacks it: with wildcard "%" and
            // Name "Col", "*ab" becomes "Col LIKE '%ab%'", and "ab" with the default "*" becomes
            // "Col LIKE '*ab*'".
            return token + " LIKE '" + ((exp.StartsWith(StringWildCard)) ? string.Empty : StringWildCard) + exp + ((exp.EndsWith(StringWildCard)) ? "'" : StringWildCard + "'");
        }
    }

    public class NotNullStringTextCriterion : StringTextCriterion
    {
        public NotNullStringTextCriterion(string name, string stringWildCard = "*", string charWildCard = "?") : base(name, stringWildCard, charWildCard) { }

        /// <summary>
        /// Without a value, whether from empty text or All set, the filter becomes "Col&gt;''"
        /// instead of nothing.
        /// </summary>
        public override string FilterString => (HasValue) ? base.FilterString : string.Format("{0}>''", Name);
    }
    public class MultiStringCriterion : StringTextCriterion
    {
        private readonly string[] FilterFieldNames; // an array of actual SQL field names to filter by

        public MultiStringCriterion(string name, string stringWildCard = "*", string charWildCard = "?", string[] filterFieldNames = null) : base(name, stringWildCard, charWildCard)
        {
            // Without an explicit list, the criterion searches only its own Name.
            FilterFieldNames = filterFieldNames ?? new string[] { name };
        }

        /// <summary>
        /// Each field gets its own LIKE term and the terms are joined by OR, for example "(F1 LIKE
        /// '*ab*' OR F2 LIKE '*ab*')". Unlike the base, a lone "*" is not skipped here.
        /// </summary>
        public override string FilterString => (HasValue) ? "(" + string.Join(" OR ", FilterFieldNames.Select(s => BuildFilterString(s)).ToArray()) + ")" : base.FilterString;
    }

    /// <summary>
    /// Base for composite criteria. The default FilterString is the literal "TRUE", so HasValue is
    /// true unless a subclass returns an empty string. Subclasses raise FilteringRequested and
    /// FilterChanged through the protected methods.
    /// </summary>
    public abstract class FilterCriteriaSet : ICriterion
    {
        public string Name { get; set; }

        public virtual string FilterString => "TRUE";

        public event EventHandler FilteringRequested;
        protected virtual void OnFilteringRequested(EventArgs e) => FilteringRequested?.Invoke(this, e);


        public event EventHandler FilterChanged;
        protected virtual void OnFilterChanged(EventArgs e) => FilterChanged?.Invoke(this, e);

        public virtual bool HasValue => FilterString.Length > 0;

        public override string ToString() => string.Format("{0}('{1}':\"{2}\"), HasValue={3}", GetType().Name, Name, FilterString, HasValue);
    }
}
