namespace Collage {
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// A static utility class providing various helper methods for working with <see cref="BitmapSource"/>
    /// objects.
    /// </summary>
    public static class BitmapUtility {
        /// <summary>
        /// The default width used when creating a blank canvas.
        /// </summary>
        public static int BlankBitmapWidth = 800;

        /// <summary>
        /// The default height used when creating a blank canvas.
        /// </summary>
        public static int BlankBitmapHeight = 800;

        /// <summary>
        /// The default color used when creating a blank canvas.
        /// </summary>
        public static Color BlankBitmapColor = Colors.Azure;

        /// <summary>
        /// Creates a blank 800 by 800 <see cref="BitmapSource"/> of color
        /// <see cref="BlankBitmapColor"/>.
        /// </summary>
        /// <returns>A blank <see cref="BitmapSource"/>.</returns>
        public static BitmapSource CreateBlank() {
            return CreateBlank(BlankBitmapWidth, BlankBitmapHeight);
        }

        /// <summary>
        /// Creates a blank width by height <see cref="BitmapSource"/> of color
        /// <see cref="BlankBitmapColor"/>.
        /// </summary>
        /// <returns>A blank <see cref="BitmapSource"/>.</returns>
        public static BitmapSource CreateBlank(int width, int height) {
            // Pbgra32 stores premultiplied alpha, and BlankBitmapColor is written into it raw.
            // That matches only for an opaque colour such as Azure; a translucent colour would
            // need its channels premultiplied first.
            PixelFormat pixelFormat = PixelFormats.Pbgra32;

            int bytesPerPixel = CalculateBytesPerPixel(pixelFormat.BitsPerPixel);
            int stride = CalculateStride(pixelFormat.BitsPerPixel, width);
            // Rows are packed with no padding. At 800 by 800 this gives a stride of 3200 and a
            // buffer of 2,560,000 bytes.
            byte[] pixelData = new byte[stride * height];

            for (int j = 0; j < height; ++j) {
                for (int i = 0; i < width; ++i) {
                    int index = ConvertToIndex(i, j, 0, stride, bytesPerPixel);
                    WriteBgraPixel(pixelData, index, BlankBitmapColor);
                }
            }

            // At 96 dpi one pixel equals one device-independent unit. Pbgra32 needs no palette, so
            // null is passed.
            BitmapSource bitmapSource = BitmapSource.Create(width,
                                                            height,
                                                            96,
                                                            96,
                                                            pixelFormat,
                                                            null,
                                                            pixelData,
                                                            stride);

            return bitmapSource;
        }

        /// <summary>
        /// Converts a given bitmapSource to the target pixel format.
        /// </summary>
        /// <param name="originalBitmapSource">The original bitmap source. Unmodified by this function.</param>
        /// <param name="targetPixelFormat">The target pixel format.</param>
        /// <returns>A new bitmap source with the target pixel format.</returns>
        public static BitmapSource ConvertPixelFormat(BitmapSource originalBitmapSource, PixelFormat targetPixelFormat) {
            // When the format already matches, the same instance is returned, so callers must not
            // assume they hold a new object.
            if (originalBitmapSource.Format == targetPixelFormat) return originalBitmapSource;

            FormatConvertedBitmap formatConvertedBitmap = new FormatConvertedBitmap();
            // Source and DestinationFormat must be set between BeginInit and EndInit for the
            // conversion to take effect.
            formatConvertedBitmap.BeginInit();
            formatConvertedBitmap.Source = originalBitmapSource;
            formatConvertedBitmap.DestinationFormat = targetPixelFormat;
            formatConvertedBitmap.EndInit();

            return formatConvertedBitmap;
        }

        /// <summary>
        /// Calculates the number of bytes per pixel used by a given bitmap source.
        /// </summary>
        /// <param name="bitmapSource">The source to calculate for.</param>
        /// <returns>The number of bytes per pixel.</returns>
        public static int CalculateBytesPerPixel(BitmapSource bitmapSource) {
            return CalculateBytesPerPixel(bitmapSource.Format.BitsPerPixel);
        }

