using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GalviDex.Base.EventsArgs;

namespace GalviDex.Base
{
    /// <summary>
    /// Base class for Data Bounded persistent objects. Its duties are:
    /// <list type="bullet">
    /// <item>Meta-Information management</item>
    /// <item>Save ancestors with child relations intact</item>
    /// <item>Load ancestors with child relations intact</item>
    /// </list>
    /// </summary>
    public class WTDataBoundMetaDescriptor
    {
        /// <summary>WTDataProvider to use for all WT DB operations</summary>
        public WTDataProvider WTDP;

        /// <summary>All entities marked with <see cref="DBField"/> attribute </summary>
        protected internal Dictionary<string, DBField> DBFields { get; } = new Dictionary<string, DBField>();

        /// <summary>All "ORM" properties marked with <see cref="DBField"/> attribute</summary>
        protected internal Dictionary<string, PropertyInfo> ORMProperties { get; } = new Dictionary<string, PropertyInfo>();

        private  DbCommand _InsertCommand;
        private  DbCommand _UpdateCommand;
        private  DbCommand _DeleteCommand;

        protected const string ParamPrefix = "@";

        /// <summary>
        /// Table name for this entity in DB
        /// </summary>
        public virtual string TableName { get; set; }

        /// <summary>
        /// Key field name for this entity:
        /// either being retreived from DB after insert (if <see cref="DBField.Autonumber"/>)
        /// or being manually set by developer as part of INSERT query
        /// </summary>
        public virtual string KeyName { get; set; }

        /// <summary>
        /// ORM Class type for this Entity. Used to reflect properties and other Meta elements
        /// over the ORM class objects.  
        /// </summary>
        protected Type EntityType { get; set; }
        /// <summary>
        /// Provides an access to the dependant child entities by using relations from master entity
        /// </summary>
        public List<ChildRelation> ChildRelations { get; set; }

        // ==============================================================
        // COMMAND TYPES PROPERTIES
        /// <summary>
        /// Retreive SELECT by KeyValue QUERY command
        /// </summary>
        /// <returns>Initialized SELECT Command</returns>
        public DbCommand GetSelectCommand()
        {
            return InitializeCommand(
                GetSelectQuery(), TableName,
                GetSelectParamNames(), null);
        }

        /// <summary>
        /// INSERT Command
        /// </summary>
        public DbCommand InsertCommand
        {
            // alwayes return initialized object
            get
            {
                if (_InsertCommand == null)
                {
                    _InsertCommand = InitializeCommand(
                        GetInsertQuery(), TableName,
                        GetInsertParamNames(), null);
                }
                return _InsertCommand;
            }
            set { _InsertCommand = value; }
        }

