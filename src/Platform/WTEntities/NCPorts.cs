using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// All NC ports (table NCPorts).
    /// </summary>
    public class NCPorts : EntitiesList<NCPort>
    {
        public NCPorts(WTDataProvider wtdp = null) : base(wtdp) { }
    }
}
