namespace GalviDex.Base
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for business objects that are represented in the database
    /// by a table that has a primary key that is not assigned automatically
    /// by the database system.
    /// This class implements all CRUD, being object-data storage and retrieval.
    /// </summary>
    [DBMetaDescriptor(typeof(WTDataBoundWithNoAutoKeyMetaDescriptor))]
    public class WTDataBoundWithNoAutoKey : WTDataBound
    {
        /// <inheritdoc />
        protected WTDataBoundWithNoAutoKey(WTDataProvider wtdp = null) : base(wtdp)
        {
        }
    }
}
