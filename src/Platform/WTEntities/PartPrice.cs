/*
 * Maps a row of the Parts table, keyed by ID, with number, price and stock fields, and fills it
 * from a catalog DataRow. The catalog fill sets ID and Nr first and then hands off to the replace
 * step, which alone sets price and stock.
 */
using System.Data;

using GalviDex.Base;
using GalviDex.Util;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Parts", "ID", KeyName = "ID")]
    [ChildRelation("CustomData", "PartId", false, DeleteChild = true)]
    public class PartPrice : WTDataBoundWithNumNoAutoKey, IUpdatableFromCat
    {
        private long _Nr;
        [DBFieldLong]
        public long Nr
        {
            get => _Nr;
            set => SetField(ref _Nr, value, nameof(Nr));
        }

        private int _ID;
        /// <summary>
        /// Flagged as autonumber and excluded from copying; virtual so a subclass can redeclare it
        /// with other flags and its own storage.
        /// </summary>
        [DBFieldInt(Autonumber = true, Copyable = false)]
        public virtual int ID
        {
            get => _ID;
            set => SetField(ref _ID, value, nameof(ID));
        }

        private float _OPrice;
        [DBFieldFloat]
        public float OPrice
        {
            get => _OPrice;
            set => SetField(ref _OPrice, value, nameof(OPrice));
        }

        private string _OStock;
        [DBFieldString]
        public string OStock
        {
            get => _OStock;
            set => SetField(ref _OStock, value, nameof(OStock));
        }


        /// <summary>
        /// ID is assigned through the virtual property, so in a subclass that overrides ID the
        /// value lands in the override's storage.
        /// </summary>
        public PartPrice(WTDataProvider wtdp = null, int id = 0) : base(wtdp)
        {
            ID = id;
        }

        public override string ToString() => $"{base.ToString()}, ID={ID}, OPrice={OPrice}, OStock='{OStock}'";

        // von Entitys.WTDataBound abgeleitete Klassen sind XYZFactory und XYZList übergeben, damit
        // die entsprechenden Funktionen für Queries und Filter verwendet werden.
        public virtual WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
            => new PartPrice(wtdp, keyvalue);

        public virtual void FillDataFromCatalog(DataRow dr)
        {
            ID = WTDataProvider.GetFieldValue<int>(dr, nameof(ID));
            Nr = WTDataProvider.GetFieldValue<long>(dr, nameof(Nr));
            ReplaceDataFromCatalog(dr);
        }
        /// <summary>
        /// Touches only OPrice and OStock, so a refresh leaves ID and Nr as they were.
        /// </summary>
        public virtual void ReplaceDataFromCatalog(DataRow dr)
        {
            OPrice = WTDataProvider.GetFieldValue<float>(dr, nameof(OPrice));
            OStock = WTDataProvider.GetFieldValue<string>(dr, nameof(OStock));
        }
    }
}
