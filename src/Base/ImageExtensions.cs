/*
 * Brightens or darkens a bitmap by drawing it through a GDI+ color matrix onto a new bitmap of the
 * same size, leaving the source unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace GalviDex.Base
{
    public static class ImageExtensions
    {
        public static Bitmap AdjustImageBrightness(this Bitmap image, float delta) {
            if (image == null) {
                return null;
            }

            // An identity matrix with delta in the translation row adds delta to red, green and
            // blue and leaves alpha alone; channels run 0 to 1, so delta 0.2 turns a red of 0.5
            // into 0.7, and a negative delta darkens.
            var numArray = new float[][] {
                new float[] { 1.00f,  0.00f,  0.00f, 0.0f, 0.0f },
                new float[] { 0.00f,  1.00f,  0.00f, 0.0f, 0.0f },
                new float[] { 0.00f,  0.00f,  1.00f, 0.0f, 0.0f },
                new float[] { 0.00f,  0.00f,  0.00f, 1.0f, 0.0f },
                new float[] { delta, delta, delta, 0.0f, 1.0f }
            };

            var colorMatrix = new ColorMatrix(numArray);

            var imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            var bitmap = new Bitmap(Convert.ToInt32(image.Width), Convert.ToInt32(image.Height));
            var graphics = Graphics.FromImage(bitmap);

            graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, bitmap.Width+1, bitmap.Height+1), 0, 0, bitmap.Width+1, bitmap.Height+1, GraphicsUnit.Pixel, imageAttributes);

            return bitmap;
        }
    }
}
