/*
 * Decodes a small thumbnail of the page's image on the base loader's worker thread and passes it
 * back as the work result.
 */
using System;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Collage
{
    public class ImageThumbnailLoader : BackgroundThumbnailLoader
    {

        public ImageThumbnailLoader(PageComposite pageComposite)
            : base(pageComposite)
        {
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // Only the height is set, so the width scales to keep the aspect ratio; OnLoad reads
            // the whole file during EndInit.
            bitmapImage.DecodePixelHeight = 100;

            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            Uri gg = new Uri(App.DataPath + "\\Images\\" + this.PageComposite.PageSourceUri.ToString());
            bitmapImage.UriSource = gg;

            bitmapImage.EndInit();
            // Freezing lets the completion handler use the image made on this worker thread.
            bitmapImage.Freeze();

            e.Result = bitmapImage;
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
        }
    }
}
