using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// Base object for the metadata of a field stored in the database.
    /// </summary>
    [SuppressMessage("ReSharper", "ClassCanBeSealed.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DBFieldMetaDefinitionBase
    {
        /// <summary>
        /// Field name within the object domain. Used in GetObjectValue and SetObjectValue.
        /// </summary>
        public string Name;

        /// <summary>
        /// Column name in the database.
        /// </summary>
        public string ColumnName;

        /// <summary>
        /// Type of the field in the database.
        /// </summary>
        public DbType Type = DbType.Int32;

        /// <summary>
        /// Maximum length of the field in the database. Used for strings.
        /// </summary>
        public int Length;

        /// <summary>
        /// Designates whether this field must have a value.
        /// </summary>
        public bool Required;

        /// <inheritdoc />
        public DBFieldMetaDefinitionBase(string name, string columnName=null, DbType type=DbType.Int32, int length=0, bool required=false)
        {
            this.Name = name;
            // When no column name is given, the column takes the object-side field name.
            this.ColumnName = columnName ?? name;
            this.Type = type;
            this.Length = length;
            this.Required = required;
        }
    }

    /// <summary>
    /// Adds a default value to the shared name, column, type, length and required metadata.
    /// </summary>
    [SuppressMessage("ReSharper", "ClassCanBeSealed.Global")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DBFieldMetaDefinition : DBFieldMetaDefinitionBase
    {
        /// <summary>
        /// Default value of the field.
        /// </summary>
        public object DefaultValue;

        /// <inheritdoc />
        public DBFieldMetaDefinition(string name, string columnName=null, DbType type=DbType.Int32, int length=0, object defaultValue=null, bool required=false) :
            base(name, columnName, type, length, required)
        {
            DefaultValue = defaultValue;
        }
    }

    /// <summary>
    /// Same shape as the field definition, but it carries a concrete value to bind instead of a
    /// default.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class QueryParametersDefinition : DBFieldMetaDefinitionBase
    {
        /// <summary>
        /// Concrete value.
        /// </summary>
        public object Value;

        /// <inheritdoc />
        public QueryParametersDefinition(string name, string columnName=null, DbType type=DbType.Int32, int length=0, object value=null, bool required=false) :
            base(name, columnName, type, length, required)
        {
            Value = value;
        }
    }
}
