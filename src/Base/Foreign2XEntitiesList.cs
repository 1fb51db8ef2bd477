namespace GalviDex.Base
{
    /// <summary>
    /// List that provides quick access to specific business data.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the objects to be stored in the List, such as Project or Document.
    /// The T type must inherit from WTDataBound.
    /// </typeparam>
    public abstract class Foreign2XEntitiesList<T> : ForeignEntitiesList<T> where T : WTDataBound, IKey, new()
    {
        protected int ParentId2 = 0;

        public Foreign2XEntitiesList(WTDataProvider wtdp = null, int parentId = 0, int parentId2 = 0) : base(wtdp, parentId)
        {
            this.ParentId2 = parentId2;
        }


        /// <summary>
        /// Loads data from the database to the list for the given parents.
        /// </summary>
        /// <param name="pId1">ParentID</param>
        /// <param name="pId2">Parent 2 ID</param>
        public object Load(int pId1, int pId2)
        {
            // ParentId2 must be set before Load(pId1) runs the query. A pId1 of 0 clears the list
            // whatever pId2 is.
            ParentId2 = pId2;
            Load(pId1);
            return this;
        }

        public object LoadIfParentChanged(int pId1, int pId2)
        {
            // Reloads when either id differs. An identical pair keeps the current items.
            if (!loadedForParent || ParentId != pId1 || ParentId2 != pId2) { Load(pId1, pId2); return this; }
            return this;
        }
    }
}
