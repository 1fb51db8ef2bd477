/*
 * Maps the Tools table with key name Nr and adds no fields of its own beyond its base class.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Tools", "ID", KeyName = "Nr"), LoggedEntity]
    public class SimplestTool : WTNrEntity
    {
        public SimplestTool() : this(null,0) { }

        public SimplestTool(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            
        }

    }
}