        /// <summary>
        /// UPDATE Command
        /// </summary>
        public DbCommand UpdateCommand
        {
            // alwayes return initialized object
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = InitializeCommand(
                        GetUpdateQuery(), TableName,
                        GetUpdateParamNames(), null);
                }
                return _UpdateCommand;
            }
            set { _UpdateCommand = value; }
        }

        /// <summary>
        /// Initialized UPDATE command by the list of field names 
        /// could be passed.
        /// </summary>
        /// <param name="changedProps">explicit props to update; null = all updatable props</param>
        /// <returns>Initialized UPDATE Command</returns>
        public DbCommand GetUpdateCommand(string[] changedProps = null)
        {
            return InitializeCommand(
                GetUpdateQuery(GetDBUpdatableProperties(changedProps)), TableName,
                GetUpdateParamNames(changedProps), UpdateCommand);
        }

        /// <summary>
        /// DELETE Command
        /// </summary>
        public DbCommand DeleteCommand
        {
            // alwayes return initialized object
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = InitializeCommand(
                        GetDeleteQuery(), TableName,
                        GetDeleteParamNames(), null);
                }
                return _DeleteCommand;
            }
            set { _DeleteCommand = value; }
        }

        // CTOR /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="wtdp">WTDataProvider to use by default</param>
        public WTDataBoundMetaDescriptor(WTDataProvider wtdp = null)
        {
            this.WTDP = wtdp ?? WTDataProvider.WTDP;
            this.ChildRelations = new List<ChildRelation>();
        }

        /// <summary>
        /// Reads DBTable, ChildRelation and DBField attributes from entityType. A descriptor is
        /// meant to be set up once; calling this twice throws on the duplicate ORM property.
        /// </summary>
        protected internal WTDataBoundMetaDescriptor Initialize(Type entityType)
        {
            // prepare meta information about ORM Properties
            var attr = entityType.GetCustomAttributes(typeof(DBTable), true);
            // Exactly one DBTable attribute is required, inherited ones included; none or several
            // throws.
            if (attr.Length == 1 && attr[0] is DBTable) // check if entityType has DBTable attribute on it and is a solitary
            {
                SetDBTable(
                    ((DBTable)attr[0]).TableName,
                    ((DBTable)attr[0]).KeyName);
            }
            else
            {
                throw new WTDataBoundException("TableName/KeyName pair is missing for " + GetType().Name);
            }

            // read relations
            this.ChildRelations.AddRange(entityType.GetCustomAttributes(typeof(ChildRelation), true).Cast<ChildRelation>());


            var submittableProps = entityType.GetProperties();
            foreach (var prop in submittableProps)
            {
                // [Important] 
                //  Add only decorated properties to DBFields map
                //  These Properties may be marked readonly

                var dbfAttributes = prop.GetCustomAttributes(typeof(DBField), false);
                if (dbfAttributes.Length == 1)
                {
                    var dbf = dbfAttributes[0] as DBField;
                    // This writes into the attribute instance itself, so reflection may hand back
                    // the same object later with the name already filled in.
                    if (string.IsNullOrEmpty(dbf.DBFieldName))
                        dbf.DBFieldName = prop.Name;

                    try
                    {
                        // ORM props must be unique: this way we will always
                        // get one handle reference and errors on duplication
                        this.ORMProperties.Add(prop.Name, prop);
                    }
                    catch (ArgumentException e)
                    {
                        // Property names can repeat when a derived class hides a base property
                        // with 'new'; a duplicate is reported under the property name instead of
                        // being silently overwritten.
                        throw new ArgumentException("Error when adding ORM property", prop.Name, e);
                    }

                    // DBFields and ORMProperties always hold the same keys, the property names, so
                    // lookups by property name work in both.
                    DBFields[prop.Name] = dbf;
                }
            }

            this.EntityType = entityType;
            return this;
        }

        /// <summary>
        /// Shortcut to ORMProperties[propertyName] with throwing <see cref="KeyNotFoundException"/>
        /// if not found
        /// </summary>
        /// <param name="propertyName">Property name to get the <see cref="PropertyInfo"/> by</param>
        /// <returns></returns>
        public PropertyInfo GetPropertyInfo(string propertyName)
        {
            return ORMProperties[propertyName];
        }

        /// <summary>
        /// Shortcut to DBFields[propName] with throwing <see cref="KeyNotFoundException"/>
        /// if not found
        /// </summary>
        /// <param name="propertyName">Property name to get the <see cref="DBField"/> by</param>
        /// <returns></returns>
        public DBField GetDBField(string propertyName)
        {
            return DBFields[propertyName];
        }

        // --------------------
        // private methods
        // --------------------
        private WTDataBoundMetaDescriptor SetDBTable(string tableName, string keyName)
        {
            TableName = tableName;
            KeyName = keyName;
            return this;
        }

        private DbCommand InitializeCommand(string query, string tableName, string[] fieldNamesOfParams, DbCommand _cmd)
        {
            // check if initialization is needed: either command is null or Text of the command is different
            if (_cmd == null)
            {
                // A new command gets its parameters added once, in the order of
                // fieldNamesOfParams, which must match the placeholder order in the query.
                _cmd = this.WTDP.GetCommand(query);
                WTDP.AddCommandParameters(_cmd, tableName, fieldNamesOfParams);
            }
            else if (_cmd.CommandText != query)
            {
                _cmd.CommandText = query;
                WTDP.AddCommandParameters(_cmd, tableName, fieldNamesOfParams);
            }
            return _cmd;
        }

        /// <summary>
        /// Create a default param name be fieldname
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string FieldNameToParamName(string fieldName)
        {
            // Every character outside letters, digits and '_' is stripped, e.g. "[Order Date]"
            // becomes "@OrderDate". Two field names that differ only in such characters map to the
            // same parameter.
            return ParamPrefix + Regex.Replace(fieldName, "[^a-zA-Z0-9_]+", "");
        }

        /// <summary>
        /// Tells if the supplied propName is a name of the Key property of the entity.
        /// </summary>
        /// <param name="propName">Property name to check</param>
        /// <returns>True is property name matches key field property name</returns>
        public virtual bool IsKeyName(string propName)
        {
            return propName == this.KeyName;
        }

        /// <summary>
        /// Returns true of the property is read only. Returns false on the absence of the field 'propName'.
        /// </summary>
        /// <param name="propName">Property name to get RO status for</param>
        /// <returns></returns>
        public bool IsReadOnly(string propName)
        {
            // The second check runs only after ContainsKey succeeds, which is enough because both
            // dictionaries share keys.
            return this.ORMProperties.ContainsKey(propName) && this.DBFields[propName].ReadOnly;
        }

        /// <summary>
        /// Check if the property is written as a DB Field in the corresponding ORM class
        /// </summary>
        /// <param name="propName">Property name as it apears in ORM class</param>
        /// <returns></returns>
        public bool Contains(string propName)
        {
            return this.ORMProperties.ContainsKey(propName);
        }

        // -------------
        /// <summary>
        /// Return field names from the meta-description as a string with given parameters
        /// </summary>
        /// <param name="explicitPropsArray">list of property names to get DB field names from; may be null or empty</param>
        /// <param name="skipAutonumbered">if true: fields marked as auonumber will be skipped</param>
        /// <param name="skipKeyField">if true: key field will be skipped</param>
        /// <param name="skipReadOnly">if true: read-only fields will be skipped</param>
        /// <param name="prefixWithTableName">if true: each field name will be prefixed with current table name</param>
        /// <returns></returns>
        public virtual string GetFieldsAsString(string[] explicitPropsArray = null,
                                        bool skipAutonumbered = false,
                                        bool skipKeyField = false,
                                        bool skipReadOnly = false,
                                        bool prefixWithTableName = false)
        {
            return FieldsToString(
                GetFields(explicitPropsArray, skipAutonumbered, skipKeyField, skipReadOnly, prefixWithTableName));
        }

        /// <summary>
        /// Return user visible fields: insertable or updateable fields which have no Autonumber or Key attribute
        /// </summary>
        /// <returns>All DB field names (except for auto numbers or keys)</returns>
        public IEnumerable<string> GetUserVisibleFields()
        {
            return GetFields(null, true, true, true, false);
        }

        /// <summary>
        /// Return field names from the meta-description with given parameters
        /// </summary>
        /// <param name="explicitPropsArray">list of property names to get DB field names from; may be null or empty</param>
        /// <param name="skipAutonumbered">if true: fields marked as auonumber will be skipped</param>
        /// <param name="skipKeyField">if true: key field will be skipped</param>
        /// <param name="skipReadOnly">if true: read-only fields will be skipped</param>
        /// <param name="prefixWithTableName">if true: each field name will be prefixed with current table name</param>
        /// <returns></returns>
        public IEnumerable<string> GetFields(string[] explicitPropsArray = null,
                            bool skipAutonumbered = false,
                            bool skipKeyField = false,
                            bool skipReadOnly = false,
                            bool prefixWithTableName = false)
        {
            // Null or an empty array means all ORM properties. Explicit names must be property
            // names; an unknown name throws KeyNotFoundException.
            var items = ((explicitPropsArray == null || explicitPropsArray.Length == 0 ) ?
                this.ORMProperties.Values.Select(p => p.Name) : // only ORM properties may be visible for external
                explicitPropsArray);

            foreach (var propName in items)
            {
                var dbField = this.DBFields[propName];
                var dbName = dbField.DBFieldName;
                if (!string.IsNullOrEmpty(dbName))
                {
                    if (skipAutonumbered && dbField.Autonumber) continue;
                    // The key test is made on the DB field name, not the property name, so it only
                    // matches when the DBField name equals KeyName.
                    if (skipKeyField && IsKeyName(dbName)) continue;
                    if (skipReadOnly && dbField.ReadOnly) continue;
                    // Results are produced lazily, so every enumeration reads DBFields again and
                    // any exception appears on enumeration, not at the call.
                    yield return prefixWithTableName ? TableName + "." + dbName : dbName;
                }
            }
        }

        /// <summary>
        /// Returns string of a set of field names separated by ", ".
        /// </summary>
        /// <param name="fields">Collection of field names</param>
        /// <returns></returns>
        protected static string FieldsToString(IEnumerable<string> fields)
        {
            return string.Join(", ", fields);
        }

        /// <summary>
        /// Returns an SQL string representing <c>((KeyName=@KeyName))</c>
        /// This Where clause is used in SELECT, UPDATE and DELETE operations.
        /// Override if you want to change behavior to comparing to ID and what not.
        /// </summary>
        protected internal virtual string KeysWhereClause
        {
            get
            {
                // Example: KeyName "[ID]" gives "(([ID]=@ID))".
                return "((" + this.KeyName + "=" + FieldNameToParamName(KeyName) + "))";
            }
        }

        /// <summary>
        /// Return select query with the key where clause
        /// </summary>
        /// <returns>SELECT query filtered by key</returns>
        protected virtual string GetSelectQuery()
        {
            return "SELECT " + GetFieldsAsString() + " FROM " + TableName + " WHERE " + KeysWhereClause + ";";
        }

        /// <summary>
        /// Returns SELECT query without a WHERE clause
        /// </summary>
        /// <returns>SELECT query of all rows</returns>
        public string GetSelectAllQuery()
        {
            return "SELECT " + GetFieldsAsString() + " FROM " + TableName + ";";
        }

        /// <summary>
        /// Get field names of the key name (there is single value array in the non-compound key scenario)
        /// </summary>
        /// <returns>Array of Key Names for the object (most-commonly 1 entity)</returns>
        protected virtual string[] GetSelectParamNames()
        {
            // The brackets are stripped so the name matches the schema column used to build the
            // parameter.
            return new[] { this.KeyName.UnwrapSquareBrackets() };
        }

        /// <summary>
        /// Returns INSERT query
        /// </summary>
        /// <returns>INSERT query with parameter needed for OleDb</returns>
        private string GetInsertQuery()
        {
            // The column list and the VALUES list both come from GetInsertFields, so their order
            // matches position by position.
            return "INSERT INTO " + TableName + " (" + FieldsToString(GetInsertFields()) +
                ") VALUES (" + GetInsertParamWildString() + ");";

        }

        /// <summary>
        /// Return parameter names of this command names flagged as non-autonumber.
        /// </summary>
        /// <returns></returns>
        private string[] GetInsertParamNames()
        {
            return GetInsertFields().Select(fName => fName.UnwrapSquareBrackets()).ToArray();
        }

        /// <summary>
        /// Override to change insertable fields in every own way
        /// Should not include KeyName
        /// </summary>
        /// <returns></returns>
        protected virtual IEnumerable<string> GetInsertFields()
        {
            // Autonumbered and read-only fields are left out; the key field stays in unless it is
            // autonumbered.
            return GetFields(null, true, false, true, false);
        }

        /// <summary>
        /// Return '@field1,@field2,..,@key' params string
        /// </summary>
        private string GetInsertParamWildString()
        {
            return String.Join(",", GetInsertParamNames().Select(FieldNameToParamName));
        }

        /// <summary>
        /// Return DELETE query with Where
        /// </summary>
        /// <returns>DELETE query with parameter needed for OleDb</returns>
        private string GetDeleteQuery()
        {
            return "DELETE FROM " + TableName + " WHERE " + KeysWhereClause + ";";
        }

        /// <summary>
        /// Get field names of the key name (there is single value array in the non-compound key scenario)
        /// </summary>
        /// <returns>Array of Key Names for the object (most-commonly 1 entity)</returns>
        private string[] GetDeleteParamNames()
        {
            return GetSelectParamNames();
        }

        /// <summary>
        /// Returns UPDATE query
        /// </summary>
        /// <returns>UPDATE query with parameter needed for OleDb</returns>
        private string GetUpdateQuery(string[] updateProps = null)
        {
            return "UPDATE " + TableName + " SET " + GetUpdateFieldsAsString(updateProps) + " WHERE " + KeysWhereClause + ";";
        }

        private string GetUpdateFieldsAsString(string[] updateProps = null)
        {
            // Example: "[Name]" gives "[Name]=@Name".
            return String.Join(", ", GetUpdateFields(updateProps).Select(f => f + "=" + FieldNameToParamName(f.UnwrapSquareBrackets())));
        }

        /// <summary>
        /// Override to change updatable fields in every own way
        /// Should not include KeyName
        /// </summary>
        /// <returns></returns>
        protected virtual IEnumerable<string> GetUpdateFields(string[] updateProps = null)
        {
            // parameter passed - use them only (skip autonumbered, key field and readOnly checks)
            if (updateProps == null || updateProps.Length == 0)
                return GetFields(null, false, true, true, false);
            // For an explicit list nothing is filtered here; read-only props are removed earlier
            // by GetDBUpdatableProperties, but the key may still be included.
            return GetFields(updateProps, false, false, false, false);
        }

        /// <summary>
        /// Return array of the field names ending with 'KeyName' while each field name excludes autonumbered fields
        /// </summary>
        /// <returns>Array of field names correspondent to UPDATE parameters: without "New" calls. Ends with Key Name.</returns>
        protected virtual string[] GetUpdateParamNames(string[] updateProps = null)
        {
            // KeyName goes to the end
            return new List<string>(GetUpdateFields(GetDBUpdatableProperties(updateProps))) 
                { KeyName }
                    .Select(fName => fName.UnwrapSquareBrackets())
                    .ToArray();
        }

        // return prop names which are correspondent to those Fields only which are updatable
        private string[] GetDBUpdatableProperties(string[] propNames)
        {
            // Null is passed on so the callee falls back to all updatable fields.
            if (propNames == null)
                return null;
            // Names not present in DBFields are dropped here instead of throwing.
            return propNames
                // use only those props for which DBFields[].ReadOnly == false
                .Join(DBFields.Where(dbf => !dbf.Value.ReadOnly),
                        propName => propName,
                        dbfPair => dbfPair.Key,
                        (propName, dbfPair) => propName).ToArray();
            
        }

    }

    /// <summary>
    /// Holds all the related ORM-WTDT Meta Information objects by its object Types
    /// </summary>
    public class WTDataBoundMetaCache : Dictionary<Type, WTDataBoundMetaDescriptor>
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public WTDataBoundMetaCache()
        { }

        /// <summary>
        /// Register Meta information for the particular ORM Type
        /// </summary>
        /// <param name="type">ORM Entity Type</param>
        /// <param name="descriptor">Descriptor (Meta info) for this type</param>
        public void Register(Type type, WTDataBoundMetaDescriptor descriptor)
        {
            // do not perform check for duplications, because this way same meta info will be just overwritten
            this[type] = descriptor;
        }

        /// <summary>
        /// Get the registered descriptor for the given type of ORM Entity
        /// </summary>
        /// <param name="type">ORM Entity Type descriptor is registered under</param>
        /// <returns></returns>
        public WTDataBoundMetaDescriptor GetDescriptor(Type type)
        {
            // Returns null for an unregistered type instead of throwing.
            try
            {
                return this[type];
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        public override string ToString()
        {
            var ret = "";
            foreach (var key in Keys)
            {
                ret += key.Name + ", ";
            }
            // Example: types A and B give "WTDataBoundMetaCache: [A, B]".
            return $"{this.GetType().Name}: [{ret.TrimEnd(' ', ',')}]";
        }
    }

    /// <summary>
    /// Meta descriptor class which will allow us to create INSERT, UPDATE, DELETE and SELECT
    /// queries for a compound key table only, which is not supported directly by <see cref="WTDataBoundMetaDescriptor"/>
    /// </summary>
    public class WTDataBoundWithCompoundKeyMetaDescriptor : WTDataBoundMetaDescriptor
    {
        /// <summary>
        /// Initialize descriptor with all keys and table name
        /// </summary>
        public WTDataBoundWithCompoundKeyMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// Set of key names separated by ',' as key member names separator
        /// </summary>
        public string[] KeyNames { get; private set; }

        /// <summary>
        /// Setter will split KeyName string to KeyNames by default ',' delimeter
        /// </summary>
        public override string KeyName
        {
            get { return base.KeyName; }
            set
            {
                base.KeyName = value;
                // Each assignment rebuilds KeyNames, so KeyNames always reflects the latest
                // KeyName. A null value fails here.
                KeyNames = value.SplitToList().ToArray();
            }
        }

        public override bool IsKeyName(string propName)
        {
            // Key names are compared ignoring case, unlike the base class's exact comparison.
            return this.KeyNames.Contains(propName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns an SQL string representing <c>((KeyName1=@KeyName1 AND KeyName2=@KeyName2 ...))</c>
        /// This Where clause is used in SELECT, UPDATE and DELETE operations.
        /// Override if you want to change behavior to comparing to ID and what not.
        /// </summary>
        protected internal override string KeysWhereClause
        {
            get
            {
                // Example: KeyName "A,B" gives "((A=@A AND B=@B))".
                return "((" + String.Join(" AND ",
                    KeyNames.Select(keyName => keyName + "=" + FieldNameToParamName(keyName)).ToArray()) + "))";
            }
        }

        /// <summary>
        /// Get field names of the key names
        /// </summary>
        /// <returns>Paired array of Parameter Key Names for the object. Must have same 'Count' as <see cref="KeyName"/> split by separator.</returns>
        protected override string[] GetSelectParamNames()
        {
            return KeyNames.Select(k => k.UnwrapSquareBrackets()).ToArray();
        }

        /// <summary>
        /// Override to change updatable fields in every own way
        /// </summary>
        /// <returns>All updatable fields EXCEPT KEY fields</returns>
        protected override IEnumerable<string> GetUpdateFields(string[] updateProps = null)
        {
            if (updateProps == null || updateProps.Length == 0)
                return GetFields(null, true, true, true, false); // tweak: skipAutonumbered == true because we never update these
            return GetFields(updateProps, false, false, false, false);
        }

        /// <summary>
        /// Return array of the field names ending with 'KeyNames' while each field name excludes autonumbered fields
        /// </summary>
        /// <returns>Array of field names correspondent to UPDATE parameters: without "New" calls. Ends with Key Name.</returns>
        protected override string[] GetUpdateParamNames(string[] updateProps = null)
        {
            // KeyName goes to the end
            var pars = new List<string>(GetUpdateFields(updateProps?.Where(p => Contains(p) && !IsReadOnly(p)).ToArray()));
            // The key parameters are appended in KeyNames order, the same order as the AND terms
            // in the WHERE clause.
            pars.AddRange(KeyNames);
            // As in the base class, an explicit list is filtered to known, non-read-only props
            // before the fields are taken.
            return pars.Select(fName => fName.UnwrapSquareBrackets()).ToArray();
        }
    }

  /// <summary>
  /// Meta descriptor class which will allow us to create INSERT, UPDATE, DELETE and SELECT
  /// queries for a table where key is not managed by a database engine.
  /// This means that <see cref="GetInsertFields"/> will include Key value in it.
  /// </summary>
  public class WTDataBoundWithNoAutoKeyMetaDescriptor : WTDataBoundMetaDescriptor
  {
    /// <summary>
    /// Initialize descriptor with key and table name
    /// </summary>
    public WTDataBoundWithNoAutoKeyMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

    /// <summary>
    /// Overriden to include Key names in insert fields
    /// </summary>
    protected override IEnumerable<string> GetInsertFields()
    {
      // The key is added last, both as a column and as a parameter; the field list already skips
      // the key, so it appears once.
      return new List<string>(GetFields(null, false, true, true, false))
        { KeyName };
    }

  }
}
