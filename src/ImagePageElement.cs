/*
 * A page element that shows a bitmap as a WPF Image child, sized to the bitmap's width and height,
 * with a navy hairline border drawn on every render whether or not the adorner is shown. Only
 * Width and Height are written to serialization and read back; the bitmap, Image and URI are not.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Windows.Ink;

namespace Collage
{
    [Serializable]
    public class ImagePageElement : PageElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BitmapSource bitmapSource;
        public Uri sourceuri;
        public Image IM;
        public static Pen RectangleBorderPen = new Pen(new SolidColorBrush(Colors.Navy), 1.5);

		public ImagePageElement()
			: this(null, null)
        {
        }

        /// <summary>
        /// With a null bitmap nothing is built, which is the path the parameterless constructor
        /// takes. With a bitmap, pageComposite must be non-null, since its URI and updatecheck are
        /// used.
        /// </summary>
        public ImagePageElement(PageComposite pageComposite, BitmapSource bitmapSource) : base(pageComposite)
        {

            if (bitmapSource != null)
            {
                this.bitmapSource = bitmapSource;
                Width = bitmapSource.Width;
                Height = bitmapSource.Height;

                Image myImage = new Image();
                myImage.Source = bitmapSource;
                // The URI points at the composite's own source file under the data path's Images
                // folder, not at the bitmap.
                Uri sourceUri = new Uri(App.DataPath + @"\Images\" + pageComposite.PageSourceUri.ToString());
                sourceuri = sourceUri;
                IM = myImage;
                AddChild(myImage);

                this.ResizingAdorner = new ResizingAdorner(this, true);
                pageComposite.updatecheck = true;
            }
        }

		public ImagePageElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Width = (double)info.GetValue("this.Width", typeof(double));
			Height = (double)info.GetValue("this.Height", typeof(double));
			base.GetObjectData(info, context);
		}

        protected override void OnRender(DrawingContext drawingContext)
        {
			// Creates hairline rectangle around the element
			// This is displayed regardless of whether adorner is shown
			base.OnRender(drawingContext);
            // The border covers the DesiredSize from the origin, so it follows the element's
            // measured size rather than the bitmap's.
            drawingContext.DrawRectangle(null, RectangleBorderPen, new Rect(DesiredSize));
        }

		public override PageElement Clone()
		{
			// The clone gets the same BitmapSource object and composite, plus its own Image and
			// resizing adorner through the constructor.
			ImagePageElement clone = new ImagePageElement(PageComposite, bitmapSource);
			return clone;
		}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys must match the ones read by the serialization constructor.
            info.AddValue("this.Width", Width);
            info.AddValue("this.Height", Height);
        }
    }
}
