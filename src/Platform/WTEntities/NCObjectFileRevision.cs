/*
 * Revision record in RCNCObjectsFiles that refers to an NCObjectFile by number.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable(TABLE_NAME, ID_NAME, KeyName = ID_NAME)]
    public class NCObjectFileRevision : RevisionBase
    {
        const string TABLE_NAME = "RCNCObjectsFiles";
        private int _NCObjectsFilesNr;
        [DBFieldInt]
        public int NCObjectsFilesNr { get { return _NCObjectsFilesNr; } set { SetField(ref _NCObjectsFilesNr, value, nameof(NCObjectsFilesNr)); } }

        public NCObjectFileRevision() : base()
        {}
        public NCObjectFileRevision(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }
       

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Copies the file entity's Nr as an int; passing any other entity type fails the cast.
            NCObjectsFilesNr = (int)((NCObjectFile)entity).Nr;
        }
    }
}
