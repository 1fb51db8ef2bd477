/*
 * Holds NCFolderStatus items bound to a data provider and orders them by ascending Pos as their
 * default sort.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class NCFolderStatusList : WTDataBoundList<NCFolderStatus>
    {
        public NCFolderStatusList(WTDataProvider wtdp) : base(wtdp)
        { }

        public override void DefaultSort()
            => SortByPos();

        public void SortByPos()
            => this.Sort((e1, e2) => e1.Pos.CompareTo(e2.Pos));
    }
}
