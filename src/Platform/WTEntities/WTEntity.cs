/*
 * Base entity classes keyed on a long Nr, with insert, update and delete paths that add EntityLog
 * entries, and an optional list of CustomData children. WTEntity inserts under the provider lock
 * in one transaction and reads the new key back afterwards. WTNrEntity instead sets Nr to the last
 * key plus one when it is 0, and WTAutoNrEntity marks Nr as database-numbered. WTReadOnlyEntity
 * rejects all writes. Custom data works only when the entity's metadata lists a child relation to
 * the CustomData table; otherwise the custom-data methods do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.WTPlugins;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", "ID", KeyName = "ID")]
    public abstract class WTEntity : WTDataBound, IKey, ICustomDataParent
    {
        /// <summary>
        /// Name of the "ID" key column, for the [DBTable] attributes of derived entities.
        /// </summary>
        protected const string ID_NAME = "ID";

        /// <summary>
        /// Backing field shared by the Nr overrides in derived classes, which re-declare Nr only to
        /// attach their own field attributes.
        /// </summary>
        protected long _Nr;
        public virtual long Nr
        {
            get => _Nr;
            set
            {
                SetField(ref _Nr, value);
            }
        }

        public int NrAsInt
        {
            get => Convert.ToInt32(Nr);
            set => Nr = value;
        }

        public string CustomDataForeignKeyName { get; }

        protected WTEntity(WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp)
        {
            _Nr = activeNr;
            // Takes the foreign key of the first child relation whose table is CustomData; it is
            // null when DBMeta has none, which leaves entityCustomDataList null.
            CustomDataForeignKeyName = DBMeta.ChildRelations?.FirstOrDefault(rel => rel.TableName == nameof(CustomData))?.ForeignKeyName;
            if (CustomDataForeignKeyName != null)
                entityCustomDataList = new ForeignEntitiesList<CustomData>(null, 0, CustomDataForeignKeyName);
        }

        private readonly ForeignEntitiesList<CustomData> entityCustomDataList;

        /// <summary>
        /// Names of the public instance properties whose MeasurementDetails attribute has
        /// UnitSystemDependent true; properties without the attribute are left out.
        /// </summary>
        protected static HashSet<string> GetUnitSystemDependentProperties(Type entityType)
        {
            return new HashSet<string>(entityType.GetProperties(BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.Instance)
                .Where(pInfo => (pInfo.GetCustomAttribute(typeof(MeasurementDetails)) as MeasurementDetails)?.UnitSystemDependent == true)
                .Select(pInfo => pInfo.Name));
        }

        /// <summary>
        /// Nr is set first so the key is in place when the other FillData overload runs.
        /// </summary>
        public virtual void FillData(long nr, bool beQuiet = false)
        {
            Nr = nr;
            FillData(beQuiet);
        }
        [Obsolete("Seems unused in LanriNor, 2023-04-04")]
        protected override string GetSelectAllQuery()
        {
            return $"SELECT {KeyName}, {DBMeta.GetFieldsAsString(null)} FROM {TableName} ORDER BY {KeyName};";
        }
        /// <summary>
        /// Checks for a row with this key through the entity's own provider; nr is written straight
        /// into the SQL text.
        /// </summary>
        public virtual bool RecordExists(int nr)
        {
            return WTDP.ScalarExists($"SELECT TOP 1 {KeyName} FROM {TableName} WHERE {KeyName}={nr};");
        }

        /// <summary>
        /// Same check for type T, using T's table metadata and the static WTDataProvider.WTDP.
        /// </summary>
        public static bool RecordExists<T>(int nr)
        {
            WTDataBoundMetaDescriptor metaDesc = GetDBMeta<T>();
            return WTDataProvider.WTDP.ScalarExists($"SELECT TOP 1 {metaDesc.KeyName} FROM {metaDesc.TableName} WHERE {metaDesc.KeyName}={nr};");
        }

        /// <summary>
        /// Creation and modification data are updated before the parameters are assigned, so they
        /// go into the insert. The insert and the key read-back share one transaction, and the
        /// read-back is the call given true as its last argument.
        /// </summary>
        public override int DBInsert()
        {
            int recsAffected;
            int newNr = 0;
            UpdateCreationData();
            UpdateModificationData();
            AssignValuesToInsertParameters();
            using (WTDP.GetLock())
            {
                DbConnection conn = WTDP.GetConnection(true);
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    recsAffected = WTDP.ExecuteNonQuery(InsertCommand, conn, trans);
                    newNr = GetLastKey(true, conn, trans, true);
                }
                catch (Exception)
                {
                    // An InvalidOperationException from Rollback is ignored so that the original
                    // exception is rethrown.
                    try
                    {
                        trans.Rollback();
                    }
                    catch (InvalidOperationException) { }
                    throw;
                }
                finally
                {
                    WTDP.ReleaseConnection(conn);
                }
            }
            // Nr takes the read-back key only after a successful insert. A log entry is added only
            // when rows were affected, and the raw row count is returned.
            Nr = newNr;
            SetUnchangedOnSuccess(recsAffected, EntityState.Added);
            if (recsAffected > 0)
                EntityLog.Add(this, LogStates.Add);
            return recsAffected;
        }

        /// <summary>
        /// Custom data children are saved after the base update even when it changed no rows; only
        /// the log entry depends on the count.
        /// </summary>
        public override int DBUpdate()
        {
            int recsAffected = base.DBUpdate();
            entityCustomDataList?.ForEach(customData => customData.DBUpdate());
            if (recsAffected > 0)
                EntityLog.Add(this, LogStates.Modify);
            return recsAffected;
        }

        /// <summary>
        /// The delete log entry is added before base.DBDelete runs, so it is written even if the
        /// delete affects no rows or throws.
        /// </summary>
        public override int DBDelete()
        {
            EntityLog.Add(this, LogStates.Delete);
            return base.DBDelete();
        }

        /// <summary>
        /// The key parameter's name comes from FieldNameToParamName(KeyName), and its value is Nr.
        /// </summary>
        protected override void AssignValuesToDeleteParameters()
        {
            DeleteCommand.Parameters[WTDataBoundMetaDescriptor.FieldNameToParamName(KeyName)].Value = Nr;
        }

        #region ICustomDataContainer implementation

        /// <summary>
        /// Null when there is no CustomData relation; otherwise the list is given NrAsInt as its
        /// parent key.
        /// </summary>
        public IEnumerable<ICustomData> GetCustomDataList()
        {
            return (IEnumerable<ICustomData>)entityCustomDataList?.LoadIfParentChanged(NrAsInt);
        }

        public void AddCustomDataItem(ICustomData customData)
        {
            entityCustomDataList?.DBAdd((CustomData)customData);
        }

        /// <summary>
        /// Builds a bindable object with one value per descriptor. A stored CustomData matching
        /// both name and namespace wins, then the descriptor's DefaultValue, then the default of
        /// its PropertyType. Descriptor names must be unique, since ToDictionary throws on a
        /// duplicate key.
        /// </summary>
        public object GetCustomDataObject(ICustomDataPropertyDescriptor[] propertyDescriptors)
        {
            DynamicBindableObject bindingObject = new DynamicBindableObject
            {
                CustomDataPropertyDescriptors = propertyDescriptors.ToDictionary(
                    propertyDescriptor => propertyDescriptor.Name, propertyDescriptor => propertyDescriptor)
            };
            foreach (ICustomDataPropertyDescriptor propD in propertyDescriptors)
            {
                CustomData customData = (CustomData)GetCustomDataList().FirstOrDefault(cdItem => cdItem.CName == propD.Name && cdItem.CNamespace == propD.Namespace);
                bindingObject[propD.Name] = customData?.Value(propD.PropertyType) ?? propD.DefaultValue ?? GalviDex.Base.Reflection.GetDefaultValue(propD.PropertyType);
            }
            return bindingObject;
        }
        #endregion

        public override string ToString()
        {
            return $"{GetType().Name}: Nr={Nr}";
        }
    }

    /// <summary>
    /// Entity whose Nr maps to a plain Nr column that is not copied.
    /// </summary>
    public abstract class WTNrEntity : WTEntity
    {
        [DBFieldLong("Nr", Copyable = false)]
        public override long Nr
        {
            get => _Nr;
            set
            {
                SetField(ref _Nr, value);
            }
        }

        protected WTNrEntity(WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }

        /// <summary>
        /// Inside the lock and transaction, a Nr of 0 is replaced by the last key plus one, e.g.
        /// last key 41 gives 42; a non-zero Nr is inserted as given. The insert is the call given
        /// true as its last argument. Unlike WTEntity.DBInsert, no key is read back and no log
        /// entry is added.
        /// </summary>
        public override int DBInsert()
        {
            using (WTDP.GetLock())
            {
                DbConnection conn = WTDP.GetConnection(true);
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    UpdateCreationData();
                    UpdateModificationData();
                    if (Nr == 0)
                    {
                        Nr = GetLastKey(false, conn, trans, false) + 1;
                    }
                    AssignValuesToInsertParameters();
                    return SetUnchangedOnSuccess(WTDP.ExecuteNonQuery(InsertCommand, conn, trans, true), EntityState.Added);
                }
                catch (Exception)
                {
                    try
                    {
                        trans.Rollback();
                    }
                    catch (InvalidOperationException) { }
                    throw;
                }
                finally
                {
                    WTDP.ReleaseConnection(conn);
                }
            };
        }
    }

    /// <summary>
    /// Entity whose Nr is an autonumber column, so WTEntity.DBInsert takes its value from the key
    /// read back after the insert.
    /// </summary>
    public abstract class WTAutoNrEntity : WTEntity
    {
        [DBFieldLong("Nr", Autonumber = true, Copyable = false)]
        public override long Nr
        {
            get => _Nr;
            set
            {
                SetField(ref _Nr, value);
            }
        }

        protected WTAutoNrEntity(WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }
    }

    /// <summary>
    /// Entity that can be loaded, but whose insert, update and delete all throw
    /// InvalidOperationException.
    /// </summary>
    public class WTReadOnlyEntity : WTEntity
    {
        protected WTReadOnlyEntity() : base(_wtdp: null) { }

        public WTReadOnlyEntity(WTDataProvider wtdp = null, long activeNr = 0) : base(wtdp, activeNr) { }

        public override int DBInsert()
        {
            throw new InvalidOperationException($"Disallowed to use DBInsert for {GetType()}");
        }
        public override int DBUpdate()
        {
            throw new InvalidOperationException($"Disallowed to use DBUpdate for {GetType()}");
        }

        public override int DBDelete()
        {
            throw new InvalidOperationException($"Disallowed to use DBDelete for {GetType()}");
        }
    }

    public class WTEntityException : WTException
    {
        public WTEntityException() : base("WTEntity processing error.") { }

        public WTEntityException(string msg) : base(msg)
        {
        }

        public WTEntityException(string message, params object[] args) : base(message, args) { }

        public WTEntityException(string msg, Exception innerException) : base(msg, innerException)
        {
        }
    }
}
