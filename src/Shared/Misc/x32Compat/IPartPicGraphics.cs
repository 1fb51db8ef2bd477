namespace GalviDex.Shared.Misc.x32Compat {
    /// <summary>
    /// Which stored picture of a part a DXF export is made from: draft 1 (lines), draft 2 (arcs)
    /// or the part shape.
    /// </summary>
    public enum DXFViewConfig {
        PicDraft1,
        PicDraft2,
        PartShape
    }

    /// <summary>
    /// The stored pictures of one part (from a part file or a GTC file) as the renderer needs them
    /// for a DXF export (see GalviDex.SDKx32.WTCompHelpers).
    /// </summary>
    public interface IPartPicGraphics {
        byte[] PicDetail { get; }
        byte[] PicDraft1 { get; }
        byte[] PicDraft2 { get; }
        byte[] PartShape { get; }
        IMetafileGeometry MetafileGeometry1 { get; }
        IMetafileGeometry MetafileGeometry2 { get; }

        /// <summary>
        /// The file an earlier export of this picture was written to, or null/empty when there is none.
        /// </summary>
        string GetDXFExportDefaultFilename(DXFViewConfig dvc);
    }
}
