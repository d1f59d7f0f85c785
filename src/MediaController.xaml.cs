using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.Windows.Threading;

namespace Collage
{
    /// <summary>
    /// Interaction logic for MediaController.xaml
    /// </summary>
    public partial class MediaController : InteractionEnabler
    {
        #region Properties

        /// <summary>
        /// A double representing the volume of the MediaController.  This is necessary
        /// for the "Volume" property in the MediaElement to be properly synchronized
        /// between two player instances.
        /// </summary>
        public double Volume { get; set; }

        // A convenience property.
        public MediaPageComposite DisplayedMediaPageComposite
        {
            // Null when no page is displayed or the displayed page is not a MediaPageComposite, so
            // callers that dereference it assume a media page is shown.
            get { return DisplayedPageComposite as MediaPageComposite; }
        }

        /// <summary>
        /// Polls the playing media's position every 500 ms to move the progress slider; it runs
        /// only between Play and Pause.
        /// </summary>
        public DispatcherTimer ProgressDispatcherTimer { get; protected set; }

        /// <summary>
        /// Raised while code moves ProgressSlider so that ProgressSlider_ValueChanged does not
        /// treat the move as a user seek and write the position back into the MediaElement.
        /// </summary>
        public bool IgnoreProgressSliderValueChanges { get; protected set; }

        #endregion

        #region Initializers

        /// <summary>
        /// Calls the other constructor with "pageViewer" set to "null".
        /// </summary>
        public MediaController() : this(null)
        {
        }
        
        /// <summary>
        /// The timer is created here but started only by Play, so an idle controller never polls.
        /// </summary>
        public MediaController(PageViewer pageViewer) : base(pageViewer)
        {
            InitializeComponent();

            ProgressDispatcherTimer = new DispatcherTimer();
            ProgressDispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            ProgressDispatcherTimer.Tick += new EventHandler(ProgressDispatcherTimer_Tick);

            this.MouseEnter += new MouseEventHandler(MediaController_MouseEnter);
            this.MouseLeave += new MouseEventHandler(MediaController_MouseLeave);

            
            // Starts dimmed to match the MouseLeave state; MouseEnter raises it to 1.0.
            this.Opacity = 0.4;
        }

        #endregion

        #region PageComposite Event Methods, IInteractionController Members

        /// <summary>
        /// The base activation runs before hiding and disabling, so the controller stays hidden
        /// until a media page is activated and stays disabled until one has loaded.
        /// </summary>
        public override void ActivateInteraction()
        {
            base.ActivateInteraction();

            // The player is completely disabled and hidden by default.
            this.Visibility = Visibility.Hidden;
            this.IsEnabled = false;
        }

        protected override void ActivatePageComposite(PageComposite pageComposite)
        {
            // The base call must occur first.
            base.ActivatePageComposite(pageComposite);

            // Check to make sure we're dealing with a "MediaPageComposite".
            if (pageComposite is MediaPageComposite)
            {
                // Only made visible here; the controls stay disabled until
                // ActivateLoadedPageComposite runs for the same page.
                this.Visibility = Visibility.Visible;
            }
        }

        protected override void DeactivatePageComposite(PageComposite pageComposite)
        {
            // The base call must occur first.
            base.DeactivatePageComposite(pageComposite);

            // Check to make sure we're dealing with a "MediaPageComposite".
            if (pageComposite is MediaPageComposite)
            {
                // Hide the player.
                this.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Handlers attached here must be removed in DeactivateLoadedPageComposite with the same
        /// method targets, otherwise a page shown again would get duplicate MediaEnded and
        /// PreviewMouseDown handlers.
        /// </summary>
        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            // The base call must occur first.
            base.ActivateLoadedPageComposite(pageComposite);

            // Check to make sure we're dealing with a "MediaPageComposite".
            if (pageComposite is MediaPageComposite)
            {
                // Enabled the player.
                this.IsEnabled = true;

                // Attach the event handlers.
                MediaElement mediaElement = (pageComposite as MediaPageComposite).MediaElement;
                // Both handlers compare the sender against the currently displayed page, so events
                // from a page that is no longer shown do nothing.
                mediaElement.MediaEnded += new RoutedEventHandler(MediaElement_MediaEnded);
                mediaElement.PreviewMouseDown += new MouseButtonEventHandler(MediaElement_PreviewMouseDown);

                // Set up the progress slider.
                if (mediaElement.NaturalDuration.HasTimeSpan)
                    ProgressSlider.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;

                // This is necessary for the volume to be properly synced
                Binding volumeBinding = new Binding();
                // Binding the slider to the element's own VolumeProperty keeps the volume on the
                // MediaElement, so any other controller bound to the same element shows the same
                // value.
                volumeBinding.Source = mediaElement;
                volumeBinding.Path = new PropertyPath(MediaElement.VolumeProperty);
                // Replaces whatever binding was set for the previous page, so the slider always
                // follows the latest loaded media page.
                VolumeSlider.SetBinding(Slider.ValueProperty, volumeBinding);
            }
        }

        /// <summary>
        /// The media is paused on deactivation so it does not keep playing, and the timer does not
        /// keep ticking, after its page is no longer shown.
        /// </summary>
        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            // The base call must occur first.
            base.DeactivateLoadedPageComposite(pageComposite);

            // Check to make sure we're dealing with a "MediaPageComposite".
            if (pageComposite is MediaPageComposite)
            {
                // Disable the player.
                this.IsEnabled = false;

                // Detach the event handlers.
                MediaElement mediaElement = (pageComposite as MediaPageComposite).MediaElement;
                mediaElement.MediaEnded -= new RoutedEventHandler(MediaElement_MediaEnded);
                mediaElement.PreviewMouseDown -= new MouseButtonEventHandler(MediaElement_PreviewMouseDown);

                // Pause the player.
                Pause(pageComposite as MediaPageComposite);
            }
        }

