using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Interop;


namespace Collage
{
    /// <summary>
    /// Reads a whole local file into LoadedBytes in blocks of LoadBlockSize, reporting progress and
    /// checking for cancellation before each block.
    /// </summary>
    public class FileLoader : BackgroundWorker
    {
        /// <summary>
        /// Gets or sets the source uri for the image.
        /// </summary>
        public Uri SourceUri { get; protected set; }

        /// <summary>
        /// Gets or sets the source image.
        /// </summary>
        public System.Drawing.Image SourceImage { get; protected set; }

        /// <summary>
        /// Gets or sets the progress percentage factor for this <see cref="FileLoader" />.
        /// </summary>
        public double ProgressPercentageFactor { get; protected set; }

        #region private

        /// <summary>
        /// Gets or sets the loaded bytes.
        /// </summary>
        public byte[] LoadedBytes { get; protected set; }

        // The size in bytes of the load block.
        public const long LoadBlockSize = 1024;

        #endregion

        /// <summary>
        /// Initializes the FileLoader instance.
        /// </summary>
        /// <param name="sourceUri">The source uri.</param>
        public FileLoader(Uri sourceUri)
            : this(sourceUri, 1d)
        {
        }

        /// <summary>
        /// Initializes the FileLoader instance.
        /// </summary>
        /// <param name="sourceUri">The source uri.</param>
        /// <param name="progressPercentageFactor">The progress percentage factor.</param>
        public FileLoader(Uri sourceUri, double progressPercentageFactor)
        {
            this.SourceUri = sourceUri;
            // Scales reported progress: with a factor of 0.5, a half-read file reports 25 and a
            // finished one reports 50.
            this.ProgressPercentageFactor = progressPercentageFactor;

            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }


        // We explicitly ignore arguments so as not to confuse things with e.Result.
        protected override void OnDoWork(DoWorkEventArgs e)
        {

            try
            {
                // Uses LocalPath, so the URI must point to a file on disk; any failure here falls
                // into the catch below.
                using (FileStream fileStream = new FileStream(this.SourceUri.LocalPath, FileMode.Open, FileAccess.Read))
                {
                    // The number of bytes we've loaded thus far.
                    long bytesLoaded = 0L;

                    // The total number of the bytes to be loaded.
                    long totalBytesToLoad = fileStream.Length;

                    // The buffer is sized from the stream length, so a file larger than
                    // int.MaxValue bytes cannot be held here.
                    this.LoadedBytes = new byte[totalBytesToLoad];

                    while (bytesLoaded < totalBytesToLoad)
                    {
                        if (this.WorkerReportsProgress)
                        {
                            // Reported before each block is read, so this value lags by one block;
                            // for a 4096-byte file with factor 1 the reports are 0, 25, 50 and 75,
                            // followed by the final 100.
                            this.ReportProgress((int)(this.ProgressPercentageFactor * 100d * bytesLoaded / totalBytesToLoad));
                        }

                        if (this.WorkerSupportsCancellation)
                        {
                            if (this.CancellationPending)
                            {
                                // On cancellation LoadedBytes is left only partly filled, and the
                                // final progress report is skipped.
                                e.Cancel = true;
                                return;
                            }
                        }

                        // The last block is trimmed to what remains: a 2500-byte file is read as
                        // 1024, 1024 and then 452 bytes.
                        int bytesToRead = (int)Math.Min(LoadBlockSize, totalBytesToLoad - bytesLoaded);
                        int bytesRead = fileStream.Read(this.LoadedBytes, (int)bytesLoaded, bytesToRead);


                        // Advances by the count actually read, because Read may return fewer bytes
                        // than requested.
                        bytesLoaded += bytesRead;
                    }
                }

                // Do a final progress report to make sure the value is available in case ReportProgress
                // is called again during termination.
                this.ReportProgress((int)(this.ProgressPercentageFactor * 100d));

                // Runs after the file is fully read, so DoWork handlers see LoadedBytes complete.
                base.OnDoWork(e);
            }

            catch (Exception ex)
            {
                // Any exception during loading shows its message and stack trace and then shuts
                // the whole application down, on the application's own thread.
                MessageBox.Show(ex.Message + ex.StackTrace);
                Application.Current.Dispatcher.Invoke(new Action(() => Application.Current.Shutdown()));
            }


        }
    }
}