        /// <summary>
        /// Calculates the number of bytes per pixel for the given number of bits per pixel.
        /// </summary>
        /// <param name="bitsPerPixel">The number of bits per pixel.</param>
        /// <returns>The number of bytes per pixel.</returns>
        public static int CalculateBytesPerPixel(int bitsPerPixel) {
            // This rounds up to whole bytes: 32 bits gives 4, 24 gives 3, and 1 bit gives 1.
            return (bitsPerPixel + 7) / 8;
        }

        /// <summary>
        /// Calculates the necessary loop stride for the given bitmap source.
        /// </summary>
        /// <param name="bitmapSource">The source to calculate for.</param>
        /// <returns>The necessary loop stride.</returns>
        public static int CalculateStride(BitmapSource bitmapSource) {
            return CalculateStride(bitmapSource.Format.BitsPerPixel, bitmapSource.PixelWidth);
        }

        /// <summary>
        /// Calculates the necessary loop stride for a given number of bits per pixel and pixel width.
        /// </summary>
        /// <param name="bitsPerPixel">The number of bits per pixel.</param>
        /// <param name="pixelWidth">The pixel width.</param>
        /// <returns>The necessary loop stride.</returns>
        public static int CalculateStride(int bitsPerPixel, int pixelWidth) {
            int bytesPerPixel = CalculateBytesPerPixel(bitsPerPixel);
            // There is no row alignment padding. For example, 800 pixels at 4 bytes gives 3200
            // bytes.
            int stride = (pixelWidth * bytesPerPixel);
            
            return stride;
        }

        /// <summary>
        /// Calculates the ratio between DIUs to pixels for the given BitmapSource in the
        /// X direction.
        /// </summary>
        /// <param name="bitmapSource">The source to calculate for.</param>
        /// <returns>X pixels per DIU.</returns>
        public static double CalculateDiuToPixelRatioX(BitmapSource bitmapSource) {
            // At 96 dpi the ratio is 1. At 192 dpi it is 0.5, so dividing 100 units by it gives
            // 200 pixels.
            return 96.0 / bitmapSource.DpiX;
        }

        /// <summary>
        /// Calculates the ratio between DIUs to pixels for the given BitmapSource in the
        /// Y direction.
        /// </summary>
        /// <param name="bitmapSource">The source to calculate for.</param>
        /// <returns>Y pixels per DIU.</returns>
        public static double CalculateDiuToPixelRatioY(BitmapSource bitmapSource) {
            return 96.0 / bitmapSource.DpiY;
        }

        /// <summary>
        /// Converts an x/y coordinate and optional color channel to a full byte array index.
        /// </summary>
        /// <remarks>
        /// The result is invalid if xCoordinate equals the pixel width for the bitmap source.
        /// The result is invalid if yCoordinate equals the pixel height for the bitmap source.
        /// </remarks>
        /// <param name="xCoordinate">The x-coordinate.</param>
        /// <param name="yCoordinate">The y-coordinate.</param>
        /// <param name="colorChannel">The optional color channel.</param>
        /// <param name="stride">The row stride in bytes.</param>
        /// <param name="bytesPerPixel">The number of bytes per pixel.</param>
        /// <returns>A full byte array index for the given target.</returns>
        public static int ConvertToIndex(int xCoordinate, int yCoordinate, int colorChannel, int stride, int bytesPerPixel) {
            // For example, x=2, y=1, stride 3200, 4 bytes per pixel and channel 0 give 3208. In
            // BGRA, channels 0 to 3 are B, G, R and A.
            return yCoordinate * stride + xCoordinate * bytesPerPixel + colorChannel;
        }