        #endregion

        #region Control Event Methods

        /// <summary>
        /// For the Secondary viewer the slider maximum is reset only while the mouse is over it;
        /// otherwise the Primary viewer is updated.
        /// </summary>
        public void PlayButton_Click (object sender, RoutedEventArgs args)
        {
           
            Play(DisplayedMediaPageComposite);

            //Once a video song is played, give it a new value to make the slider functional.
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
                {
                    MediaPageComposite buffer = (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                    // NaturalDuration.TimeSpan throws when the duration is not yet known, so the
                    // maximum is set only once the media has opened.
                    if (buffer.MediaElement.NaturalDuration.HasTimeSpan)
                        MainWindow.Current.SecondaryProgressslider.Maximum = buffer.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
                }
            }
            else if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
            {
                MediaPageComposite buffer = (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                if (buffer.MediaElement.NaturalDuration.HasTimeSpan)
                    MainWindow.Current.PrimaryProgressslider.Maximum = buffer.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            }
        }

        public void PauseButton_Click (object sender, RoutedEventArgs args)
        {
          
            Pause(DisplayedMediaPageComposite);
            //This keeps the slider updated
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
                {
                    MediaPageComposite buffer = (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                    // Copies the paused position into the viewer's own slider so it matches the
                    // controller's slider that Pause just set.
                    MainWindow.Current.SecondaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds;
                }
            }
            else if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
            {
                MediaPageComposite buffer = (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                MainWindow.Current.PrimaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds;
            }
        }

        public void StopButton_Click (object sender, RoutedEventArgs args)
        {

            Stop(DisplayedMediaPageComposite);
            // When media is paused first and stop,  this keeps the slider updated
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
                {
                    MediaPageComposite buffer = (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                    MainWindow.Current.SecondaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds;
                }
            }
            else if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
            {
                MediaPageComposite buffer = (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                MainWindow.Current.PrimaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds;
            }
        }
        
        #endregion

        #region Event Methods

        /// <summary>
        /// The seek happens only for user moves; the viewer-slider mirroring below runs on every
        /// change, including moves made by the timer and Pause.
        /// </summary>
        private void ProgressSlider_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Jump to the position in the media specified by the "ProgressSlider".  Obviously, it's necessary to
            //     check the setter flag first.
            if (!IgnoreProgressSliderValueChanges)
                if (DisplayedMediaPageComposite != null)
                {
                    // Slider units are milliseconds, so a value of 90000 seeks to 1:30.
                    DisplayedMediaPageComposite.MediaElement.Position = TimeSpan.FromMilliseconds(ProgressSlider.Value);
                }
            // This works with the slide bar inside the MediaController.
            //therefore, sync the slide bar in the MediaController with the slide bar in the PageViewer.
            if ((MainWindow.Current.SecondaryPageViewer != null) && (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null) && (MainWindow.Current.SecondaryPageViewer.ContextMenu.IsOpen) || MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                  // Because && binds tighter than ||, the mouse-over test on its own selects the
                  // Secondary branch, and then none of the null checks on the left are applied.
                  MainWindow.Current.SecondaryProgressslider.Value = MainWindow.Current.SecondaryPageViewer.MediaController.ProgressSlider.Value;
            }
            else
            {
                MainWindow.Current.PrimaryProgressslider.Value = MainWindow.Current.PrimaryPageViewer.MediaController.ProgressSlider.Value;
            }
            
        }
    

        private void ProgressDispatcherTimer_Tick (object sender, EventArgs e)
        {
            IgnoreProgressSliderValueChanges = true;
            // No null check here: the timer must be stopped before the displayed page stops being
            // a media page, which Pause during deactivation does.
            ProgressSlider.Value = DisplayedMediaPageComposite.MediaElement.Position.TotalMilliseconds;
            
            IgnoreProgressSliderValueChanges = false;

            //Look at just one pageviewer.  There's only one player that plays.
            if ((MainWindow.Current.SecondaryPageViewer != null) && (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)&&(MainWindow.Current.SecondaryPageViewer.ContextMenu.IsOpen) || MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
                {
                    MediaPageComposite buffer = (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                    //sync the primaryprogressslider with the secondaryprogressslider
                    MainWindow.Current.SecondaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds;
                }
            }
            else if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
            {
                MediaPageComposite buffer = (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite as MediaPageComposite);
                MainWindow.Current.PrimaryProgressslider.Value = buffer.MediaElement.Position.TotalMilliseconds; 
            }
        }

        /// <summary>
        /// Stop both rewinds the media and pauses it, so the slider goes back to zero and the first
        /// frame is shown as the static image.
        /// </summary>
        private void MediaElement_MediaEnded (object sender, RoutedEventArgs e)
        {
            // This is kind of an overkill, but is done for the sake of completeness.
            if (DisplayedMediaPageComposite.MediaElement == (sender as MediaElement))
            {
                // It is necessary to stop both MediaElement's to keep the indicators in
                //     sync and to reset the MediaElement's in case the video is looped.
                Stop(DisplayedMediaPageComposite);
            }
        }

        private void MediaElement_PreviewMouseDown (object sender, MouseButtonEventArgs e)
        {
            // This is kind of an overkill, but is done for the sake of completeness.
            if (DisplayedMediaPageComposite.MediaElement == (sender as MediaElement))
            {
                // Lifts the ink canvas above the media so that later clicks land on the canvas
                // rather than the video.
                Panel.SetZIndex(DisplayedMediaPageComposite.InkCanvas, 25001);
                DisplayedMediaPageComposite.InkCanvas.Visibility = Visibility.Visible;
            }
        }

        //When mouse leaves mediacontroller, dim the opacity
        public void MediaController_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Opacity = 0.4;
        }

        //Focus on mediacontroller, increase the opacity.
        public void MediaController_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Opacity = 1.0;
        }

        #endregion

        

        #region SDM

        /// <summary>
        /// Clearing the selection first keeps the element from being dragged while it plays.
        /// </summary>
        public void Play (MediaPageComposite mediaPageComposite)
        {
            // Once we double click something, we cannot move it at all.  It's a bit of a hack, but
            //     there are no "CaptureMouse" problems.
            mediaPageComposite.SelectedPageElement = null;

            mediaPageComposite.MediaElement.Visibility = Visibility.Visible;
            // The element must be visible before Play, because Pause hides it and leaves a
            // rendered bitmap in its place.
            mediaPageComposite.MediaElement.Play();

            ProgressDispatcherTimer.Start();

            //When media is playing, unmute it too.
            mediaPageComposite.MediaElement.IsMuted = false;
        }

        /// <summary>
        /// Pause works on the given page and not only on the displayed one, so deactivation can
        /// pause a page that is being swapped out.
        /// </summary>
        public void Pause (MediaPageComposite mediaPageComposite)
        {
            mediaPageComposite.MediaElement.Pause();

            // Render the video into a static image in order to simulate a pause.  It's a bit of a hack, but
            //     there is no good way to "pause" an Image DataType.
            if (mediaPageComposite.MediaElement.HasVideo)            
             
                if (mediaPageComposite.MediaElement.Visibility == Visibility.Visible)
                {
                    mediaPageComposite.RenderBackgroundBitmap();
                }
            
            mediaPageComposite.MediaElement.Visibility = Visibility.Hidden;

            // The timer is shared by the controller, so pausing any page stops progress polling.
            ProgressDispatcherTimer.Stop();

            //When media is paused, also mute it too.
            mediaPageComposite.MediaElement.IsMuted = true;

            
            // Synchronize the progress slider with the data type.
            IgnoreProgressSliderValueChanges = true;
            // The guard flag keeps this programmatic move from seeking the media back onto itself.
            ProgressSlider.Value = mediaPageComposite.MediaElement.Position.TotalMilliseconds;
            IgnoreProgressSliderValueChanges = false;
        }

        public void Stop (MediaPageComposite mediaPageComposite)
        {
            // Stop resets the position to the start before Pause renders that frame and sets the
            // slider to 0.
            mediaPageComposite.MediaElement.Stop();

            // This automatically takes care of rendering the first frame of the video as an image
            //     as well as setting the progress indicators to the appropriate state.
            Pause(mediaPageComposite);
        }

        #endregion
    }
}
