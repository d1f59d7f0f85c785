using System;
using System.Windows;
using System.Windows.Controls;

namespace Collage
{
    /// <summary>
    /// Loads a media page: its MediaElement plays the file under Images (in Manual mode, so that
    /// the MediaController's Play, Pause and Stop work), and once the media is open its first
    /// frame becomes the page's background and the page counts as loaded.
    /// </summary>
    public class MediaPageLoader : PageLoader
    {
        public MediaPageLoader(MediaPageComposite mediaPageComposite)
            : base(mediaPageComposite)
        {
            MediaElement mediaElement = mediaPageComposite.MediaElement;
            mediaElement.LoadedBehavior = MediaState.Manual;
            mediaElement.UnloadedBehavior = MediaState.Manual;
            // Shows a frame while paused, so the first frame can be rendered as the background.
            mediaElement.ScrubbingEnabled = true;
            if (mediaElement.Source == null)
                mediaElement.Source = new Uri(App.DataPath + "\\Images\\" + mediaPageComposite.PageSourceUri.ToString());
        }

        private MediaPageComposite MediaPageComposite
        {
            get { return (MediaPageComposite)this.PageComposite; }
        }

        public override void LoadPage()
        {
            base.LoadPage();
            if (IsUnloading)
                return;

            MediaElement mediaElement = MediaPageComposite.MediaElement;
            if (mediaElement.NaturalDuration.HasTimeSpan)
            {
                // Already open from an earlier load.
                CompleteLoading();
            }
            else
            {
                mediaElement.MediaOpened += MediaElement_MediaOpened;
                mediaElement.Pause();
            }
        }

        public override void UnloadPage()
        {
            base.UnloadPage();

            MediaElement mediaElement = MediaPageComposite.MediaElement;
            mediaElement.MediaOpened -= MediaElement_MediaOpened;
            mediaElement.Pause();
            MediaPageComposite.MediaPageCompositeProgressDispatcherTimer?.Stop();
            this.PageComposite.UpdatePageCanvas(false);

            if (this.PageComposite.IsLoaded)
            {
                this.PageComposite.RaisePageUnloaded();
            }
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            MediaPageComposite.MediaElement.MediaOpened -= MediaElement_MediaOpened;
            if (!IsUnloading)
                CompleteLoading();
        }

        private void CompleteLoading()
        {
            MediaPageComposite.RenderBackgroundBitmap();
            this.PageComposite.UpdatePageCanvas(true);
            this.PageComposite.RaisePageLoaded();
        }
    }
}
