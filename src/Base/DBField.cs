using System;

namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for all DBField* attributes.
    /// Attribute to reference a database field and provide its SQL metadata
    /// as default value; type and size can be inferred from the property/variable
    /// data type; required flag can be handled by the business logic via assertions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public abstract class DBField : Attribute
    {
        /// <summary>
        /// Public fields let usages set them as named attribute arguments, e.g. [DBFieldInt("Qty",
        /// ReadOnly = true)].
        /// </summary>
        public String DBFieldName;
        public Object DefaultValue;
        public Boolean Autonumber, Copyable, ReadOnly;
        
        /// <summary>
        /// Gets the field name literal without decorator symbols.
        /// </summary>
        public String DBFieldNameLiteral => DBMetaConfigReader.UnwrapFName(DBFieldName);


        /// <summary>
        /// Copyable starts true, Autonumber and ReadOnly false. An empty field name is the default.
        /// </summary>
        protected DBField(String fieldName = "", Object defaultValue = null)
        {
            DBFieldName = fieldName;
            DefaultValue = defaultValue;
            Autonumber = false;
            Copyable = true;
            ReadOnly = false;
        }


        /// <summary>
        /// Will be called with the value retrieved from the database.
        /// </summary>
        /// <param name="value">The value as given by the database.</param>
        /// <returns>The transformed value which will be actually retrieved from the data object when the attribute flag is set.</returns>
        public virtual object FromDBValue(object value)
        {
            // Identity by default. Subclasses override it to convert database values, as
            // DBFieldTimeSpan does.
            return value;
        }

        /// <summary>
        /// Virtual method for custom transformation of a value to the DB value.
        /// </summary>
        /// <param name="value">Object instance value of the associated class.</param>
        /// <returns>The value that will be passed to the DB query.</returns>
        public virtual object ToDBValue(object value)
        {
            // Identity by default, the counterpart of FromDBValue.
            return value;
        }
    }


    /// <summary>
    /// Attribute to reference a database field of type varchar and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]


    public class DBFieldString : DBField
    {
        /// <summary>
        /// The subclass body runs after the base constructor, so this replaces the base's null
        /// default with an empty string.
        /// </summary>
        public DBFieldString() { DefaultValue = ""; }
        public DBFieldString(String fieldName) : base(fieldName) { DefaultValue = ""; }
    }


    /// <summary>
    /// Attribute to reference a database field of type tinyint and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldShort : DBField
    {
        /// <summary>
        /// Boxed as Int16. Reading it with an unboxing cast to short needs exactly this type, and a
        /// boxed int would throw InvalidCastException.
        /// </summary>
        public DBFieldShort() { DefaultValue = (short)0; }
        public DBFieldShort(String fieldName) : base(fieldName) { DefaultValue = (short)0; }
    }


    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldInt : DBField
    {
        /// <summary>
        /// Boxed as Int32.
        /// </summary>
        public DBFieldInt() { DefaultValue = 0; }
        public DBFieldInt(String fieldName) : base(fieldName) { DefaultValue = 0; }
    }

    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldLong : DBField
    {
        public DBFieldLong() { DefaultValue = 0; }
        public DBFieldLong(String fieldName) : base(fieldName) { DefaultValue = 0; }
    }
    
    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldNullableLong : DBField
    {
        /// <summary>
        /// Null default, so an unset field stays null rather than 0.
        /// </summary>
        public DBFieldNullableLong() { DefaultValue = null; }
        public DBFieldNullableLong(String fieldName) : base(fieldName) { DefaultValue = null; }
    }

    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldNullableInt : DBField
    {
        /// <summary>
        /// Null default, so an unset field stays null rather than 0.
        /// </summary>
        public DBFieldNullableInt() { DefaultValue = null; }
        public DBFieldNullableInt(String fieldName) : base(fieldName) { DefaultValue = null; }
    }

    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldNullableShort : DBField
    {
        /// <summary>
        /// Null default, so an unset field stays null rather than 0.
        /// </summary>
        public DBFieldNullableShort() { DefaultValue = null; }
        public DBFieldNullableShort(String fieldName) : base(fieldName) { DefaultValue = null; }
    }
    
    /// <summary>
    /// Attribute to reference a database field of type single, aka float
    /// and provide its metadata (column and other attribute definitions
    /// such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldFloat : DBField
    {
        /// <summary>
        /// Boxed as Single because of the f suffix.
        /// </summary>
        public DBFieldFloat() { DefaultValue = 0.0f; }
        public DBFieldFloat(String fieldName) : base(fieldName) { DefaultValue = 0.0f; }
    }
    
    /// <summary>
    /// Attribute to reference a database field of type double
    /// and provide its metadata (column and other attribute definitions
    /// such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldDouble : DBField
    {
        /// <summary>
        /// Boxed as Double.
        /// </summary>
        public DBFieldDouble() { DefaultValue = 0.0; }
        public DBFieldDouble(String fieldName) : base(fieldName) { DefaultValue = 0.0; }
    }


    /// <summary>
    /// Attribute to reference a database field of type tinyint and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldBool : DBField
    {
        public DBFieldBool() { DefaultValue = false; }
        public DBFieldBool(String fieldName) : base(fieldName) { DefaultValue = false; }
    }


    /// <summary>
    /// Attribute to reference a database field of type datetime and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldDateTime : DBField
    {
        public DBFieldDateTime() { DefaultValue = DateTime.Now; }
        public DBFieldDateTime(String fieldName) : base(fieldName) { DefaultValue = DateTime.Now;  }
    }


    /// <summary>
    /// Attribute to reference a database field of type image and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldBLOB : DBField
    {
        /// <summary>
        /// An empty array rather than null. Each attribute instance gets its own array.
        /// </summary>
        public DBFieldBLOB() { DefaultValue = new byte[0]; }
        public DBFieldBLOB(String fieldName) : base(fieldName) { DefaultValue = new byte[0]; }
    }


    /// <summary>
    /// Attribute to reference a database field and provide its metadata
    /// (column and other attribute definitions such as type, size and required).
    /// Data type of the associated property/variable to be managed
    /// shall be inferred from the attribute definition in the object factory (singleton).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldGuid : DBField
    {
        /// <summary>
        /// No Guid is generated by default. The value stays null.
        /// </summary>
        public DBFieldGuid() { DefaultValue = null; }
        public DBFieldGuid(String fieldName) : base(fieldName) { DefaultValue = null; }
    }

    /// <summary>
    /// Stores a timespan in the DB, as a number of seconds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DBFieldTimeSpan : DBField
    {
        public DBFieldTimeSpan() { DefaultValue = 0; }
        public DBFieldTimeSpan(String fieldName) : base(fieldName) { DefaultValue = 0; }
        /// <summary>
        /// Delegates to the static helper so code without an attribute instance can do the same
        /// conversion.
        /// </summary>
        public override object FromDBValue(object value)
        {
            return GetFromDBValue(value);
        }

        public static TimeSpan GetFromDBValue(object value)
        {
            // Null and DBNull give zero. Other values are read as seconds, fractions included: 90
            // gives 00:01:30 and 1.5 gives 1.5 seconds.
            return (value == null || value is DBNull) ? TimeSpan.Zero : TimeSpan.FromSeconds(Convert.ToDouble(value));
        }

        public override object ToDBValue(object value)
        {
            // Null gives 0.0, and 1 min 30 s gives 90.0. A boxed value that is not a TimeSpan
            // throws InvalidCastException at the cast.
            return ((TimeSpan?) value ?? TimeSpan.Zero).TotalSeconds;
        }
    }
}
