/*
 * Loads a page's background image on the worker thread in four weighted stages of 50, 20, 20 and
 * 10, which sum to 100. It builds a ProcessedBitmap with an enlarged border and hands it to the
 * PageComposite when the work completes. OnDoWork decodes bytes that the FileLoader has already
 * read, or reads the URI directly when no FileLoader exists, then calls BitmapUtility.Enlarge and
 * records the border sizes. Each stage ends with DoWorkProgressStep, which can end the work early.
 * OnRunWorkerCompleted stores the result only on success, and FreeResources detaches the bitmap
 * again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;

namespace Collage
{
    public class ImagePageLoader : BackgroundPageLoader, IDisposable
    {
        protected override double FileLoadingProgressFactor
        {
            get { return 50; }
        }

        protected double BitmapInitProgressFactor
        {
            get { return 20; }
        }

        protected double EnlargementProgressFactor
        {
            get { return 20; }
        }

        protected double ProcessedBitmapProgressFactor
        {
            get { return 10; }
        }

        /// <summary>
        /// Must equal the total of the weights passed to DoWorkProgressStep in OnDoWork, otherwise
        /// the bar does not finish at exactly 100.
        /// </summary>
        protected override double ProgressFactorsSum
        {
            get
            {
                double result = FileLoadingProgressFactor +
                    BitmapInitProgressFactor + EnlargementProgressFactor + ProcessedBitmapProgressFactor;
                return result;
            }
        }

        public ImagePageLoader(PageComposite pageComposite)
            : base(pageComposite)
        {
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Running total of stage weights, passed by reference into each DoWorkProgressStep
            // call.
            double cumulativeProgress = 0;

            // Report file loading progress
            if (!DoWorkProgressStep(e, ref cumulativeProgress, FileLoadingProgressFactor)) return;

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad decodes the whole image during EndInit, so the memory stream can be disposed
            // right afterwards and no stream or file stays open.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;

            if (BackgroundWorker is FileLoader)
            {
                FileLoader fileLoader = (FileLoader)BackgroundWorker;
                byte[] loadedBytes = fileLoader.LoadedBytes;

                using (MemoryStream memoryStream = new MemoryStream(loadedBytes))
                {
                    bitmapImage.StreamSource = memoryStream;
                    bitmapImage.EndInit();
                }
            }
            else
            {
                Uri imageUri = new Uri(App.DataPath + @"\Images\" + this.PageComposite.PageSourceUri);
                bitmapImage.UriSource = imageUri;
                bitmapImage.EndInit();
            }

            // Report bitmap init progress
            if (!DoWorkProgressStep(e, ref cumulativeProgress, BitmapInitProgressFactor)) return;

            int lbw, tbh, rbw, bbh;
            // Enlarge fills lbw, tbh, rbw and bbh as out values, and they are copied into the
            // ProcessedBitmap's border properties below.
            BitmapSource enlargedImage = BitmapUtility.Enlarge(bitmapImage, PageComposite.BackgroundEnlargementFactor,
                PageComposite.BackgroundEnlargementColor, out lbw, out tbh, out rbw, out bbh);

            // Report enlargement progress
            if (!DoWorkProgressStep(e, ref cumulativeProgress, EnlargementProgressFactor)) return;

            ProcessedBitmap processedBitmap = new ProcessedBitmap(enlargedImage);
            processedBitmap.InitializeBitmap();
            processedBitmap.LeftBorderWidth = lbw;
            processedBitmap.TopBorderHeight = tbh;
            processedBitmap.RightBorderWidth = rbw;
            processedBitmap.BottomBorderHeight = bbh;

            // Report final progress
            if (!DoWorkProgressStep(e, ref cumulativeProgress, ProcessedBitmapProgressFactor)) return;

            // Set only when every stage has finished; a cancelled run returns earlier and leaves
            // Result unset.
            e.Result = processedBitmap;
        }

        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompletedEventArgs.Result throws when the work failed or was cancelled, so
            // it is read only on the success path.
            if (!e.Cancelled && e.Error == null && !IsUnloading)
            {
                ProcessedBitmap processedBitmap = e.Result as ProcessedBitmap;
                this.PageComposite.BackgroundBitmap = processedBitmap;
            }
        }

        protected override void FreeResources()
        {
            this.PageComposite.BackgroundBitmap = null;
            // Forces a collection so the memory of the released bitmap is reclaimed now rather
            // than at an arbitrary later point.
            GC.Collect();
        }

        public void Dispose()
        {
            FreeResources();
            GC.SuppressFinalize(this);
        }
    }
}
