namespace GalviDex.WTPlugins
{
    /// <summary>
    /// Marks a record that keeps one value of any type (text, integer, floating value or flag).
    /// </summary>
    public interface IAnyTypeData
    {
    }
}
