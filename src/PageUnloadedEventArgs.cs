using System;

namespace Collage
{
    // An EventArgs-derived class which encapsulates the PageComposite used to load the page

    public class PageUnloadedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the class and derived classes can set this; it is assigned once in the constructor.
        /// </summary>
        public PageComposite UnloadedPageComposite { get; protected set; }


        public PageUnloadedEventArgs(PageComposite unloadedPageComposite)
        {
            this.UnloadedPageComposite = unloadedPageComposite;
        }
    }
}
