using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Collage
{
    /// <summary>
    ///     Interaction logic for ModeSelector.xaml
    /// </summary>
    /// 

    public partial class ModeSelector : InteractionEnabler
    {
        // The currently selected mode

        public CanvasInteractionMode currentMode;

        // The CurrentMode property is set to reference this field
        // The reason for this is so that the ModeChanged event can be fired
        // when the mode is changed

        public CanvasInteractionMode CurrentMode 
        { 
            // Setting the same mode again raises no event and does not reset any cursor.
            get 
            {
                return currentMode;
            }
            set 
            {
                // We only need to do stuff if the mode is changing

                if (this.currentMode != value)
                {
                    // The event args are built before the field is written, so they carry the old
                    // mode and the new one.
                    ModeChangedEventArgs eventArgs = new ModeChangedEventArgs(this.currentMode, value);

                    this.currentMode = value;

                    // OnModeChanged runs after the field is updated, so handlers and the cursor
                    // code read the new currentMode.
                    this.OnModeChanged(eventArgs);
                }
            } 
        }

        // A collection of all the modes which are available for each page in
        // the associated pageviewer

        public ObservableCollection<CanvasInteractionMode> CanvasInteractionModes
        {
            // We can't initialize this property because accessing this.PageViewer
            // while constructing the PageViewer leads to a stack overflow

            get
            {
                return (ObservableCollection<CanvasInteractionMode>)GetValue(CanvasInteractionModesProperty);
            }
            set
            {
                SetValue(CanvasInteractionModesProperty, value);
            }
        }

        // A dependency property because we use this as the items source for a ListView
        
        public static readonly DependencyProperty CanvasInteractionModesProperty =
            DependencyProperty.Register("CanvasInteractionModes", typeof(ObservableCollection<CanvasInteractionMode>), typeof(ModeSelector));

        // A collection of all the mode enablers which are available for each page 
        // in the associated pageviewer

        public ObservableCollection<CanvasInteractionEnabler> CanvasInteractionEnablers
        {
            // We can't initialize this property because accessing this.PageViewer
            // while constructing the PageViewer leads to a stack overflow

            get
            {
                return (ObservableCollection<CanvasInteractionEnabler>)GetValue(CanvasInteractionEnablersProperty);
            }
            set
            {
                SetValue(CanvasInteractionEnablersProperty, value);
            }
        }

        // A dependency property because we use this as the items source for a ListView
        
        public static readonly DependencyProperty CanvasInteractionEnablersProperty =
            DependencyProperty.Register("CanvasInteractionEnablers", typeof(ObservableCollection<CanvasInteractionEnabler>), typeof(ModeSelector));

        // The event which signals that the mode has changed

        public event EventHandler<ModeChangedEventArgs> ModeChanged;


        public ModeSelector() : this(null)
        {
        }

        /// <summary>
        /// The parameterless constructor passes a null viewer, so PageViewer must be set before
        /// ActivateInteraction runs.
        /// </summary>
        public ModeSelector(PageViewer pageViewer) : base(pageViewer)
        {
            this.InitializeComponent();

            // Initialize the observable collections

            this.CanvasInteractionModes = new ObservableCollection<CanvasInteractionMode>();
            this.CanvasInteractionEnablers = new ObservableCollection<CanvasInteractionEnabler>();

            // The OnLoadedEvent is where we set the default mode

            this.Loaded += new RoutedEventHandler(ModeSelector_Loaded);
        }


        /// <summary>
        /// Each canvas enabler adds its mode and itself; the modes list and the enablers list grow
        /// in the same order.
        /// </summary>
        public override void ActivateInteraction()
        {
            base.ActivateInteraction();

            // Look through the interaction enablers, adding the mode if it isn't
            //already in the list of available modes

            foreach (InteractionEnabler interactionEnabler in this.PageViewer.InteractionEnablers)
            {
                if (interactionEnabler is CanvasInteractionEnabler)
                {
                    CanvasInteractionEnabler canvasInteractionEnabler = interactionEnabler as CanvasInteractionEnabler;

                    // There is no duplicate check, so activating twice without a deactivation in
                    // between lists every mode twice.
                    this.CanvasInteractionModes.Add(canvasInteractionEnabler.AssociatedMode);
                    this.CanvasInteractionEnablers.Add(canvasInteractionEnabler);
                }
            }
        }

        public override void DeactivateInteraction()
        {
            base.DeactivateInteraction();

            // Both lists are cleared together so they stay the same length.
            this.CanvasInteractionModes.Clear();
            this.CanvasInteractionEnablers.Clear();
        }

        // Accept a ModeChangedEventArgs object, set the new mode and fire 
        // the event which we're providing

        protected void OnModeChanged(ModeChangedEventArgs eventArgs)
        {
            // The cursor bitmap is loaded from disk on every mode change; a missing file throws
            // here before ModeChanged is raised.
            string exePath = App.ExePath + "/Rectangles.png";
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(exePath);
            System.Windows.Input.Cursor c = WinFXCursorFromBitmap.CreateCursor(bitmap);
            
            CanvasInteractionMode currentInteractionMode = eventArgs.NewValue;

            foreach (CanvasInteractionEnabler canvasInteractionEnabler in this.CanvasInteractionEnablers)
            {
                if (canvasInteractionEnabler.AssociatedMode == currentInteractionMode)
                {
                    break;
                }
            }


            // Subscribers are notified before the cursors are updated.
            if (this.ModeChanged != null) ModeChanged(this, eventArgs);
            // The primary canvas gets the arrow for selection and the bitmap cursor for drawing or
            // text; the secondary one is only set to the arrow here, and only when the primary is
            // in selection mode.
            if (MainWindow.Current.PrimaryPageViewer.IsLoaded)
            {
                if ((MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null) && (MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleSelection))
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                    {
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    }
                }
                if ((MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null) && ((MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleDrawing) || (MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput)))
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = c;
                }
                
            }
            // The secondary cursor is only updated while the pointer is over that viewer and it is
            // displaying a page.
            if ((MainWindow.Current.SecondaryPageViewer.IsMouseOver) && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
            {
                if (MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleSelection)
                {
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                }
                
                if ((MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleDrawing) || (MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput))
                {
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = c;
                }
                
            }
        }

        // When the control loads, set the default mode for now

        private void ModeSelector_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the property rather than the field makes sure the load raises ModeChanged
            // and runs the cursor logic.
            CurrentMode = CanvasInteractionMode.RectangleSelection;
            MainWindow.Current.RectSelectButton.Background = Brushes.Yellow;
        }

        // Set the CurrentMode whenever the drop-down selection changes

        private void ModeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string exePath = App.ExePath + "/Rectangles.png";
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(exePath);
            System.Windows.Input.Cursor c = WinFXCursorFromBitmap.CreateCursor(bitmap);
            

            // SelectionChanged also fires when items are removed, in which case AddedItems is
            // empty and nothing changes.
            if (e.AddedItems.Count > 0)
            {
                CanvasInteractionMode selectedMode = (CanvasInteractionMode)(e.AddedItems[0]);
                if (selectedMode == CanvasInteractionMode.FreeformInking && MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    // Free-form inking raises the primary page's InkCanvas above the MediaCanvas,
                    // which sits at z-index 9999, so ink input reaches it.
                    Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 10000);
                }

                this.CurrentMode = selectedMode;
                
                
                // Only the viewer under the pointer has its cursor updated, if it shows a page, and
                // the primary viewer wins if both qualify.
                if (MainWindow.Current.PrimaryPageViewer.IsLoaded && MainWindow.Current.PrimaryPageViewer.IsMouseOver && MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    if (MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleSelection)
                    {
                        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    }
                    
                    if ((MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleDrawing) || (MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput))
                    {
                        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = c;
                    }
                }
                else if (MainWindow.Current.SecondaryPageViewer.IsLoaded && MainWindow.Current.SecondaryPageViewer.IsMouseOver && MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    if (MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleSelection)
                    {
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
                    }
                    if ((MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.RectangleDrawing) || (MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput))
                    {
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = c;
                    }
                    
                }
            }
        }

        // Set the CurrentMode whenever a mode button is pressed

        private void ModeButtonsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                CanvasInteractionEnabler selectedCanvasInteractionEnabler = (CanvasInteractionEnabler)(e.AddedItems[0]);
                CanvasInteractionMode selectedCanvasInteractionMode = selectedCanvasInteractionEnabler.AssociatedMode;
                    this.CurrentMode = selectedCanvasInteractionMode;
               
            }
             
        }

        private void ModeButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = e.Source as Button;

            // The mode comes from the enabler stored in the button's Tag.
            CanvasInteractionEnabler tag = button.Tag as CanvasInteractionEnabler;

            
            this.CurrentMode = tag.AssociatedMode;
        }
    }
}
