using System;
using System.Linq;
using System.Collections.Generic;

namespace GalviDex.Base
{
    /// <summary>
    /// List that provides quick access to specific business data.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the objects to be stored in the List, such as Project or Document.
    /// The T type must inherit from WTDataBound.
    /// </typeparam>
    public class ForeignEntitiesList<T> : EntitiesList<T>, IValueDependent where T : WTDataBound, new()
    {
        /// <summary>
        /// RefKeyName goes into the WHERE clause as given, so it must name the parent column before
        /// Load is called with a non-zero parent.
        /// </summary>
        public ForeignEntitiesList(WTDataProvider wtdp = null, int parentId = 0, String refKeyName = null) : base(wtdp)
        {
            this.ParentId = parentId;
            RefKeyName = refKeyName;
        }

        public int ParentId { get; set; }

        protected String RefKeyName { get; set; }

        protected bool loadedForParent;


        /// <summary>
        /// Loads data from the database to the list for the given parent.
        /// </summary>
        /// <param name="pId">Parent ID</param>
        public object Load(int pId)
        {
            ParentId = pId;
            loadedForParent = true;
            // Parent id 0 means no parent. The list is cleared without a query, and DataLoaded is
            // not raised.
            if (ParentId != 0) { Load(); } else { Clear(); }
            return this;
        }

        public object LoadIfParentChanged(int pId)
        {
            // When the id is the same, the items already loaded are kept even if the table has
            // changed since.
            if (!loadedForParent || this.ParentId != pId) { Load(pId); }
            return this;
        }

        protected override string GetQuery()
        {
            var otherFields = this.ItemDBMeta.GetFieldsAsString(null, false, true);
            otherFields = string.IsNullOrEmpty(otherFields) ? "" : (", " + otherFields);
            // Example: RefKeyName "ProjectID", ParentId 7 and key "ID" give "SELECT ID, ... FROM T
            // WHERE ProjectID=7 ORDER BY ID;". The key is always the first column.
            return $"SELECT {ItemKeyName}{otherFields} FROM {ItemTableName} WHERE {RefKeyName}={ParentId} ORDER BY {ItemKeyName};";
        }

        public override void DBRemoveAll()
        {
            // The base clears the list and sends the deletion notice before the rows are deleted.
            // With ParentId 0 the DELETE targets rows whose reference column is 0.
            base.DBRemoveAll();
            WTDP.ExecuteNonQuery($"DELETE FROM {ItemTableName} WHERE {RefKeyName}={ParentId}");
        }

        /// <summary>
        /// A null RefKeyName is shown as "ParentId".
        /// </summary>
        public override string ToString() { return $"{GetType().Name} as ForeignEntitiesList<{typeof(T).Name}>('{ItemTableName}'/'{ItemKeyName}', {(RefKeyName ?? "ParentId")}={ParentId})"; }

        /// <summary>
        /// Lists at most the first 10 items, each by its own ToString.
        /// </summary>
        public string AsString() { return ToString() + ": " + string.Join(",", this.Take(10)); } 
    }
}
