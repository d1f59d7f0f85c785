/*
 * Runs a page's loading work on a BackgroundWorker and shows its progress and outcome on the
 * owning PageComposite. The constructor uses a FileLoader for file URIs and a plain worker
 * otherwise, then wires the three worker events to private handlers that forward to abstract hooks
 * filled in by subclasses. LoadPage starts the worker, and subclasses call DoWorkProgressStep
 * between stages to report progress and check for cancellation. The completion handler drops the
 * worker reference, frees resources after failure or cancellation, and raises the loaded event on
 * success; UnloadPage cancels a running worker and clears the page.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Collage
{
    abstract public class BackgroundPageLoader : PageLoader
    {
        [NonSerialized]
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Weight of the file-reading stage; divided by ProgressFactorsSum it gives the
        /// FileLoader's share of the bar. The base constructor reads it, so an override must not
        /// rely on fields that the derived constructor sets.
        /// </summary>
        abstract protected double FileLoadingProgressFactor { get; }
        /// <summary>
        /// Total of all stage weights; DoWorkProgressStep divides by it to turn the cumulative
        /// weight into a 0–100 percentage.
        /// </summary>
        abstract protected double ProgressFactorsSum { get; }
        abstract protected void OnDoWork(DoWorkEventArgs e);
        abstract protected void OnProgressChanged(ProgressChangedEventArgs e);
        abstract protected void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e);
        abstract protected void FreeResources();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BackgroundWorker BackgroundWorker
        {
            get { return backgroundWorker; }
            set { backgroundWorker = value; }
        }

        /// <summary>
        /// Static, so it counts completed loads across all instances; the completion handler acts
        /// on App.FileName only when the count is exactly 2.
        /// </summary>
        private static int nLoads = 0;

        protected BackgroundPageLoader(PageComposite pageComposite)
            : base(pageComposite)
        {
            // Page sources are resolved under the Images folder of App.DataPath; only a URI that
            // resolves to a file gets a FileLoader.
            Uri imageUri = new Uri(App.DataPath + @"\Images\" + this.PageComposite.PageSourceUri);
            if (imageUri.IsFile)
            {
                // For example, a weight of 50 out of a total of 100 gives the FileLoader 0.5.
                double portionOfProgressFactor = FileLoadingProgressFactor / ProgressFactorsSum;
                BackgroundWorker = new FileLoader(imageUri, portionOfProgressFactor);
            }
            else
            {
                BackgroundWorker = new BackgroundWorker();
            }

            // DoWorkProgressStep reports progress or honours cancellation only when these flags
            // are true.
            BackgroundWorker.WorkerReportsProgress = true;
            BackgroundWorker.WorkerSupportsCancellation = true;

            BackgroundWorker.DoWork += BackgroundWorker_DoWork;
            BackgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
            BackgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
        }

        public override void LoadPage()
        {
            base.LoadPage();
            // A page that is already being unloaded is never started.
            if (!IsUnloading)
            {
                BackgroundWorker.RunWorkerAsync();
            }
        }

        public override void UnloadPage()
        {
            base.UnloadPage();

            // The worker is null once its completion handler has run, so a finished load skips
            // this. CancelAsync only sets CancellationPending; the work stops at its next
            // DoWorkProgressStep.
            if (BackgroundWorker != null && BackgroundWorker.WorkerSupportsCancellation)
            {
                BackgroundWorker.CancelAsync();
            }

            FreeResources();
            this.PageComposite.PageLoadingPanel.PageLoadingProgressBar.Value = 0;
            this.PageComposite.UpdatePageCanvas(false);

            // The unloaded event is raised only for a page that was reported as loaded.
            if (this.PageComposite.IsLoaded)
            {
                this.PageComposite.RaisePageUnloaded();
            }
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            OnDoWork(e);
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the thread that called RunWorkerAsync, so the
            // progress bar can be set directly.
            this.PageComposite.PageLoadingPanel.PageLoadingProgressBar.Value = e.ProgressPercentage;
            OnProgressChanged(e);
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first, so a later UnloadPage does not try to cancel a worker that has
            // finished.
            BackgroundWorker = null;
            
            // A load that failed, was cancelled or ended after unloading began releases what it
            // built. This happens before the subclass hook runs.
            if (e.Cancelled || e.Error != null || IsUnloading)
            {
                FreeResources();
            }

            OnRunWorkerCompleted(e);

            // Runs only on success and after OnRunWorkerCompleted, so the subclass has already
            // stored its result when the canvas redraws.
            if (!e.Cancelled && e.Error == null && !IsUnloading)
            {
                this.PageComposite.UpdatePageCanvas(true);
                this.PageComposite.RaisePageLoaded();
            }


            nLoads++;
            // On the second completed load, a App.FileName containing .tpt is opened in the deck
            // builder and kept as the current saved file. Any other name, except "No FileName" or
            // one containing Collage.exe, shows an error box.
            if (nLoads == 2)
            {
                string filename=App.FileName;
                if (!filename.Equals("No FileName"))
                    {
                        if (filename.Contains(".tpt"))
                        {
                            MainWindow.Current.deckbuilder.OpenFileHelper(new FileInfo(filename), true);
                            MainWindow.Current.deckbuilder.currentSavedFile = filename;
                        }
                        else
                        {
                            if (!filename.Contains("Collage.exe"))
                            {
                                System.Windows.MessageBox.Show("It should be a .tpt file",
                                    "Invalid File", System.Windows.MessageBoxButton.OK,
                                    System.Windows.MessageBoxImage.Hand);
                            }
                        }
                }

            }
        }

        /// <summary>
        /// Adds one stage's weight to the running total, reports the percentage and returns false
        /// when the caller must stop. Example: after stages of 50 and 20 out of 100, it reports 70.
        /// If a Cancel flag is already set on e, the method also returns false.
        /// </summary>
        protected bool DoWorkProgressStep(DoWorkEventArgs e, ref double cumulativeProgress, double progressIncrement)
        {
            cumulativeProgress += progressIncrement;

            if (BackgroundWorker.WorkerReportsProgress)
            {
                BackgroundWorker.ReportProgress((int)(100 * cumulativeProgress / ProgressFactorsSum));
            }

            if (BackgroundWorker.WorkerSupportsCancellation)
            {
                if (BackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                }

                if (e.Cancel)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
