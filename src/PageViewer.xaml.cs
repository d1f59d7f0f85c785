using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.IO;
using System.Globalization;

namespace Collage
{
    /// <summary> This is C# code for a safe handle wrapper around a cursor. </summary>
    public class WinFXCursorFromBitmap : SafeHandle
    {
        /// <summary> This is a helper method from the user32.dll DLL.  I have created a wrapper function for this.</summary>
        [DllImport("user32")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary> This creates a WPF cursor from the given bitmap. </summary>
        public static Cursor CreateCursor(System.Drawing.Bitmap cursorBitmap)
        {
            // The wrapper owns the icon handle from GetHicon; it is destroyed when the wrapper is
            // released, so the bitmap itself can be disposed independently.
            WinFXCursorFromBitmap sCursor = new WinFXCursorFromBitmap(cursorBitmap);
            // CursorInteropHelper takes the SafeHandle, so the returned Cursor keeps the icon
            // alive until the cursor is collected or disposed.
            return CursorInteropHelper.Create(sCursor);
        }
        /// <summary> This is the constructor. </summary>
        protected WinFXCursorFromBitmap(System.Drawing.Bitmap cursorBitmap) : base(new IntPtr(-1), true) { handle = cursorBitmap.GetHicon(); }
        /// <summary>
        /// The handle is reset to -1 after destroying so IsInvalid reports true and the icon is
        /// never destroyed twice.
        /// </summary>
        protected override bool ReleaseHandle() { bool retVal = DestroyIcon(handle); handle = new IntPtr(-1); return retVal; }
        /// <summary>
        /// -1 is the sentinel passed to the base constructor as the invalid value; a zero handle
        /// counts as valid here.
        /// </summary>
        public override bool IsInvalid { get { return handle == new IntPtr(-1); } }
    }
    /// <summary> This is logic behind the PageViewer user control/widget. </summary>
    public partial class PageViewer : UserControl
    {

        /// <summary> This is the grid length of the Interation Management row which is omitted for the secondary 
        /// pageviewer. </summary>
        public static GridLength InteractionManagementRowHeight = new GridLength(118, GridUnitType.Pixel);

        /// <summary> This is the grid length of the TextInputter which is omitted for the secondary 
        /// pageviewer. </summary>
        public static GridLength TextInputterRowHeight = new GridLength(118, GridUnitType.Pixel);

        /// <summary>
        /// This is the point wherein a thumbnail is dropped to the main page viewer from thumbnail panel.
        /// </summary>
        public static Point thumbDropPoint;
        
        /// <summary>
        /// This is the storage for the currently displayed page composite.
        /// </summary>
        private PageComposite displayedPageComposite = null;

        /// <summary>
        /// This is the storage for the default page composite.
        /// </summary>
        private PageComposite defaultPageComposite;

        /// <summary>
        /// This is storage for the list of interaction enablers.
        /// </summary>
        private IList<InteractionEnabler> interactionEnabler;

        /// <summary>
        /// This is a value that is incremented every time a PageViewer is created, giving each instance's
        /// double click routed event a unique name.
        /// </summary>
        private static int doublemouseclick = 0;

        /// <summary>
        /// This is a stack used for storing indexes of the page objects (equivalent of a zStack), where the
        /// height in the stack indicates how close to the viewer that particular object is.
        /// </summary>
        private Stack<int> globalStack;
        /// <summary>
        /// This is the public accessor for defaultPageComposite.
        /// </summary>
        public PageComposite DefaultPageComposite
        {
            get { return this.defaultPageComposite; }
            protected set { this.defaultPageComposite = value; }
        }

        /// <summary>
        /// This is the public accessor for displayedPageComposite, which notifies owners of PageCompositeChanged
        /// events if changed.
        /// </summary>
        public PageComposite DisplayedPageComposite
        {
            get { return this.displayedPageComposite; }
            set
            {
                // Assigning the same composite again raises nothing, so detach and reattach of the
                // page canvas only happens on a real change.
                if (displayedPageComposite != value)
                {
                    // The event args are built before the field changes so they capture the old
                    // composite alongside the new one.
                    PageCompositeChangedEventArgs eventArgs = new PageCompositeChangedEventArgs(displayedPageComposite, value);
                    // The field is updated before the handlers run, so listeners reading
                    // DisplayedPageComposite already see the new page.
                    displayedPageComposite = value;
                    OnDisplayedPageCompositeChanged(eventArgs);
                }
            }
        }

        /// <summary>
        /// This is the public accessor for the interactionEnabler list.
        /// </summary>
        public IList<InteractionEnabler> InteractionEnablers
        {
            get { return this.interactionEnabler; }
            private set { this.interactionEnabler = value; }
        }

