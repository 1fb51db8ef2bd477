/*
 * Builds a WinForms ImageList holding the given images in argument order, all at one shared size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.Drawing
{
    public static class ImageHelper
    {
		#region Public methods

		public static ImageList GetImageList(int imageWidth, int imageHeight, params Image[] images)
        {
			ImageList ilist = new ImageList();
			// ImageSize is set before any image is added, so every image is stored at this width
			// and height.
			ilist.ImageSize = new Size(imageWidth, imageHeight);
			foreach (Image img in images)
			{
				ilist.Images.Add(img);
			}
			return ilist;
		}
		#endregion
    }
}
