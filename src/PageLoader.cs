using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Collage
{
    /// <summary>
    /// The base class of every object containing the necessary procedures to load a <see cref="PageComposite" />.
    /// </summary>
    public abstract class PageLoader
    {
        /// <summary>
        /// Gets or sets the corresponding <see cref="PageComposite" /> instance.
        /// </summary>
        public PageComposite PageComposite { get; protected set; }

        /// <summary>
        /// Gets whether or not the current loader is in the process of unloading its <see cref="PageComposite" />.
        /// </summary>
        public bool IsUnloading { get; protected set; }

        #region constructors (1 constructor)

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLoader" /> class.
        /// </summary>
        /// <param name="pageComposite">The corresponding <see cref="PageComposite" />.</param>
        protected PageLoader(PageComposite pageComposite)
        {
            this.PageComposite = pageComposite;

            // A new loader never starts out unloading; only UnloadPage sets this flag.
            this.IsUnloading = false;
        }

        #endregion constructors

      
        /// <summary>
        /// Starts loading the PageComposite of this loader.
        /// </summary>
        public virtual void LoadPage()
        {
            
        }

        /// <summary>
        /// Starts unloading the PageComposite of this loader.
        /// </summary>
        public virtual void UnloadPage()
        {
            // Only raises the flag and never clears it, so once unloading has begun this loader
            // stays in that state.
            this.IsUnloading = true;
        }

        
    }

    
}
