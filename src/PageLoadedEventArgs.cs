using System;

namespace Collage
{
    // An EventArgs-derived class which encapsulates the PageComposite whose page was loaded

    public class PageLoadedEventArgs : EventArgs
    {
        public PageComposite LoadedPageComposite { get; protected set; }


        public PageLoadedEventArgs(PageComposite loadedPageComposite)
        {
            this.LoadedPageComposite = loadedPageComposite;
        }
    }
}
