using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;

namespace Collage
{
    /// <summary>
    /// Object that provides the rectangle selection interaction mode.  This class defines the datatemplate for the rectangle selection interaction mode button's icon and tooltip.
    /// </summary>
    public partial class RectangleSelector : CanvasInteractionEnabler
    {
        #region ICommand
        public override ICommand CancelCommand
        {
            get
            {
                // A new command is built on every read; it deactivates with a null composite and
                // can always run.
                return new RelayCommand(ex => DeactivateLoadedPageComposite(null), ex => true);
            }
            protected set
            {
                base.CancelCommand = value;
            }
        }

        public ICommand DunnoCommand
        {
            get
            {
                return new RelayCommand(ex => Dunno(ex), ex => true);
            }
        
            protected set
            {
                base.AcceptCommand = value;
            }
        }
        #endregion ICommand

        #region ICommand Helpers
        private void Dunno(object obj)
        {
        }
        #endregion ICommand Helpers

        #region Constructors (1) 

        /// <summary>
        /// Constructor with no parameters.  This constructor has been made public, again, so the XAML parser can create an instance of the object.
        /// </summary>
        public RectangleSelector()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor with specific parameters.  This constructor is used to create an interaction enabler object associated with a specific page viewer.
        /// </summary>
        /// <param name="pageViewer">The page viewer associated with the created interaction enabler object.</param>
        public RectangleSelector(PageViewer pageViewer)
            : base(pageViewer)
        {
            this.InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (3) 

        public Button AcceptButton
        {
            get { return this.AcceptRectangleSelectionButton; }
        }

        public Button CancelButton
        {
            get { return this.CancelRectangleSelectionButton; }
        }

        /// <summary>
        /// Gets the interaction mode associated with this canvas interaction enabler object.
        /// </summary>
        public override CanvasInteractionMode AssociatedMode
        {
            get { return CanvasInteractionMode.RectangleSelection; }
        }
        #endregion Properties 
        #region Methods (6) 
        // Protected Methods (2) 

        /// <summary>
        /// The method called when the rectangle-selection has been enabled for the page viewer and its page composite has been loaded.  In this derived class, the base class functionality is called first.  The method then clears the selected page element of the activated page viewer, hides its ink canvas, shows the dimming check box and enables page element editing.
        /// </summary>
        /// <param name="pageComposite">The page composite.</param>
        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.ActivateLoadedPageComposite(pageComposite);

            // The branch is chosen by the viewer's Name, so the names in the XAML must stay
            // exactly "PrimaryPageViewer" and "SecondaryPageViewer".
            if (ActivatedPageViewer.Name == "PrimaryPageViewer")
            {
                MainWindow.Current.PrimaryPageViewer.SelectedPageElement = null;
                // Hiding the ink canvas lets page elements receive mouse input for selecting and
                // resizing.
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Visibility = Visibility.Hidden;
                MainWindow.Current.RectangleSelector.DimmingCheckBox.Visibility = Visibility.Visible;
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.EnablePageElementEditingMode();
            }

            if (ActivatedPageViewer.Name == "SecondaryPageViewer")
            {
                MainWindow.Current.SecondaryPageViewer.SelectedPageElement = null;
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.Visibility = Visibility.Hidden;
                MainWindow.Current.RectangleSelector.DimmingCheckBox.Visibility = Visibility.Visible;
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.EnablePageElementEditingMode();
            }
        }

        /// <summary>
        /// The method called when the rectangle selection mode has been disabled for the page viewer and its page composite.  In this derived class, the base class functionality is called first.  The method then disables resizing, selection, background dimming and page element editing for the activated page viewer, shows its ink canvas again and hides the dimming check box.
        /// </summary>
        /// <param name="pageComposite">The page composite.</param>
        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            // Passes null instead of the given composite, so the base call never acts on a
            // specific composite.
            base.DeactivateLoadedPageComposite(null);

            if (ActivatedPageViewer.Name == "PrimaryPageViewer")
            {
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.DisablePageElementResizing();
                MainWindow.Current.PrimaryPageViewer.SelectedPageElement = null;
                MainWindow.Current.PrimaryPageViewer.HyperlinkConfiguration.Visibility = Visibility.Hidden;
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.DisableBackgroundColour();
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.DisablePageElementEditingMode();
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Visibility = Visibility.Visible;
                // Only the primary branch brings the drawing control panel back.
                MainWindow.Current.DrawingControlPanel.startVisible();
                MainWindow.Current.RectangleSelector.DimmingCheckBox.Visibility = Visibility.Hidden;
            }

            if (ActivatedPageViewer.Name == "SecondaryPageViewer")
            {
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.DisablePageElementResizing();
                MainWindow.Current.SecondaryPageViewer.SelectedPageElement = null;
                MainWindow.Current.SecondaryPageViewer.HyperlinkConfiguration.Visibility = Visibility.Hidden;
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.DisableBackgroundColour();
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.DisablePageElementEditingMode();
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.Visibility = Visibility.Visible;
                MainWindow.Current.RectangleSelector.DimmingCheckBox.Visibility = Visibility.Hidden;
            }
        }
        #endregion Methods 
    }
}
