/*
 * Saves a rendered snapshot of a WPF element as an image file that the user picks. Save shows a
 * save dialog filtered by FileTypes, then calls GetBitmapEncoder to choose an encoder from the
 * chosen file's extension. It then renders the element at the requested pixel size, DPI and pixel
 * format, and writes the result as a single frame. GetBitmapEncoder is static and can also be used
 * on its own to map an extension to an encoder.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Controls;
using System.IO;

namespace Collage
{
    public class BitmapSaver
    {
        #region Instance Methods

        public BitmapSaver()
        {

        }

        public void Save(UIElement uiElement, int pixelWidth, int pixelHeight, double dpiX, double dpiY, PixelFormat pixelFormat)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = FileTypes.SaveImageFilter;
            saveFileDialog.FilterIndex = FileTypes.SaveImageDefaultIndex;

            // If the dialog is cancelled or closed, ShowDialog returns false or null and the
            // method returns without rendering or writing anything.
            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
                // The encoder is chosen before rendering or opening the file, so an unrecognized
                // extension throws ArgumentException before any file is created.
                BitmapEncoder bitmapEncoder = GetBitmapEncoder(fileInfo.Extension);

                // The bitmap size comes from the arguments, not from the element's layout, so any
                // content beyond pixelWidth by pixelHeight is cut off.
                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, dpiX, dpiY, pixelFormat);
                renderTargetBitmap.Render(uiElement);

                BitmapFrame bitmapFrame = BitmapFrame.Create(renderTargetBitmap);
                bitmapEncoder.Frames.Add(bitmapFrame);

                // FileMode.Create replaces any existing file at that path.
                using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
                {
                    bitmapEncoder.Save(fileStream);
                }
            }
        }

        #endregion

        #region Static Methods

        public static BitmapEncoder GetBitmapEncoder(string fileExtension)
        {
            // Normalized first so that the extension taken from FileInfo can be matched against
            // each FileTypes list.
            fileExtension = FileType.ConvertExtension(fileExtension);

            // Groups are tested in this order and the first list that contains the extension wins.
            // HD Photo extensions map to the WMP encoder.
            if (FileTypes.Bmp.Extensions.Contains(fileExtension))
                return new BmpBitmapEncoder();
            if (FileTypes.Jpeg.Extensions.Contains(fileExtension))
                return new JpegBitmapEncoder();
            if (FileTypes.Png.Extensions.Contains(fileExtension))
                return new PngBitmapEncoder();
            if (FileTypes.Gif.Extensions.Contains(fileExtension))
                return new GifBitmapEncoder();
            if (FileTypes.Tiff.Extensions.Contains(fileExtension))
                return new TiffBitmapEncoder();
            if (FileTypes.Hdp.Extensions.Contains(fileExtension))
                return new WmpBitmapEncoder();
            
            throw new ArgumentException("Specified file format extension is not recognized.");
        }

        #endregion
    }
}
