/*
 * Revision record in RCTools that refers to a Tool by number.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable(TABLE_NAME, ID_NAME, KeyName = ID_NAME)]
    public class ToolRevision : RevisionBase
    {
        const string TABLE_NAME = "RCTools";
        private int _ToolsNr;
        [DBFieldInt]
        public int ToolsNr { get { return _ToolsNr; } set { SetField(ref _ToolsNr, value, nameof(ToolsNr)); } }

        public ToolRevision() : base()
        {}
        public ToolRevision(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }
       

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Copies the tool's Nr as an int; another entity type fails the cast.
            ToolsNr = (int)((Tool)entity).Nr;
        }
    }
}
