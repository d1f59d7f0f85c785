/*
 * Turns a dragged rectangle into a picture element. The base class draws the rectangle made by
 * CreateRectangle and then calls CompleteInteraction. That method cuts the area out of the page's
 * background bitmap, optionally tints it toward the chosen colour, places it as an
 * ImagePageElement, saves it as a JPEG under App.DataPath's Images folder and logs the selection.
 * The background and colour settings are read from the primary viewer's selector, so
 * CompleteInteraction first copies the background check box between the two viewers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;

namespace Collage
{
    /// <summary>
    /// Interaction logic for RectangleSelector.xaml
    /// </summary>
    public partial class RectangleSelector : RectangleInteractionEnabler
    {
        public static int threshold = 20;

        private Canvas pageElementCanvas;

        /// <summary>
        /// The canvas containing the page elements of the current page.
        /// </summary>
        public Canvas PageElementCanvas
        {
            get { return pageElementCanvas; }
            protected set { pageElementCanvas = value; }
        }

        public RectangleSelector()
            : this(null)
        {
        }

        public RectangleSelector(PageViewer pageViewer)
            : base(pageViewer)
        {
            InitializeComponent();
        }

        public override CanvasInteractionMode AssociatedMode
        {
            get { return CanvasInteractionMode.RectangleSelection; }
        }

        /// <summary>
        /// The URI of the 16x16 graphic image to be displayed on the
        /// button associated with this mouse mode/interaction enabler
        /// object.
        /// </summary>
        public override string IconImageFileName
        {
            get { return "AlignTableCellMiddleCenterHS.png"; }
        }

        protected override Rectangle CreateRectangle()
        {
            Rectangle rect = new Rectangle();
            // The preview is filled only when the background option is on, at 0.55 opacity, and is
            // transparent otherwise; it uses the same border pen as image elements either way.
            if (MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked == true)
            {
                rect.Fill = MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundColorSelector.SelectedColorBrush;
                rect.Opacity = 0.55;
            }
            else
                rect.Fill = Brushes.Transparent;

            rect.Stroke = ImagePageElement.RectangleBorderPen.Brush;
            rect.StrokeThickness = ImagePageElement.RectangleBorderPen.Thickness;

            return rect;
        }

        /// <summary>
        /// A primary viewport narrower than 50 units makes the secondary viewer's background box
        /// the one copied; otherwise the primary's box is copied to the secondary. ColorBackground
        /// reads only the primary's box, which is why the copy happens before it runs.
        /// </summary>
        protected override void CompleteInteraction(Rectangle ActiveRectangle, double Left, double Top, double Right, double Bottom)
        {
            // synchronize the background checkbox of both selectors
            if (MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ViewportWidth < 50)
            {
                if (MainWindow.Current.SecondaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked == true)
                    MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked = true;
                else
                    MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked = false;
            }
            else
            {
                if (MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked == true)
                    MainWindow.Current.SecondaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked = true;
                else
                    MainWindow.Current.SecondaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked = false;
            }

            // Right and Bottom must not be less than Left and Top, since Rect rejects negative
            // sizes: Left 10, Top 20, Right 110, Bottom 70 give a 100 x 50 area.
            Rect rect = new Rect(Left, Top, Right - Left, Bottom - Top);

            // Only the page's background bitmap is cut; page elements and ink over it are not part
            // of the picture.
            BitmapSource selection = this.PageViewer.DisplayedPageComposite.BackgroundBitmap.BitmapSource;

            BitmapSource ret = BitmapUtility.CopySelection(selection, rect);

            ColorBackground(ref ret);

            this.PageViewer.ZoomCanvas.Children.Remove(ActiveRectangle);

            ImagePageElement imgPageElement = new ImagePageElement(this.PageViewer.DisplayedPageComposite, ret);

            // Width plus Height below 18, for example 5 x 10, keeps the element off the page, yet
            // the JPEG below is still written and the log entry still made.
            if (imgPageElement.Height + imgPageElement.Width >= 18)
            {
                imgPageElement.left = Left;
                imgPageElement.top = Top;
                imgPageElement.right = Right;
                imgPageElement.bottom = Bottom;

                this.PageViewer.DisplayedPageComposite.AddPageElement(imgPageElement, Left, Top, true);
            }

            // Create placeholder filename for JPEG file we'll create for this page element: its
            // area and a GUID, so two selections of the same area get files of their own.
            string size = imgPageElement.Width * imgPageElement.Height + "-" + Guid.NewGuid().ToString("N");

            // For a 100 x 50 element the name is 5000, a dash and 32 hex digits of the GUID, with
            // .jpeg added below.
            JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();

            jpegEncoder.Frames.Add(BitmapFrame.Create(ret));

            // create jpeg file
            using (FileStream fileStream = new FileStream(App.DataPath + "\\Images\\" + size + ".jpeg", FileMode.Create, FileAccess.Write))
            {
                jpegEncoder.Save(fileStream);
            }

            // Set page element's URI so that the system knows where to find/store the image:
            imgPageElement.pageElemenURI = new Uri(App.DataPath + "\\Images\\" + size + ".jpeg", UriKind.Relative);
            // this is to check if the composite for each canvas is set to a proper value
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                Canvas.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001); // 10001 is for image element; rectangle is at 10000
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                Canvas.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001); // 10001 is for image element; rectangle is at 10000

            // Logger output for rectangle selections:
            string strDate = System.DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            // The logged colour is the primary selector's, even when the background option is off;
            // NRectSelectAdd counts each completed selection, including ones too small to be
            // added.
            string ColorSelected = MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundColorSelector.SelectedColor.ToString();
            MainWindow.Logger.NRectSelectAdd++;
            string OutputString = strDate + " - " + "RectangleSelector Added: " + ColorSelected;
            MainWindow.Logger.LogStream.WriteLine(OutputString);
        }

        /// <summary>
        /// Tints the bitmap toward the selected colour when the primary background box is checked,
        /// blending every channel, alpha included, by a weight r taken from the pixel's lightness.
        /// Below 150, r is lightness/255, so lightness 100 gives r = 0.39, and a blue of 200
        /// blended with a blue of 0 becomes 121. From 150 up, r is fixed at 155/255 = 0.61. Darker
        /// pixels keep more of their own colour, and the byte cast truncates.
        /// </summary>
        public void ColorBackground(ref BitmapSource bitmapSource)
        {
            if (MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundCheckBox.IsChecked == false)
                return;

            // The colour comes from this selector unless the mouse is over either viewer, in which
            // case the primary's is used.
            Color w = BackgroundColorSelector.SelectedColor;
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver || MainWindow.Current.PrimaryPageViewer.IsMouseOver)
            {
                w = MainWindow.Current.PrimaryPageViewer.RectangleSelector.BackgroundColorSelector.SelectedColor;
            }
            ArrayedBitmap ab = new ArrayedBitmap(bitmapSource);
            ab.InitializeBitmap();

            for (int i = 0; i < ab.BitmapSource.PixelWidth; i++)
            {
                for (int j = 0; j < ab.BitmapSource.PixelHeight; j++)
                {
                    Color c = ab.GetPixel(i, j);

                    int l = ab.GetLightness(i, j);
                    double r;
                    if (l < 150)
                    {
                        r = ((double)(Math.Max(0, l))) / 255;
                    }
                    else
                    {
                        l = 255;
                        r = ((double)(Math.Max(0, l - 100))) / 255;
                    }
                    double r1 = 1 - r;
                    c.B = (byte)(r1 * c.B + r * w.B);
                    c.G = (byte)(r1 * c.G + r * w.G);
                    c.R = (byte)(r1 * c.R + r * w.R);
                    c.A = (byte)(r1 * c.A + r * w.A);
                    ab.SetPixel(i, j, c);
                }
            }
            ab.CommitChanges();
            bitmapSource = ab.BitmapSource;
        }

        private void PreviewMouseLeftButtonUp_Click(object sender, MouseButtonEventArgs e)
        {
            // A primary viewer without a page has nothing to dim, as elsewhere in this class.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite == null)
                return;
            SolidColorBrush brush2 = new SolidColorBrush(Colors.MidnightBlue);
            brush2.Opacity = 0.8;
            // When DimmingCheckBox reads checked, an existing canvas background is made fully
            // transparent. Otherwise the canvas is dimmed with a 0.8-opacity brush when the page
            // holds any image element and the selection is not a rectangle element.
            if (DimmingCheckBox.IsChecked == true)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background != null)
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background.Opacity = 0;
            }
            else
            {
                foreach (PageElement pageElement in MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElements)
                {
                    if (pageElement is ImagePageElement)
                    {
                        if (!(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is RectanglePageElement))
                        {
                            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background = brush2;
                        }
                    }
                }

            }
        }
    }
}