        /// <summary>
        /// This is the public accessor for the stack containing page viewer page objects.
        /// </summary>
        public Stack<int> GlobalStack
        {
            get { return globalStack; }
            private set { globalStack = value; }
        }

        /// <summary>
        /// Constructor which initializes the Page Viewer.
        /// </summary>
        public PageViewer() {
            this.InteractionEnablers = new List<InteractionEnabler>();
            this.InitializeComponent();

            this.ModeSelector = new ModeSelector(this);
            this.RectangleSelector = new RectangleSelector(this);
            
            
            // InteractionEnablers are initialized later on when this.PageViewerLoaded method is called.
            MouseDoubleClick += PageViewer_MouseDoubleClick;
            // Routed event names must be unique per owner type, so the static counter is appended;
            // the second viewer gets "MouseDoubleClick1" after the first took "MouseDoubleClick0".
            MouseDoubleClickEvents = EventManager.RegisterRoutedEvent("MouseDoubleClick" + PageViewer.doublemouseclick, RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageViewer));
            ZoomCanvas.MouseWheel += ZoomCanvas_MouseWheel;
            // To be used in logging...
            ContentScrollViewer.PreviewMouseLeftButtonDown += ContentScrollViewer_PreviewMouseLeftButtonDown;
            // Incremented after registration, so the next instance gets the following number.
            PageViewer.doublemouseclick++;
            MouseLeftButtonUp += PageViewer_MouseLeftButtonUp;
        }

