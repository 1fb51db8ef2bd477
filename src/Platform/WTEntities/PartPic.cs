using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The pictures of a part (table PartPics); parts refer to them by Parts.PartPicID.
    /// </summary>
    [DBTable("PartPics", "ID", KeyName = nameof(ID))]
    [EntityContext(EntityContext.PartPic)]
    public class PartPic : WTEntity
    {
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public long ID { get => _Nr; set => SetField(ref _Nr, value); }

        private byte[] _PicDetail;
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] PicDetail { get => _PicDetail; set => SetField(ref _PicDetail, value); }

        public PartPic() : base(null, 0) { }

        public PartPic(WTDataProvider wtdp, long id) : base(wtdp, id) { }
    }
}
