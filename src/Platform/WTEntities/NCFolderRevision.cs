/*
 * Revision record in RCNCFolders that refers to an NCFolder by number.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable(TABLE_NAME, ID_NAME, KeyName = ID_NAME)]
    public class NCFolderRevision : RevisionBase
    {
        const string TABLE_NAME = "RCNCFolders";
        private int _NCFoldersNr;
        [DBFieldInt]
        public int NCFoldersNr { get { return _NCFoldersNr; } set { SetField(ref _NCFoldersNr, value, nameof(NCFoldersNr)); } }

        public NCFolderRevision() : base()
        {}
        public NCFolderRevision(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr)
        { }
       

        public override void FillValuesFromEntity(WTDataBound entity)
        {
            // Copies the folder's Nr as an int; an entity of any other type fails the cast.
            NCFoldersNr = (int)((NCFolder)entity).Nr;
        }
    }
}
