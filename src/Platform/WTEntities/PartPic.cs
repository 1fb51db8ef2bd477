using System.IO;
using GalviDex.Base;
using GalviDex.Shared.Misc.x32Compat;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// The pictures of a part (table PartPics); parts refer to them by Parts.PartPicID. The drafts
    /// and the shape are exported to DXF through the renderer (GalviDex.SDKx32.WTCompHelpers).
    /// </summary>
    [DBTable("PartPics", "ID", KeyName = nameof(ID))]
    [EntityContext(EntityContext.PartPic)]
    public class PartPic : WTEntity, IPartPicGraphics
    {
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public long ID { get => _Nr; set => SetField(ref _Nr, value); }

        private byte[] _PicDetail, _PicDraft1, _PicDraft2, _PartShape;
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] PicDetail { get => _PicDetail; set => SetField(ref _PicDetail, value); }
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] PicDraft1 { get => _PicDraft1; set => SetField(ref _PicDraft1, value); }
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] PicDraft2 { get => _PicDraft2; set => SetField(ref _PicDraft2, value); }
        [DBFieldBLOB(DefaultValue = null)]
        public byte[] PartShape { get => _PartShape; set => SetField(ref _PartShape, value); }

        // Placement (reference point and size) of draft 1 (and the shape) and of draft 2
        private float? _Ref1Z, _Ref1X, _Size1Z, _Size1X, _Ref2Z, _Ref2X, _Size2Z, _Size2X;
        [DBFieldFloat(DefaultValue = null)] public float? Ref1Z { get => _Ref1Z; set => SetField(ref _Ref1Z, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Ref1X { get => _Ref1X; set => SetField(ref _Ref1X, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Size1Z { get => _Size1Z; set => SetField(ref _Size1Z, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Size1X { get => _Size1X; set => SetField(ref _Size1X, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Ref2Z { get => _Ref2Z; set => SetField(ref _Ref2Z, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Ref2X { get => _Ref2X; set => SetField(ref _Ref2X, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Size2Z { get => _Size2Z; set => SetField(ref _Size2Z, value); }
        [DBFieldFloat(DefaultValue = null)] public float? Size2X { get => _Size2X; set => SetField(ref _Size2X, value); }

        public IMetafileGeometry MetafileGeometry1 => new MetafileGeometry(Ref1Z ?? 0, Ref1X ?? 0, Size1Z ?? 0, Size1X ?? 0);
        public IMetafileGeometry MetafileGeometry2 => new MetafileGeometry(Ref2Z ?? 0, Ref2X ?? 0, Size2Z ?? 0, Size2X ?? 0);

        /// <summary>
        /// One file per picture and view in the export folder, e.g. PartPic12-PicDraft2.dxf.
        /// </summary>
        public string GetDXFExportDefaultFilename(DXFViewConfig dvc) =>
            Path.Combine(WTDataPaths.Export, $"PartPic{ID}-{dvc}{WTConst.DXFExtension}");

        public PartPic() : base(null, 0) { }

        public PartPic(WTDataProvider wtdp, long id) : base(wtdp, id) { }
    }
}
