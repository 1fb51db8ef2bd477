/*
 * Entity for an NCObjects row, keyed by Nr, that holds a folder number and an object type number,
 * each with a lazily loaded object. Both getters follow one rule. A number of 0 clears the cache
 * and returns null. A missing cache, or a number that differs from the cached object's Nr, builds
 * and fills a new object through the same provider.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("NCObjects", "ID", KeyName = nameof(WTEntity.Nr))]
    public class NCObject : WTEntity
    {
        private int _NCFolderNr;
        private NCFolder _ncFolder;
        private int _NCObjectTypeNr;
        private NCObjectTypeBase _ncObjectType;

        [DBFieldInt]
        public int NCFolderNr
        {
            get => _NCFolderNr;
            set => SetField(ref _NCFolderNr, value, nameof(NCFolderNr));
        }

        public NCFolder ncFolder
        {
            get
            {
                // After NCFolderNr changes, the next read loads a fresh NCFolder; further reads
                // with the same number reuse the cached object.
                if (NCFolderNr == 0)
                {
                    _ncFolder = null;
                }
                else if ((_ncFolder is null) || (NCFolderNr != _ncFolder.Nr))
                {
                    _ncFolder = new NCFolder(WTDP, NCFolderNr);
                    _ncFolder.FillData(false);
                }

                return _ncFolder;
            }
        }

        [DBFieldInt]
        public int NCObjectTypeNr
        {
            get => _NCObjectTypeNr;
            set => SetField(ref _NCObjectTypeNr, value, nameof(NCObjectTypeNr));
            }


        public NCObjectTypeBase ncObjectType
        {
            get
            {
                if (NCObjectTypeNr == 0)
                {
                    _ncObjectType = null;
                }
                else if ((_ncObjectType is null) || (NCObjectTypeNr != _ncObjectType.Nr))
                {
                    _ncObjectType = new NCObjectTypeBase(WTDP, NCObjectTypeNr);
                    _ncObjectType.FillData(false);
                }

                return _ncObjectType;
            }
        }

        public NCObject(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr)
        {
            EntityName = "NCObject";
        }
    }
}
