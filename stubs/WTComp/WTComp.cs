// Stand-in for the WTComp DXF renderer SDK (WTComp.dll behind GalviDex.Shared.Misc.x32Compat), which
// cannot be had here. There is no rendering engine: write_dxf writes a minimal valid DXF that records
// what it was given (view, size of the picture data, placement) with an empty ENTITIES section.
using System;
using System.IO;
using System.Text;

namespace GalviDex.Shared.Misc.x32Compat
{
    /// <summary>
    /// The picture of a part file that the renderer converts: draft 1, draft 2 or the part shape.
    /// </summary>
    public enum WTCompViewType
    {
        DXF1,
        DXF2,
        PartShape
    }

    /// <summary>
    /// Placement of a stored picture (reference point and size) handed to the renderer with the view.
    /// </summary>
    public interface IMetafileGeometry
    {
        float RefZ { get; }
        float RefX { get; }
        float SizeZ { get; }
        float SizeX { get; }
    }

    public class MetafileGeometry : IMetafileGeometry
    {
        public MetafileGeometry(float refZ, float refX, float sizeZ, float sizeX)
        {
            RefZ = refZ; RefX = refX; SizeZ = sizeZ; SizeX = sizeX;
        }

        public float RefZ { get; }
        public float RefX { get; }
        public float SizeZ { get; }
        public float SizeX { get; }
    }

    /// <summary>
    /// Named values the renderer reads from a cutter or assembly description.
    /// </summary>
    public interface IWTCompDictionary
    {
        int Count { get; }
        short GetShort(string key);
        float GetSingle(string key);
        string GetString(string key);
    }

    public class WTCompException : Exception
    {
        public WTCompException(string message) : base(message) { }
        public WTCompException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// One conversion of stored picture data to a DXF file: set the view, then the data, then write.
    /// </summary>
    public class WTComp
    {
        private WTCompViewType _view = WTCompViewType.DXF1;
        private byte[] _binData;
        private IMetafileGeometry _geometry;

        public void set_config_by_view(WTCompViewType view, IMetafileGeometry geometry)
        {
            _view = view;
            _geometry = geometry;
        }

        public void set_bin_data(byte[] data)
        {
            _binData = data;
        }

        /// <summary>
        /// Writes (overwrites) dxfFile. The renderer's XML configuration is not read by the stand-in.
        /// </summary>
        public void write_dxf(string dxfFile, string xmlConfigFile, IMetafileGeometry geometry)
        {
            if (_binData == null || _binData.Length == 0)
                throw new WTCompException("No picture data for view " + _view);

            var sb = new StringBuilder();
            foreach (string line in new[] {
                "999", "WTComp " + _view + ", " + _binData.Length + " bytes of picture data" + (_geometry == null ? "" :
                    FormattableString.Invariant($", reference {_geometry.RefZ}/{_geometry.RefX}, size {_geometry.SizeZ}/{_geometry.SizeX}")),
                "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1009", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "ENDSEC",
                "0", "EOF" })
                sb.Append(line).Append("\r\n");
            File.WriteAllText(dxfFile, sb.ToString(), Encoding.ASCII);
        }
    }
}
