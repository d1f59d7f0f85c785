using System;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Runtime.Serialization;

namespace Collage
{
    /// <summary>
    /// Represents a bitmap that allows for faster processing of non-image specific information.
    /// </summary>
    [Serializable]
    public class ProcessedBitmap : ISerializable
    {


        /// <summary>
        /// Hidden from the debugger display, as are the two layout values below it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]  
        public BitmapSource BitmapSource { get; set; }
        

        /// <summary>
        /// Gets or sets the number of bytes per pixel in <see cref="BitmapSource" />.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]  
        public int BytesPerPixel { get; protected set; }

        /// <summary>
        /// Gets or sets the stride of <see cref="BitmapSource" />.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]  
        public int Stride { get; protected set; }

        /// <summary>
        /// Gets or sets the ratio of device-independent units to pixels in the x dimension.
        /// </summary>
        public double DiuToPixelRatioX { get; set; }
        /// <summary>
        /// Ratio of device-independent units to pixels in the y dimension.
        /// </summary>
        public double DiuToPixelRatioY { get; set; }

        /// <summary>
        /// Gets or sets the left border width of this <see cref="ProcessedBitmap" />.
        /// </summary>
        public double LeftBorderWidth { get; set; }
        /// <summary>
        /// Remaining border sizes; they are serialized with the other layout values but never set
        /// here.
        /// </summary>
        public double TopBorderHeight { get; set; }
        public double RightBorderWidth { get; set; }
        public double BottomBorderHeight { get; set; }
        
        #region constructors* (3 constructors)
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessedBitmap" /> class.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source.</param>
        public ProcessedBitmap(BitmapSource bitmapSource)
        {
            this.BitmapSource = bitmapSource;

           
        }

        /// <summary>
        /// Deserialization restores only the numeric layout values; BitmapSource stays null until
        /// it is assigned again.
        /// </summary>
        public ProcessedBitmap(SerializationInfo info, StreamingContext context)
        {
            this.BottomBorderHeight = (double)info.GetValue("BottomBorderHeight", typeof(double));
            this.RightBorderWidth = (double)info.GetValue("RightBorderWidth", typeof(double));
            this.TopBorderHeight = (double)info.GetValue("TopBorderHeight", typeof(double));
            this.LeftBorderWidth = (double)info.GetValue("LeftBorderWidth", typeof(double));
            this.DiuToPixelRatioY = (double)info.GetValue("DiuToPixelRatioY", typeof(double));
            this.DiuToPixelRatioX = (double)info.GetValue("DiuToPixelRatioX", typeof(double));
            // Reads LeftBorderWidth a second time, with the same result as the read above.
            this.LeftBorderWidth = (double)info.GetValue("LeftBorderWidth", typeof(double));
            this.Stride = (int)info.GetValue("Stride", typeof(int));
            this.BytesPerPixel = (int)info.GetValue("BytesPerPixel", typeof(int));
           
        }
        #endregion constructors

        #region methods* (7 methods)

       

        



        /// <summary>
        /// Initializes the processed bitmap to contain the <see cref="BitmapSource" /> passed into its constructor.
        /// </summary>
        public virtual void InitializeBitmap()
        {
           
            // Converts to the standard Pbgra32 format first, so the stride and bytes-per-pixel
            // computed below describe the converted bitmap.
            this.BitmapSource = BitmapUtility.ConvertPixelFormat(this.BitmapSource, StandardPixelFormat);
            // Freezes the bitmap when possible so other threads can read it.
            if (this.BitmapSource.CanFreeze && !this.BitmapSource.IsFrozen) this.BitmapSource.Freeze();
        

            //// Update the primitive component properties to match our particular BitmapSource.
            this.BytesPerPixel = BitmapUtility.CalculateBytesPerPixel(this.BitmapSource);
            this.Stride = BitmapUtility.CalculateStride(this.BitmapSource);
            this.DiuToPixelRatioX = BitmapUtility.CalculateDiuToPixelRatioX(this.BitmapSource);
            this.DiuToPixelRatioY = BitmapUtility.CalculateDiuToPixelRatioY(this.BitmapSource);
        }

        /// <summary>
        /// Gets the pixel at the specified coordinates.
        /// </summary>
        /// <param name="xCoordinate">The x coordinate of the pixel.</param>
        /// <param name="yCoordinate">The y coordinate of the pixel.</param>
        public virtual Color GetPixel(int xCoordinate, int yCoordinate)
        {
            // Copies a single 1x1 region, so each call makes its own pixel copy.
            Int32Rect pixelRect = new Int32Rect(xCoordinate, yCoordinate, 1, 1);

            byte[] data = BitmapUtility.CopyPixels(this.BitmapSource, pixelRect);

            // Reads the pixel as BGRA at offset 0, which relies on the bitmap having been
            // converted to the standard format by InitializeBitmap.
            Color color = BitmapUtility.ReadBgraPixel(data, 0);

            return color;
        }

        /// <summary>
        /// Sets the color of the pixel at the specified coordinates to the specified color.
        /// </summary>
        /// <param name="xCoordinate">The x coordinate of the pixel.</param>
        /// <param name="yCoordinate">The y coordinate of the pixel.</param>
        /// <param name="color">The color to set.</param>
        public virtual void SetPixel(int xCoordinate, int yCoordinate, Color color)
        {
            // The base class is read-only; any call here throws.
            throw new NotSupportedException("The " + typeof(ProcessedBitmap).FullName + " base class does not support pixel-level modifications.");
        }        


        /// <summary>
        /// Commits all changes to the bitmap recorded since the most recent call to this method.
        /// </summary>
        public virtual void CommitChanges()
        {

        }

        /// <summary>
        /// Gets the lightness of the pixel at the specified coordinates.
        /// </summary>
        /// <param name="xCoordinate">The x coordinate of the pixel.</param>
        /// <param name="yCoordinate">The y coordinate of the pixel.</param>
        public virtual int GetLightness(int xCoordinate, int yCoordinate)
        {
            Color color = this.GetPixel(xCoordinate, yCoordinate);

            int comparison = Math.Min(Math.Min(color.B, color.G), color.R);
            int comparison2 = Math.Max(Math.Max(color.B, color.G), color.R);

            // HSL lightness on a 0 to 255 scale: for R=200, G=100, B=50 the result is (200+50)/2 =
            // 125, with integer division discarding any half.
            return (comparison2 + comparison) / 2;
        }


        /// <summary>
        /// Writes the keys the serialization constructor reads back; BitmapSource is not written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("BottomBorderHeight", this.BottomBorderHeight);
            info.AddValue("RightBorderWidth", this.RightBorderWidth);
            info.AddValue("TopBorderHeight", this.TopBorderHeight);
            info.AddValue("LeftBorderWidth", this.LeftBorderWidth);
            info.AddValue("DiuToPixelRatioY", this.DiuToPixelRatioY);
            info.AddValue("DiuToPixelRatioX", this.DiuToPixelRatioX);
            info.AddValue("Stride", this.Stride);
            info.AddValue("BytesPerPixel",this.BytesPerPixel);

        }

        #endregion methods

        #region fields

        /// <summary>
        /// A constant of the standard pixel format for use with this bitmap.
        /// </summary>
        public static readonly PixelFormat StandardPixelFormat = PixelFormats.Pbgra32;

        #endregion fields
    }
}
