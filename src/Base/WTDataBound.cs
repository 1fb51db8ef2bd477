#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NLog;

#endregion

namespace GalviDex.Base
{
	/// <summary>
	/// Implements business objects and field guards utilizing RDBMS data source.
	/// </summary>
	/// <remarks>For each data bound field there must be a corresponding property of the same name defined and vice versa.
	/// Instead there may be some additional properties or fields.</remarks>
	[DBMetaDescriptor(typeof(WTDataBoundMetaDescriptor))]
	public class WTDataBound : BindableObject, IWTDataBound, IEvaluatableEntity
	{
		#region Private Members

		/// <summary>
		/// One logger shared by every entity type; it is named after WTDataBound, not after the
		/// derived class.
		/// </summary>
		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Provides information on data provider to be used, key name, table name, etc. 
		/// </summary>
		private WTDataProvider _WTDP;

		private WTDataBoundMetaDescriptor _DBMeta;

		private DataRowState _State;

		/// <summary>
		/// Caches descriptors provided by classes derived from WTDataBound.
		/// </summary>
		/// <remarks>key-value pairs represent <see cref="Type"/> of a derived class and <see cref="WTDataBoundMetaDescriptor"/> instance,
		/// respectively; construction of instances of <see cref="WTDataBoundMetaDescriptor"/> usualy includes compilation of queries each time it is done
		/// but caching them spares considerable amount of resources and time</remarks>
		private static readonly WTDataBoundMetaCache DBMetaCache = new WTDataBoundMetaCache();

		#endregion

		protected static WTDataProvider GetWTDataProvider()
		{
			return DrabeRel.WTDP;
		}

		#region Public Properties
		/// <summary>
		/// Provides information on data provider to be used, key name, table name, etc. 
		/// </summary>
		public WTDataProvider WTDP
		{
			get { return _WTDP; }
			// Dropping the descriptor makes the next DBMeta read look it up again for the new
			// provider.
			set { _WTDP = value; _DBMeta = null; }
		}

		/// <summary>
		/// Accesses the information on data provider to be used, key name, table name, etc.
		/// </summary>
		public WTDataBoundMetaDescriptor DBMeta
		{
			get
			{
				// Descriptors are cached and shared per type, and GetDBMeta switches a cached one
				// to the provider asked for. So the provider check here is needed as well as the
				// null check: another instance may have moved the shared descriptor to a different
				// provider.
				if (_DBMeta == null || _DBMeta.WTDP != WTDP)
				{
					_DBMeta = GetDBMeta(GetType(), WTDP);
				}
				return _DBMeta;
			}
			set
			{
				_DBMeta = value;
			}
		}

		/// <summary>
		/// Provides name of the database table this DAO maps onto.
		/// </summary>
		public virtual string TableName
		{
			get
			{
				return DBMeta.TableName;
			}
			protected set
			{
				DBMeta.TableName = value;
			}
		}

