/*
 * Controls the zoom and scroll position of the page shown in a PageViewer through a slider.
 * Activating a loaded page either fits a never-zoomed page to the viewer width or restores its
 * saved scale, slider maximum and scroll offsets. Deactivating saves the offsets and resets the
 * transform. Each slider change writes the page's ScaleTransform, which is also the zoom canvas's
 * layout transform, and rescrolls so the viewport centre stays put. Changes made during activation
 * are not logged and keep the stored fit offsets, while user changes are logged and clear them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Collage
{
    /// <summary>
    /// Interaction logic for ZoomController.xaml
    /// </summary>
    public partial class ZoomController : InteractionEnabler
    {
        /// <summary>
        /// Lowest zoom a first fit may choose when the viewer is at most ThresholdPageViewerWidth
        /// wide. Wider viewers fit with no lower limit.
        /// </summary>
        public static double MinimumInitialZoomFactor = 0.6;
        public static double ThresholdPageViewerWidth = 300.0;

        /// <summary>
        /// Slider maximum for a new page, and for a restored page that has none stored. A fit
        /// replaces it with three times the fitted zoom.
        /// </summary>
        private const double MaxZoom = 6.0; //maximum zoom factor
        /// <summary>
        /// Slider value set for a new page just before the first fit, which normally replaces it.
        /// </summary>
        private const double InitialZoomValue = 2.0;

        /// <summary>
        /// Set while a loaded page is activated, so the zoom that comes from restoring or fitting a
        /// page is neither logged as user zooming nor moves away from the stored fit offset.
        /// </summary>
        private bool PageLoaded = false;

        public ZoomController()
            : this(null)
        {
        }

        public ZoomController(PageViewer pageViewer)
            : base(pageViewer)
        {
            InitializeComponent();

            this.MouseEnter += new System.Windows.Input.MouseEventHandler(ZoomController_MouseEnter);
            this.MouseLeave += new System.Windows.Input.MouseEventHandler(ZoomController_MouseLeave);
            this.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(ZoomController_MouseWheel);
            // Dimmed until the pointer enters the control. The enter and leave handlers switch
            // between 1.0 and this value.
            this.Opacity = 0.40;
        }

        private void ZoomController_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Each wheel event moves the zoom by 0.2 whatever the size of Delta. The slider's
            // ValueChanged handler then applies the change.
            if (e.Delta > 0)
            {
                ZoomSlider.Value += 0.2;
            }
            else
            {
                ZoomSlider.Value -= 0.2;
            }

        }

        protected override void ActivatePageComposite(PageComposite pageComposite)
        {
            base.ActivatePageComposite(pageComposite);

            // Page canvas size changes go to UpdateZoomCanvas, so the zoom canvas keeps the page
            // size.
            pageComposite.PageCanvas.SizeChanged += new SizeChangedEventHandler(PageCanvas_SizeChanged);

            UpdateZoomCanvas();
        }

        protected override void DeactivatePageComposite(PageComposite pageComposite)
        {
            base.DeactivatePageComposite(pageComposite);

            // Removing a newly created delegate works because delegates for the same target and
            // method compare equal.
            pageComposite.PageCanvas.SizeChanged -= new SizeChangedEventHandler(PageCanvas_SizeChanged);
        }

        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.ActivateLoadedPageComposite(pageComposite);
            // Raised before any slider change here, so the ValueChanged handler treats all of them
            // as restoring rather than user zoom. It is lowered at the end of this method.
            PageLoaded = true;
            UpdateZoomCanvas();

            bool ZoomInitialized = false;
            // No ScaleTransform means the page has never been zoomed. The transform is created
            // before the slider is set because the ValueChanged handler writes to it.
            if (pageComposite.ScaleTransform == null)
            {
                pageComposite.ScaleTransform = new System.Windows.Media.ScaleTransform(1.0, 1.0);
                ZoomSlider.Value = InitialZoomValue;
                ZoomSlider.Maximum = MaxZoom;
            }
            else
            {
                ZoomInitialized = true;
            }
            // Sharing the page's transform object means later writes to ScaleX and ScaleY rescale
            // the canvas without reassigning LayoutTransform.
            this.PageViewer.ZoomCanvas.LayoutTransform = pageComposite.ScaleTransform;

            if (!ZoomInitialized)
            {
                // A 250-wide viewer fits with a floor of 0.6, so a fit that would give 0.3 gives
                // 0.6 instead. A 400-wide viewer takes the fit as it is.
                double minimumInitialZoomFactor = (this.PageViewer.ActualWidth > ThresholdPageViewerWidth) ? 0 : MinimumInitialZoomFactor;
                FitPage(Orientation.Horizontal, minimumInitialZoomFactor);
            }
            else
            {
                ZoomSlider.Value = pageComposite.ScaleTransform.ScaleX;

                // A stored maximum of 0 means none was saved, so the default is used and stored on
                // the page.
                if (pageComposite.zoomMaximum == 0)
                {
                    ZoomSlider.Maximum = MaxZoom;
                    pageComposite.zoomMaximum = ZoomSlider.Maximum;
                }
                else
                    ZoomSlider.Maximum = pageComposite.zoomMaximum;

                // A stored fit offset of 0 means the user zoomed after the fit, which clears it,
                // or the fit scrolled to 0. In that case the scroll position saved at deactivation
                // is used.
                if (DisplayedPageComposite.csvhorizontaloffset == 0)
                {

                    this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(pageComposite.HorizontalScrollOffset);
                }
                else
                    this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(Math.Max(DisplayedPageComposite.csvhorizontaloffset, 0));

                if (DisplayedPageComposite.csvverticaloffset == 0)
                {
                    this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(pageComposite.VerticalScrollOffset);
                }
                else
                    this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(Math.Max(DisplayedPageComposite.csvverticaloffset, 0));
            }
            PageLoaded = false;
        }

        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.DeactivateLoadedPageComposite(pageComposite);
            // Detaches the shared transform so the next page's can take its place. The scroll
            // position is saved before being zeroed, so returning to this page restores it.
            this.PageViewer.ZoomCanvas.LayoutTransform = Transform.Identity;
            pageComposite.VerticalScrollOffset = this.PageViewer.ContentScrollViewer.VerticalOffset;
            pageComposite.HorizontalScrollOffset = this.PageViewer.ContentScrollViewer.HorizontalOffset;
            this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(0);
            this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(0);
        }

        public void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Nothing happens unless a page is displayed and loaded.
            if (DisplayedPageComposite != null)
            {
                if (DisplayedPageComposite.IsLoaded)
                {
                    // Applies the new value to both axes and records the scales and the previous
                    // value on the page.
                    ScaleTransform ZoomScaleTransform = DisplayedPageComposite.ScaleTransform;
                    ZoomScaleTransform.ScaleX = e.NewValue;
                    ZoomScaleTransform.ScaleY = e.NewValue;
                    DisplayedPageComposite.scaleXvalue = ZoomScaleTransform.ScaleX;
                    DisplayedPageComposite.scaleYvalue = ZoomScaleTransform.ScaleY;
                    DisplayedPageComposite.previousZoomFactor = e.OldValue;

                    double csvHOriginalOffset = this.PageViewer.ContentScrollViewer.HorizontalOffset;
                    double csvVOriginalOffset = this.PageViewer.ContentScrollViewer.VerticalOffset;
                    double viewportWidth = this.PageViewer.ContentScrollViewer.ViewportWidth;
                    double viewportHeight = this.PageViewer.ContentScrollViewer.ViewportHeight;
                    // Zooming from 1 to 2 with offset 100 and viewport width 400 gives a ratio of
                    // 2 and a scaled viewport width of 200. The new offset is (100 + 100) * 2 =
                    // 400. Content at 300 that sat at the centre is now at 600, which again lies
                    // 200 from the left edge.
                    double relOldZoomFactor = e.NewValue / e.OldValue;
                    double viewportWidthAtScale = viewportWidth / relOldZoomFactor;
                    double viewPortHeightAtScale = viewportHeight / relOldZoomFactor;
                    double csvHOffsetScaled = (csvHOriginalOffset + (viewportWidth - viewportWidthAtScale) / 2) * relOldZoomFactor;
                    double csvVOffsetScaled = (csvVOriginalOffset + (viewportHeight - viewPortHeightAtScale) / 2) * relOldZoomFactor;
                    // Negative offsets are clamped to 0. The scroll viewer limits the upper end to
                    // its extent itself.
                    this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(Math.Max(csvHOffsetScaled, 0));

                    // While a page is activated after a fit, the stored fit offset replaces the
                    // centred offset and is refreshed with the clamped value the scroll viewer
                    // actually accepted, once a layout pass has applied the scroll. A user zoom
                    // keeps the centre and drops the stored offset.
                    if (PageLoaded && !(DisplayedPageComposite.csvhorizontaloffset == 0))
                    {
                        this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(Math.Max(DisplayedPageComposite.csvhorizontaloffset, 0));
                        this.PageViewer.ContentScrollViewer.UpdateLayout();
                        DisplayedPageComposite.csvhorizontaloffset = this.PageViewer.ContentScrollViewer.HorizontalOffset;
                    }

                    this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(Math.Max(csvVOffsetScaled, 0));


                    if (PageLoaded && !(DisplayedPageComposite.csvverticaloffset == 0))
                    {
                        this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(Math.Max(DisplayedPageComposite.csvverticaloffset, 0));
                        this.PageViewer.ContentScrollViewer.UpdateLayout();
                        DisplayedPageComposite.csvverticaloffset = this.PageViewer.ContentScrollViewer.VerticalOffset;
                    }

                    string Datetime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
                    string logwrite;

                    // A user zoom clears both stored fit offsets, so the next activation restores
                    // the deactivation scroll position instead. An unchanged value logs nothing.
                    if (!PageLoaded)
                    {
                        DisplayedPageComposite.csvhorizontaloffset = 0;
                        DisplayedPageComposite.csvverticaloffset = 0;
                        if (e.NewValue > e.OldValue)
                        {
                            logwrite = Datetime + " - Zoom Up ";
                            MainWindow.Logger.NZoomUp++;
                            MainWindow.Logger.LogStream.WriteLine(logwrite);
                        }
                        else if (e.NewValue < e.OldValue)
                        {
                            logwrite = Datetime + " - Zoom Down ";
                            MainWindow.Logger.NZoomDown++;
                            MainWindow.Logger.LogStream.WriteLine(logwrite);
                        }
                    }
                }
            }
        }

        public void ZoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            // LargeChange comes from the slider's settings, so a button step can differ from the
            // 0.2 wheel step.
            ZoomSlider.Value -= ZoomSlider.LargeChange;
        }

        public void ZoomInButton_Click(object sender, RoutedEventArgs e)
        {
            ZoomSlider.Value += ZoomSlider.LargeChange;
        }

        public void FitHorizontalButton_Click(object sender, RoutedEventArgs e)
        {
            FitPage(Orientation.Horizontal);
        }

        public void FitVerticalButton_Click(object sender, RoutedEventArgs e)
        {
            FitPage(Orientation.Vertical);
        }

        public void RestoreOriginalSizeButton_Click(object sender, RoutedEventArgs e)
        {
            // Scale 1 shows the page at its natural size. The ValueChanged handler keeps the
            // centre in place.
            ZoomSlider.Value = 1.0;
        }

        //---- Controller event handlers ------------------------------------------

        private void PageCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateZoomCanvas();
        }

        public void ZoomController_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Opacity = 0.40;
        }

        public void ZoomController_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Opacity = 1.0;
        }

        /// <summary>
        /// Sets the zoom level so that the gallery is as large as the viewport, 
        /// depending on the ratio between the gallery  and the viewport.
        /// </summary>
        public void FitPageSize(System.Windows.Controls.Orientation orientation)
        {
            FitPage(orientation, 0.0);
        }

        protected void FitPage(System.Windows.Controls.Orientation orientation)
        {
            FitPage(orientation, 0.0);
        }

        /// <summary>
        /// Computes the zoom at which the page, less the bitmap's borders, fills the viewport's
        /// width or height, with minZoomFactor as a floor. For example, a viewport 800 wide and a
        /// bitmap 1200 wide with left and right borders of 100 gives 800 / 1000 = 0.8. That zoom
        /// brings a slider maximum of 2.4 and a horizontal scroll of 80, which puts the left border
        /// just outside the view. Does nothing when no page or background bitmap is shown.
        /// </summary>
        protected void FitPage(System.Windows.Controls.Orientation orientation, double minZoomFactor)
        {
            bool zoomHorizontally = orientation == Orientation.Horizontal;
            bool fitToBackgroundBitmap = false; // Experiment with this switch

            if (DisplayedPageComposite != null)
            {
                if (DisplayedPageComposite.BackgroundBitmap != null)
                {
                    ProcessedBitmap ProcessedBitmap = DisplayedPageComposite.BackgroundBitmap;
                    double width = ProcessedBitmap.BitmapSource.Width;
                    double height = ProcessedBitmap.BitmapSource.Height;

                    //If you do not want this to fit to the darkinstia container, you can comment out this 
                    //section so that it only fits the viewport
                    if (!fitToBackgroundBitmap)
                    {
                        width -= ProcessedBitmap.LeftBorderWidth + ProcessedBitmap.RightBorderWidth;
                        height -= ProcessedBitmap.TopBorderHeight + ProcessedBitmap.BottomBorderHeight;
                    }

                    double zoom;
                    if (zoomHorizontally)
                        zoom = this.PageViewer.ContentScrollViewer.ViewportWidth / width;
                    else
                        zoom = this.PageViewer.ContentScrollViewer.ViewportHeight / height;

                    // A floor of 0 leaves any positive fit unchanged.
                    zoom = Math.Max(zoom, minZoomFactor);

                    double offsetToViewportWidth = 0;
                    double offsetToViewportHeight = 0;

                    if (!fitToBackgroundBitmap)
                    {
                        offsetToViewportWidth = ProcessedBitmap.LeftBorderWidth * zoom; // scale
                        offsetToViewportHeight = ProcessedBitmap.TopBorderHeight * zoom; // scale
                    }

                    ZoomSlider.Value = zoom;
                    // The maximum follows the fit, so a page can zoom to three times its fitted
                    // size. It is stored on the page for later activations.
                    ZoomSlider.Maximum = zoom * 3.0;
                    DisplayedPageComposite.zoomMaximum = ZoomSlider.Maximum;

                    this.PageViewer.ContentScrollViewer.ScrollToHorizontalOffset(offsetToViewportWidth);
                    this.PageViewer.ContentScrollViewer.ScrollToVerticalOffset(offsetToViewportHeight);

                    // Stores the offsets that the scroll viewer actually applied after clamping,
                    // so later activations return to this fitted view. Scroll requests apply at
                    // layout, so the layout is brought up to date before they are read.
                    this.PageViewer.ContentScrollViewer.UpdateLayout();
                    DisplayedPageComposite.csvhorizontaloffset = this.PageViewer.ContentScrollViewer.HorizontalOffset;
                    DisplayedPageComposite.csvverticaloffset = this.PageViewer.ContentScrollViewer.VerticalOffset;
                }
            }
        }

        /// <summary>
        /// Called on activation and whenever the page canvas is resized, and needs a displayed
        /// page. Because the page's scale is the zoom canvas's layout transform, the scroll extent
        /// becomes the page size times the zoom.
        /// </summary>
        protected void UpdateZoomCanvas()
        {
            this.PageViewer.ZoomCanvas.Width = DisplayedPageComposite.PageCanvas.Width;
            this.PageViewer.ZoomCanvas.Height = DisplayedPageComposite.PageCanvas.Height;
        }
    }
}
