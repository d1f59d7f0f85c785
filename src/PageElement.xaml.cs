/*
 * Forms the base for everything placed on a page's element canvas, as a UserControl whose context
 * menu and mouse handlers are wired here. A left press selects the element in its PageComposite. A
 * release finishes a drag begun in ThumbnailPanel by opening the pressed page as a picture at the
 * drop point. The menu handlers play, pause, stop, seek and set the volume of a MediaPageElement,
 * change z-order against the ink canvases of both viewers, and duplicate, delete and copy the
 * element. Dimming of the primary page and the thumbnail-stale flag reach the page viewers through
 * MainWindow.Current, and Clone is left to derived classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;


namespace Collage
{
    [Serializable]
    public abstract partial class PageElement : UserControl, ISerializable
    {
        /// <summary>
        /// These are the bounds of the screen area an image element was cut from, in the same
        /// coordinates used to place it; RectangleSelector.CompleteInteraction fills them.
        /// </summary>
        public double left;
        public double top;
        public double right;
        public double bottom;
        /// <summary>
        /// For a selection, this holds the path of the JPEG written for it; DuplicateMenuItem_Click
        /// copies it, and copuURI, to the clone.
        /// </summary>
        public Uri pageElemenURI;
        public string copuURI;
        public System.Windows.Media.Color ElementColour;
        /// <summary>
        /// Colours are kept channel by channel in bytes next to the Color fields;
        /// DuplicateMenuItem_Click copies the bytes, not ElementColour or ForeColour.
        /// </summary>
        public byte ElementColourA;
        public byte ElementColourR;
        public byte ElementColourG;
        public byte ElementColourB;
        public System.Windows.Media.Color ForeColour;
        public byte ForeColourA;
        public byte ForeColourR;
        public byte ForeColourG;
        public byte ForeColourB;
        public string fontFamily;
        public double fontSize;
        public string content;
        /// <summary>
        /// The field is static, so every element shares one value: the release point of the last
        /// thumbnail drag, relative to the primary page viewer.
        /// </summary>
        public static Point thumbDropPoint;

        #region Properties
        public DragDropHelper DragDropHelper
        {
            get { return this.dragDropHelper; }
            set { this.dragDropHelper = value; }
        }

        /// <summary>
        /// This stays null until a derived constructor assigns one; EnableResizingAdorner and
        /// DisableResizingAdorner do nothing while it is null.
        /// </summary>
        public ResizingAdorner ResizingAdorner
        {
            get { return this.resizingAdorner; }
            set { this.resizingAdorner = value; }
        }

        public PageComposite PageComposite
        {
            get { return this.pageComposite; }
            set { this.pageComposite = value; }
        }

        public bool IsSelected
        {
            // The result is false when the element has no composite, as well as when another
            // element is selected.
            get { return (this.PageComposite != null && this.PageComposite.SelectedPageElement == this); }
        }

        public Uri HyperlinkUri
        {
            get { return this.hyperlinkUri; }
            set { this.hyperlinkUri = value; }
        }

        /// <summary>
        /// Set true around code that moves ProgressSlider itself, so ProgressSlider_ValueChanged
        /// does not write that value back into the media position.
        /// </summary>
        public bool IgnoreProgressSliderValueChanges
        {
            get { return ignoreProgressSliderValueChanges; }
            protected set { ignoreProgressSliderValueChanges = value; }
        }

        /// <summary>
        /// Play, Pause and Stop use this timer without a null check, so it has to be assigned
        /// through the protected setter before the Media menu is used.
        /// </summary>
        public DispatcherTimer ProgressDispatcherTimer
        {
            get { return progressDispatcherTimer; }
            protected set { progressDispatcherTimer = value; }
        }
        #endregion

        #region Methods
        protected PageElement(PageComposite pageComposite)
        {
            this.InitializeComponent();
            this.PageComposite = pageComposite;
            this.DragDropHelper = new DragDropHelper(this);
            this.MouseLeftButtonDown += PageElement_MouseLeftButtonDown;
            this.MouseLeftButtonUp += PageElement_MouseLeftButtonUp;
        }

        private void PageElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only acts while ThumbnailPanel reports a press; the static press state is cleared
            // afterwards so a later release over any element does nothing.
            if (ThumbnailPanel.isPressed)
            {
                thumbDropPoint = e.GetPosition(MainWindow.Current.PrimaryPageViewer);
                ThumbnailPanel.OpenPageAsPicture(ThumbnailPanel.pressedPageComposite);
                ThumbnailPanel.isPressed = false;
                ThumbnailPanel.pressedPageComposite = null;
            }
        }

        /// <summary>
        /// Leaves every field at its default: it neither runs InitializeComponent nor sets the
        /// composite, drag helper or mouse handlers as the other constructor does.
        /// </summary>
        public PageElement(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Each element has its own brush. The canvas background is set to this very instance, so
        /// changing its Opacity afterwards, as DisableBackgroundColour does, changes the canvas at
        /// once.
        /// </summary>
        public SolidColorBrush solidColourBrush = new SolidColorBrush(Colors.MidnightBlue);
        public abstract PageElement Clone();

        #region Resizing Adorners
        public void EnableResizingAdorner()
        {
            AdornerLayer adornerLayer = this.GetResizingAdornerLayer();


            if (adornerLayer != null && this.ResizingAdorner != null)
                adornerLayer.Add(this.ResizingAdorner);

        }

        public void DisableResizingAdorner()
        {
            AdornerLayer adornerLayer = this.GetResizingAdornerLayer();

            if (adornerLayer != null && this.ResizingAdorner != null)
                adornerLayer.Remove(this.ResizingAdorner);
        }
        #endregion

        #region Background
        public void EnableBackgroundColour()
        {
            // Dimming happens when the mouse is over a viewer and the primary viewer's
            // DimmingCheckBox is not unchecked; an indeterminate (null) state counts as checked.
            // In both branches the primary viewer's canvas is painted, and the primary composite's
            // selected element decides whether it is.
            if (MainWindow.Current.PrimaryPageViewer.IsMouseOver == true && MainWindow.Current.PrimaryPageViewer.RectangleSelector.DimmingCheckBox.IsChecked != false)
            {
                
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is ImagePageElement)
                {
                    solidColourBrush.Opacity = 0.8;
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background = solidColourBrush;
                

                }
            }
           
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver == true && MainWindow.Current.PrimaryPageViewer.RectangleSelector.DimmingCheckBox.IsChecked != false)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is ImagePageElement)
                    {

                        solidColourBrush.Opacity = 0.8;
                        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background = solidColourBrush;
                    }
                }
            }
        }


        public void DisableBackgroundColour()
        {
            
            // The brush is made invisible rather than removed, so the canvas background stays
            // non-null; RectangleSelector's mouse-up handler only changes the opacity of a
            // non-null background.
            solidColourBrush.Opacity = 0;

            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
            {
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Background = solidColourBrush;
            }
            
           
        }
        #endregion Background


        #region Colour

        /// <summary>
        /// Sets the foreground of every element on the composite, this one included, to this
        /// element's border brush.
        /// </summary>
        public void colour(object sender, RoutedEventArgs e)
        {

            foreach (PageElement page in this.PageComposite.PageElements)
            {
                page.Foreground = this.BorderBrush;
            }
        }


        #endregion

        #region  Menu Items


        private void PlayMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this is MediaPageElement)
            {
                MediaElement mediaElement = ((MediaPageElement)this).mediaElement;
                mediaElement.Play();
                // The slider runs in milliseconds of playback. NaturalDuration has no TimeSpan
                // until the media is opened, so the maximum is set only once it has one.
                if (mediaElement.NaturalDuration.HasTimeSpan)
                    ProgressSlider.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
                ProgressDispatcherTimer.Start();
            }

        }

        private void StopMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this is MediaPageElement)
            {
                MediaElement mediaElement = ((MediaPageElement)this).mediaElement;
                
                mediaElement.Stop();
                mediaElement.Pause();
                ProgressDispatcherTimer.Stop();
                // Writing the slider with the flag raised keeps ProgressSlider_ValueChanged from
                // seeking; the slider counts milliseconds, so a position of 12.5 s puts it at
                // 12500.
                IgnoreProgressSliderValueChanges = true;
                ProgressSlider.Value = mediaElement.Position.TotalMilliseconds;
                IgnoreProgressSliderValueChanges = false;
            }

        }

        private void PauseMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this is MediaPageElement)
            {
                MediaElement mediaElement = ((MediaPageElement)this).mediaElement;
                mediaElement.Pause();
                ProgressDispatcherTimer.Stop();
                IgnoreProgressSliderValueChanges = true;
                ProgressSlider.Value = mediaElement.Position.TotalMilliseconds;
                IgnoreProgressSliderValueChanges = false;            
            }

        }

        private void VolumeMenuItem_Click(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The new MediaElement stands in when the selected element is not media; the binding
            // and volume then go to it, and nothing else holds a reference to it.
            MediaElement me = new MediaElement();
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement == null)
            {
                return;
            }
            else if (me != null)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is MediaPageElement)
                {
                    me = ((MediaPageElement)MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement).mediaElement;
                }

                Binding myBinding = new Binding();
                myBinding.Source = me;
                myBinding.Path = new PropertyPath("Volume");
                // Slider.Value binds two-way by default, so from here on the slider and the
                // element's Volume follow each other; MediaElement volume runs from 0 to 1.
                VolumeSlider.SetBinding(Slider.ValueProperty, myBinding);

                me.Volume = VolumeSlider.Value;
                MainWindow.Current.PrimaryVolumeslider.Value = (VolumeSlider.Value);
            }


        }

        private void ProgressSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // The cast throws for an element that is not media; the Media submenu is disabled on
            // such an element.
            if (!IgnoreProgressSliderValueChanges)
            {
                ((MediaPageElement)this).mediaElement.Position = TimeSpan.FromMilliseconds(ProgressSlider.Value);
            }
        }

        private void ContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = (ContextMenu)sender;
            // The Media item is found by its header text, so the header in the markup and the
            // string here have to stay the same; only top-level items are checked.
            foreach (MenuItem mi in contextMenu.Items)
            {
                if (mi.Header.Equals("Media"))
                {
                    if (IsMedia())
                    {
                        mi.IsEnabled = true;
                    }
                    else
                    {
                        mi.IsEnabled = false;
                    }

                }
            }
        }

        /// <summary>
        /// Looks at this element, the one whose menu is open and whose media the submenu plays.
        /// </summary>
        public bool IsMedia()
        {
            // A media element still reports false while the primary viewer shows no page.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
            {
                if (this is MediaPageElement)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Adorners go on the layer found from the page canvas, not on the element itself; the
        /// result is null when there is no composite, no page canvas, or no layer is found.
        /// </summary>
        public AdornerLayer GetResizingAdornerLayer()
        {
            if (this.PageComposite == null || this.PageComposite.PageCanvas == null)
                return null;
            return AdornerLayer.GetAdornerLayer(this.PageComposite.PageCanvas);
        }

        #region ISerializable Members
        /// <summary>
        /// Writes nothing here; RectanglePageElement adds its Width and Height and then calls this.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {

            if (HyperlinkUri != null)
            {
                // The 8-unit pen is centred on the edge of the DesiredSize rectangle, so half its
                // width lies outside that rectangle.
                Rect rect = new Rect(this.DesiredSize);
                drawingContext.DrawRectangle(null, new Pen(Brushes.Violet, 8), rect);
            }

            // flag to update thumbnails whenever page canvas is rendered
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatecheck)
            {
                // Only composites whose updatecheck is set, as RectanglePageElement's constructor
                // does, get updatedThumbnail cleared; both viewers are checked on every render of
                // any element.
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;
            }
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatecheck)
            {
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;
            }
        }

        private DragDropHelper dragDropHelper;

        private ResizingAdorner resizingAdorner;

        private PageComposite pageComposite;

        private Uri hyperlinkUri;

        private bool ignoreProgressSliderValueChanges;

        private DispatcherTimer progressDispatcherTimer;




        #endregion

        #region Event Handlers
        private void PageElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (!this.IsSelected)
                this.PageComposite.SelectedPageElement = this;

            // In rectangle-eraser mode the press is left unhandled, so handlers further along the
            // route still receive it; in every other mode the event stops here.
            if (!(MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser))
            {
                e.Handled = true;
            }
            else e.Handled = false;
        }

        private void DuplicateMenuItem_Click(object sender, RoutedEventArgs e)
        {

            PageElement pageElementClone = this.Clone();
            // Force the cloned page element to have the same size.
            pageElementClone.Width = this.Width;
            pageElementClone.Height = this.Height;
            // A saved deck reads the picture file, colours and font from these fields, which Clone
            // leaves empty.
            pageElementClone.pageElemenURI = this.pageElemenURI;
            pageElementClone.copuURI = this.copuURI;
            pageElementClone.ElementColourA = this.ElementColourA;
            pageElementClone.ElementColourR = this.ElementColourR;
            pageElementClone.ElementColourG = this.ElementColourG;
            pageElementClone.ElementColourB = this.ElementColourB;
            pageElementClone.ForeColourA = this.ForeColourA;
            pageElementClone.ForeColourR = this.ForeColourR;
            pageElementClone.ForeColourG = this.ForeColourG;
            pageElementClone.ForeColourB = this.ForeColourB;
            pageElementClone.fontFamily = this.fontFamily;
            pageElementClone.fontSize = this.fontSize;
            // Add the cloned page element to the page composite such that it appears to be near the top-left corner of the cloned page element.
            this.PageComposite.AddPageElement(pageElementClone, Canvas.GetLeft(this), Canvas.GetTop(this), true);


        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this is MediaPageElement)
            {
                MediaPageElement mpe = (MediaPageElement)this;
                mpe.mediaElement.Stop();
            }
            this.PageComposite.RemovePageElement(this);
           
        }

        private void BringToFrontMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Starting from 0 means negative z-indexes never lower the result: with elements at 0,
            // 2 and 5 this one moves to 6, and both ink canvases are then set to 0 beneath it.
            int maxZIndex = 0;
            foreach (PageElement pe in this.PageComposite.PageElements)
            {
                maxZIndex = Math.Max(maxZIndex, Panel.GetZIndex(pe));
            }
            Panel.SetZIndex(this, maxZIndex + 1);
            // Puts both ink canvases back to 0 so raised elements stay above the ink; a viewer
            // without a page has none.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 0);
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 0);


        }

        private void SendToBackMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Every element, this one included, moves up by one, and this one is then put at 0:
            // z-indexes 0, 1 and 3 with this at 1 become 1, 0 and 4. The ink canvases go to 1,
            // above this element and level with those that were at 0.
            foreach (PageElement pe in this.PageComposite.PageElements)
            {
                Panel.SetZIndex(pe, Panel.GetZIndex(pe) + 1);
            }
            Panel.SetZIndex(this, 0);
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 1);
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 1);
        }

        


        private void CopyMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetDataObject(this);
        }
        private void PasteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            IDataObject dataObj = System.Windows.Clipboard.GetDataObject();

        }
        #endregion
    }
}
