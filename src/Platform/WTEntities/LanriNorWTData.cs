using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Same version record, read from the LanriNor table.
    /// </summary>
    [DBTable("LanriNor", "ID", KeyName = "MainVersion")]
    public class LanriNorWTData : WTData
    {
        public LanriNorWTData(WTDataProvider wtdp) : base(wtdp)
        {
        }
    }
}
