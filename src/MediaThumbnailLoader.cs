/*
 * Builds a page's thumbnail from its audio or video file. LoadThumbnail first shows the base
 * placeholder, then opens the file from the Images folder under App.DataPath with a MediaPlayer.
 * When the player later raises its opened event, the handler renders a frame for video or puts in
 * the shared audio picture for audio; a file with neither keeps the placeholder. The opened and
 * failed handlers both close the player through FreeResources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Collage
{
    public class MediaThumbnailLoader : ThumbnailLoader
    {
        #region Fields
        private MediaPlayer mediaPlayer;
        private Canvas pageElementCanvas;
        #endregion Fields

        #region Properties
        protected MediaPlayer MediaPlayer
        {
            get { return this.mediaPlayer; }
            set { this.mediaPlayer = value; }
        }

        public Canvas PageElementCanvas
        {
            get { return this.pageElementCanvas; }
            protected set { this.pageElementCanvas = value; }
        }
        #endregion Properties

        #region Constructors
        public MediaThumbnailLoader(PageComposite pageComposite)
            : base(pageComposite)
        {
        }
        #endregion Constructors

        #region Methods
        public override void LoadThumbnail()
        {
            base.LoadThumbnail();
            this.MediaPlayer = new MediaPlayer();
            this.MediaPlayer.MediaOpened += MediaPlayer_MediaOpened;
            this.MediaPlayer.MediaFailed += MediaPlayer_MediaFailed;
            this.MediaPlayer.ScrubbingEnabled = true;
            // Scrubbing lets a paused player show the frame at the requested position, here 5
            // seconds into the file.
            this.MediaPlayer.Position = TimeSpan.FromSeconds(5);
            Uri mediaUri = new Uri(App.DataPath + "\\Images\\" + this.PageComposite.PageSourceUri.ToString());
            this.MediaPlayer.Open(mediaUri);
        }

        private void MediaPlayer_MediaOpened(object sender, EventArgs e)
        {
            if (this.MediaPlayer.HasVideo)
            {
                // Width follows the video's aspect ratio at a fixed height of 100: a 1920 x 1080
                // video gives 177.78, and the bitmap below truncates that to 177 pixels.
                double aspectRatio = (double)this.MediaPlayer.NaturalVideoWidth / this.MediaPlayer.NaturalVideoHeight;
                DrawingVisual drawingVisual = new DrawingVisual();
                DrawingContext drawingContext = drawingVisual.RenderOpen();
                drawingContext.DrawVideo(this.MediaPlayer, new Rect(0, 0, 100 * aspectRatio, 100));
                drawingContext.Close();
                RenderTargetBitmap thumbnailBitmap = new RenderTargetBitmap((int)(100 * aspectRatio), 100, 96, 96, PixelFormats.Pbgra32);
                thumbnailBitmap.Render(drawingVisual);
                // Freezing makes the bitmap read-only, so it can be handed to the composite and
                // shared.
                thumbnailBitmap.Freeze();
                this.PageComposite.ThumbnailImage = thumbnailBitmap;
                this.PageComposite.ThumbnailImageStretch = Stretch.Uniform;
            }
            else if (this.MediaPlayer.HasAudio)
            {
                this.PageComposite.ThumbnailImage = MediaPageComposite.AudioBackgroundBitmap;
            }
            // A file with neither video nor audio leaves the loading placeholder in place.
            this.FreeResources();
        }

        private void MediaPlayer_MediaFailed(object sender, ExceptionEventArgs e)
        {
            this.FreeResources();
        }

        /// <summary>
        /// Closes and drops the player; MediaPlayer is null afterwards, so another thumbnail needs
        /// a new call to LoadThumbnail.
        /// </summary>
        protected void FreeResources()
        {
            this.MediaPlayer.Close();
            this.MediaPlayer = null;
        }
        #endregion Methods
    }
}
