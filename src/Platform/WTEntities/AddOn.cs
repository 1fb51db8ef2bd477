/*
 * Defines the common shape of add-on rows. Each row has persisted columns for the referenced part,
 * its position, a count and two text fields, plus read-only values taken from that part and its
 * picture. The part and the picture are loaded lazily and cached. Each cache is reloaded whenever
 * the key it was built for no longer matches.
 */
using System.ComponentModel.DataAnnotations;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public abstract class AddOn : WTAutoNrEntity
    {
        protected AddOn(GalviDex.Base.WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }

        private int _APartId;
        [DBFieldInt]
        public int APartID { get => _APartId; set => SetField(ref _APartId, value); }
        private short _Pos;
        [DBFieldShort]
        public short Pos { get => _Pos; set => SetField(ref _Pos, value); }
        private short _Nbr;
        [DBFieldShort]
        public short Nbr { get => _Nbr; set => SetField(ref _Nbr, value); }
        private string _Rem;
        [DBFieldString]
        public string Rem { get => _Rem; set => SetField(ref _Rem, value); }
        private string _How;
        [DBFieldString]
        public string How { get => _How; set => SetField(ref _How, value); }

        private Part _PartialPart;
        private Part PartialPart
        {
            get
            {
                // Reloads when nothing is cached or when APartID has changed since the last load,
                // and fills only the listed columns. The names come from this class's own
                // properties and match Part's column names.
                if (_PartialPart?.ID !=  APartID) {
                    _PartialPart = new Part(WTDP, APartID);
                    _PartialPart.FillSomeData(new string[] { nameof(UNr), nameof(Descript), nameof(Design), nameof(Part.PartPicID), nameof(WearPart) });
                }
                return _PartialPart;
            }
        }

        private PartPic _partPic;
        private PartPic PartPic
        {
            get
            {
                // A part without a picture clears the cache, so PicDetail yields null.
                if (PartialPart.PartPicID == null) _partPic = null;
                else if (_partPic?.ID != PartialPart.PartPicID)
                {
                    _partPic = new PartPic(WTDP, (int)PartialPart.PartPicID);
                    _partPic.FillSomeData(new string[] { nameof(PicDetail) });
                }
                return _partPic;
            }
        }

        /// <summary>
        /// Yields 0 when there is no part.
        /// </summary>
        public short WearPart => PartialPart?.WearPart ?? 0;
        public int? UNr => PartialPart?.UNr;
        public string Descript => PartialPart?.Descript;

        public string Design => PartialPart?.Design;
        public byte[] PicDetail => PartPic?.PicDetail;
    }
}
