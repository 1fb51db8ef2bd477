/*
 * Stores mask sub-images taken from data rows as files in a shared folder and carries a PNG copy
 * inside SVG text. SaveImagesOnDisk sniffs each row's bytes with GetImageFormat, names the file
 * with GetMasksSubId and writes only files that do not exist yet. The SVG helpers encode an image
 * or a ready base64 string as PNG data inside an XML comment placed before the closing svg tag.
 * GetPngFromSvgBytes reverses this by finding the start and end markers in the raw SVG bytes and
 * decoding the text between them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GalviDex.Base;
using GalviDex.Base.Drawing;

namespace GalviDex.Platform.Graphics
{
    public class MasksSubUtil
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public const int PngWidth = 240;
        public const int PngHeight = 180;
        public const string PngBase64Start = "PNG_START";
        public const string PngBase64End = "PNG_END";

        /// <summary>
        /// The payload sits inside an XML comment, so SVG readers ignore it while the marker words
        /// still let GetPngFromSvgBytes locate it.
        /// </summary>
        private const string base64StringTemplate = "<!--\r\n" +
                                                    "{0}\r\n" +
                                                    "{1}\r\n" +
                                                    "{2}\r\n" +
                                                    "-->";

        /// <summary>
        /// ASCII byte forms of the markers, so they can be searched for directly in raw file bytes
        /// without decoding the whole SVG.
        /// </summary>
        private static readonly byte[] PNG_START_ARRAY = Encoding.ASCII.GetBytes(PngBase64Start);
        private static readonly byte[] PNG_END_ARRAY = Encoding.ASCII.GetBytes(PngBase64End);

        public static void SaveImagesOnDisk(
            DataRow[] masksSubRows,
            string imagesDirPath = null,
            IProgress<Int32> progress = null)
        {
            string GetFileName(DataRow masksSubRow)
            {
                return GetMasksSubId(masksSubRow.Field<short>("MaskNr"), masksSubRow.Field<string>("MasksSubCode")) ?? "";
            }

            string GetFileExt(ImageFormats imageFormat)
            {
                // For example, ImageFormats.Png gives ".png".
                return "." + imageFormat.ToString().ToLower();
            }

            void SaveToFile(string fullFilePath, byte[] imageBytes)
            {
                File.WriteAllBytes(fullFilePath, imageBytes);
            }

            bool NeedToCreateOrReplaceImageFile(string fullFilePath)
            {
                // An existing file is never overwritten, whatever its content or age.
                return !File.Exists(fullFilePath);
            }

            int rowCount = 0;
            int savedCount = 0;

            // Rows in any other format, such as WtComp or Unknown, are skipped.
            ImageFormats[] supportedImageFormats = { ImageFormats.Svg, ImageFormats.Png, ImageFormats.Jpg };

            imagesDirPath = imagesDirPath ?? GetDefaultDirPath();

            log.Debug($"Saving ({string.Join(",", supportedImageFormats)}) images to '{imagesDirPath}'");
            if (!Directory.Exists(imagesDirPath))
            {
                log.Debug("target directory is missing, creating it.");
                Directory.CreateDirectory(imagesDirPath);
            }

            foreach (var masksSubRow in masksSubRows)
            {
                rowCount++;
                byte[] imageBytes = masksSubRow.Field<byte[]>("MasksSubPic");
                ImageFormats imageFormat = GetImageFormat(imageBytes);
                log.Debug($"    ...{GetFileName(masksSubRow)}: {imageFormat}");
                if (!imageFormat.IsOneOf(supportedImageFormats))
                {
                    log.Trace("        ...skipping");
                    // Skipped rows do not reach progress.Report, so reported counts can jump by
                    // more than one.
                    continue;
                }

                // For mask 7 with code "AB" stored as PNG, this yields "07-AB.png" in the target
                // folder.
                string fullFilePath = Path.Combine(imagesDirPath, GetFileName(masksSubRow) + GetFileExt(imageFormat));
                if (NeedToCreateOrReplaceImageFile(fullFilePath))
                {
                    log.Trace("        ...saving");
                    SaveToFile(fullFilePath, imageBytes);
                    savedCount++;
                }
                else
                {
                    log.Trace("        ...same or older, skipping");
                }

                progress?.Report(rowCount);
            }

            log.Debug($"    ...saved {savedCount} from {rowCount} images");
        }

        public static ImageFormats GetImageFormat(byte[] imageBytes)
        {
            // The checks short-circuit, so only as many leading bytes are read as are needed to
            // accept or reject each signature. An array shorter than that throws
            // IndexOutOfRangeException, and a null array throws NullReferenceException.
            var b = imageBytes;
            if (b[0] == 0x3c && b[1] == 0x3f && b[2] == 0x78 && b[3] == 0x6d && b[4] == 0x6c)
                return ImageFormats.Svg;
            if (b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4e && b[3] == 0x47)
                return ImageFormats.Png;
            if (b[0] == 0x15 && b[1] == 0x1c && (b[2] == 0x1a || b[2] == 0x1d))
                return ImageFormats.WtComp;
            if (b[0] == 0xff && b[1] == 0xd8 && b[2] == 0xff)
                return ImageFormats.Jpg;
            return ImageFormats.Unknown;
        }

        public static bool AreSvgImagesOnDisk(short? maskNr = null, string code = null)
        {
            // "??" matches any two characters in the file search, and a null code becomes "*".
            // With no arguments the pattern is "??-*.svg"; with 7 and "AB" it is "07-AB.svg".
            string maskNrString = maskNr == null ? "??" : $"{maskNr:00}";
            // Returns false when the folder is missing instead of letting Directory.GetFiles
            // throw.
            return Directory.Exists(GetDefaultDirPath()) &&
                   Directory.GetFiles(GetDefaultDirPath(), maskNrString + "-" + (code ?? "*") + ".svg")
                       .Any();
        }

        public static string GetMasksSubId(short maskNr, string masksSubCode)
        {
            // A mask number below 10 is zero-padded, so GetMaskNr and GetCode can split the id at
            // fixed positions, as long as the number stays within 0 to 99.
            return $"{maskNr:00}-{masksSubCode}";
        }

        public static string GetMaskNr(string id)
        {
            return id.Left(2);
        }

        public static string GetCode(string id)
        {
            // Index 3 skips the two digits and the dash, so "07-AB" gives "AB".
            return id.Substring(3);
        }

        public static bool TryGetImagePaths(out string[] paths, short? maskNr = null, string code = null)
        {
            string maskNrString = maskNr == null ? "??" : $"{maskNr:00}";
            // Unlike AreSvgImagesOnDisk, the folder is not checked first, so a missing folder
            // raises DirectoryNotFoundException.
            paths = Directory.GetFiles(GetDefaultDirPath(), maskNrString + "-" + (code ?? "*") + ".svg");
            return paths.Any();
        }

        public static string GetDefaultDirPath()
        {
            return Path.Combine(WTDataPaths.FileServerPath, "MasksSubPic");
        }

        public static string GetSvgTextWithInjectedBitmap(string svgFilePath, Image image)
        {
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                // The image is always re-encoded as PNG, whatever its source format, so the marker
                // names stay accurate.
                image.Save(ms, ImageFormat.Png);
                bytes = ms.ToArray();
            }

            var imageString = string.Format(
                base64StringTemplate,
                PngBase64Start,
                Convert.ToBase64String(bytes),
                PngBase64End);

            StringBuilder sb = new StringBuilder();
            foreach (var line in File.ReadLines(svgFilePath))
            {
                // The block is inserted before every line that starts with the closing tag. Lines
                // are rejoined with AppendLine, so the original line endings become
                // Environment.NewLine.
                if (line.StartsWith("</svg>"))
                {
                    sb.AppendLine(imageString);
                }

                sb.AppendLine(line);
            }

            return sb.ToString();
        }

        public static string UpdateSvgTextWithInjectedBitmap(string svgText, Image image)

        {
            if (image == null)
            {
                return svgText;
            }

            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                bytes = ms.ToArray();
            }

            var imageString = string.Format(
                base64StringTemplate,
                PngBase64Start,
                Convert.ToBase64String(bytes),
                PngBase64End);

            // Replace acts on every "</svg>" anywhere in the text, not only at the start of a
            // line.
            var s = svgText.Replace("</svg>", imageString + "\r\n</svg>");

            return s;
        }

        public static string UpdateSvgTextWithInjectedImageString(
            string svgText,
            string base64ImageString)

        {
            // A null or empty string leaves the SVG unchanged. Any other value is inserted as
            // given, without checking that it is valid base64.
            if (string.IsNullOrEmpty(base64ImageString))
            {
                return svgText;
            }

            var imageString = string.Format(
                base64StringTemplate,
                PngBase64Start,
                base64ImageString,
                PngBase64End);

            var s = svgText.Replace("</svg>", imageString + "\r\n</svg>");

            return s;
        }

        public static byte[] GetPngFromSvgBytes(byte[] svgBytes)
        {
            if (svgBytes != null && GetImageFormat(svgBytes) == ImageFormats.Svg)
            {
                // Only the first occurrence of each marker is used, so a second injected block is
                // ignored.
                int start = svgBytes.IndexOf(PNG_START_ARRAY);
                int end = svgBytes.IndexOf(PNG_END_ARRAY);

                // For example, with start at 100 and end at 150, the 41 bytes from 109 to 149 are
                // decoded. These include the CRLF pairs around the payload, which
                // Convert.FromBase64String skips as whitespace. Missing or misordered markers lead
                // to null.
                if (start > 0 && end > start)
                {
                    return Convert.FromBase64String(
                        Encoding.ASCII.GetString(svgBytes, start + PngBase64Start.Length,
                            end - start - PngBase64Start.Length));
                }
            }

            return null;
        }
    }
}
