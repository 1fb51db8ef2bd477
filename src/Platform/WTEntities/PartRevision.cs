/*
 * Revision record in RCParts that stores a Part's ID together with its UID and MID strings.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable(TABLE_NAME, ID_NAME, KeyName = ID_NAME)]
    public class PartRevision : RevisionBase
    {
        const string TABLE_NAME = "RCParts";

        private int _PartID;
        [DBFieldInt]
        public int PartID { get { return _PartID; } set { SetField(ref _PartID, value, nameof(PartID)); } }

        private string _PartsUID;
        [DBFieldString]
        public string PartsUID { get { return _PartsUID; } set { SetField(ref _PartsUID, value, nameof(PartsUID)); } }

        private string _PartsMID;
        [DBFieldString]
        public string PartsMID { get { return _PartsMID; } set { SetField(ref _PartsMID, value, nameof(PartsMID)); } }

        public PartRevision() : base()
        {}
        public PartRevision(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }
       

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // The entity must be a Part; all three identifiers are copied at once, so the revision
            // matches that part.
            PartID = ((Part)entity).ID;
            PartsMID = ((Part)entity).MID;
            PartsUID = ((Part)entity).UID;
        }
    }
}
