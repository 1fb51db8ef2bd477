namespace GalviDex.Base
{
    /// <summary>
    /// Common base of the ways data leaves the program (IExport, IPrint).
    /// </summary>
    public interface IShareData
    {
    }
}