        /// <summary>
        /// Reads a BGRA color from a bitmap source. The underlying format must be BGRA.
        /// </summary>
        /// <param name="pixelData">The pixel data.</param>
        /// <param name="startIndex">The start index of the 4 consecutive bytes.</param>
        /// <returns>The 32-bit color.</returns>
        public static Color ReadBgraPixel(byte[] pixelData, int startIndex) {
            // The caller must ensure startIndex + 3 lies inside pixelData.
            return new Color {
                B = pixelData[startIndex],
                G = pixelData[startIndex + 1],
                R = pixelData[startIndex + 2],
                A = pixelData[startIndex + 3],
            };
        }

        /// <summary>
        /// Writes a BGRA color to a bitmap source. The underlying format must be BGRA.
        /// </summary>
        /// <param name="pixelData">The pixel data.</param>
        /// <param name="startIndex">The start index of the 4 consecutive bytes.</param>
        /// <param name="color">The 32-bit color.</param>
        public static void WriteBgraPixel(byte[] pixelData, int startIndex, Color color) {
            // Byte order must mirror ReadBgraPixel, so a written colour reads back unchanged.
            pixelData[startIndex] = color.B;
            pixelData[startIndex + 1] = color.G;
            pixelData[startIndex + 2] = color.R;
            pixelData[startIndex + 3] = color.A;
        }

        /// <summary>
        /// Copies the entirety of a given bitmap source's pixel info into an array.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source to copy from.</param>
        /// <returns>A byte array containing the entire bitmap source.</returns>
        public static byte[] CopyPixels(BitmapSource bitmapSource) {
            Int32Rect rect = new Int32Rect(0, 0, bitmapSource.PixelWidth, bitmapSource.PixelHeight);
            return CopyPixels(bitmapSource, rect);
        }

        /// <summary>
        /// Copies the given pixel rectangle of a bitmap source.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source to copy from.</param>
        /// <param name="sourceRect">The pixel rect to select.</param>
        /// <returns>A byte array containing the selected pixel rectangle.</returns>
        public static byte[] CopyPixels(BitmapSource bitmapSource, Int32Rect sourceRect) {
            int copyStride = CalculateStride(bitmapSource.Format.BitsPerPixel, sourceRect.Width);
            byte[] pixelData = new byte[sourceRect.Height * copyStride];
            // The rectangle must lie inside the bitmap. The buffer stride follows the rectangle
            // width, not the full image width.
            bitmapSource.CopyPixels(sourceRect, pixelData, copyStride, 0);

            return pixelData;
        }

        /// <summary>
        /// Copies the given pixel rectangle of a bitmap source into a new bitmap source.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source to copy from.</param>
        /// <param name="sourceRect">The pixel rect to select.</param>
        /// <returns>A new bitmap source containing the selected pixel rectangle.</returns>
        public static BitmapSource CopySelection(BitmapSource bitmapSource, Int32Rect sourceRect) {
            int copyStride = CalculateStride(bitmapSource.Format.BitsPerPixel, sourceRect.Width);
            byte[] pixelData = CopyPixels(bitmapSource, sourceRect);
            // The copy keeps the source's dpi, format and palette, so its size in units matches
            // the selected area.
            BitmapSource copy = BitmapSource.Create(sourceRect.Width, sourceRect.Height,
                                                    bitmapSource.DpiX, bitmapSource.DpiY,
                                                    bitmapSource.Format,
                                                    bitmapSource.Palette,
                                                    pixelData, copyStride);

            return copy;
        }

