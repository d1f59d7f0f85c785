using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Collage
{
    /// <summary>
    /// This class provides a layer of abstraction between the display and memory representation.
    /// If the memory representation of a BitmapSource is not Bgr32, it will not be possible to
    /// modify the pixels directly.
    /// </summary>
    public class ArrayedBitmap : ProcessedBitmap
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public byte[] PixelData { get; protected set; }

        public ArrayedBitmap(BitmapSource bitmapSource)
            : base(bitmapSource)
        {
        }

        /// <summary>
        /// The parameterless form always recopies the pixels, discarding any uncommitted edits in
        /// PixelData.
        /// </summary>
        public override void InitializeBitmap()
        {
            InitializeBitmap(true);
        }

        /// <summary>
        /// Loads the underlying BitmapSource and converts/copies the pixel data if necessary.
        /// </summary>
        /// <param name="initializePixelData">
        /// If the underlying pixel data is already initialized, this may be set to false to prevent overwriting.
        /// Should only be set to false when classes inherit from this class and access pixel data elsewhere.
        /// </param>
        public virtual void InitializeBitmap(bool initializePixelData)
        {
            base.InitializeBitmap();

            // need to do conversion first
            // else no access to underlying pixels..
            if (initializePixelData)
            {
                // Copied after base.InitializeBitmap so the array holds the pixels in the format
                // set up there.
                PixelData = BitmapUtility.CopyPixels(this.BitmapSource);
            }
        }

        #region SetPixel / GetPixel

        public override Color GetPixel(int xCoordinate, int yCoordinate)
        {
            // Channel 0 gives the index of the pixel's first byte, and the helper reads the
            // channels from there.
            Color pixel = BitmapUtility.ReadBgraPixel(this.PixelData, this.ConvertToIndex(xCoordinate, yCoordinate, 0));
            return pixel;
        }

        /// <summary>
        /// Edits go to PixelData only; the displayed BitmapSource changes on CommitChanges.
        /// </summary>
        public override void SetPixel(int xCoordinate, int yCoordinate, Color color)
        {
            BitmapUtility.WriteBgraPixel(this.PixelData, this.ConvertToIndex(xCoordinate, yCoordinate, 0), color);
        }

        /// <summary>
        /// Rebuilds BitmapSource from PixelData in StandardPixelFormat at the current Stride and
        /// size. PixelData must hold at least Stride * PixelHeight bytes, or BitmapSource.Create
        /// throws.
        /// </summary>
        public override void CommitChanges()
        {
            BitmapSource = BitmapSource.Create(BitmapSource.PixelWidth, BitmapSource.PixelHeight, BitmapSource.DpiX, BitmapSource.DpiY, ProcessedBitmap.StandardPixelFormat, BitmapSource.Palette, PixelData, Stride);
            InitializeBitmap(false); // false keeps the pixel array that was just committed
        }

        #endregion

        #region ConvertToIndex

        /// <summary>
        /// Since our pixel data was copied to an array, we interpret it in much the same way that it was
        /// laid out in video memory. Named "Stride" after the parameter of the same name in the BitmapSource class.
        /// From http://msdn.microsoft.com/en-us/library/system.windows.media.imaging.bitmapsource.aspx#remarks
        /// In this context, the stride is the number of bytes in a row of pixels in the interpreted image 
        /// (width of the image multiplied by the number of bytes per pixel).
        /// The stride has to be a multiple of 4, since memory and processors are optimized for multiples of 4.
        /// If this value is not provided, it will be calculated from the DPI, pixel width and format.
        /// </summary>
        /// 
        /// Visual explanation = [__________][__________][__________][]
        /// Each [] represents a byte.
        /// Every grouping from [] to [] represents a specific channel.
        /// Every grouping of [ ]s represents a single pixel. (and also a multiple of 4)
        /// Since we enforce all BitmapSources to be Bgr32, there will be no empty space on 
        /// that last grouping.
        /// Similar to coordinate representation, it is multiplied to gain a better understanding.
        /// Stride * yCoordinate + xCoordinate * BytesPerPixel + colorChannel                          
        /// I think xCoordinate used to refer to x and yCoordinate used to refer to y. However, this is
        /// an image. The "normal" translation of x and y does not hold here. 
        /// | y -axis
        /// - x -axis
        /// Given the above translation, the picture can be described as 90 rotate coordinate system
        /// relative to the original coordinate system. This is due to how we fill in pixels.
        /// <param name="xCoordinate">X - Coordinate</param>
        /// <param name="yCoordinate">Y - Coordinate</param>
        /// <param name="colorChannel">Color Channel (e.g. Alpha, Red, Green, Blue)</param>
        /// <returns>A valid index to our pixel data array.</returns>
        protected virtual int ConvertToIndex(int xCoordinate, int yCoordinate, int colorChannel)
        {
            // Index = Stride * y + x * BytesPerPixel + channel. With a stride of 400 (100 pixels
            // at 4 bytes each), x 3, y 2 and channel 0 give 800 + 12 = 812.
            return BitmapUtility.ConvertToIndex(xCoordinate, yCoordinate, colorChannel, this.Stride, this.BytesPerPixel);
        }

        #endregion
    }
}
