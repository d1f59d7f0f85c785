/*
 * Rectangle-drawing tool for TextInput mode that turns a dragged rectangle into a text box on the
 * displayed page. The base class drives the drag: CreateRectangle supplies the preview shape, and
 * CompleteInteraction receives the finished bounds. CompleteInteraction wraps a new RichTextBox in
 * a TextBoxPageElement and sizes it to the rectangle. It takes font settings from static fields on
 * TextBoxPageElement and the fill colour from the primary viewer's drawer, then logs the addition.
 * Changing the fill selector recolours the selected text box in either viewer.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using RichTextBox = System.Windows.Controls.RichTextBox;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;

namespace Collage
{
    public partial class TextBoxDrawer : RectangleInteractionEnabler
    {
        /// <summary>
        /// Static, so it is shared by every drawer: the minimum width and height a rectangle needs
        /// to become a text box, e.g. a 40 by 20 drag is not added because 20 &lt; 30.
        /// </summary>
        public static double threshold = 30;
        /// <summary>
        /// Yields null when no page composite is displayed, so callers must check before use.
        /// </summary>
        protected InkCanvas InkCanvas => DisplayedPageComposite != null ? DisplayedPageComposite.InkCanvas : null;
        protected InkCanvasCommandStack InkCanvasCommandStack => DisplayedPageComposite != null
            ? DisplayedPageComposite.InkCanvasCommandStack
            : null;

        protected InkCanvasEditingMode EditingMode { get; private set; }

        public TextBoxDrawer() : this(null)
        {
        }

        public TextBoxDrawer(PageViewer pageViewer) : base(pageViewer)
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because FillColorSelector is created by it.
            FillColorSelector.SelectedColorChanged += FillColorSelector_SelectedColorChanged;
        }

        private void FillColorSelector_SelectedColorChanged(object sender, ColorChangedEventArgs e)
        {
            // Acts only while the primary viewer is in TextInput mode; in any other mode a colour
            // change leaves existing text boxes untouched.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput)
            {
                // The primary viewer's composite is dereferenced directly, while the secondary
                // check below uses ?. so a secondary viewer with no page is just skipped.
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is
                    TextBoxPageElement)
                {
                    var textboxPageElement = (TextBoxPageElement) MainWindow.Current.PrimaryPageViewer
                        .DisplayedPageComposite.SelectedPageElement;
                    // The visible background brush and the stored colour, both whole and as
                    // separate A, R, G and B bytes, are written together so they stay in
                    // agreement.
                    textboxPageElement.textBox.Background = FillColorSelector.SelectedColorBrush;
                    textboxPageElement.ElementColour = FillColorSelector.SelectedColor;
                    textboxPageElement.ElementColourA = FillColorSelector.SelectedColor.A;
                    textboxPageElement.ElementColourR = FillColorSelector.SelectedColor.R;
                    textboxPageElement.ElementColourG = FillColorSelector.SelectedColor.G;
                    textboxPageElement.ElementColourB = FillColorSelector.SelectedColor.B;
                }

                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite?.SelectedPageElement is
                    TextBoxPageElement)
                {
                    var textboxPageElement = (TextBoxPageElement) MainWindow.Current.SecondaryPageViewer
                        .DisplayedPageComposite.SelectedPageElement;
                    textboxPageElement.textBox.Background = FillColorSelector.SelectedColorBrush;
                    textboxPageElement.ElementColour = FillColorSelector.SelectedColor;
                    textboxPageElement.ElementColourA = FillColorSelector.SelectedColor.A;
                    textboxPageElement.ElementColourR = FillColorSelector.SelectedColor.R;
                    textboxPageElement.ElementColourG = FillColorSelector.SelectedColor.G;
                    textboxPageElement.ElementColourB = FillColorSelector.SelectedColor.B;
                }
            }
        }

        public override CanvasInteractionMode AssociatedMode => CanvasInteractionMode.TextInput;

        public override string IconImageFileName => "Rect.png";

        /// <summary>
        /// Starts with this drawer's colour, but while the mouse is over either viewer the primary
        /// viewer's drawer colour wins, so both viewers draw with the same fill.
        /// </summary>
        protected override Rectangle CreateRectangle()
        {
            var rect = new Rectangle();
            rect.Fill = FillColorSelector.SelectedColorBrush;
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver || MainWindow.Current.PrimaryPageViewer.IsMouseOver)
            {
                rect.Fill = MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColorBrush;
            }

            return rect;
        }

        protected override void CompleteInteraction(Rectangle ActiveRectangle, double Left, double Top, double Right,
            double Bottom)
        {
            var rtb = new RichTextBox();
            double previousScale, scaleX;

            // setting font colour
            var converter = new BrushConverter();
            // The shared font colour is held as a string and parsed by BrushConverter; the cast
            // expects a solid colour.
            var brush = (SolidColorBrush) converter.ConvertFromString(TextBoxPageElement.fontColor);

            // to get zoom value
            if (MainWindow.Current.PrimaryPageViewer.IsMouseOver)
            {
                scaleX = MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.scaleXvalue;
                previousScale = MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.previousZoomFactor;
            }
            else
            {
                scaleX = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.scaleXvalue;
                previousScale = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.previousZoomFactor;
            }

            rtb.Height = ActiveRectangle.Height;
            rtb.Width = ActiveRectangle.Width;
            rtb.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            rtb.FontFamily = new FontFamily(TextBoxPageElement.fontfamily);
            // Divides the shared font size by the page's horizontal scale, e.g. size 12 at scaleX
            // 1.5 gives 8.
            rtb.FontSize = TextBoxPageElement.fontsize / scaleX;
            rtb.Foreground = brush;
            rtb.Background = MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColorBrush;

            // The element is always built and given colours, but it is placed on the page at Left,
            // Top only when both sides reach the threshold.
            PageElement PageElementToRemove =
                new TextBoxPageElement(PageViewer.DisplayedPageComposite, rtb);
            if (ActiveRectangle.Height >= threshold && ActiveRectangle.Width >= threshold)
            {
                PageElementToRemove.left = Left;
                PageElementToRemove.top = Top;
                PageViewer.DisplayedPageComposite.AddPageElement(PageElementToRemove, Left, Top, true);
            }
            // The fill colour comes from the primary viewer's drawer, the same source as the
            // RichTextBox background above.
            PageElementToRemove.ElementColour =
                MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor;
            PageElementToRemove.ElementColourA =
                MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor.A;
            PageElementToRemove.ElementColourR =
                MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor.R;
            PageElementToRemove.ElementColourG =
                MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor.G;
            PageElementToRemove.ElementColourB =
                MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor.B;
            PageElementToRemove.ForeColour = brush.Color;
            PageElementToRemove.ForeColourA = brush.Color.A;
            PageElementToRemove.ForeColourR = brush.Color.R;
            PageElementToRemove.ForeColourB = brush.Color.B;
            PageElementToRemove.ForeColourG = brush.Color.G;
            PageElementToRemove.fontFamily = TextBoxPageElement.fontfamily;
            // The stored fontSize is the unscaled shared size, unlike the RichTextBox FontSize,
            // which was divided by scaleX.
            if (previousScale == scaleX)
                PageElementToRemove.fontSize = TextBoxPageElement.fontsize;
            else 
                PageElementToRemove.fontSize = TextBoxPageElement.fontsize;
            rtb.Foreground = brush;
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
            {
                // Sets ZIndex 10001 on each displayed page-element canvas so it renders above
                // sibling panels with a lower ZIndex.
                Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
            }

            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
            {
                Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
            }

            // Log the text box addition

            var CurrentDateTime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
            var FillColor = MainWindow.Current.PrimaryPageViewer.TextBoxDrawer.FillColorSelector.SelectedColor.ToString();
            MainWindow.Logger.NTextBoxAdd++;
            var LogString = CurrentDateTime + " - " + "TextBox Added: " + FillColor;
            MainWindow.Logger.LogStream.WriteLine(LogString);
        }

        private void FontSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Forwards to the main window's handler so font selection is handled in one place.
            MainWindow.Current.FontSelectButton_Click(sender, e);
        }
    }
}
