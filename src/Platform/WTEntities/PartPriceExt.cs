/*
 * Extends the part price row with MID, owner, group and the nullable UNr and UClass fields, mapped
 * to the same Parts table. It redeclares ID with its own backing field and without the autonumber
 * flag. Its catalog fill runs the base fill for ID, Nr, price and stock before reading MID,
 * OwnerNr and GroupID. UNr and UClass are not read from the catalog.
 */
using System.Data;

using GalviDex.Base;
using GalviDex.Util;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("Parts", "ID", KeyName = "ID")]
    [ChildRelation("CustomData", "PartId", false, DeleteChild = true)]
    public class PartPriceExt : PartPrice
    {
        private int _ID;
        /// <summary>
        /// The base constructor assigns ID through the virtual property, so new PartPriceExt(wtdp,
        /// 5) stores 5 in this field rather than in the base one.
        /// </summary>
        [DBFieldInt(Copyable = false)]
        public override int ID
        {
            get => _ID;
            set => SetField(ref _ID, value, nameof(ID));
        }


        private string _MID;
        [DBFieldString]
        public string MID
        {
            get => _MID;
            set => SetField(ref _MID, value, nameof(MID));
        }

        private short _OwnerNr;
        [DBFieldShort(DefaultValue = null)]
        public short OwnerNr
        {
            get => _OwnerNr;
            set => SetField(ref _OwnerNr, value, nameof(OwnerNr));
        }


        private int _GroupID;
        [DBFieldInt(DefaultValue = null)]
        public int GroupID
        {
            get => _GroupID;
            set => SetField(ref _GroupID, value, nameof(GroupID));
        }

        private int? _UNr;
        [DBFieldInt(DefaultValue = null)]
        public int? UNr 
        { 
            get => _UNr;
            set => SetField(ref _UNr, value, nameof(UNr));
        }
        
        private int? _UClass;
        [DBFieldInt(DefaultValue = null)]
        public int? UClass
        {
            get => _UClass;
            set => SetField(ref _UClass, value, nameof(UClass));
        }

        public PartPriceExt(WTDataProvider wtdp = null, int id = 0) : base(wtdp, id)
        { }


        public override string ToString() => $"{base.ToString()}, MID={MID}, OwnerNr={OwnerNr}, GroupID={GroupID}, UNr={UNr}, UClass={UClass}";

        // von Entitys.WTDataBound abgeleitete Klassen sind XYZFactory und XYZList übergeben, damit
        // die entsprechenden Funktionen für Queries und Filter verwendet werden.
        public override WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue) 
            => new PartPriceExt(wtdp, keyvalue);

        /// <summary>
        /// ReplaceDataFromCatalog is not overridden here, so a replace refreshes only price and
        /// stock and leaves the extended fields as first loaded.
        /// </summary>
        public override void FillDataFromCatalog(DataRow dr)
        {
            base.FillDataFromCatalog(dr);
            MID = WTDataProvider.GetFieldValue<string>(dr, nameof(MID));
            OwnerNr = WTDataProvider.GetFieldValue<short>(dr, nameof(OwnerNr));
            GroupID = WTDataProvider.GetFieldValue<int>(dr, nameof(GroupID));
        }
    }
}
