namespace GalviDex.Base
{
    /// <summary>
    /// List that provides quick access to specific business data.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the objects to be stored in the List, such as Project or Document.
    /// The T type must inherit from WTDataBound.
    /// </typeparam>
    public class Foreign3XEntitiesList<T> : Foreign2XEntitiesList<T> where T : WTDataBound, IKey, new()
    {
        protected int ParentId3 = 0;

        public Foreign3XEntitiesList(WTDataProvider wtdp = null, int parentId = 0, int parentId2 = 0, int parentId3 = 0) : base(wtdp, parentId, parentId2)
        {
            this.ParentId3 = parentId3;
        }

        public object Load(int pId1, int pId2, int pId3)
        {
            // Set before the two-parent Load, which runs the query. A pId1 of 0 still clears the
            // list.
            ParentId3 = pId3;
            Load(pId1, pId2);
            return this;
        }

        public object LoadIfParentChanged(int pId1, int pId2, int pId3)
        {
            // A change in any one of the three ids triggers a reload.
            if (!loadedForParent || ParentId != pId1 || ParentId2 != pId2 || ParentId3 != pId3) { Load(pId1, pId2, pId3); return this; }
            return this;
        }

    }
}
