using System.Collections.Generic;

namespace GalviDex.WTPlugins
{
    /// <summary>
    /// An entity that owns custom data records; the records point at it through the foreign key
    /// field named by CustomDataForeignKeyName.
    /// </summary>
    public interface ICustomDataParent
    {
        string CustomDataForeignKeyName { get; }
        IEnumerable<ICustomData> GetCustomDataList();
    }
}
