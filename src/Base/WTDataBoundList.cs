using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using GalviDex.Base.EntityProviders;

namespace GalviDex.Base
{
    /// <summary>
    /// List that provides quick access to specific business data.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the objects to be stored in the List, such as Project or Document.
    /// The T type must inherit from WTDataBound.
    /// </typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("ReSharper", "ClassWithVirtualMembersNeverInherited.Global")]
    public class WTDataBoundList<T> : List<T>, IWTDataBoundList, IWTDataBoundCompatible where T : WTDataBound, new()
    {
        protected readonly WTDataProvider WTDP;
        public WTDataBoundList(WTDataProvider wtdp = null)
        {
            // A null provider is replaced once here by the default instance. Items created later
            // inherit whichever provider is chosen.
            WTDP = wtdp ?? WTDataProvider.GetDefaultInstance();
        }

        protected WTDataBoundMetaDescriptor ItemDBMeta => WTDataBound.GetDBMeta<T>();
        protected string ItemKeyName => ItemDBMeta.KeyName;
        protected string ItemTableName => ItemDBMeta.TableName;

        public virtual T GetItemInstance()
        {
            // Each item gets the list's provider, so its own saves go through the same provider.
            var item = New<T>.Instance();
            item.WTDP = WTDP;
            return item;
        }

        delegate void LoadDataRow_Delegate(DataRow dr, WTDataBound entity);

        protected virtual String GetQuery()
        {
            var otherFields = this.ItemDBMeta.GetFieldsAsString(null, false, true);
            otherFields = string.IsNullOrEmpty(otherFields) ? "" : (", " + otherFields);
            // Example: key "ID", table "Project" and fields "Name, Code" give "SELECT ID, Name,
            // Code FROM Project ORDER BY ID;". With no other fields only the key is selected.
            return $"SELECT {ItemKeyName}{otherFields} FROM {ItemTableName} ORDER BY {ItemKeyName};";
        }

        protected virtual void LoadDataRow(DataRow dr, WTDataBound entity, bool strictMode=true)
        {
            if (strictMode) { entity.FillDataFromSource(dr); }
            else { entity.FillDataFromDataRow(dr); }

            // Cleared after the fill so freshly loaded items do not count as modified.
            entity.Changed = false;
        }

        /// <summary>
        /// Loads data from the database to the list and returns self.
        /// </summary>
        public WTDataBoundList<T> LoadData()
        {
            Load(); return this;
        }

        public event EventHandler DataLoaded;

        void OnDataLoaded()
        {
            DataLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads data from the database to the list.
        /// </summary>
        public void Load()
        {
            // Uses the default strictMode of true.
            Load((dr, entity) => LoadDataRow(dr, entity));
            // Raised only after every row has been added.
            OnDataLoaded();
        }

        void Load(LoadDataRow_Delegate loadDataRow)
        {
            // Cleared before the query, so a failing query leaves the list empty rather than
            // stale.
            this.Clear();
            // A null table, e.g. when there is no provider, gives an empty list instead of an
            // error.
            DataTable query = GetDataTable() ?? new DataTable();

            foreach (DataRow dr in query.Rows)
            {
                T entity = GetItemInstance();
                loadDataRow(dr, entity);
                this.Add(entity);
            }   
        }

        protected virtual DataTable GetDataTable()
        {
            return WTDP?.FillDataTable(GetQuery());
        }


        /// <summary>
        /// Saves bound object to database and adds it to the list.
        /// </summary>
        /// <param name="foreignObject">An object to be saved saved and to be added to list.</param>
        /// <returns>The key value of the saved object.</returns>
        public virtual long DBAdd(T foreignObject)
        {
            // Insert comes first, so a failed insert throws before the list changes.
            foreignObject.DBInsert();
            Add(foreignObject);

            // A null key, as compound keys return, converts to 0.
            return Convert.ToInt64(foreignObject.GetKeyValue());
        }


        /// <summary>
        /// Removes an object from database and from the list.
        /// </summary>
        /// <param name="foreignObject">An object to be removed.</param>
        public virtual void DBRemove(T foreignObject)
        {
            // Delete comes first, so if it throws the object stays in the list.
            foreignObject.DBDelete();
            // Removes only the first item equal to the argument.
            this.Remove(foreignObject);
        }

        /// <summary>
        /// Removes all objects from the database and from the list.
        /// </summary>
        public virtual void DBRemoveAll() {
            // Only the in-memory list is cleared here. Subclasses such as ForeignEntitiesList add
            // the database DELETE.
            Clear();
            NotifyOnMassiveEntityDeletion();
        }

        protected void NotifyOnMassiveEntityDeletion()
        {
            // Types without an EntityContextAttribute are cleared silently, with no notification.
            var entityContextAttr = Reflection.GetSingleCustomAttribute<EntityContextAttribute>(typeof(T));
            
            if (entityContextAttr != null)
            {
                EntityChangeObserver.NotifyDataChange(entityContextAttr.EntityContext, this, null, UpdateMode.UpdateAny, EntityState.Deleted);
            }
        }

        /// <summary>
        /// A wrong item type throws InvalidCastException at the cast. The returned key is
        /// discarded.
        /// </summary>
        void IWTDataBoundList.DBAdd(WTDataBound foreignObject) { this.DBAdd((T)foreignObject); }
        void IWTDataBoundList.DBRemove(WTDataBound foreignObject)    { this.DBRemove((T)foreignObject); }
        public WTDataBound GetWTDataBoundInstance() => (WTDataBound)GetItemInstance();

        /// <summary>
        /// Orders items by the text of their ToString using culture-sensitive CompareTo.
        /// </summary>
        public virtual void DefaultSort() => Sort((e1, e2) => e1.ToString().CompareTo(e2.ToString()));

        public override string ToString() { return $"{GetType().Name} as WTDataBoundList<{typeof(T).Name}>('{ItemTableName}'/'{ItemKeyName}')"; }
    }


    public static class WTDataBoundListExtensions
	{
        public static int DBUpdate(this IEnumerable<WTDataBound> wtdbList)
        {
            // Every item is updated with no early stop. Only items reporting more than 0 affected
            // rows are counted.
            return wtdbList.Count(item => item.DBUpdate() > 0);
        }
	}
}
