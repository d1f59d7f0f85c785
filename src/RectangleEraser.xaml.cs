using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Effects;

namespace Collage
{
    /// <summary>
    /// Object that provides the rectangle eraser interaction mode.  This class defines the datatemplate for the rectangle eraser interaction mode button's icon and tooltip.
    /// </summary>
    public partial class RectangleEraser : CanvasInteractionEnabler
    {
        #region Fields

        /// <summary>
        /// Held by the property below; no method in this class assigns it, so it stays null unless
        /// set through the protected setter.
        /// </summary>
        private Canvas pageElementCanvas;
        private InkCanvasEditingMode editingMode;

        #endregion Fields

        #region Constructors (1) 

        /// <summary>
        /// Constructor with no parameters.  This constructor has been made public, again, so the XAML parser can create an instance of the object.
        /// </summary>
        public RectangleEraser()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor with specific parameters.  This constructor is used to create an interaction enabler object associated with a specific page viewer.
        /// </summary>
        /// <param name="pageViewer">The page viewer associated with the created interaction enabler object.</param>
        public RectangleEraser(PageViewer pageViewer)
            : base(pageViewer)
        {
            this.InitializeComponent();
        }


        #endregion Constructors 

        #region Properties (5)

        /// <summary>
        /// Gets or sets the canvas element that depicts the pageElementCanvas object.  This canvas control is the one manipulated and bound to programtically.
        /// </summary>
        public Canvas PageElementCanvas
        {
            get { return this.pageElementCanvas; }
            protected set { this.pageElementCanvas = value; }
        }


        /// <summary>
        /// Gets the interaction mode associated with this canvas interaction enabler object.
        /// </summary>
        public override CanvasInteractionMode AssociatedMode
        {
            get { return CanvasInteractionMode.RectangleEraser; }
        }


        /// <summary>
        /// Gets the value of the property containing the name of the image file containing the image for the rectangle-eraser button's icon image.
        /// </summary>
        public override string IconImageFileName
        {
            get { return "Eraser.png"; }
        }

        /// <summary>
        /// Gets the ink canvas in the displayed page composite.
        /// </summary>
        protected InkCanvas InkCanvas
        {
            // Returns null while no page composite is displayed, so callers must check before
            // touching the ink canvas.
            get { return (this.DisplayedPageComposite != null) ? this.DisplayedPageComposite.InkCanvas : null; }
        }

        /// <summary>
        /// Gets the ink canvas command stack in the displayed page composite.
        /// </summary>
        protected InkCanvasCommandStack InkCanvasCommandStack
        {
            get { return (this.DisplayedPageComposite != null) ? this.DisplayedPageComposite.InkCanvasCommandStack : null; }
        }

        /// <summary>
        /// Gets or sets the mode that the displayedpageComposite ink canvas is operating in.
        /// </summary>
        protected InkCanvasEditingMode EditingMode
        {
            get { return this.editingMode; }
            private set { this.editingMode = value; }
        }
        #endregion Properties 

        #region Methods (4) 

        // Protected Methods (2) 

        /// <summary>
        /// The method called when the rectangle eraser mode has been enabled for the page viewer and its page composite has been loaded.  In this derived class, the base class functionality is called first.  The method then makes the ink canvas hit-testable and clears the selected page elements.  The eraser shape of both ink canvases is set from the eraser thickness slider, and both ink canvases are switched to erase-by-point when the eraser mode is the current mode.
        /// </summary>
        /// <param name="pageComposite">The page composite associated with the now-loaded page.</param>
        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            // The base call runs first so that the displayed page composite is set up before
            // either viewer's ink canvas is touched.
            base.ActivateLoadedPageComposite(pageComposite);

            // Only the primary viewer's ink canvas is made hit-testable here, even when this
            // enabler belongs to the secondary viewer.
            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = true;

            // Clearing the selection in both viewers keeps a selected element from taking the
            // clicks meant for the eraser. The secondary viewer is skipped while it has no page, as
            // in the slider handler below.
            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement = null;
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement = null;

            // The size always comes from the primary viewer's slider, so both viewers share one
            // eraser size. A value of 20 gives a 20 by 20 square eraser.
            double eraserSize = MainWindow.Current.PrimaryPageViewer.RectangleEraser.EraserThicknessSlider.Value;

            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape = new RectangleStylusShape(eraserSize, eraserSize); 
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape = new RectangleStylusShape(eraserSize, eraserSize); 


            // Both ink canvases switch to erase-by-point only when the primary viewer is in eraser
            // mode; otherwise their editing mode is left as it was.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
            {
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
            }
        }

        /// <summary>
        /// The method called when the rectangle eraser mode has been disabled for the page viewer and its page composite.  In this derived class, the base class functionality is called first.  The method then makes the ink canvas no longer hit-testable.
        /// </summary>
        /// <param name="pageComposite">The page composite associated with the now-unloaded page.</param>
        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            // The base call runs first; afterwards only the primary ink canvas has hit testing
            // turned off again.
            base.DeactivateLoadedPageComposite(pageComposite);

            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;
        }

        // Private Methods (1) 

        private void EraserThicknessSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can change before both viewers have a page loaded, so every composite and
            // ink canvas is checked before use.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas != null && MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas != null)
            {
                double eraserSize = MainWindow.Current.PrimaryPageViewer.RectangleEraser.EraserThicknessSlider.Value;
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape = new RectangleStylusShape(eraserSize, eraserSize);
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EraserShape = new RectangleStylusShape(eraserSize, eraserSize);

                // Switching to freeform ink and then back to the eraser makes the ink canvases
                // take up the new eraser shape. The order matters: the eraser click must come last
                // so that eraser mode is left on.
                MainWindow.Current.FreeformInkButton_Click(sender, e);
                MainWindow.Current.RectangleEraserButton_Click(sender, e);
            }
        }

        #endregion Methods 
    }
}
