namespace GalviDex.Business.Interfaces
{
    /// <summary>
    /// Creates the model of a form and fills it with data.
    /// </summary>
    public interface IBaseService<T>
    {
        T GetModel();
        void FillData(T model);
    }
}
