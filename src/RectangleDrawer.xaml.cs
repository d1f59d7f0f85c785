/*
 * Turns a dragged rectangle into a coloured rectangle page element and keeps that colour in step
 * with a colour selector. CreateRectangle supplies the shape for a drag. CompleteInteraction
 * receives it with its bounds, adds the finished element to the displayed page, raises both
 * viewers' element canvases and writes a log line. Changing the selected colour in
 * rectangle-drawing mode recolours the selected drawn rectangle in the primary and the secondary
 * viewer. Colours are mostly read from the primary viewer's drawer, so rectangles drawn in either
 * viewer normally take the primary's selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Media3D;
using System.Globalization;

namespace Collage
{
    /// <summary>
    /// Interaction logic for RectangleDrawer.xaml
    /// </summary>
    public partial class RectangleDrawer : RectangleInteractionEnabler
    {
        /// <summary>
        /// Null when no page is displayed, so callers must check before use.
        /// </summary>
        protected InkCanvas InkCanvas
        {
            get
            {
                return (this.DisplayedPageComposite != null ? this.DisplayedPageComposite.InkCanvas : null);
            }
        }

        /// <summary>
        /// Null when no page is displayed, like InkCanvas.
        /// </summary>
        protected InkCanvasCommandStack InkCanvasCommandStack
        {
            get
            {
                return (this.DisplayedPageComposite != null ? this.DisplayedPageComposite.InkCanvasCommandStack : null);
            }
        }

        protected InkCanvasEditingMode EditingMode { get; private set; }

        public RectangleDrawer()
            : this(null)
        {
        }

        public RectangleDrawer(PageViewer pageViewer)
            : base(pageViewer)
        {
            InitializeComponent();

            // Each drawer subscribes to its own selector once, at construction.
            this.FillColorSelector.SelectedColorChanged +=
                new EventHandler<ColorChangedEventArgs>(FillColorSelector_SelectedColorChanged);
        }

        /// <summary>
        /// Acts only while the primary viewer is in rectangle-drawing mode. In each viewer, a
        /// selected RectanglePageElement whose Type is "RectangleDraw" gets the new brush and the
        /// colour, stored both whole and as separate A, R, G and B bytes. Other element types are
        /// left alone.
        /// </summary>
        private void FillColorSelector_SelectedColorChanged(object sender, ColorChangedEventArgs e)
        {
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing)
            {
                RectanglePageElement rec;
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is RectanglePageElement)
                {
                    rec = (RectanglePageElement) MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement;
                    if ("RectangleDraw".Equals(rec.Type))
                    {
                        rec.rectangle.Fill = this.FillColorSelector.SelectedColorBrush;
                        // The primary element takes its stored colour from the primary viewer's
                        // drawer, while the secondary element below uses this drawer's selector.
                        rec.ElementColour = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor;
                        rec.ElementColourA = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.A;
                        rec.ElementColourR = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.R;
                        rec.ElementColourG = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.G;
                        rec.ElementColourB = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.B;
                    }
                }
                // A secondary viewer without a page has no selection.
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite?.SelectedPageElement is RectanglePageElement)
                {
                 rec = (RectanglePageElement)MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement;
                 if ("RectangleDraw".Equals(rec.Type))
                 {
                     rec.rectangle.Fill = this.FillColorSelector.SelectedColorBrush;
                     rec.ElementColour = this.FillColorSelector.SelectedColor;
                     rec.ElementColourA = this.FillColorSelector.SelectedColor.A;
                     rec.ElementColourR = this.FillColorSelector.SelectedColor.R;
                     rec.ElementColourG = this.FillColorSelector.SelectedColor.G;
                     rec.ElementColourB = this.FillColorSelector.SelectedColor.B;
                 }
                }
            }
        }

        public override CanvasInteractionMode AssociatedMode
        {
            get { return CanvasInteractionMode.RectangleDrawing; }
        }

        public override string IconImageFileName
        {
            get { return "Rect.png"; }
        }

        protected override Rectangle CreateRectangle()
        {
            Rectangle rectangle = new Rectangle();
            
            rectangle.Fill = this.FillColorSelector.SelectedColorBrush;
            // While the pointer is over either viewer, the primary viewer's selector overrides
            // this drawer's. Rectangles drawn in the secondary viewer therefore also use the
            // primary colour.
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver || MainWindow.Current.PrimaryPageViewer.IsMouseOver)
            {
                rectangle.Fill = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColorBrush;
            }
            return rectangle;
        }

        protected override void CompleteInteraction(Rectangle ActiveRectangle, double Left, double Top, double Right, double Bottom)
        {

            // The stored colour comes from the primary drawer whichever viewer the drag was in.
            PageElement el = new RectanglePageElement(this.PageViewer.DisplayedPageComposite, ActiveRectangle);
            el.ElementColour = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor;
            el.ElementColourA = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.A;
            el.ElementColourR = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.R;
            el.ElementColourG = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.G;
            el.ElementColourB = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColor.B;
            // Elements whose height plus width is under 18 are discarded, so a click or tiny drag
            // adds nothing. For example, 10 by 5 sums to 15 and is dropped, while 10 by 8 sums to
            // 18 and is added.
            if (el.Height + el.Width >= 18)
            {
               el.left = Left;
                 el.top = Top;
                this.PageViewer.DisplayedPageComposite.AddPageElement(el, Left, Top, true);
            }


            // Both viewers' element canvases are raised to z-index 10001 after every completed
            // drag, whether or not an element was added.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);


            // The counter and log line are written even when the rectangle was too small to add.
            // Invariant culture keeps the '/' and ':' separators in the timestamp fixed.
            string Datetime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
            string fillColor = MainWindow.Current.PrimaryPageViewer.RectangleDrawer.FillColorSelector.SelectedColorBrush.Color.ToString();

            MainWindow.Logger.NRectDrawAdd++;
            string logwrite = Datetime + " - RectangleDrawer Added: " + fillColor;
            MainWindow.Logger.LogStream.WriteLine(logwrite);
        }
    }
}