		/// <summary>
		/// Provides name of a key field in the database table this DAO maps onto.
		/// </summary>
		public virtual string KeyName
		{
			get
			{
				return DBMeta.KeyName;
			}
			protected set
			{
				DBMeta.KeyName = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates and initializes a SELECT DbCommand for filling an associated entity.
		/// </summary>
		protected virtual DbCommand GetSelectCommand()
		{
			return DBMeta.GetSelectCommand();
		}

		/// <summary>
		/// Provides an UPDATE DbCommand used to push updated entity data down to database.
		/// </summary>
		public virtual DbCommand UpdateCommand
		{
			get
			{
				return DBMeta.GetUpdateCommand(ChangedEntityProperties.ToArray());
			}
		}

		/// <summary>
		/// Provides a DELETE DbCommand used to push entity deletion information down to database.
		/// </summary>
		/// <remarks>Deemed protected as it should be called by <see cref="DBDelete"/> and <see cref="WTDataController"/> only.</remarks>
		protected virtual DbCommand DeleteCommand
		{
			get
			{
				return DBMeta.DeleteCommand;
			}
		}

		/// <summary>
		/// Provides an INSERT DbCommand used to push entity data down to database.
		/// </summary>
		protected virtual DbCommand InsertCommand
		{
			get
			{
				return DBMeta.InsertCommand;
			}
		}

		public DataRowState State
		{
			get
			{
				return _State;
			}
			private set
			{
				// Only a real transition does anything, so assigning the current state raises no
				// StateChanged. _State starts at 0, which is not a DataRowState member, so the
				// constructor's first assignment always counts as a transition.
				if (value != _State)
				{
					_State = value;
					// Entering Unchanged forgets the recorded changed properties. The next update
					// then sends only what changes after this point.
					if (_State == DataRowState.Unchanged)
						ChangedEntityProperties.Clear();
					OnStateChanged(_State);
				}
			}
		}

		public event EventHandler<DataRowState> StateChanged;

		private void OnStateChanged(DataRowState newState)
		{
			StateChanged?.Invoke(this, newState);
		}

		public bool empty
		{
			get
			{
				return Changed;
			}
		}

		public bool Changed
		{
			get
			{
				return State == DataRowState.Modified;
			}
			set
			{
				// Setting Changed to false goes through the Unchanged transition, which empties
				// ChangedEntityProperties.
				State = value ? DataRowState.Modified : DataRowState.Unchanged;
			}
		}

		private void WTDataBound_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The property is recorded first, while the state still shows whether the row is
			// persisted. The state is adjusted only after that.
			HandleChangedPropertiesOnPropertyChange(e.PropertyName);

			HandleStateOnPropertyChange(e.PropertyName);
		}

		private void HandleChangedPropertiesOnPropertyChange(string propName) {

			// notify data bound object of the data it been about to be sent down to the database
			if (State.IsOneOf(new[] { DataRowState.Modified, DataRowState.Unchanged }))
				if (!DBMeta.IsKeyName(propName))
					if (DBMeta.Contains(propName))
					{
						ChangedEntityProperties.Add(propName);
					}
		}

		private void HandleStateOnPropertyChange(string propName) {

				// Changing the key makes the entity Detached whatever its previous state, so the
				// next save goes through the insert path.
				if (DBMeta.IsKeyName(propName))
				{
					// assure Insert command will be used
					State = DataRowState.Detached;
				}
				else if (State == DataRowState.Unchanged)
				{
					// Read-only fields do not move an Unchanged entity to Modified, although they
					// are still recorded in ChangedEntityProperties above.
					if (!DBMeta.IsReadOnly(propName))
						State = DataRowState.Modified;
				}
			}

        #region protected properties
		public EntityContext EntityContext { get; protected set; }
		public string EntityName { get; protected set; }
		public HashSet<string> ChangedEntityProperties { get; private set; } = new ();
        #endregion

        #region Constructors

        protected WTDataBound(WTDataProvider wtdp = null)
		{
			// The provider must be set before ClearContent, because ClearContent resolves DBMeta
			// through WTDP.
			_WTDP = (wtdp != null ? wtdp : WTDataProvider.GetDefaultInstance());

			// This runs before the PropertyChanged handler is attached, so assigning defaults
			// neither records changes nor alters State.
			ClearContent(false);

			EntityContext = Reflection.GetSingleCustomAttribute<EntityContextAttribute>(this)?.EntityContext ?? TryGetEntityContextFromType();
			
			// New instances always start Detached, so an entity that was never filled is saved by
			// insert.
			State = DataRowState.Detached;

			PropertyChanged += new PropertyChangedEventHandler(WTDataBound_PropertyChanged);
		}

		private EntityContext TryGetEntityContextFromType()
		{
			return EntityContext.NONE;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Instantiates a specific <see cref="WTDataBoundMetaDescriptor"/>, with data provider and relevant information preset.
		/// </summary>
		/// <param name="wtdbType"><see cref="WTDataBound"/> type that maps onto a database table.</param>
		/// <param name="wtdp">Providing type of data provider to be used, connection string or file name.</param>
		/// <remarks>The <see cref="WTDataBound"/> type must be decorated by a custom attribute of <see cref="DBMetaDescriptor"/> type,
		/// having provided type of <see cref="WTDataBoundMetaDescriptor"/>-derived type to be instantiated and used for acccessing
		/// database schema.</remarks>
		/// <returns>An instance of <see cref="WTDataBoundMetaDescriptor"/>-derived class, identified through eventually provided attribute or
		/// <see cref="WTDataBoundMetaDescriptor"/> if not found.</returns>
		private static WTDataBoundMetaDescriptor GetDBMetaInstance(Type wtdbType, WTDataProvider wtdp = null)
		{
			// Attributes are looked up with inheritance. Exactly one DBMetaDescriptor must result,
			// otherwise the method throws.
			object[] attributes = wtdbType.GetCustomAttributes(typeof(DBMetaDescriptor), true);
			if (attributes.Length == 1 && attributes[0] is DBMetaDescriptor)
			{
				Type metaType = (attributes[0] as DBMetaDescriptor).DBMetaType;
				// The descriptor type needs a constructor that takes a single WTDataProvider
				// argument.
				return (WTDataBoundMetaDescriptor)Activator.CreateInstance(metaType, new object[] { wtdp });
			}
			else
			{
				throw new WTDataBoundException(String.Concat("Error! Missing DBMetaDescriptor for ", wtdbType.Name));
			}
		}

		/// <summary>
		/// Instantiates a specific database objects descriptor based on a type of <see cref="WTDataBound"/> subclass instance passed along.
		/// </summary>
		/// <param name="wtdbType"><see cref="Type"/>-valued instance of a class representing an entity.</param>
		/// <param name="wtdp">Implementation of data provider interface.</param>
		/// <returns>An instance of a class descending from <see cref="WTDataBoundMetaDescriptor"/> class, with members
		/// signifying enumeration of data bound members, metadata of underlaying relational database, queries to utilize
		/// relational database, instructions on behaviour in certain conditions.</returns>
		/// <remarks><para>This method should be used by all the data bound classes to construct queries at runtime.
		/// Encapsulation of queries, commands and bahaviors on a class level spares considerable amount of resources
		/// and spares programmer from omiting some code later on.</para>
		/// <para>There is a cache of initialized queries of <see cref="WTDataBoundMetaDescriptor"/>-derived classes utilized
		/// by means of <see cref="DBMetaCache"/> field. As initialization of metadata is somewhat time- and resource-consuming
		/// it is advised to cache metadata and reuse it if possible, until metadata will not be altered. So there is no
		/// impediment here to alter and then to synchronize metadata of database table and instance of a
		/// <see cref="WTDataBoundMetaDescriptor"/>-derived class instance, yet it is expected there will be no race conditions
		/// arising from parallelization, so any standard serial way or non-blocking parallel processing would be ok with
		/// presented method.</para></remarks>
		public static WTDataBoundMetaDescriptor	GetDBMeta(Type wtdbType, WTDataProvider wtdp = null) {
			WTDataBoundMetaDescriptor ret;
			// There is one descriptor per entity type for the whole process. A hit re-points it to
			// the requested provider, or to the default provider when null is passed, and every
			// instance of that type sees the switch.
			if (DBMetaCache.TryGetValue(wtdbType, out ret))
			{
				if (ret.WTDP == null || ret.WTDP != wtdp)
					ret.WTDP = wtdp ?? WTDataProvider.GetDefaultInstance();
			}
			else
			{
				ret = GetDBMetaInstance(wtdbType, wtdp ?? WTDataProvider.GetDefaultInstance());
				// Initialize runs once, before registration, so the cache only ever holds
				// initialized descriptors.
				ret.Initialize(wtdbType);
				DBMetaCache.Register(wtdbType, ret);
			}
			return ret;
		}

		/// <summary>
		/// Instantiates a specific database objects descriptor based on type param passed along.
		/// </summary>
		/// <typeparam name="T"><see cref="Type"/> of some <see cref="WTDataBound"/>-derived class to be provided through <see
		/// langword="typeof"/> operator.</typeparam>
		/// <returns>An instance of a class descending from <see cref="WTDataBoundMetaDescriptor"/> class, with members
		/// signifying enumeration of data bound members, metadata of underlaying relational database, queries to utilize
		/// relational database, instructions on behaviour in certain conditions.</returns>
		/// <remarks>See also overload method of <see cref="GetDBMeta(System.Type,GalviDex.Base.WTDataProvider)"/> providing
		/// some discussion and further details.</remarks>
		public static WTDataBoundMetaDescriptor GetDBMeta<T>() {
			return GetDBMeta(typeof(T));
		}

		/// <summary>
		/// Resets the content of the entity.
		/// </summary>
		/// <param name="clearNotCopyableFieldsOnly">When <see langword="true"/> clears only not copyable fields (makes sense when the entity is being copied,
		/// so the new one should have its notCopyable fields e.g. key value, creation time and creation user, constructed from the data
		/// that has been copied); when <see langword="false"/> clears all fields.</param>
		/// <returns>Current instance of the entity.</returns>
		/// <remarks>The method should clear any data bound fields but not derived ones as well as set recommended default values to the properties
		/// being cleared. Clearing fields of properties marked by <see cref="FieldMapAttribute.Copyable"/> attribute set to
		/// <see langword="false"/> can be bypassed by supplying this method with an argument set to <see langword="false"/>.</remarks>
		public WTDataBound ClearContent(bool clearNotCopyableFieldsOnly = false)
		{
			// a type of property value must reflect a type of a db field

			bool clearAll = !clearNotCopyableFieldsOnly;
      
			foreach (var propInfo in DBMeta.ORMProperties.Values)
			{
				try
				{
					DBField dbField = DBMeta.DBFields[propInfo.Name];
                    // The non-short-circuit & is harmless here. When clearAll is false,
                    // clearNotCopyableFieldsOnly is true, so only non-copyable fields are reset.
                    if (clearAll || (!dbField.Copyable & clearNotCopyableFieldsOnly))
                        propInfo.SetValue(this, dbField.DefaultValue, null);
				}
				catch (Exception exc)
				{
					throw new WTDataBoundException(string.Format(
          "An error has occured when clearing entity {0}, relevant property=\"{1}\"", GetType().Name, propInfo.Name), exc);
				}
			}

			return this;
		}

		/// <summary>
		/// Copies entity data from another entity of the same type.
		/// </summary>
		/// <param name="src">Entity to copy the data from.</param>
		/// <param name="duckCopy">If <see langword="true"/> allows copying from assignment-compatible types, else only from the exact same type.</param>
		/// <param name="keepState">Whether to preserve current state of the instance or to copy state from the source.</param>
		/// <param name="copyNotCopyableFields">Whether copying should substitute values of notCopyable fields.</param>
		/// <exception cref="ArgumentException">Parameter "src" is not assignment compatible with the current entity type, when "duckCopy" is set to true,
		/// or not exact same type when "duckCopy" is set to false.</exception>
		/// <exception cref="WTDataBoundException">Some member access internal error.</exception>
		public void CopyFrom(WTDataBound src, bool duckCopy = false, bool keepState = false, bool copyNotCopyableFields = true)
		{
			// Without duckCopy, inheritance in either direction passes. The source may derive from
			// this type, or this entity may derive from the source's type.
			if (!(duckCopy || GetType().IsInstanceOfType(src) || src.GetType().IsInstanceOfType(this)))
			{
				throw new ArgumentException($"{this} of {GetType().Name} is not assignable from {src} of {src.GetType().Name}");
			}

			// State is captured before copying because every property assignment raises
			// PropertyChanged. Copying the key alone turns the entity Detached.
			DataRowState entityState = State;

			foreach (var propInfo in DBMeta.ORMProperties.Values)
			{
				string self = propInfo.Name;
				try
				{
                    DBField dbField = DBMeta.DBFields[self];
                    if (copyNotCopyableFields || dbField.Copyable)
						if (src.DBMeta.DBFields.ContainsKey(self))
							propInfo.SetValue(this, src.GetFieldOrPropertyValueByName(self), null);
                }
				catch (Exception exc)
				{
					throw new WTDataBoundException(string.Format(
					@"An error has occured when copying entity {0} from {1}, by assigning property='{2}'", this, src, self), exc);
				}
			}

			// Restoring Unchanged also clears the changed properties the copy just recorded.
			if (keepState)
				State = entityState;
		}

		/// <summary>
		/// Returns message string associated with an error by which a data bound entity is trying to fill itself.
		/// </summary>
		/// <param name="propertyName">A name of the leaf entity from which to transfer data onto the root entity.</param>
		/// <returns>A localized string with the entity name and fields affected.</returns>
		private string GetFillDataFromSourceErrorMessage(string propertyName)
		{
			return string.Concat("An error has occured when filling entity ", GetType().Name, " from a DataRow, relevant property='", propertyName, "'");
		}

		/// <summary>
		/// Copies data from a specified data row to data bound entity,
		/// </summary>
		/// <param name="dr">Source of data to fill an entity with.</param>
		/// <remarks>
		/// Method can be overridden by descendants as colunm or property names may not align to corresponding 
		/// database table record names or database record types.
		/// <see cref="ClearContent"/> like <see cref="FieldGuard"/>-s and <see cref="DBField.Copyable"/> flag are not taken into account by the method.
		/// </remarks>
		public virtual void FillDataFromSource(DataRow dr)
		{
			foreach (var propInfo in DBMeta.ORMProperties.Values)
			{
				DBField dbField = DBMeta.DBFields[propInfo.Name];
				SetPropertyValueFromDbField(propInfo, dbField, dr);
			}
		}

		/// <summary>
		/// Copies data from a specified data row to data bound entity.
		/// </summary>
		/// <param name="dr">Data row to copy the data from; nothing is done when <see langword="null"/>.</param>
		/// <remarks>
		/// Every column of the data row must map onto a <see cref="DBField"/> of the destination entity.
		/// </remarks>
		public void FillDataFromDataRow(DataRow dr)
		{
			if (dr == null)
				return;

			// Columns of the row drive the loop, so a row holding only a few columns fills only
			// those properties.
			List<string> colNames = dr.Table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();

			foreach (var colName in colNames)
			{
				// First throws InvalidOperationException when a column matches no
				// DBFieldNameLiteral. The comparison is exact and case-sensitive.
				var kv = DBMeta.DBFields.First(kv => kv.Value.DBFieldNameLiteral == colName);
				PropertyInfo propInfo = DBMeta.ORMProperties[kv.Key];
				SetPropertyValueFromDbField(propInfo, kv.Value, dr);
			}
		}

		/// <summary>
		/// Set a value of an entity property with a value of a corresponding database field  
		/// </summary>
		/// <param name="pInfo"><see cref="PropertyInfo"/> of a property to be assigned the value. </param>
		/// <param name="dr">Data row with data supplied by a database table.</param>
		/// <param name="dbField">Contains properties of corresponding field in database table.</param>
		/// <remarks>When assigning string values it truncates appropriately if database column field is of limited size while
		/// the property field is not.</remarks>
		/// <exception cref="ArgumentException">May be thrown when <see cref="PropertyInfo"/> reveals that associated property is not
		/// found among properties of a subject instance.</exception>
		/// <exception cref="WTDataBoundException">May be thrown when any type of data transfer error or problem occurs.</exception>
		private void SetPropertyValueFromDbField(PropertyInfo pInfo, DBField dbField, DataRow dr)
		{
			try
			{
				// An empty DBFieldName means the column carries the property's own name.
				object val = dr[dbField.DBFieldName == "" ? pInfo.Name : dbField.DBFieldNameLiteral];

				// DBNull is turned into null without calling FromDBValue, so FromDBValue never
				// sees DBNull.
				pInfo.SetValue(this, (val == DBNull.Value ? null : dbField.FromDBValue(val)), null);
			}
			catch (ArgumentException aex)
			{
				log.Debug(GetFillDataFromSourceErrorMessage(pInfo.Name) + ", see details below:");
				WTDebug.Exception2Console(aex, true);
				throw;
			}
			catch (Exception exc)
			{
				throw new WTDataBoundException(GetFillDataFromSourceErrorMessage(pInfo.Name), exc);
			}
		}

		/// <summary>
		/// Try to fill data obtained from database as defined by current instance.
		/// </summary>
		/// <param name="beQuiet">When <see langword="true"/>, does not fail in case of missing data, but acts
		/// as if searching for it is still ongoing.</param>
		/// <remarks>Overriable by derived classes.</remarks>
		/// <returns>Self-reference.</returns>
		/// <exception cref="WTDataBoundException">Thrown whenever operating on provided instance of <see cref="DataRowState"/>
		/// is impossible.</exception>
		public virtual IWTDataBound FillData(bool beQuiet = false) {
			FillData(beQuiet, checkExistenceOnly: false);
			return this;
		}

		/// <summary>
		/// Fills an entity with data if such is found in data base using primary key only.
		/// </summary>
		/// <param name="beQuiet">Whether to throw an exception when no data has been found.</param>
		/// <param name="checkExistenceOnly">Whether to fill the entity with the whole data or just check its existence.</param>
		/// <exception cref="WTDataBoundException">Whenever operating on a subject entity is impossible</exception>
		private void FillData(bool beQuiet, bool checkExistenceOnly)
		{
			DbCommand cmd = GetSelectCommand();
			try
			{
				AssignValuesToSelectParameters(cmd);
				// An open provider connection is reused. Otherwise null is passed and the provider
				// chooses the connection.
				using (DataTable dataTable = WTDP.FillDataTable(cmd, WTDP.IsConnectionActive ? WTDP.WTConnection : null))
				{
					// Zero rows clears the content only when beQuiet is set and this is a real
					// fill. In every other case, including a quiet existence check, it throws.
					if (dataTable.Rows.Count == 0)
						if (beQuiet && !checkExistenceOnly)
							ClearContent();
						else
							throw new WTRecordNotFoundException(GetType().Name +
							": No active entity is found for the given arguments: " + Diag.QueryParametersValuesAsString(cmd));
					else
						if (!checkExistenceOnly)
						{
							// Only the first row is used; further rows are ignored.
							FillDataFromSource(dataTable.Rows[0]);
							// Filling raises PropertyChanged for each property and can leave the
							// entity Detached. Forcing Unchanged here also empties
							// ChangedEntityProperties. The Unchanged mode sends no change
							// notification.
							SetUnchangedOnSuccess(1);
						}
				}
			}
			catch (WTDataBoundException)
			{
				log.Debug("FillData() failed for " + Diag.OleDbCommand2String(cmd) +
				 ", called from " + WTDebug.CallChainToString(15));
				throw;
			}
			catch (Exception e)
			{
				log.Debug("FillData() failed for " + Diag.OleDbCommand2String(cmd) +
					"\n\tInner exception:\n\t" + e.Message + "\n\tcaused by: " + ToString() + "\n\tcalled from " + WTDebug.CallChainToString(15));
				throw new WTDataBoundException(GetType().Name + ": An error while getting an active entity has occured", e);
			}
		}

		/// <summary>
		/// Checks if there is an entity associated with current entities' <see cref="GetKeyValue"/>.
		/// </summary>
		/// <param name="fillDataIfExists">Whether to fill the entity with its data when it exists.</param>
		/// <exception cref="ArgumentException">Whenever mandatory fields of entity instance are not populated.</exception>
		/// <returns><see langword="true"/> if entity exists, else <see langword="false"/>.</returns>
		public virtual bool Exists(bool fillDataIfExists = true)
		{
			try
			{
				if (fillDataIfExists)
				{
					FillData(beQuiet: false, checkExistenceOnly: false);
					return true;
				}
				else return CheckIfExists();
			}
			catch (WTDataBoundException wdbex)
			{
				// A missing record arrives here as the inner exception of the WTDataBoundException
				// raised by FillData's general catch. Any other failure propagates.
				if (wdbex.InnerException is WTRecordNotFoundException)
					return false;
				else
					throw;
			}
 		}

		protected virtual bool CheckIfExists() {
			// The key travels as a parameter, so its type is passed through to the provider
			// unchanged.
			return WTDP.ScalarExists($"SELECT 1 FROM {TableName} WHERE {KeyName}=@keyValue", new[] { "@keyValue" }, new[] { GetKeyValue() });
		}

		/// <summary>
		/// Prepares and formats a query string to retrieve all entities of this type existing in database table.
		/// </summary>
		/// <returns>Select-from clause.</returns>
		[Obsolete("Seems unused in LanriNor, 2023-04-04")]
		protected virtual string GetSelectAllQuery()
		{
			return "SELECT " + DBMeta.GetFieldsAsString() + " FROM " + TableName + ";";
		}

		protected virtual void AssignValuesToSelectParameters(DbCommand selectCommand)
		{
			AssignValueToCommandParameter(selectCommand, KeyName);
		}

		/// <summary>
		/// Copies values of data bound fields to command parameters.
		/// </summary>
		/// <param name="cmd">Command to assign parameter values to.</param>
		protected virtual void AssignValuesToCommandParameters(DbCommand cmd)
		{
			foreach (var propInfo in DBMeta.ORMProperties.Values)
			{
				try
				{
					DBField dbField = DBMeta.DBFields[propInfo.Name];
					string paramName = WTDataBoundMetaDescriptor.FieldNameToParamName(dbField.DBFieldNameLiteral);
					if (cmd.Parameters.Contains(paramName))
					{
						object val = propInfo.GetValue(this, null);

						// NaN and infinities are sent as 0 instead of being passed to the
						// database.
						if (val is float)
						{
							var f = (float)val;
							if (float.IsNaN(f) || float.IsInfinity(f))
								val = 0;
						}

						var param = cmd.Parameters[paramName];

						// assure non empty not null value of aligned column
						param.Value = (
							val != null && (!(val is byte[]) || ((byte[])val)?.Length > 0) &&
							(!(val is string) || dbField.DefaultValue != null || !string.IsNullOrEmpty((string)val))
							? dbField.ToDBValue(val) : DBNull.Value);
					}
				}
				catch (Exception exc)
				{
					throw new WTDataBoundException(string.Format(
						"An error has occured when assigning values to command parameters for entity {0}, relevant property name=\"{1}\", command=\"{2}\"",
						GetType().Name, propInfo.Name, cmd.CommandText), exc);
				}
			}
		}
		
		/// <summary>
		/// Assigns a value to the command parameter corresponding to a field name; when no value is given,
		/// the entity's own value of that field is used.
		/// </summary>
		/// <param name="cmd">Command holding the parameter.</param>
		/// <param name="fieldName">Field name, possibly wrapped in square brackets.</param>
		/// <param name="value">Value to assign.</param>
		protected void AssignValueToCommandParameter(DbCommand cmd, string fieldName, object value = null)
		{
			// Brackets are removed before the parameter name is derived. An explicit null value
			// falls back to the entity's own value, so null cannot be forced here.
			string pureFieldName = DBMetaConfigReader.UnwrapFName(fieldName);
			string paramName = WTDataBoundMetaDescriptor.FieldNameToParamName(pureFieldName);
			if (cmd.Parameters.Contains(paramName))
				cmd.Parameters[paramName].Value = value ?? GetFieldOrPropertyValueByName(pureFieldName);
		}

		/// <summary>
		/// Override of <see cref="IEvaluatableEntity.GetPropertyValueForEvaluation"/> method.
		/// </summary>
		/// <param name="propertyName">Name of the property, given in English.</param>
		/// <returns>Non-localized string value of the property provided by this entity name.</returns>
		/// <remarks>By-default implementation follows PFE invariant boolean <see langword="true"/> representation as "-1",
		/// and PFE invariant <see langword="false"/> representation as "0".</remarks>
		public virtual string GetPropertyValueForEvaluation(string propertyName)
		{
			object value = Reflection.GetPropertyValue(this, propertyName);
			// Booleans become "-1" for true and "0" for false. Any other value uses its ToString,
			// and null stays null.
			if (value is bool) return ((bool)value) ? "-1" : "0";
			else return value?.ToString();
		}

		/// <summary>
		/// Provides access to properties of this entity instance using invariant names.
		/// </summary>
		/// <param name="name">Invariant (non-localized) name of the property to provide access to.</param>
		/// <returns>value of that property.</returns>
		public object GetFieldOrPropertyValueByName(string name)
		{
			return Reflection.GetFieldOrPropertyValueByName(this, name);
		}

		/// <summary>
		/// Provides an ability to store value to a property having name supplied as a string argument.
		/// </summary>
		/// <param name="name">Name of the property in English</param>
		/// <param name="value">Value to assign.</param>
		public void SetFieldOrPropertyValueByName(string name, object value)
		{
			Reflection.SetFieldOrPropertyValueByName(this, name, value);
		}

		/// <summary>
		/// Sets modification time stamp to current (local) time,
		/// as well as sets the user login to current one.
		/// </summary>
		/// <remarks>
		/// This method can be safely called when object is not derived from <see cref="ITimestamp"/>
		/// as it checks.
		/// </remarks>
		protected void UpdateModificationData()
		{
			// On an existing row, MDate and MUser are passed only if they were explicitly changed,
			// otherwise null. A detached row always passes its current values.
			if (this is ITimestamp wtit)
				wtit.UpdateModificationTimestamp(newMDate: (State == DataRowState.Detached || ChangedEntityProperties.Contains(nameof(wtit.MDate)) ? wtit.MDate : null),
					newMUser: (State == DataRowState.Detached || ChangedEntityProperties.Contains(nameof(wtit.MUser)) ? wtit.MUser : null));
		}

		/// <summary>
		/// Sets creation time stamp to current (local) time,
		/// as well as sets the user login to current one.
		/// </summary>
		/// <remarks>
		/// Must be used only for insert operations.
		/// Should be called before UpdateModificationData() to assure MDate is lacking earlier than CDate checks.
		/// </remarks>
		protected void UpdateCreationData()
		{
			// Entities that are not ITimestamp are left untouched.
			if (!(this is ITimestamp ww))
				return;
			ww.UpdateCreationTimestamp();
		}

		/// <summary>
		/// Obtains set of parameters from <see cref="UpdateCommand"/> and copies respective 
		/// values from properties modified. 
		/// Specifically handles several special fields 
		/// (those derived from WTDataBoundWithTimestamps).
		/// </summary>
		/// <remarks>
		/// <para>
		/// Written accordingly to Superclass policy implementation. </para>
		/// <para><b>!</b> Note: used only in update operations. Fields will not be updated in case of 
		/// <see cref="DataRowState"/> value other than <see cref="DataRowState.Modified"/>.</para></remarks>
		protected virtual void AssignValuesToUpdateParameters()
		{
			AssignValuesToCommandParameters(UpdateCommand);
			// The key parameter is set separately because AssignValuesToCommandParameters fills
			// only parameters present in the command.
			AssignValueToCommandParameter(UpdateCommand, KeyName);
		}

		/// <summary>
		/// Push down to database entity data marked as modified into itself.
		/// </summary>
		/// <returns>Number of entities affected by the insert.</returns>
		public virtual int DBUpdate()
		{
			// This is called before the State test, so it runs even when the method returns 0
			// without writing.
			UpdateModificationData();

			if (State != DataRowState.Modified)
			{
				return 0;
			}

			int affected;
			try
			{
				AssignValuesToUpdateParameters();

				((ILogger)log).Debug("Updating with query: " + UpdateCommand.CommandText + ", params: " + WTDebug.AsString(UpdateCommand.Parameters));

				affected = WTDP.ExecuteNonQuery(UpdateCommand);
			}
			catch (Exception e)
			{
				throw new WTDataBoundException("DBUpdate() failed for " + Diag.OleDbCommand2String(UpdateCommand) +
					"\n\tInner exception:\n\t" + e.Message, e);
			}

			// Unchanged is set and the Modified notification sent only when at least one row was
			// affected.
			return SetUnchangedOnSuccess(affected, EntityState.Modified);
		}

		/// <summary>
		/// Updates an entity if there is one with the same PK value, else inserts a new entity.
		/// </summary>
		public virtual int DBUpdateOrInsert()
		{
			// Exists(false) uses CheckIfExists, so the entity's current values are not overwritten
			// before the update.
			if (!Exists(fillDataIfExists: false))
				return DBInsert();
			else
				return DBUpdate();
		}

		/// <summary>
		/// Initialize DELETE DBCommand parameters.
		/// </summary>
		protected virtual void AssignValuesToDeleteParameters()
		{
			AssignValueToCommandParameter(DeleteCommand, KeyName);
		}

		/// <summary>
		/// Removes entities from database table (or other datasource) relying on precision of PK value.
		/// </summary>
		/// <returns>Number of entities affected by the deletion.</returns>
		public virtual int DBDelete()
		{
			// Parameters are assigned first. Child rows are then removed before the parent, so
			// foreign keys to the parent do not block its deletion. The child deletion happens
			// even when the parent delete affects no row.
			AssignValuesToDeleteParameters();
			DeleteChildRelationRecords();
			int affected = WTDP.ExecuteNonQuery(DeleteCommand);

			// The Deleted state and the notification follow only from an actual deletion.
			if (affected > 0) {
				State = DataRowState.Deleted;
				EntityChangeObserver.NotifyDataChange(EntityContext, this, GetKeyValue(), UpdateMode.ById, EntityState.Deleted);
			}

			return affected;
		}

		/// <summary>
		/// Iterates over individual <see cref="ChildRelation"/> metadata entries and deletes 
		/// related child records, as indicated.
		/// Returns changes summary count.
		/// </summary>
		protected int DeleteChildRelationRecords()
		{
			// Only relations flagged DeleteChild are touched. The result is the total number of
			// child rows removed.
			return DBMeta.ChildRelations
				.Where(cr => cr.DeleteChild)
				.Sum(cr => WTDP.ExecuteNonQuery(GetKeyValueCommand(WTDP, $"DELETE FROM {cr.TableName} WHERE {cr.ForeignKeyName} = @keyValue", GetKeyValue())));
		}

		/// <summary>
		/// Creates a command whose single parameter "@keyValue" holds the given key value.
		/// </summary>
		private static DbCommand GetKeyValueCommand(WTDataProvider wtdp, string cmdText, object keyValue)
		{
			DbCommand cmd = wtdp.GetCommand(cmdText);
			DbParameter param = cmd.CreateParameter();
			param.ParameterName = "@keyValue";
			// Null becomes DBNull because a null Value does not represent SQL NULL in ADO.NET. An
			// equality test against NULL then matches no row.
			param.Value = keyValue ?? DBNull.Value;
			cmd.Parameters.Add(param);
			return cmd;
		}

		/// <summary>
		/// Delete all entities from data source table.
		/// </summary>
		/// <exception cref="WTDataBoundException"/>
		public virtual int DBDeleteAll()
		{
			return WTDP.ExecuteNonQuery($"DELETE FROM {TableName};");
		}

		/// <summary>
		/// Performs a copy from each property of an instance of a 
		/// <see cref="WTDataBound"/>-derived fields 
		/// to each appropriate command parameter of a specific <see cref="DbCommand"/>-derived instance 
		/// passed along.
		/// </summary>
		protected virtual void AssignValuesToInsertParameters()
		{
			AssignValuesToCommandParameters(InsertCommand);
			AssignValueToCommandParameter(InsertCommand, KeyName);
		}

		/// <summary>
		/// Use of PK value independent of PK name.
		/// </summary>
		/// <param name="value"><see cref="Int32"/> value to assign to <see cref="KeyName"/>.</param>
		public virtual void SetKeyValues(object value)
		{
			SetFieldOrPropertyValueByName(KeyName, value);
		}

		/// <summary>
		/// Use of PK value independent of PK name.
		/// </summary>
		/// <returns>object PK value.</returns>
		public virtual object GetKeyValue()
		{
			return GetFieldOrPropertyValueByName(KeyName);
		}

		/// <summary>
		/// Inserts new row in respective database table.
		/// </summary>
		/// <returns>Executed command rows affected.</returns>
		public virtual int DBInsert()
		{
			// Creation data is set before modification data; the remark on UpdateCreationData
			// gives the reason.
			UpdateCreationData();
			UpdateModificationData();

			AssignValuesToInsertParameters();

			int affected;

			try
			{
				// The notification inside SetUnchangedOnSuccess is in the try, so a failure there
				// also surfaces as a WTDataBoundException.
				affected = WTDP.ExecuteNonQuery(WTDP.WrapInsertCommand(InsertCommand));
				SetUnchangedOnSuccess(affected, EntityState.Added);
			}
			catch (Exception exc) {
				throw new WTDataBoundException(string.Format("DBInsert() failed for {0}\n\tInner exception:\n\t{1}", Diag.OleDbCommand2String(InsertCommand), exc.Message), exc);
			}
			return affected;
		}

		protected int SetUnchangedOnSuccess(int affected, EntityState entityChangeMode = EntityState.Unchanged) {
			if (affected > 0)
			{
				State = DataRowState.Unchanged;
				if (entityChangeMode == EntityState.Added || entityChangeMode == EntityState.Modified)
					EntityChangeObserver.NotifyDataChange(EntityContext, this, GetKeyValue(), UpdateMode.ById, entityChangeMode);
			}
			return affected;
		}

		/// <summary>
		/// Clears entity's fields not to be copied (by utilizing <see cref="DBField.Copyable"/> flag of every single field then clears them
		/// by calling <see cref="ClearContent"/> after).
		/// </summary>
		/// <remarks>This method should be performed on any entity to be copied (e.g. to reset PK, timestamps and other user-specific information like
		/// rights or credentials).</remarks>
		public virtual void PrepareThisForCopy()
		{
			ClearContent(true);
		}

		/// <summary>
		/// Prepares a command text expected to return last key value.
		/// </summary>
		/// <returns>Formatted command text for querying last key value.</returns>
		protected virtual string GetLastKeyCommandText()
		{
			return "SELECT MAX(" + KeyName + ") FROM " + TableName + ";";
		}

		public static string GetRandomKeyCommandText(WTDataProvider wtdp, string tableName, string keyName)
		{
			return wtdp.GetQuery.S_RandomKeyValue(tableName, keyName);
		}

		/// <summary>
		/// Prepares a command text expected to return a random valid key value of a table associated with entity.
		/// </summary>
		/// <returns>Formatted command text for querying random key value.</returns>
		/// <exception cref="WTRecordNotFoundException">Thrown if no entities are found by command.</exception>
		public int GetRandomKey(bool raiseExceptionIfNotFound = true)
		{
			return GetKey(GetRandomKeyCommandText(WTDP, TableName, KeyName), raiseExceptionIfNotFound);
		}

		/// <summary>
		/// Returns value of key column of a last row inserted in a table.
		/// </summary>
		protected int GetKey(string cmdText = null, bool raiseExceptionIfNotFound = true, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false) {
			// When raiseExceptionIfNotFound is false and nothing is found, this returns 0.
			return GetKey(WTDP, cmdText ?? GetLastKeyCommandText(), raiseExceptionIfNotFound, conn, trans, commitTransaction).GetValueOrDefault();
		}

        /// <summary>
        /// Returns value of key column of a last row inserted in a table (most maximal PK value).
        /// </summary>
        public int GetLastKey(bool raiseExceptionIfNotFound = true, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false) {
			return GetKey(null, raiseExceptionIfNotFound, conn, trans, commitTransaction);
		}
		#endregion


		#region Static Methods
		private static int? GetKey(WTDataProvider wtdp, string cmdText = null, bool raiseExceptionIfNotFound = true, DbConnection conn = null, DbTransaction trans = null, bool commitTransaction = false) {

			object val = wtdp.ExecuteScalar(wtdp.GetCommand(cmdText), conn, trans, commitTransaction);
			// Null (no row) and DBNull (a NULL result) both count as not found. Convert.ToInt32
			// accepts other numeric types but throws OverflowException outside the Int32 range.
			if (val != null && val != DBNull.Value)
				return Convert.ToInt32(val);
			else if (raiseExceptionIfNotFound)
				throw new WTRecordNotFoundException("No records found when trying to find value for identity column using query '" + cmdText + "'");
			else
				return null;
		}

        /// <summary>
        /// Obtains MAX(PK) of a table.
        /// </summary>
        /// <param name="tableName">Name of a table.</param>
        /// <param name="keyName">PK/identity name.</param>
        /// <param name="selectString">Select string.</param>
        /// <param name="whereString">Filter string.</param>
        /// <returns>Integer value if a record is found.</returns>
        private static int? GetSomeNr(string tableName, string keyName = "Nr", string selectString = "{0}", string whereString = "", WTDataProvider wtdp = null)
		{
			wtdp ??= WTDataProvider.GetDefaultInstance();
			// {0} in both strings stands for the key name. For example, "MAX({0})" with keyName
			// "Nr" and table "T" gives "SELECT MAX(Nr) FROM T;". A whereString of "{0}=5" adds "
			// WHERE Nr=5".
			selectString = string.Format(selectString, keyName);
			whereString = (string.IsNullOrEmpty(whereString) ? "" : " WHERE " + string.Format(whereString, keyName));
			string cmdStr = "SELECT " + selectString + " FROM " + tableName + whereString + ";";
			return GetKey(wtdp, cmdStr, raiseExceptionIfNotFound: false);
		}

		/// <summary>
		/// Returns value of key column of a last row inserted in a table.
		/// </summary>
		/// <returns>An integer starting key value of a table with a given name in database, or zero (0) if no records found.</returns>
		private static int GetMaxNr(WTDataProvider wtdp, string tableName, string keyName = "Nr", bool returnZeroIfNoRecords = true)
		{
			// MAX over an empty table returns one NULL row, which GetKey turns into null.
			int? maxNrPlusOne = GetSomeNr(tableName, keyName, selectString: "MAX({0})", wtdp: wtdp);
			return (maxNrPlusOne is null) ?
				(returnZeroIfNoRecords ? 0 : throw new WTRecordNotFoundException()) : (int)maxNrPlusOne;
		}

		/// <summary>
		/// Determines if a record with a given PK value exists in a <see cref="DataSource"/> associated with a given type.
		/// </summary>
		/// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		/// <param name="nr">PK value attempted.</param>
		/// <returns><see langword="true"/> if exists, <see langword="false"/> otherwise.</returns>
		public static bool NrExists<T>(int nr) {
			// "TOP 1 1" returns a row only when the key exists; no row gives null.
			return GetSomeNr(GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, selectString: "TOP 1 1", whereString: "{0}=" + nr.ToString()) is not null;
		}

        /// <summary>
        /// Returns value of key column of a last row inserted in a table.
        /// </summary>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
        /// <returns>An integer value of a last key</returns>
		public static int GetMaxNr<T>()
		{
			return GetMaxNr(WTDataProvider.GetDefaultInstance(), GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, returnZeroIfNoRecords: true);
		}

        /// <summary>
        /// Obtains MIN(PK) of a table.
        /// </summary>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		public static int GetMinNr<T>()
		{
			// An empty table yields 0, which cannot be told apart from a real minimum of 0.
			return GetSomeNr(GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, selectString: "MIN({0})").GetValueOrDefault();
		}

        /// <summary>
        /// Returns value of key column of a first row inserted in a table.
        /// </summary>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
        /// <returns>An integer value of a last key.</returns>
		public static int GetFirstNr<T>()
		{
			return GetSomeNr(GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, selectString: "TOP 1 {0}").GetValueOrDefault();
		}

        /// <summary>
        /// Determines if a type has any associated records.
        /// </summary>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		public static bool IsEmpty<T>()
		{
			return null == GetSomeNr(GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, selectString: "TOP 1 {0}");
		}

        /// <summary>
        /// Obtains PK row count of a table.
        /// </summary>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		public static int GetCount<T>()
		{
			// COUNT is never NULL, so 0 here means an empty table.
			return GetSomeNr(GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName, selectString: "COUNT({0})").GetValueOrDefault();
		}

        /// <summary>
        /// Returns value of key column of a last row inserted in a table + 1.
        /// </summary>
        /// <returns>An integer value of a next (unused) key.</returns>
        /// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		public static int GetUnusedNr<T>() {
			// For example, a maximum key of 41 gives 42, and an empty table gives 1.
			return GetMaxNr(WTDataProvider.GetDefaultInstance(), GetDBMeta<T>().TableName, GetDBMeta<T>().KeyName) + 1;
		}

        /// <summary>
        /// Returns value of key column of a last row inserted in a table + 1.
        /// </summary>
        /// <returns>An integer value of a next (unused) key.</returns>
        public int GetUnusedNr()
        {
            return GetMaxNr(WTDP, TableName, KeyName, returnZeroIfNoRecords: true) + 1;
        }

		/// <summary>
		/// Delete all entities from data source table associated with a type (class name).
		/// </summary>
		/// <typeparam name="T"><see cref="WTDataBound"/>-derived type associated with a table.</typeparam>
		/// <remarks>A static constructor of DAO is not called by this method,
		/// so <see cref="DrabeRel.WTDP"/> with a specific driver, connection or file
		/// can be the outcome of such calling.</remarks>
		/// <returns>Rows affected.</returns>
		public static int DBDeleteAll<T>()
		{
			WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
			DbCommand dbcd = wtdp.GetCommand("DELETE FROM " + GetDBMeta<T>().TableName);
			return wtdp.ExecuteNonQuery(dbcd);
		}

		/// <summary>
		/// Tries to provide a key value of a data bound entity using non PK however unique filter description.
		/// </summary>
		/// <typeparam name="T"><see cref="DAO"/>-derived type.</typeparam>
		/// <param name="where">Non navigational valid SQL description of a unique record.</param>
		/// <param name="key">Respective PK value.</param>
		/// <returns><see langword="true"/> if succeeded, else <see langword="false"/>.</returns>
		public static bool TryGetSingleKey<T>(string where, out int key)
		{
			key = 0;
			var dbMeta = GetDBMeta<T>();
			// Two rows are fetched only to tell a unique match from an ambiguous one. Both zero
			// and two rows return false.
			string cmdStr = "SELECT TOP 2 " + dbMeta.KeyName + " FROM " + dbMeta.TableName + " WHERE " + where + ";";
			DataTable dataTable = WTDataProvider.WTDP.FillDataTable(cmdStr);
			if (dataTable.Rows.Count == 1)
			{
				// The key column must be an int, or Field<int> throws InvalidCastException.
				key = dataTable.Rows[0].Field<int>(0);
				return true;
			}
			else
				return false;
		}

		#endregion


		#region Descendant-overiden virtual methods
		/// <summary>
		/// Checks if maximal BLOB size does not exceed some acceptable amount.
		/// </summary>
		/// <param name="BLOBName">Name of the BLOB field.</param>
		/// <param name="filter">BLOB entity filter.</param>
		/// <returns><see langword="true"/> if acceptable, <see langword="false"/> otherwise.</returns>
		/// <remarks>Accounts for <see cref="IHasBLOBMember.DisplayingOfAllBLOBEntriesRequested"/> and <see cref="IHasBLOBMember.DisplayOneBLOBEntry"/>,
		/// supplies them with a single parameter of a number of BLOB entities matched'em by filter.</remarks>
		public virtual bool IsBLOBSizeAcceptable(string BLOBName, string filter) {
			// Throws InvalidCastException when the entity does not implement IHasBLOBMember.
			IHasBLOBMember hasIt = (IHasBLOBMember)this;
			using (DataTable dataTable = DataSourceDBInfo.BLOBLenDataSet(WTDP, TableName, BLOBName, hasIt.BLOBDescriptionName1, hasIt.BLOBDescriptionName2, 0x3e800, filter)) {
				// An empty result is the only path that returns true. Once entries are found the
				// answer is always false; listing them only informs the user.
				if (dataTable.IsEmpty())
					return true;
				else {
					if (!hasIt.DisplayingOfAllBLOBEntriesRequested())
						return false;
					foreach (DataRow row in dataTable.Rows) {
						// Listing stops as soon as the user declines another entry.
						if (!hasIt.DisplayOneBLOBEntry(row))
							break;
					}
					return false;
				}
			}
		}

		/// <summary>
		/// Returns a choice of user whether to display or not to display names of entries overcharing BLOB storage.
		/// </summary>
		/// <exception cref="WTMessageBoxException"></exception>
		public virtual bool DisplayingOfAllBLOBEntriesRequested()
		{
			WTLanguage language = WTLanguage.GetInstance("WTT");
			string msg = TableName + "\n\n" + language.GetMsgSafe(0x5a, "There may be problems with the size of pictures in the database.\r\n\r\nList those pictures?");
			return WTForms.ShowResultMessageBox(msg) == DialogResult.OK;
		}

		/// <summary>
		/// Asks user if he wants to display one single entry causing overflow of BLOB storage size.
		/// </summary>
		/// <param name="drow">Data row describing the entry.</param>
		/// <exception cref="WTMessageBoxException"></exception>
		public virtual bool DisplayOneBLOBEntry(DataRow drow)
		{
			IHasBLOBMember hasIt = (IHasBLOBMember)this;
			WTLanguage repository = WTLanguage.GetInstance("WTT");
			string msg = $"{TableName}: {WTDataProvider.GetFieldValue<string>(drow, hasIt.BLOBDescriptionName1)}/{WTDataProvider.GetFieldValue<string>(drow, hasIt.BLOBDescriptionName2)}\n\n{repository.GetMsgSafe(0x5c, "Display more records?")}";
			return WTForms.ShowResultMessageBox(msg) == DialogResult.OK;
		}

		public virtual string BLOBDescriptionName1
		{
			get
			{
				return "Name1";
			}
		}

		public virtual string BLOBDescriptionName2
		{
			get
			{
				return "Name2";
			}
		}
		#endregion
		
		/// <summary>
		/// Provides access to single field having <typeparamref name="T"/> type in a database record.
		/// </summary>
		/// <typeparam name="T">Type to produce fieldName value of.</typeparam>
		/// <param name="fieldName">Valid field name.</param>
		/// <returns>Value of a certain field.</returns>
		public T GetFieldAsScalar<T>(string fieldName)
		{
			return WTDP.GetScalar<T>(string.Format(
				"SELECT {0} FROM {1} WHERE {2}={3}", 
				fieldName, DBMeta.TableName, DBMeta.KeyName, GetKeyValue()));
		}

		/// <summary>
		/// Provides access to single field having <typeparamref name="T1"/> type in a database record.
		/// </summary>
		/// <typeparam name="T1">Type to produce fieldName value of.</typeparam>
		/// <typeparam name="T">Type to produce field of.</typeparam>
		/// <param name="fieldName">Valid field name.</param>
		/// <param name="keyValue">PK value.</param>
		/// <returns>Value of a certain field.</returns>
		public static T1 GetFieldAsScalar<T, T1>(object keyValue, string fieldName)
		{
			WTDataBoundMetaDescriptor dbMeta = GetDBMeta<T>();
			return WTDataProvider.GetDefaultInstance().GetScalar<T1>(string.Format(
				"SELECT {0} FROM {1} WHERE {2}={3}",
				fieldName, dbMeta.TableName, dbMeta.KeyName, keyValue));
		}

		/// <summary>
		/// Retrieves some fields from database for an entity with a provided primary key value.
		/// </summary>
		/// <param name="propNames">Name of a property of the <see cref="IWTDataBound"/> instance.</param>
		/// <returns>Requested set of field values, first value may refer to PK (when not provided explicitly).</returns>
		public IWTDataBound FillSomeData(params string[] propNames)
		{
			return FillSomeData(propNames, null);
		}

		public IWTDataBound FillSomeData(string[] propNames, string fieldsString)
		{
			DataRow row = GetDataRowForProps(propNames, fieldsString);
			FillDataFromDataRow(row);
			return this;
		}

        #region static API

        public static (int? Nr, T1, T2, T3) GetEntityTuple<T, T1, T2, T3>(int? keyValue, params string[] propNames)
            where T : WTDataBound
		{
			DataRow dataRow = GetDataRowForProps(typeof(T), keyValue, propNames);
			// Nr is always the requested key, even when no row exists. Missing values, and names
			// beyond those supplied, come back as the type defaults.
			return (keyValue,
					(dataRow != null && propNames.Length >= 1 ? dataRow.FValue<T1>(propNames[0]) : default(T1)),
					(dataRow != null && propNames.Length >= 2 ? dataRow.FValue<T2>(propNames[1]) : default(T2)),
					(dataRow != null && propNames.Length >= 3 ? dataRow.FValue<T3>(propNames[2]) : default(T3))
				);
		}

		private DataRow GetDataRowForProps(string[] propNames, string fieldsString = null) {
			if (fieldsString == null)
			{
				var dbMeta = DBMeta;

				// The select list follows the DBFields order, not the order of propNames. Values
				// are later read by name, so the order does not matter.
				List<string> validFields = (from kv in dbMeta.DBFields
					where propNames.Contains(kv.Key) select $"{kv.Value.DBFieldName}").ToList();

				fieldsString = String.Join(", ", validFields);

				// Every name must be a DBFields key. A duplicated name also fails, because it
				// matches only one field.
				if (propNames.Length != validFields.Count)
					throw new ArgumentException($"Wrong arguments provided, recognized these only: '{fieldsString}'");
			}

            DbCommand cmd = DBMeta.GetSelectCommand();
            string cmdTxt = cmd.CommandText;
            // The field list is swapped for the text up to the first ordinal "FROM", and the
            // select parameters still apply. For example, "SELECT a, b FROM T WHERE k=@k" with "a"
            // gives "SELECT a FROM T WHERE k=@k".
            cmd.CommandText = ReplaceFields(cmdTxt, fieldsString);
            AssignValuesToSelectParameters(cmd);
            DataTable dataTable = WTDP.FillDataTable(cmd);
            return dataTable.Rows.Count == 0 ? null : dataTable.Rows[0];
        }

		/// <summary>
		/// Replaces the field list of a SELECT command text.
		/// </summary>
		/// <param name="cmdTxt">Command text which begins with SELECT [fields] FROM [...</param>
		/// <param name="fields">Field list to put in place of the original one.</param>
		/// <remarks>Does no validation, throws all reflected exceptions.</remarks>
        public static string ReplaceFields(string cmdTxt, string fields) => "SELECT " + fields + " " + cmdTxt.Substring(cmdTxt.IndexOf("FROM", StringComparison.Ordinal));

		private static DataRow GetDataRowForProps(Type entityType, object keyValue, params string[] propNames) {
			WTDataBoundMetaDescriptor dbMeta = GetDBMeta(entityType);

			List<string> validFields = (from kv in dbMeta.DBFields.Where(kv => propNames.Contains(kv.Key))
				select $"{kv.Value.DBFieldName}").ToList();

			string fieldsString = string.Join(", ", validFields);

			if (propNames.Length != validFields.Count)
				throw new ArgumentException($"Wrong arguments provided, recognized these only: '{fieldsString}'");

			WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
			var t = wtdp.FillDataTable(GetKeyValueCommand(wtdp,
				string.Format("SELECT {0} FROM {1} WHERE {2}=@keyValue",
					fieldsString, dbMeta.TableName, dbMeta.KeyName), keyValue));
			return t.Rows.Count == 0 ? null : t.Rows[0];
		}

		protected delegate T EntityProc<T>(T inArg);

		protected internal static void GetToTuple<T, T1, T2, T3>(int? nr, ref (int? nr, T1 e1, T2 e2, T3 e3) tupleBackProp, params string[] propNames)
            where T : WTDataBound
        {
			// A null key clears the cached tuple. It is reloaded only when the key differs from
			// the cached one.
			if (!nr.HasValue)
				tupleBackProp = (null, default(T1), default(T2), default(T3));
			else if (nr != tupleBackProp.nr) 
				tupleBackProp = GetEntityTuple<T, T1, T2, T3>(nr, propNames);
		}

		protected static T GetReferencedEntity<T>(int? nr, ref T entityBackProp, EntityProc<T> fillDataProc = null, WTDataProvider wtdp = null)
			where T: WTDataBound, IKey, new()
        {
            fillDataProc ??= inEntity => inEntity.Exists() ? inEntity : null;

            if (!nr.HasValue)
				entityBackProp = null;
			else {
				entityBackProp ??= new T();
				// Loading happens only when the key differs from the one already held.
				if (nr != entityBackProp.Nr) {
					entityBackProp.Nr = nr.Value;
					entityBackProp.WTDP = wtdp ?? WTDataProvider.WTDP;
                    entityBackProp = fillDataProc(entityBackProp);
				}
			}
			return entityBackProp;
		}
		protected static T GetReferencedEntity<T>(int nr, ref T entityBackProp, EntityProc<T> fillDataProc = null)
			where T: WTDataBound, IKey, new()
			=> GetReferencedEntity(nr == 0 ? null : nr, ref entityBackProp, fillDataProc);

        #endregion

        public override string ToString()
		{
			return GetType().Name + "('" + TableName + "'/'" + KeyName + "')";
        }
    }
}
