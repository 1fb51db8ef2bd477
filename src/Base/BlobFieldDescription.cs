using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base
{
    /// <summary>
    /// Holds information about the blob field height and width. Can be deprecated if MediaStream is used for all image management.
    /// </summary>
    [ComVisible(false)]
    public struct BlobFieldDescription
    {
        // --------------------
        // class fields
        // --------------------

        /// <summary>
        /// Multiplied with Height will get the value in twips.
        /// Use only to set Height
        /// </summary>
        public float HeightTwipsPerPixel;

        /// <summary>
        /// Multiplied with Width will get the value in twips.
        /// Use only to set Width
        /// </summary>
        public float WidthTwipsPerPixel;

        // --------------------
        // backing fields
        // --------------------
        private int _Width;
        private int _Height;
        private string _Name;

        // --------------------
        // properties
        // --------------------

        /// <summary>
        /// Width in twips or pixels, depending on WidthTPP ratio when instance is created.
        /// </summary>
        public int Width
        {
            get { return _Width; }
            // The value is divided by twips-per-pixel, so it is expected in twips and stored in
            // pixels. Example: 1440 at 96 DPI (15 twips per pixel) stores 96.
            set { _Width = Convert.ToInt32(value / WidthTwipsPerPixel); }
        }

        /// <summary>
        /// Height in twips or pixels, depending on HeightTPP ratio when instance is created.
        /// </summary>
        public int Height
        {
            get { return _Height; }
            // The same conversion as Width, using the vertical ratio.
            set { _Height = Convert.ToInt32(value / HeightTwipsPerPixel); }
        }

        /// <summary>
        /// Name of the field, EF or fields as they apear in DB.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        // --------------------
        // ctor
        // --------------------
        /// <summary>
        /// Only ctor
        /// </summary>
        /// <param name="name">Name of the blob field or name of the embedded image title</param>
        public BlobFieldDescription(string name)
        {
            _Name = name;
            _Width = 0;
            _Height = 0;
            // A temporary form supplies the screen DPI. This needs a Windows Forms environment,
            // and each construction creates a window handle.
            Form frm = new Form();
            Graphics g = frm.CreateGraphics();
            // 1440 twips make one inch, so 96 DPI gives 15 twips per pixel.
            HeightTwipsPerPixel = 1440 / g.DpiY;
            WidthTwipsPerPixel = 1440 / g.DpiX;
            // The Graphics object is not disposed here; only the form is closed and released.
            frm.Close();
            frm.Dispose();
        }
    }
}
