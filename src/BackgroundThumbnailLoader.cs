using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;

namespace Collage
{
    /// <summary>
    /// Represents a thumbnail loader designed to run in a background process.
    /// </summary>
    public abstract class BackgroundThumbnailLoader : ThumbnailLoader
    {
        /// <summary>
        /// Gets or sets the <see cref="System.ComponentModel.BackgroundWorker" /> object used for asynchronously loading the thumbnail.
        /// </summary>
        [NonSerialized]
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Holds the worker that does the thumbnail load; the field behind it is marked
        /// NonSerialized.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]  
        public BackgroundWorker BackgroundWorker
        {
            get
            {
                return backgroundWorker;
            }
            set
            {
                backgroundWorker = value;
            }
        }

        #region methods (3 methods)
        #region abstract (2 methods)

        protected abstract void OnDoWork(DoWorkEventArgs e);
        protected abstract void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e);

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundThumbnailLoader" /> class.
        /// </summary>
        /// <param name="pageComposite">The corresponding <see cref="PageComposite" /> object.</param>
        protected BackgroundThumbnailLoader(PageComposite pageComposite)
            : base(pageComposite)
        {
            // The worker is created once per loader, and RunWorkerAsync throws if LoadThumbnail
            // runs again while it is still busy.
            this.BackgroundWorker = new BackgroundWorker();
            this.BackgroundWorker.DoWork += new DoWorkEventHandler(this.BackgroundWorker_DoWork);
            
            this.BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Loads the current <see cref="PageComposite" />'s thumbnail.
        /// </summary>
        /// <remarks>The <see cref="BackgroundThumbnailLoader" /> class must ALWAYS call the base class's method.</remarks>
        public override void LoadThumbnail()
        {
            base.LoadThumbnail();

            // Called after the base method, so any base preparation happens before background work
            // starts.
            this.BackgroundWorker.RunWorkerAsync();
        }

      
        #endregion methods

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Lowers the priority for the load and restores it afterwards; if OnDoWork throws, the
            // restore is skipped.
            Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

            this.OnDoWork(e);

            Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The thumbnail is replaced only by a run that completed without error or
            // cancellation; a result that is not a BitmapSource is stored as null.
            if ((e.Cancelled == false) && (e.Error == null))
            {
                // if everything went ok

                this.PageComposite.ThumbnailImage = e.Result as BitmapSource;

                // Uniform stretch keeps the thumbnail's aspect ratio.
                this.PageComposite.ThumbnailImageStretch = Stretch.Uniform;
            }

            // Perform custom handling in the overriden methods.
            this.OnRunWorkerCompleted(e);
        }


        
    }
}