        private void PageViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A thumbnail pressed in the thumbnail panel and released over this viewer counts as a
            // drop; the pressed state is cleared afterwards so one press opens only one picture.
            if (ThumbnailPanel.isPressed)
            {
                // Stored statically, so the drop point is read by code that places the opened
                // picture, in this viewer's coordinates.
                thumbDropPoint = e.GetPosition(this);
                ThumbnailPanel.OpenPageAsPicture(ThumbnailPanel.pressedPageComposite);
                ThumbnailPanel.isPressed = false;
                ThumbnailPanel.pressedPageComposite = null;
            }
        }
        private void ContentScrollViewer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Invariant culture keeps the "/" and ":" separators fixed regardless of the user's
            // regional settings.
            string datetime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
            string log;
            // Logging checks the secondary viewer first by mouse position; any click not over it
            // is logged as the primary viewer, whichever instance raised the event.
            if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    // Only the file name is logged, taken from the image path built under the data
                    // folder.
                    Uri uri = new Uri(App.DataPath + "\\Images\\" + MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageSourceUri.ToString());
                    string imageName = System.IO.Path.GetFileName(uri.LocalPath);
                    log = datetime + " - " + "ScrollBar Moved on the Whiteboard with Page: " + imageName;
                }
                else log = datetime + " - " + "ScrollBar Moved on the Secondary Viewer with a blank source";
            }
            else
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    Uri uri = new Uri(App.DataPath + "\\Images\\" + MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageSourceUri.ToString());
                    string imageName = System.IO.Path.GetFileName(uri.LocalPath);
                    log = datetime + " - " + "ScrollBar Moved on the Primary Viewer with Page: " + imageName;
                }
                else log = datetime + " - " + "ScrollBar Moved on the Primary Viewer with a blank source";
            }
            MainWindow.Logger.NScrollBarMove++;
            MainWindow.Logger.LogStream.WriteLine(log);
        }
        /// <summary>
        /// Handles the mouse down button over the scroller region
        /// </summary>
        private void ContentScrollViewer_MouseDown(object sender, MouseButtonEventArgs e)
        { 
            
        }
        private void ContentScrollViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }
        private void ZoomCanvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel zooming applies only while Ctrl alone is held; otherwise the wheel scrolls
            // normally.
            if (MainWindow.Current.onlyCtrlPressed)
            {
                // Page Zoom In
                if (e.Delta > 0)
                {
                    // The viewer under the mouse is zoomed, not necessarily this instance, so each
                    // wheel notch changes the slider by 0.1 on that viewer.
                    if (MainWindow.Current.PrimaryPageViewer.IsMouseOver)
                        MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Value += 0.1;
                    if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                        MainWindow.Current.SecondaryPageViewer.ZoomController.ZoomSlider.Value += 0.1;

                }
                else
                {
                    // Page Zoom Out
                    
                        if (MainWindow.Current.PrimaryPageViewer.IsMouseOver)
                            MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Value -= 0.1;
                        if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                            MainWindow.Current.SecondaryPageViewer.ZoomController.ZoomSlider.Value -= 0.1;

                }

                // One log line and one key count per Ctrl+wheel notch, in either direction.
                string datetime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
                string log = datetime + " - " + "Shortcut Key Pressed: Zoom";
                MainWindow.Logger.NKeysPressed++;
                MainWindow.Logger.LogStream.WriteLine(log);
            }
        }

        /// <summary>
        /// Registration of the internal double click Event routed to PageViewer
        /// </summary>
        public readonly RoutedEvent MouseDoubleClickEvents;
        private void PageViewer_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Re-raises the plain double click as this instance's own routed event so subscribers
            // through MouseDoubleClickEventHandler only hear from this viewer.
            RaiseEvent(new RoutedEventArgs(MouseDoubleClickEvents, this));
        }

        /// <summary>
        /// MouseDoubleClickEventHandler will allow to subscribe a routed Event through an object of PageViewer
        /// </summary>
        public event RoutedEventHandler MouseDoubleClickEventHandler
        {
            add { AddHandler(MouseDoubleClickEvents, value); }
            remove { RemoveHandler(MouseDoubleClickEvents, value); }
        }

        public ZoomController ZoomController;

        public MediaController MediaController;

        public ModeSelector ModeSelector;

        public RectangleSelector RectangleSelector;

        public RectangleDrawer RectangleDrawer;

        public RectangleEraser RectangleEraser;

        public FreeformInker FreeformInker;
        
        public TextBoxDrawer TextBoxDrawer;

        /// <summary>
        /// DisplayedPageCompositeChanged is an event that is broadcasted when DisplayedPageComposite changes.
        /// </summary>
        public event EventHandler<PageCompositeChangedEventArgs> DisplayedPageCompositeChanged;

        /// <summary>
        /// This is a protected method which broadcasts the DisplayedPageCompositeChanged event.
        /// </summary>
        /// <param name="eventArgs">The new page composite and the one it replaces.</param>
        protected void OnDisplayedPageCompositeChanged(PageCompositeChangedEventArgs eventArgs)
        {

            // Without the main window the change is stored but no canvas, cache or handlers are
            // updated.
            MainWindow mainWindow = MainWindow.Current;
            if (mainWindow == null)
                return;
            PageComposite prevPageComposite;
            MediaPageComposite mediaPageComposite;
            if (eventArgs.OldValue != null)
            {
                prevPageComposite = eventArgs.OldValue;
                if (prevPageComposite is MediaPageComposite)
                {
                    mediaPageComposite = (MediaPageComposite)prevPageComposite;
                    if (mediaPageComposite.MediaElement != null)
                    {
                        // Unmuted media is paused when its page is left; mediaElementClick is
                        // incremented to keep its play/pause toggle in step with the pause.
                        if (!mediaPageComposite.MediaElement.IsMuted)
                        {
                            mediaPageComposite.mediaElementClick++;
                            mediaPageComposite.MediaElement.Pause();
                        }
                        
                        // The playback position is copied to both progress sliders so they show
                        // where the old media stopped.
                        MainWindow.Current.PrimaryProgressslider.Value = mediaPageComposite.MediaElement.Position.TotalMilliseconds;
                        MainWindow.Current.PrimaryPageViewer.MediaController.ProgressSlider.Value = mediaPageComposite.MediaElement.Position.TotalMilliseconds;
                    }
                }
                // The old page is asked to unload and its selection is cleared before its canvas
                // is detached, so no element stays selected on a page not shown.
                mainWindow.PageCacher.RequestUnload(eventArgs.OldValue);
                eventArgs.OldValue.SelectedPageElement = null;
                ZoomCanvas.Children.Remove(eventArgs.OldValue.PageCanvas);
            }
            if (eventArgs.NewValue != null)
            {
                prevPageComposite = eventArgs.NewValue;
                // prevPageComposite is reused here to hold the new composite.
                prevPageComposite.updatecheck = false;
                mainWindow.PageCacher.RequestLoad(eventArgs.NewValue);
                // A WPF element can have only one parent, so the page canvas is removed from
                // whichever viewer holds it before it is added here; otherwise Add throws when both
                // viewers show the same page.
                mainWindow.PrimaryPageViewer.ZoomCanvas.Children.Remove(eventArgs.NewValue.PageCanvas);
                mainWindow.SecondaryPageViewer.ZoomCanvas.Children.Remove(eventArgs.NewValue.PageCanvas);
                ZoomCanvas.Children.Add(eventArgs.NewValue.PageCanvas);
                // The mode is always read from the primary viewer, so both viewers layer ink and
                // elements the same way.
                if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking || MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
                {
                    // Elements placed in the higher panel, for inking without picture shifting.
                    Panel.SetZIndex(eventArgs.NewValue.PageElementCanvas, 9999);
                    // In inking or erasing modes the ink layer sits above the elements and takes
                    // hit tests, so strokes land on ink and pictures are not dragged.
                    Panel.SetZIndex(eventArgs.NewValue.InkCanvas, 10001);
                    eventArgs.NewValue.InkCanvas.IsHitTestVisible = true;
                }
                else
                {
                    // In other modes elements sit above the ink layer and ink ignores hit tests so
                    // elements can be selected and moved.
                    Panel.SetZIndex(eventArgs.NewValue.PageElementCanvas, 10001);
                    Panel.SetZIndex(eventArgs.NewValue.InkCanvas, 9999);
                    eventArgs.NewValue.InkCanvas.IsHitTestVisible = false;
                }
                
            }
            // Subscribers, including the interaction enablers, are notified only after the
            // canvases have been swapped.
            if (DisplayedPageCompositeChanged != null)
            {
                DisplayedPageCompositeChanged(this, eventArgs);
            }
            // Selection editing carries over from the old page to the current page of each viewer
            // that shows one.
            if ((eventArgs.OldValue != null) && (eventArgs.OldValue.InkCanvas.EditingMode == InkCanvasEditingMode.Select))
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
                }
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
                }
                MainWindow.Current.PrimaryPageViewer.FreeformInker.InkButton.Background = SystemColors.ControlBrush;
            }
            // In rectangle erasing mode the custom cursor is turned off on a viewer whose ink
            // canvas shows the pen cursor.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
            {

                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor == Cursors.Pen)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
                }
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor == Cursors.Pen)
                {
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
                }
            }
            // Arrow cursors are set on both viewers, on the page of each that shows one.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    MainWindow.Current.PrimaryPageViewer.ZoomCanvas.Cursor = Cursors.Arrow;

                    if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    MainWindow.Current.SecondaryPageViewer.ZoomCanvas.Cursor = Cursors.Arrow;
                }
            }
            // Rectangle drawing and text input use a cursor made from Rectangles.png in the
            // program folder; the file is reread and a new cursor created on every page change.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing || MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput)
            {

                string directory = App.ExePath + "/Rectangles.png";
                System.Drawing.Bitmap cursorBitmap = new System.Drawing.Bitmap(directory);
                Cursor cursor = WinFXCursorFromBitmap.CreateCursor(cursorBitmap);
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
                MainWindow.Current.SecondaryPageViewer.ZoomCanvas.Cursor = cursor;
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
                MainWindow.Current.PrimaryPageViewer.ZoomCanvas.Cursor = cursor;
            }
        }
        
        private void PageViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialize thet interaction enablers
            foreach (InteractionEnabler interactionEnabler in this.InteractionEnablers)
                interactionEnabler.ActivateInteraction();

            // Populate the Default Page Composite
            this.DefaultPageComposite = PageComposite.CreateBlank("Whiteboard1");
            // Setting the property rather than the field raises the change, so the blank page is
            // attached and the enablers activated above get notified.
            this.DisplayedPageComposite = this.DefaultPageComposite;
        }

        private void PageViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            // Deactivate the interaction enablers
            foreach (InteractionEnabler interactionEnabler in this.InteractionEnablers)
                interactionEnabler.DeactivateInteraction();
        }

        private void PageViewer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes only the selected element of the shown page; with no page or no
            // selection nothing happens.
            if (e.Key == Key.Delete)
            {
                if ((DisplayedPageComposite != null) && (DisplayedPageComposite.SelectedPageElement != null))
                    DisplayedPageComposite.RemovePageElement(DisplayedPageComposite.SelectedPageElement);
            }
        }
        public void InteractionManagementStackPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            // Blocks the UI thread for 300 ms every time the mouse enters the panel.
            System.Threading.Thread.Sleep(300);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The scale keeps the 1280 by 1024 layout's aspect ratio: at 640 by 1024 the ratio is
            // min(0.5, 1.0) = 0.5. Width and Height are the set properties, not the actual size,
            // so an unset size gives NaN.
            double resizeRatio = Math.Min(this.Width / 1280, this.Height / 1024);
            // The transform is a shared resource, so changing it rescales everything bound to
            // "rootscale" without reassigning it.
            System.Windows.Media.ScaleTransform myScaleTransform = (System.Windows.Media.ScaleTransform)RootPageViewer.Resources["rootscale"];
            myScaleTransform.ScaleX = resizeRatio;
            myScaleTransform.ScaleY = resizeRatio;

        }

        private void ContentScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {

        }
    }
}
