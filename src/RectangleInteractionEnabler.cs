/*
 * Tracks a left-button drag on the page viewer's zoom canvas to build a rectangle clipped to the
 * page background, and hands its bounds to a helper that draws, selects or places a text box. The
 * press handler picks the helper from the modes of MainWindow's primary and secondary viewers and
 * binds it to whichever viewer the mouse is over; the helper supplies the styled rectangle. The
 * move handler adds that rectangle to the canvas on the first move and resizes it. The release
 * handler ends capture and calls the helper's CompleteInteraction. The three handlers share state
 * through isPressed, isDragging, ActiveRectangle and the bound properties, so they must run in
 * press, move, release order.
 */
namespace Collage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;


    /// <summary>
    /// A interaction enabler allowing selecting of rectangular areas.
    /// </summary>
    public class RectangleInteractionEnabler : CanvasInteractionEnabler
    {
        
        /// <summary>
        /// The rectangle built by the helper chosen on the last press; it is shown on the canvas
        /// while dragging.
        /// </summary>
        protected Rectangle ActiveRectangle { get; set; }
        protected Point StartPoint { get; set; }
        protected Point EndPoint { get; set; }
        /// <summary>
        /// Left, Top, Right and Bottom are recomputed on every move from the start and current
        /// points, clipped to the page background, and are the bounds passed to CompleteInteraction
        /// on release.
        /// </summary>
        protected double Left { get; set; }         // Used to store irregular rectangle bounds
        protected double Top { get; set; }
        protected double Right { get; set; }
        protected double Bottom { get; set; }
        /// <summary>
        /// RD, RS and TB each hold the helper created on the most recent press for its mode; the
        /// release handler calls back into the same instance.
        /// </summary>
        public RectangleDrawer RD;
        public RectangleSelector RS;
        public TextBoxDrawer TB;

        /// <summary>
        /// Set on the first move after a press so the rectangle is added to the canvas only once
        /// per drag; both flags are cleared on release.
        /// </summary>
        private bool isDragging = false;
        public bool isPressed = false;

        /// <summary>
        /// Constructs a new <see cref="RectangleInteractionEnabler"/> object.
        /// </summary>
        public RectangleInteractionEnabler()
            : this(null)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="RectangleInteractionEnabler"/> object.
        /// </summary>
        /// <param name="pageViewer">The pageViewer to initially work with.</param>
        public RectangleInteractionEnabler(PageViewer pageViewer)
            : base(pageViewer)
        {
        }

        /// <summary>
        /// See <see cref="CanvasInteractionEnabler.ActivateLoadedPageComposite"/>
        /// </summary>
        protected override void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            // Handlers are attached after the base activation and removed in the matching
            // deactivation; without the removal, a later activation would attach each handler
            // again and run it twice per event.
            base.ActivateLoadedPageComposite(pageComposite);
            PageViewer.ZoomCanvas.MouseLeftButtonDown += ZoomCanvas_MouseLeftButtonDown;
            PageViewer.ZoomCanvas.MouseMove += ZoomCanvas_MouseMove;
            PageViewer.ZoomCanvas.MouseLeftButtonUp += ZoomCanvas_MouseLeftButtonUp;
        }

        /// <summary>
        /// See <see cref="CanvasInteractionEnabler.DeactivateLoadedPageComposite"/>
        /// </summary>
        protected override void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            base.DeactivateLoadedPageComposite(pageComposite);
            PageViewer.ZoomCanvas.MouseLeftButtonDown -= ZoomCanvas_MouseLeftButtonDown;
            PageViewer.ZoomCanvas.MouseMove -= ZoomCanvas_MouseMove;
            PageViewer.ZoomCanvas.MouseLeftButtonUp -= ZoomCanvas_MouseLeftButtonUp;
        }

        /// <summary>
        /// Creates a properly styled rectangle to use for generating appropriately styled rectangles.
        /// </summary>
        /// <returns>The appropriately styled rectangle.</returns>
        protected virtual Rectangle CreateRectangle() { return null; }

        /// <summary>
        /// Called when the interaction has been completed.
        /// </summary>
        protected virtual void CompleteInteraction(Rectangle ActiveRectangle,
                                                   double Left, double Top, double Right, double Bottom)
        { }

        /// <summary>
        /// Called when the left mouse button is pressed.
        /// </summary>
        public void ZoomCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the displayed page is a media page whose video element is visible, its
            // background bitmap is rendered before the press is handled.
            if ((PageViewer.DisplayedPageComposite) is MediaPageComposite)
            {
                var mediaPageComposite = (MediaPageComposite)PageViewer.DisplayedPageComposite;
                if (mediaPageComposite.MediaElement.HasVideo)
                {
                    if (mediaPageComposite.MediaElement.Visibility == Visibility.Visible)
                    {
                        mediaPageComposite.RenderBackgroundBitmap();
                    }
                }
            }

            isPressed = true;
            e.Handled = true;
            
            // Modes of both viewers are checked, so either viewer being in drawing or text mode
            // takes this branch whichever viewer received the press.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing ||
                MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing ||
                MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput ||
                MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput)
            {
                //Change cursor
                string path = App.ExePath + "/Rectangles.png";
                // The cursor image is loaded from the executable's folder on each press and
                // applied to the canvas of every viewer that has a displayed page.
                System.Drawing.Bitmap cursorBitmap = new System.Drawing.Bitmap(path);
                Cursor rectangleCursor = WinFXCursorFromBitmap.CreateCursor(cursorBitmap);

                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = rectangleCursor;
                }
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = rectangleCursor;
                }

                // Drawing takes precedence over text input: text input is used only when neither
                // viewer is in drawing mode.
                if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing ||
                    MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing)
                {
                    // The helper is bound to the secondary viewer when the mouse is over it, and
                    // to the primary viewer otherwise.
                    if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                    {
                        RD = new RectangleDrawer(MainWindow.Current.SecondaryPageViewer);
                    }
                    else
                    {
                        RD = new RectangleDrawer(MainWindow.Current.PrimaryPageViewer);
                    }
                    ActiveRectangle = RD.CreateRectangle();
                }
                else
                {
                    if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                    {
                        TB = new TextBoxDrawer(MainWindow.Current.SecondaryPageViewer);
                    }
                    else
                    {
                        TB = new TextBoxDrawer(MainWindow.Current.PrimaryPageViewer);
                    }
                    ActiveRectangle = TB.CreateRectangle();
                }
            }
            // This is a separate check, not an else, so when one viewer selects and the other
            // draws or takes text, the selector's rectangle replaces the one created above.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection ||
                MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection)
            {
                if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                {
                    RS = new RectangleSelector(MainWindow.Current.SecondaryPageViewer);
                }
                else
                {
                    RS = new RectangleSelector(MainWindow.Current.PrimaryPageViewer);
                }
                ActiveRectangle = RS.CreateRectangle();
            }

            StartPoint = e.GetPosition(PageViewer.ZoomCanvas);
            // NaN sizes mark a rectangle that has not been resized yet; they stay until the first
            // move sets real sizes.
            ActiveRectangle.Width = double.NaN;
            ActiveRectangle.Height = double.NaN;

            // Capturing the mouse keeps move and release events coming to this canvas even when
            // the pointer leaves it during the drag.
            PageViewer.ZoomCanvas.CaptureMouse();
            PageViewer.ZoomCanvas.Focusable = true;
            PageViewer.ZoomCanvas.Focus();
        }

        /// <summary>
        /// Called when the mouse is moved.
        /// </summary>
        public void ZoomCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (isPressed)
            {
                // Adding the rectangle only on the first move means a click without a move never
                // puts it on the canvas.
                if (!isDragging) { PageViewer.ZoomCanvas.Children.Add(ActiveRectangle); isDragging = true; }
                
                EndPoint = e.GetPosition(PageViewer.ZoomCanvas);

                // The corners are ordered so dragging in any direction works, then clipped to the
                // background. Example: start (50, 40), end (10, 90), background 80 by 60 gives
                // Left 10, Top 40, Right 50, Bottom 60, so a 40 by 20 rectangle.
                Left = Math.Max(Math.Min(StartPoint.X, EndPoint.X), 0);
                Top = Math.Max(Math.Min(StartPoint.Y, EndPoint.Y), 0);
                Right = Math.Min(Math.Max(StartPoint.X, EndPoint.X), DisplayedPageComposite.BackgroundWidth);
                Bottom = Math.Min(Math.Max(StartPoint.Y, EndPoint.Y), DisplayedPageComposite.BackgroundHeight);
                Canvas.SetLeft(ActiveRectangle, Left);
                Canvas.SetTop(ActiveRectangle, Top);
                ActiveRectangle.Width = Right - Left;
                ActiveRectangle.Height = Bottom - Top;
            }
        }

        /// <summary>
        /// Called when the left mouse button is let go of, and ends the rectangle
        /// handling mode.
        /// </summary>
        public void ZoomCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (isPressed)
            {
                // Releases the capture taken on press.
                Mouse.Capture(null);
                isPressed = false; isDragging = false;

                // In selection mode the rectangle stays on the canvas after release; in every
                // other mode it is removed before the helper completes the interaction.
                if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode != CanvasInteractionMode.RectangleSelection &&
                    MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode != CanvasInteractionMode.RectangleSelection)
                {
                    PageViewer.ZoomCanvas.Children.Remove(ActiveRectangle);
                }

                // A click without a move (the size is still NaN) or a zero-width or zero-height
                // drag completes no interaction.
                if (ActiveRectangle.Width > 0 && ActiveRectangle.Height > 0)
                {
                    if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection ||
                        MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection)
                    {
                        RS.CompleteInteraction(ActiveRectangle, Left, Top, Right, Bottom);
                    }
                    // This is an if, not an else if, so selection and drawing can both complete on
                    // one release when the two viewers are in different modes.
                    if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing ||
                        MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing)
                    {
                        RD.CompleteInteraction(ActiveRectangle, Left, Top, Right, Bottom);
                    }
                    // As on the press, text input applies only when neither viewer draws
                    // rectangles, so TB is the helper the press created.
                    else if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput ||
                        MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput)
                    {
                        TB.CompleteInteraction(ActiveRectangle, Left, Top, Right, Bottom);
                    }
                }

                
            }
        }
    }
}
