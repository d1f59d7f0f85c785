/*
 * Turns a left click on the page canvas into a cropped image of the dark-pixel cluster under it,
 * and adds that image to the displayed page as a new element. The click handler is attached to the
 * zoom canvas while a page composite is active. Each click runs PerformWordSelection, which
 * converts the point to background-bitmap pixels and looks nearby for a pixel darker than
 * LightnessThreshold. It then grows a box around that pixel until it is surrounded by blank strips
 * at least SpaceGapThreshold pixels wide. The box is padded, copied out of the bitmap and placed
 * at the matching canvas position.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Input;

namespace Collage
{
    public partial class WordSelector : CanvasInteractionEnabler
    {
        /// <summary>
        /// Pixels whose lightness is below this value (default 160) count as text, so lowering it
        /// picks up only darker ink.
        /// </summary>
        public static readonly DependencyProperty LightnessThresholdProperty = DependencyProperty.Register("LightnessThreshold", typeof(int), typeof(WordSelector), new PropertyMetadata(160));
        public int LightnessThreshold
        {
            get { return (int)GetValue(LightnessThresholdProperty); }
            set { SetValue(LightnessThresholdProperty, value); }
        }

        /// <summary>
        /// Default 6. It sets both the radius limit of the first search around the click and the
        /// depth of the strip scanned beyond each edge while the box grows. Blank runs narrower
        /// than this are therefore bridged.
        /// </summary>
        public static readonly DependencyProperty SpaceGapThresholdProperty = DependencyProperty.Register("SpaceGapThreshold", typeof(int), typeof(WordSelector), new PropertyMetadata(6));
        public int SpaceGapThreshold
        {
            get { return (int)GetValue(SpaceGapThresholdProperty); }
            set { SetValue(SpaceGapThresholdProperty, value); }
        }

        /// <summary>
        /// Null when no page composite is displayed; PerformWordSelection checks
        /// DisplayedPageComposite before using this.
        /// </summary>
        protected ProcessedBitmap BackgroundBitmap
        {
            get { return DisplayedPageComposite != null ? DisplayedPageComposite.BackgroundBitmap : null; }
        }

        public override CanvasInteractionMode AssociatedMode
        {
            get { return CanvasInteractionMode.WordSelection; }
        }

        public WordSelector() : this(null)
        {

        }

        public WordSelector(PageViewer pageViewer) : base(pageViewer)
        {
            InitializeComponent();
        }

        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.ActivateLoadedPageComposite(pageComposite);
            // Paired with the removal in DeactivateLoadedPageComposite. Removing a newly built
            // delegate works because delegates compare equal by target and method, so matched
            // activate and deactivate calls leave no extra subscriptions.
            PageViewer.ZoomCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(ZoomCanvas_MouseLeftButtonDown);
        }

        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.DeactivateLoadedPageComposite(pageComposite);
            PageViewer.ZoomCanvas.MouseLeftButtonDown -= new MouseButtonEventHandler(ZoomCanvas_MouseLeftButtonDown);
        }

        public override string IconImageFileName
        {
            get { return "HighlightHS.png"; }
        }

        private void ZoomCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PerformWordSelection(e.GetPosition(PageViewer.ZoomCanvas));
        }

        private void PerformWordSelection(Point mousePoint)
        {
            // Any exception during the search, copy or placement is swallowed by the catch below,
            // so the click produces no element and no message.
            try
            {
                if (DisplayedPageComposite == null) return;

                BitmapSource bitmapSource = BackgroundBitmap.BitmapSource;
                double diuToPixelRatioX = BackgroundBitmap.DiuToPixelRatioX;
                double diuToPixelRatioY = BackgroundBitmap.DiuToPixelRatioY;

                double xCoordinate = mousePoint.X;
                double yCoordinate = mousePoint.Y;

                // Canvas positions are in device-independent units; dividing by the ratio gives
                // bitmap pixels, truncated toward zero. For example, X 100 with ratio 0.5 gives
                // pixel 200.
                int pixelXCoordinate = (int)(xCoordinate / diuToPixelRatioX);
                int pixelYCoordinate = (int)(yCoordinate / diuToPixelRatioY);

                int detectedXCoordinate = -1;
                int detectedYCoordinate = -1;
                bool tempFoundPoint = false;
                // Tries radius 0 (the clicked pixel alone), then larger squares up to
                // SpaceGapThreshold - 1; with the default of 6 the widest square is 11 by 11. Each
                // square is scanned column by column from its top-left corner, so the pixel kept
                // is the first in that order, not necessarily the nearest.
                for (int searchRadius = 0; searchRadius < SpaceGapThreshold && !tempFoundPoint; searchRadius++)
                {
                    for (int X = pixelXCoordinate - searchRadius; X <= pixelXCoordinate + searchRadius && !tempFoundPoint; X ++)
                    {
                        for (int Y = pixelYCoordinate - searchRadius; Y <= pixelYCoordinate + searchRadius && !tempFoundPoint; Y ++)
                        {
                            if (IsTextPixel(X, Y))
                            {
                                detectedXCoordinate = X;
                                detectedYCoordinate = Y;
                                tempFoundPoint = true;
                           }
                        } 
                    }
                }




                // A click with no text pixel nearby adds nothing.
                if (!tempFoundPoint)
                    return;

                // Expand in every direction until a space gap is landed upon
                int leftXCoordinate = detectedXCoordinate;
                int rightXCoordinate = detectedXCoordinate;
                int upYCoordinate = detectedYCoordinate;
                int downYCoordinate = detectedYCoordinate;


                int expandingAmount = SpaceGapThreshold;
                bool doneExpanding = false;
                // Each pass scans a strip SpaceGapThreshold pixels deep beyond the top, bottom,
                // left and right edges, in that order; the side strips use the vertical bounds
                // just updated. Each loop condition reads the edge it changes, so the first hit,
                // which is the farthest row or column in the strip, moves the edge and ends that
                // scan. Example: with the top at row 100 and a threshold of 6, rows 94 to 99 are
                // scanned, and text at row 95 moves the top to 95. The loop stops after a pass
                // that moves no edge.
                while (!doneExpanding)
                {
                    doneExpanding = true;
                    for (int Y = upYCoordinate - expandingAmount; Y < upYCoordinate; Y ++)
                        for (int X = leftXCoordinate; X <= rightXCoordinate; X ++)
                            if (IsTextPixel(X, Y))
                            {
                                upYCoordinate = Y;
                                doneExpanding = false;
                            }

                    for (int Y = downYCoordinate + expandingAmount; Y > downYCoordinate; Y--)
                        for (int X = leftXCoordinate; X <= rightXCoordinate; X ++)
                            if (IsTextPixel(X, Y))
                            {
                                downYCoordinate = Y;
                                doneExpanding = false;
                            }

                    for (int X = leftXCoordinate - expandingAmount; X < leftXCoordinate; X ++)
                        for (int Y = upYCoordinate; Y <= downYCoordinate; Y ++)
                            if (IsTextPixel(X, Y))
                            {
                                leftXCoordinate = X;
                                doneExpanding = false;
                            }

                    for (int X = rightXCoordinate + expandingAmount; X > rightXCoordinate; X --)
                        for (int Y = upYCoordinate; Y <= downYCoordinate; Y ++)
                            if (IsTextPixel(X, Y))
                            {
                                rightXCoordinate = X;
                                doneExpanding = false;
                            }



                }

                // Adds a 2-pixel margin on every side: a box covering columns 40 to 59 becomes 38
                // to 61, so imageWidth below is 24.
                leftXCoordinate -= 2;
                rightXCoordinate += 2;
                upYCoordinate -= 2;
                downYCoordinate += 2;


                // Converts the padded pixel box back to canvas units for placement; with a ratio
                // of 0.5, left pixel 38 becomes 19.
                double rectangleLeft = diuToPixelRatioX * leftXCoordinate;
                double rectangleRight = diuToPixelRatioX * rightXCoordinate;
                double rectangleTop = diuToPixelRatioY * upYCoordinate;
                double rectangleBottom = diuToPixelRatioY * downYCoordinate;

                int imageWidth = rightXCoordinate - leftXCoordinate + 1;
                int imageHeight = downYCoordinate - upYCoordinate + 1;

                Int32Rect int32Rect = new Int32Rect(leftXCoordinate, upYCoordinate, imageWidth, imageHeight);
                BitmapSource bs = BitmapUtility.CopySelection(BackgroundBitmap.BitmapSource, int32Rect);

                PageElement newPageElement = new ImagePageElement(DisplayedPageComposite, bs);
                // Placed at the crop's top-left corner in canvas units, so the copy lines up with
                // the area it was taken from.
                DisplayedPageComposite.AddPageElement(newPageElement, rectangleLeft, rectangleTop, true);
            }

            catch
            {
                // Do nothing
            }
        }

        private bool IsTextPixel(int xCoordinate, int yCoordinate)
        {
            // The comparison is strict, so a pixel whose lightness equals LightnessThreshold
            // counts as background.
            return BackgroundBitmap.GetLightness(xCoordinate, yCoordinate) < LightnessThreshold;
        }
    }
}