        /// <summary>
        /// Copies the given pixel rectangle of a bitmap source into a new bitmap source.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source to copy from.</param>
        /// <param name="sourceRect">The pixel rect to select.</param>
        /// <returns>A new bitmap source containing the selected pixel rectangle.</returns>
        public static BitmapSource CopySelection(BitmapSource bitmapSource, Rect sourceRect) {
            double diuToPixelX = BitmapUtility.CalculateDiuToPixelRatioX(bitmapSource);
            double diuToPixelY = BitmapUtility.CalculateDiuToPixelRatioY(bitmapSource);

            Int32Rect int32Rect = new Int32Rect();
            // Units are truncated to whole pixels. For example, at 72 dpi the ratio is 1.333, so X
            // = 10 becomes 7.
            int32Rect.X = (int)(sourceRect.X / diuToPixelX);
            int32Rect.Y = (int)(sourceRect.Y / diuToPixelY);
            int32Rect.Width = (int)(sourceRect.Width / diuToPixelX);
            int32Rect.Height = (int)(sourceRect.Height / diuToPixelY);

            // The size is floored at 1 pixel, so a very thin selection still yields at least a 1
            // by 1 bitmap instead of a zero-sized one.
            int32Rect.Width = Math.Max(1, int32Rect.Width);
            int32Rect.Height = Math.Max(1, int32Rect.Height);

            return CopySelection(bitmapSource, int32Rect);
        }

        /// <summary>
        /// Enlarges a bitmap by a given factor. The new border areas are a given color.
        /// </summary>
        /// <param name="oldBitmapSource">The original bitmap source.</param>
        /// <param name="enlargementFactor">The enlargement factor.</param>
        /// <param name="enlargementColor">The new border color.</param>
        /// <returns>A new bitmap source containing the given bitmap inside a larger bitmap.</returns>
        public static BitmapSource Enlarge(BitmapSource oldBitmapSource, double enlargementFactor, Color enlargementColor) {
            int leftBorderWidth, topBorderHeight, rightBorderWidth, bottomBorderHeight;
            return Enlarge(oldBitmapSource, enlargementFactor, enlargementColor,
                           out leftBorderWidth, out topBorderHeight, out rightBorderWidth, out bottomBorderHeight);
        }

        /// <summary>
        /// Enlarges a bitmap by a given factor. The new border areas are a given color.
        /// </summary>
        /// <param name="oldBitmapSource">The original bitmap source.</param>
        /// <param name="enlargementFactor">The enlargement factor.</param>
        /// <param name="enlargementColor">The new border color.</param>
        /// <param name="leftBorderWidth">OUT: the width of the newly created left border.</param>
        /// <param name="topBorderHeight">OUT: the height of the newly created top border.</param>
        /// <param name="rightBorderWidth">OUT: the width of the newly created right border.</param>
        /// <param name="bottomBorderHeight">OUT: the height of the newly created bottom border.</param>
        /// <returns>A new bitmap source containing the given bitmap inside a larger bitmap.</returns>
        public static BitmapSource Enlarge(BitmapSource oldBitmapSource, double enlargementFactor, Color enlargementColor,
                                           out int leftBorderWidth, out int topBorderHeight, out int rightBorderWidth, out int bottomBorderHeight) {
            int oldWidth = oldBitmapSource.PixelWidth;
            int oldHeight = oldBitmapSource.PixelHeight;
            // The factor applies per side, so the total width becomes old * (1 + 2 * factor). For
            // example, 400 pixels at 0.25 gives borders of 100 and a new width of 600.
            int borderWidth = (int)(oldWidth * enlargementFactor);
            int borderHeight = (int)(oldHeight * enlargementFactor);

            leftBorderWidth = borderWidth;
            topBorderHeight = borderHeight;
            rightBorderWidth = borderWidth;
            bottomBorderHeight = borderHeight;
            return Enlarge(oldBitmapSource, enlargementColor,
                           leftBorderWidth, topBorderHeight, rightBorderWidth, bottomBorderHeight);
        }

