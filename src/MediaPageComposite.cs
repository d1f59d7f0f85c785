/*
 * Holds one audio or video clip for a page in its own canvas, layered above the page's canvas, and
 * drives playback from button and slider handlers. The main constructor builds the canvas, the
 * MediaElement and a 500 ms timer. The deserializing constructor restores only the source Uri and
 * the timer, because the canvases and MediaElement are supplied elsewhere. Play starts the timer.
 * Each tick copies the media position into slider2 and into one main-window progress slider: the
 * secondary viewer's if the pointer is over that viewer, otherwise the primary's. The ignore flag
 * is raised around every code-driven write to slider2, so that Progressmedia_Click does not seek
 * back to the value just written. RenderBackgroundBitmap turns the current video frame, or a fixed
 * audio image, into the page background.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Ink;
using System.Windows.Markup;
using System.IO;
using System.Windows.Interop;


namespace Collage
{
    /// <summary>
    /// A class which encapsulates all the data associated with one video/audio playing on a specific page
    /// </summary>
    /// <remarks>
    /// A MediaPageComposite object contains a canvas to which other UIElements like TextBoxes and ImageBoxes
    /// can be added.  In the case of a MediaPageComposite which contains audio or video, the PageCanvas is used
    /// to store the MediaElement.
    /// </remarks>
    [Serializable]
    public class MediaPageComposite : PageComposite
    {
        /// <summary>
        /// Child of PageCanvas that holds the MediaElement. UpdatePageCanvas shows or hides it, and
        /// RenderBackgroundBitmap offsets it by the background's border widths.
        /// </summary>
        private Canvas mediaCanvas;
        private MediaElement mediaElement;
        /// <summary>
        /// Ticks every 500 ms while media plays. The play handler starts it; the pause and stop
        /// handlers stop it.
        /// </summary>
        private DispatcherTimer mediaElementProgressDispatcherTimer;
        /// <summary>
        /// True only while code writes slider2 itself. This tells Progressmedia_Click to treat the
        /// change as a display update rather than a user seek.
        /// </summary>
        private bool mediaPageCompositeIgnoreProgressSliderValueChanges;


        // background image for an audio page
        public static readonly BitmapSource AudioBackgroundBitmap = ImageResources.GetImage("AudioHS.png");
        /// <summary>
        /// slider1 supplies the volume in Volumemedia_Click. slider2 tracks the position in
        /// milliseconds, and the play handler sets its Maximum to the clip length.
        /// </summary>
        public Slider slider1 = new Slider();
        public Slider slider2 = new Slider();
        public int mediaElementClick = 0;
        /// <summary>
        /// Factory that gives the same result as calling the primary constructor directly.
        /// </summary>
        public static MediaPageComposite Create(string textDescription, Uri pageSourceUri)
        {
            return new MediaPageComposite(textDescription, pageSourceUri);

        }

        #region Properties

        /// <summary>
        /// Gets or sets _mediaCanvas
        /// </summary>
        public Canvas MediaCanvas
        {
            get { return this.mediaCanvas; }
            set { this.mediaCanvas = value; }
        }

        /// <summary>
        /// Gets or sets _media
        /// </summary>
        public MediaElement MediaElement
        {
            get { return this.mediaElement; }
            set { this.mediaElement = value; }
        }

        /// <summary>
        /// Gets or sets _progressDispatcherTimer
        /// </summary>
        public DispatcherTimer MediaPageCompositeProgressDispatcherTimer
        {
            get { return this.mediaElementProgressDispatcherTimer; }
            set { this.mediaElementProgressDispatcherTimer = value; }
        }

        /// <summary>
        /// Gets or sets _ignoreProgressSliderValueChanges
        /// </summary>
        public bool MediaPageCompositeIgnoreProgressSliderValueChanges
        {
            get { return this.mediaPageCompositeIgnoreProgressSliderValueChanges; }
            set { this.mediaPageCompositeIgnoreProgressSliderValueChanges = value; }
        }
        #endregion 
        /// <summary>
        /// The primary constructor for MediaPageCompositeObjects
        /// </summary>
        public MediaPageComposite(string textDescription, Uri pageSourceUri)
            : base(textDescription, pageSourceUri)
        {

            // Create the video canvas here

            this.MediaCanvas = new Canvas();
            // The media canvas is added to the page canvas. A z-index of 9999 keeps it above page
            // content that has a lower z-index.
            this.PageCanvas.Children.Add(this.MediaCanvas);
            Panel.SetZIndex(this.MediaCanvas, 9999);


            this.MediaElement = new MediaElement();
            this.MediaCanvas.Children.Add(this.MediaElement);

            // One timer per page. The tick handler only reads this page's MediaElement, so ticks
            // from different pages do not mix.
            this.MediaPageCompositeProgressDispatcherTimer = new DispatcherTimer();
            this.MediaPageCompositeProgressDispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            this.MediaPageCompositeProgressDispatcherTimer.Tick += new EventHandler(this.MediaElementProgressDispatcherTimer_Tick);

            //set the volume to zero temporarily
            this.MediaElement.IsMuted = true;

            // The page starts in the not-loaded state, so the media canvas is hidden until a
            // loader calls this method again with true.
            UpdatePageCanvas(false);
        }

        //constructor for serrialized mode
        public MediaPageComposite(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This key must match the one GetObjectData writes. Otherwise GetValue throws when the
            // page is read back.
            this.PageSourceUri = (Uri)info.GetValue("PageSourceUri", typeof(Uri));
            // DeckIO gives the page its canvases and MediaElement; the timer is made here, as in
            // the primary constructor.
            this.MediaPageCompositeProgressDispatcherTimer = new DispatcherTimer();
            // Same 500 ms interval and tick handler as the primary constructor, so a deserialized
            // page updates its sliders the same way.
            this.MediaPageCompositeProgressDispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            this.MediaPageCompositeProgressDispatcherTimer.Tick += new EventHandler(this.MediaElementProgressDispatcherTimer_Tick);
        }

        /// <summary>
        /// Supplies the thumbnail loader suited to media pages.
        /// </summary>
        public override ThumbnailLoader CreateThumbnailLoader()
        {
            return new MediaThumbnailLoader(this);
        }

        /// <summary>
        /// Supplies the page loader suited to media pages.
        /// </summary>
        public override PageLoader CreatePageLoader()
        {
            return new MediaPageLoader(this);
        }

        public override void UpdatePageCanvas(bool isLoaded)
        {
            base.UpdatePageCanvas(isLoaded);
            // Hidden keeps the canvas in layout but undrawn. Loading a page makes the media
            // visible again.
            this.MediaCanvas.Visibility = (isLoaded == true) ? Visibility.Visible : Visibility.Hidden;
        }

        public void RenderBackgroundBitmap()
        {

            // A zero natural size means there are no video frames to render; media without video
            // (audio) still gets its fixed background below.
            if (this.MediaElement.NaturalVideoWidth != 0 && this.MediaElement.NaturalVideoHeight != 0 || !this.MediaElement.HasVideo)
            {
                // The outer test lets a clip through when it has a known frame size or has no
                // video at all. For example, video reporting 0×0 (frames not ready) changes
                // nothing. A 640×360 video takes this branch. A clip with no video gets the audio
                // image only if HasAudio is true.
                if (this.MediaElement.HasVideo == true)
                {
                    // Renders the MediaElement's current frame at its natural pixel size and 96
                    // DPI, so a 640×360 clip yields a 640×360 bitmap.
                    RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(this.MediaElement.NaturalVideoWidth, this.MediaElement.NaturalVideoHeight, 96, 96, PixelFormats.Pbgra32);
                    renderTargetBitmap.Render(this.MediaElement);
                    
                    // Enlarge fills these with the border thickness it adds on each side of the
                    // frame.
                    int leftBorderWidth; int topBorderHeight; int rightBorderWidth; int bottomBorderHeight;

                    // Use the static enlarge function here
                    BitmapSource enlargedBitmapSource = BitmapUtility.Enlarge(renderTargetBitmap, PageComposite.BackgroundEnlargementFactor, PageComposite.BackgroundEnlargementColor, out leftBorderWidth, out topBorderHeight, out rightBorderWidth, out bottomBorderHeight);

                    // Encapsulate the enlarged image in a processedbitmap class and set the background bitmap

                    ProcessedBitmap enlargedProcessedBitmap = new ProcessedBitmap(enlargedBitmapSource);
                    // The borders are recorded on the processed bitmap after it is initialized, so
                    // later code can find the original frame inside the enlarged image.
                    enlargedProcessedBitmap.InitializeBitmap();

                    enlargedProcessedBitmap.LeftBorderWidth = leftBorderWidth;
                    enlargedProcessedBitmap.TopBorderHeight = topBorderHeight;
                    enlargedProcessedBitmap.RightBorderWidth = rightBorderWidth;
                    enlargedProcessedBitmap.BottomBorderHeight = bottomBorderHeight;

                    // Setting BackgroundBitmap replaces any earlier background. Calling this again
                    // rebuilds it from whatever frame is showing.
                    this.BackgroundBitmap = enlargedProcessedBitmap;
                    //need to start position at edge of background unless in audio mode
                    Canvas.SetLeft(MediaCanvas, leftBorderWidth);
                    // Shifting the media canvas by the left and top borders puts the live video
                    // over its own copy in the background. For example, a 40-pixel left border
                    // moves the canvas 40 pixels right.
                    Canvas.SetTop(MediaCanvas, topBorderHeight);
                }
                else if (this.MediaElement.HasAudio == true)
                {
                    // Audio has no frame to capture, so every audio page shares the same fixed
                    // image. The media canvas keeps its current offset.
                    this.BackgroundBitmap = new ProcessedBitmap(MediaPageComposite.AudioBackgroundBitmap);
                }
            }
            
        }

        /// <summary>
        /// Implements the serialization portion of the ISerializable interface
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key read back by the deserializing constructor. It is written before the base
            // data, and both sets of values go into the same SerializationInfo.
            info.AddValue("PageSourceUri", this.PageSourceUri);

            base.GetObjectData(info, context);
        }

        public void Playmedia_Click(object sender, RoutedEventArgs e)
        {
            // Makes the element visible before playing, in case it was hidden.
            this.MediaElement.Visibility = Visibility.Visible;
            this.MediaElement.Play();
            // The clip length in milliseconds becomes the slider range, so slider values match
            // Position.TotalMilliseconds. NaturalDuration must already hold a time span here, or
            // reading .TimeSpan throws.
            this.slider2.Maximum = this.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            // Starting the timer begins the periodic copy of the position into the sliders.
            this.MediaPageCompositeProgressDispatcherTimer.Start();
            // The pointer decides which viewer this click belongs to. Every path falls back to the
            // primary viewer's slider.
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                MainWindow.Current.SecondaryProgressslider.Maximum = this.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            }
            else
            {
                MainWindow.Current.PrimaryProgressslider.Maximum = this.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            }

        }

        public void Stopmedia_Click(object sender, RoutedEventArgs e)
        {
            this.MediaElement.Stop();
            this.MediaElement.Pause();
            // Stopping the timer keeps ticks from overwriting the sliders after playback has
            // halted.
            this.MediaPageCompositeProgressDispatcherTimer.Stop();

            // With the flag set, writing slider2 does not seek the media to the value being
            // written.
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = this.MediaElement.Position.TotalMilliseconds;
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = false;

            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                MainWindow.Current.SecondaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
            else
            {
                MainWindow.Current.PrimaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
        }
        public void Pausemedia_Click(object sender, RoutedEventArgs e)
        {
            this.MediaElement.Pause();
            // The timer stops so the sliders hold the paused position.
            this.MediaPageCompositeProgressDispatcherTimer.Stop();

            // The same guarded write as in the stop handler: slider2 shows the paused position
            // without seeking.
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = this.MediaElement.Position.TotalMilliseconds;
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                MainWindow.Current.SecondaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
            else
            {
                MainWindow.Current.PrimaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
        }
        //volume of video
        public void Volumemedia_Click(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The sender must be a Slider, or the cast throws.
            Slider s = (Slider)sender;

            //binding of slider value to the window's volume slider
            
             if (MainWindow.Current.SecondaryPageViewer != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && (MainWindow.Current.SecondaryPageViewer.ContextMenu.IsOpen || MainWindow.Current.SecondaryPageViewer.IsMouseOver))
             {
                 
                 MediaPageComposite MediaPageChild;
                 // The displayed page must be a media page, or this cast throws
                 // InvalidCastException.
                 MediaPageChild = (MediaPageComposite)MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite;
                 MediaPageChild.MediaElement = ((MediaPageComposite)MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite).MediaElement;
                 // Binds the sender slider's Value to the window's secondary volume slider, so the
                 // sender follows that slider's value.
                 Binding bind = new Binding();
                 bind.Source = MainWindow.Current.SecondaryVolumeslider;
                 bind.Path = new PropertyPath(Slider.ValueProperty);
                 s.SetBinding(Slider.ValueProperty, bind);
                 // Volume comes from slider1 and goes to this page's element and to the displayed
                 // page's element, which may be the same object. MediaElement volume runs from 0
                 // to 1.
                 this.MediaElement.Volume = this.slider1.Value;
                 
                 MediaPageChild.MediaElement.Volume = this.slider1.Value;
             }
             else
             {
                 MediaPageComposite MediaPageChild;
                 // Same steps as above, but for the primary viewer. This branch is taken whenever
                 // the secondary viewer is not in focus by menu or pointer.
                 MediaPageChild = (MediaPageComposite)MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite;
                 MediaPageChild.MediaElement = ((MediaPageComposite)MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite).MediaElement;
                 Binding bind = new Binding();
                 bind.Source = MainWindow.Current.PrimaryVolumeslider;
                 bind.Path = new PropertyPath(Slider.ValueProperty);
                 s.SetBinding(Slider.ValueProperty, bind);
                 this.MediaElement.Volume = this.slider1.Value;

                 MediaPageChild.MediaElement.Volume = this.slider1.Value;
             }
            

        }
        //progress of video at current time
        public void Progressmedia_Click(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Code-driven writes to slider2 raise the flag, so only user moves reach the seek
            // below.
            if (!this.MediaPageCompositeIgnoreProgressSliderValueChanges)
            {
                // Slider values are milliseconds, so a value of 15000 seeks to 15 seconds.
                this.MediaElement.Position = TimeSpan.FromMilliseconds(this.slider2.Value);
                
                // Because && binds tighter than ||, the pointer being over the secondary viewer is
                // enough on its own to choose the secondary slider.
                if (MainWindow.Current.SecondaryPageViewer != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.ContextMenu.IsOpen || MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                {
                    MainWindow.Current.SecondaryProgressslider.Value = this.slider2.Value;
                }
                else
                {
                    MainWindow.Current.PrimaryProgressslider.Value = this.slider2.Value;
                }
            }

        }

        public void MediaElementProgressDispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Raising the flag around this write stops the position update from seeking the media
            // to the position it already has.
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = this.MediaElement.Position.TotalMilliseconds;
            this.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
            
            // The same precedence applies here: pointer over the secondary viewer alone selects
            // its slider.
            if (MainWindow.Current.SecondaryPageViewer != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.ContextMenu.IsOpen||MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                MainWindow.Current.SecondaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
            else
            {
                MainWindow.Current.PrimaryProgressslider.Value = this.MediaElement.Position.TotalMilliseconds;
            }
        }

    }
}
