namespace Collage {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Loads and unloads <see cref="PageComposite"/> and <see cref="MediaPageComposite"/> objects, keeps
    /// a set of loaded pages using an LRU approach, and keeps track of which pages are currently
    /// displayed and thus non-unloadable thumbnail generators because of that.
    /// </summary>
    public class PageCacher {
        /// <summary>
        /// The maximum number of pages kept in memory. This can be increased a bunch or decreased
        /// if it causes problems.
        /// </summary>
        public static int CacheLimit = 4;

        /// <summary>
        /// A list of pages currently in memory, with the least used at the beginning.
        /// </summary>
        public IList<PageComposite> LoadedPages { get; protected set; }

        /// <summary>
        /// A list of the pages which are loaded but not currently in use, and so can be unloaded
        /// at any time.
        /// </summary>
        public IList<PageComposite> UnloadablePages { get; protected set; }

        /// <summary>
        /// The CURRENT page in the viewer!
        /// </summary>
        public PageComposite pageComposite { get; set; }

        /// <summary>
        /// The thumbnail loader for the current page
        /// </summary>
        public ThumbnailLoader ThumbnailLoader { get; private set; }

        /// <summary>
        /// Constructs a new <see cref="PageCacher"/> object.
        /// </summary>
        public PageCacher() {
            LoadedPages = new List<PageComposite>();
            UnloadablePages = new List<PageComposite>();
        }

        /// <summary>
        /// Requests that a <see cref="PageComposite"/> be loaded into memory.
        /// </summary>
        /// <param name="pageComposite">The composite to load.</param>
        public void RequestLoad(PageComposite pageComposite) {
            // Removing from the unloadable list first marks the page as in use again. That keeps
            // EnforceLimit below from evicting the very page being requested.
            UnloadablePages.Remove(pageComposite);

            if (!LoadedPages.Contains(pageComposite)) {
                pageComposite.LoadPage();
                LoadedPages.Add(pageComposite);
                // Eviction runs only when a new page enters the cache, so a page marked unloadable
                // stays in memory until then.
                EnforceLimit();
            }
            else {
                // Moving an already loaded page to the end keeps LoadedPages ordered from least to
                // most recently used.
                LoadedPages.Remove(pageComposite);
                LoadedPages.Add(pageComposite);
            }
        }

        /// <summary>
        /// Requests that a <see cref="PageComposite"/> be unloaded.
        /// </summary>
        /// <param name="pageComposite">The composite to unload.</param>
        public void RequestUnload(PageComposite pageComposite) {
            // Duplicate unload requests are ignored, so media is paused and the page is listed
            // only once.
            if (!UnloadablePages.Contains(pageComposite)) {
                foreach (PageElement pageElement in pageComposite.PageElements) {
                    if (pageElement is MediaPageElement) {
                        MediaPageElement MPElement = (MediaPageElement)pageElement;
                        MPElement.mediaElement.Pause();
                    }
                }
                UnloadablePages.Add(pageComposite);
            }
        }

        /// <summary>
        /// Internal method for unloading the least recently used page when the number of loaded pages
        /// is too high.
        /// </summary>
        protected void EnforceLimit() {
            // Only pages marked unloadable are evicted, oldest first. If every loaded page is
            // still in use, the count can stay above CacheLimit. For example, with a limit of 4
            // and five pages whose first one is unloadable, that first page is unloaded and the
            // loop stops.
            for (int i = 0; i < LoadedPages.Count; ++i) {
                if (LoadedPages.Count <= CacheLimit) break;

                PageComposite pageComposite = LoadedPages[i];
                
                if (UnloadablePages.Contains(pageComposite)) {
                    pageComposite.UnloadPage();
                    LoadedPages.Remove(pageComposite);
                    UnloadablePages.Remove(pageComposite);
                    // Removing at i shifts the next page into slot i, so the index is stepped back
                    // to examine it.
                    --i;
                }
                
            }
        }
    }
}