        /// <summary>
        /// Enlarges a bitmap by a given height and width. The new border areas are a given color.
        /// </summary>
        /// <param name="oldBitmapSource">The original bitmap source.</param>
        /// <param name="enlargementColor">The new border color.</param>
        /// <param name="leftBorderWidth">The width of the newly created left border.</param>
        /// <param name="topBorderHeight">The height of the newly created top border.</param>
        /// <param name="rightBorderWidth">The width of the newly created right border.</param>
        /// <param name="bottomBorderHeight">The height of the newly created bottom border.</param>
        /// <returns>A new bitmap source containing the given bitmap inside a larger bitmap.</returns>
        public static BitmapSource Enlarge(BitmapSource oldBitmapSource, Color enlargementColor,
                                           int leftBorderWidth, int topBorderHeight, int rightBorderWidth, int bottomBorderHeight) {
            // With no borders, the original is returned without format conversion.
            if (leftBorderWidth == 0 && topBorderHeight == 0 && rightBorderWidth == 0 && bottomBorderHeight == 0)
                return oldBitmapSource;

            // Conversion to Pbgra32 is needed because WriteBgraPixel and the row copy below assume
            // 4-byte BGRA pixels. enlargementColor is premultiplied by its alpha to match this
            // premultiplied format.
            oldBitmapSource = ConvertPixelFormat(oldBitmapSource, PixelFormats.Pbgra32);
            enlargementColor = Color.FromArgb(enlargementColor.A, (byte)(enlargementColor.R * enlargementColor.A / 255),
                (byte)(enlargementColor.G * enlargementColor.A / 255), (byte)(enlargementColor.B * enlargementColor.A / 255));
            int bytesPerPixel = CalculateBytesPerPixel(oldBitmapSource);
            int oldWidth = oldBitmapSource.PixelWidth;
            int oldHeight = oldBitmapSource.PixelHeight;
            // This equals the stride CopyPixels uses for the full image, so row offsets in
            // oldPixelData are oldRow * oldStride.
            int oldStride = oldWidth * bytesPerPixel;
            int newWidth = oldWidth + leftBorderWidth + rightBorderWidth;
            int newHeight = oldHeight + topBorderHeight + bottomBorderHeight;
            int newStride = newWidth * bytesPerPixel;
            byte[] oldPixelData = CopyPixels(oldBitmapSource);
            byte[] newPixelData = new byte[newStride * newHeight];

            // Rows fully inside the top or bottom border are filled with the border colour. Every
            // other row gets left and right border fills plus one copied source row.
            for (int j = 0; j < newHeight; ++j) {
                // in vertical border rows
                if (j < topBorderHeight || j >= topBorderHeight + oldHeight) {
                    for (int i = 0; i < newWidth; ++i) {
                        int index = ConvertToIndex(i, j, 0, newStride, bytesPerPixel);
                        WriteBgraPixel(newPixelData, index, enlargementColor);
                    }
                }
                else {
                    // in horizontal border columns of vertical border rows
                    for (int i = 0; i < leftBorderWidth; ++i) {
                        int index = ConvertToIndex(i, j, 0, newStride, bytesPerPixel);
                        WriteBgraPixel(newPixelData, index, enlargementColor);
                    }

                    for (int i = leftBorderWidth + oldWidth; i < newWidth; ++i) {
                        int index = ConvertToIndex(i, j, 0, newStride, bytesPerPixel);
                        WriteBgraPixel(newPixelData, index, enlargementColor);
                    }

                    // in main body
                    int oldRow = j - topBorderHeight;
                    // The destination offset skips the left border. For example, with a 100-pixel
                    // left border at 4 bytes per pixel, the source row starts 400 bytes into the
                    // new row.
                    Array.Copy(oldPixelData, oldRow * oldStride,
                               newPixelData, j * newStride + leftBorderWidth * bytesPerPixel,
                               oldStride);
                }
            }

            BitmapSource enlargedBitmapSource = BitmapSource.Create(newWidth, newHeight,
                                                                    oldBitmapSource.DpiX, oldBitmapSource.DpiY,
                                                                    oldBitmapSource.Format,
                                                                    oldBitmapSource.Palette,
                                                                    newPixelData, newStride);

            return enlargedBitmapSource;
        }
    }
}
