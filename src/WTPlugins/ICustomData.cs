namespace GalviDex.WTPlugins
{
    /// <summary>
    /// One custom data record of an entity, named by its namespace and name.
    /// </summary>
    public interface ICustomData
    {
        string CNamespace { get; }
        string CName { get; }
    }
}
