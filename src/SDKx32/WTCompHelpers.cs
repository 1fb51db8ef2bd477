using System;
using System.IO;

using GalviDex.Base;
using GalviDex.Shared.Misc.x32Compat;

namespace GalviDex.SDKx32
{
    /// <summary>
    /// Static helper class that contain methods that make the use of WTComp component easier.
    /// </summary>
    public static class WTCompHelpers
    {
        /// <summary>
        /// Method that uses the IPartPicGraphics interface for each pic file, so it can decide if it needs to 
        /// read from a part file or from a GTC file. This method must be used to export DWG from the many types
        /// of WTS files data without knowing where the data is going to be read.
        /// </summary>
        /// <param name="partPic">The part pic graphics interface that represents each picture pic data of the part file(*.part).</param>
        /// <param name="dvc">The type of DXF the user needs, draft with lines, draft with arcs, or shape data.</param>
        public static void OpenExportedDXF(IPartPicGraphics partPic, DXFViewConfig dvc)
        {
            string dxfFile = partPic.GetDXFExportDefaultFilename(dvc);

            // The default filename is used only if it names an existing file; otherwise a fresh
            // export is written so the viewer always has something to open.
            if ( String.IsNullOrEmpty(dxfFile) || !File.Exists(dxfFile) )
            {
                // Only the file name is kept and placed under the export folder; a null name
                // becomes an empty string so Path.GetFileName does not receive null.
                dxfFile = Path.Combine(WTDataPaths.Export, Path.GetFileName(dxfFile ?? ""));
                try
                {
                    WTCompHelpers.ExportDXF(partPic, dxfFile, dvc);
                }
                catch (Exception ex)
                {
                    // Any export failure is wrapped so callers see one exception type, and the
                    // launcher is never reached.
                    throw new WTException("An error has happened when trying to export to DXF file", ex);
                }
            }

            GenericAppLauncher gal = new GenericAppLauncher(dxfFile);
            gal.LaunchApp("", false);
        }

        /// <summary>
        /// Method that writes a DXF File based on the provided plt/pit and, when available, the dxf or the part shape 
        /// binary data coming from a part file.
        /// </summary>
        /// <param name="iPartPic">The IPartPic interface that represents the picture binary data inside a part file.</param>
        /// <param name="dxfFile">Destination file for the DXF data. If the file exists, it gets deleted.</param>
        /// <param name="dvc">The DXF too see, dxf1,dxf2 or shape.</param>
        public static void ExportDXF(IPartPicGraphics iPartPic, string dxfFile, DXFViewConfig dvc, string wtCompXMLCfgLocation = null)
        {
            WTCompViewType wtcvt = WTCompViewType.DXF1;
            // Draft 1 falls back to the detail picture when no draft 1 data is stored.
            byte[] picBinaryData = iPartPic.PicDraft1 ?? iPartPic.PicDetail;
            IMetafileGeometry mg = null;

            switch (dvc)
            {
                case DXFViewConfig.PicDraft2:
                    wtcvt = WTCompViewType.DXF2;
                    picBinaryData = iPartPic.PicDraft2;
                    mg = iPartPic.MetafileGeometry2;
                    break;
                default:
                    // Both DXF1 and PartShape use the first metafile geometry; only Draft 2 uses
                    // the second.
                    mg = iPartPic.MetafileGeometry1;
                    if(dvc == DXFViewConfig.PartShape)
                    {
                        wtcvt = WTCompViewType.PartShape;
                        picBinaryData = iPartPic.PartShape;
                    }
                    break;
            }

            // Checked before creating the WTComp object so a missing folder surfaces as
            // DirectoryNotFoundException rather than a wrapped WTCompException.
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(dxfFile)))
                throw new DirectoryNotFoundException("ExportDXF: Directory is not found for " + dxfFile);

            try
            {
                WTComp wtComp = new WTComp();

                // The view config is set before the binary data is loaded, and both must precede
                // write_dxf.
                wtComp.set_config_by_view(wtcvt, mg);

                wtComp.set_bin_data(picBinaryData);

                // When no config path is passed, WTComp.xml from the global config directory is
                // used.
                wtComp.write_dxf(dxfFile, wtCompXMLCfgLocation ?? Path.Combine(GalviDex.Base.WTIO.GlobalConfigDirectory,"WTComp.xml"), mg);
            }
            catch (Exception ex)
            {
                throw new WTCompException("An error has happened while exporting WTComp object to DXF file " + dxfFile, ex);
            }
        }
    }
}
