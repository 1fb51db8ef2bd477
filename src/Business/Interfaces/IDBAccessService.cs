namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// A base service whose model is also written back to the database.
    /// </summary>
    public interface IDBAccessService<T> : IBaseService<T>
    {
        void SaveData(T model);
    }
}
