/*
 * Revision record in RCToolLists that refers to a tool list by number.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable(TABLE_NAME, ID_NAME, KeyName = ID_NAME)]
    public class ToolListRevision : RevisionBase
    {
        const string TABLE_NAME = "RCToolLists";

        private int _ToolListsNr;
        [DBFieldInt]
        public int ToolListsNr { get { return _ToolListsNr; } set { SetField(ref _ToolListsNr, value, nameof(ToolListsNr)); } }

        public ToolListRevision() : base()
        {}
        public ToolListRevision(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }
       

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Casts to ToolListBase and copies its Nr as an int; another entity type fails the
            // cast.
            ToolListsNr = (int)((ToolListBase)entity).Nr;
        }
    }
}
