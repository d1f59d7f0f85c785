using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Collage
{
    /// <summary>
    /// Instantiates all buttons related to interaction with the PageViewers.
    /// </summary>
    public class Interaction
    {
        /// <summary>
        /// Constructs the Interaction.
        /// </summary>
        public Interaction()
        {
            #region Primary Page Viewer

            //Instantiation of the Primary PageViewer
            MainWindow.Current.PrimaryPageViewer = new PageViewer();
            // The viewer copies the grid's size only once, here; later changes to the grid size
            // are not followed by this assignment.
            MainWindow.Current.PrimaryPageViewer.Width = MainWindow.Current.PrimaryPageViewerGrid.Width;
            MainWindow.Current.PrimaryPageViewer.Height = MainWindow.Current.PrimaryPageViewerGrid.Height;
            MainWindow.Current.PrimaryPageViewerGrid.Children.Add(MainWindow.Current.PrimaryPageViewer);

            //Context menu
            ContextMenu primaryContextMenu = new ContextMenu();
            // StaysOpen keeps the menu up until another menu is opened, so submenu choices do not
            // close it.
            primaryContextMenu.StaysOpen = true; //The context menu only closes if another one is opened
            primaryContextMenu.Loaded += new RoutedEventHandler(MainWindow.Current.ContextMenu_Loaded);
            // The same handler runs on both Loaded and Opened, so the menu state is refreshed
            // every time it is shown, not only the first time.
            primaryContextMenu.Opened += new RoutedEventHandler(MainWindow.Current.ContextMenu_Loaded);

            //Option containing drawing options
            MenuItem primaryInteractionModeName = new MenuItem();
            primaryInteractionModeName.Header = "Interaction Mode";
            primaryContextMenu.Items.Add(primaryInteractionModeName);

            //Context menu: property of page composite
            MenuItem primaryRectangleSelectionMenuItem = new MenuItem();
            primaryRectangleSelectionMenuItem.Header = "Select";
            primaryRectangleSelectionMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleSelectionMenuItem_Click);
            primaryInteractionModeName.Items.Add(primaryRectangleSelectionMenuItem);

            //Context menu: property of page composite
            MenuItem primaryRectangleDrawerMenuItem = new MenuItem();
            primaryRectangleDrawerMenuItem.Header = "Hide";
            primaryRectangleDrawerMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleDrawerMenuItem_Click);
            primaryInteractionModeName.Items.Add(primaryRectangleDrawerMenuItem);

            //Context menu: property of page composite
            MenuItem primaryFreeformInkMenuItem = new MenuItem();
            primaryFreeformInkMenuItem.Header = "Ink";
            primaryFreeformInkMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.FreeformInkerMenuItem_Click);
            primaryInteractionModeName.Items.Add(primaryFreeformInkMenuItem);

            //Context menu: property of page composite
            MenuItem primaryRectangleEraserButton = new MenuItem();
            primaryRectangleEraserButton.Header = "Erase";
            primaryRectangleEraserButton.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleEraserButton_Click);
            primaryInteractionModeName.Items.Add(primaryRectangleEraserButton);

            //Context menu: property of page composite
            MenuItem primaryTextBoxDrawerMenuItem = new MenuItem();
            primaryTextBoxDrawerMenuItem.Header = "Text";
            primaryTextBoxDrawerMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.TextBoxDrawerMenuItem_Click);
            primaryInteractionModeName.Items.Add(primaryTextBoxDrawerMenuItem);

            MenuItem primaryHorizontally = new MenuItem();
            primaryHorizontally.Header = "Fit Horizontly";
            primaryHorizontally.Click += new RoutedEventHandler(MainWindow.Current.PrimaryHorizontallyMenuItem_Click);
            primaryContextMenu.Items.Add(primaryHorizontally);

            MenuItem primaryVertically = new MenuItem();
            primaryVertically.Header = "Fit Vertically";
            primaryVertically.Click += new RoutedEventHandler(MainWindow.Current.PrimaryVerticallyMenuItem_Click);
            primaryContextMenu.Items.Add(primaryVertically);

            //Setting the context menu on the PageViewer
            MainWindow.Current.PrimaryPageViewer.ContextMenu = primaryContextMenu;

            //Instantiation of the ZoomController
            MainWindow.Current.PrimaryZoomController = new ZoomController(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryZoomController.Height = 32;
            MainWindow.Current.PrimaryPageViewerGrid.Children.Add(MainWindow.Current.PrimaryZoomController);
            MainWindow.Current.PrimaryZoomController.HorizontalAlignment = HorizontalAlignment.Left;
            MainWindow.Current.PrimaryZoomController.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.ZoomController = MainWindow.Current.PrimaryZoomController;

            MainWindow.Current.PrimaryPageViewerGrid.Children.Add(MainWindow.Current.PrimaryMovePageRight);
            MainWindow.Current.PrimaryMovePageRight.HorizontalAlignment = HorizontalAlignment.Left;
            MainWindow.Current.PrimaryMovePageRight.VerticalAlignment = VerticalAlignment.Top;
            // The move button sits 160 pixels in from the left, next to the zoom controller that
            // starts at the left edge.
            MainWindow.Current.PrimaryMovePageRight.Margin = new Thickness(160, 0.5, 0, 0);

            //Instantiation of the ModeSelector
            MainWindow.Current.PrimaryModeSelector = new ModeSelector(
                MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryPageViewerGrid.Children.Add(MainWindow.Current.PrimaryModeSelector);
            MainWindow.Current.PrimaryModeSelector.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryModeSelector.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.ModeSelector = MainWindow.Current.PrimaryModeSelector;

            //Instantiation of the Rectangle Selection Interface
            MainWindow.Current.PrimaryRectangleSelector = new RectangleSelector(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryRectangleSelector.Height = 32;
            MainWindow.Current.PrimaryRectangleSelector.Margin = new Thickness(50, 0, 0, 0);
            // Only the primary tool interfaces are placed in the main toolbar. The secondary ones
            // are created and linked but never added to any visual tree.
            MainWindow.Current.MainToolbar.Items.Add(MainWindow.Current.PrimaryRectangleSelector);
            MainWindow.Current.PrimaryRectangleSelector.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryRectangleSelector.VerticalAlignment = VerticalAlignment.Top;
            // The viewer's own selector from its constructor leaves the viewer, so that only this
            // one acts on a drag (both would crop it).
            MainWindow.Current.PrimaryPageViewer.RectangleSelector.PageViewer = null;
            MainWindow.Current.PrimaryPageViewer.RectangleSelector = MainWindow.Current.PrimaryRectangleSelector;

            //Instantiation of the Rectangle Drawing Interface
            MainWindow.Current.PrimaryRectangleDrawer = new RectangleDrawer(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryRectangleDrawer.Height = 32;
            MainWindow.Current.PrimaryRectangleDrawer.Margin = new Thickness(50, 0, 0, 0);
            MainWindow.Current.MainToolbar.Items.Add(MainWindow.Current.PrimaryRectangleDrawer);
            MainWindow.Current.PrimaryRectangleDrawer.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryRectangleDrawer.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.RectangleDrawer = MainWindow.Current.PrimaryRectangleDrawer;

            //Instantiation of the Textbox Drawing Interface
            MainWindow.Current.PrimaryTextBoxDrawer = new TextBoxDrawer(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryTextBoxDrawer.Height = 32;
            MainWindow.Current.PrimaryTextBoxDrawer.Margin = new Thickness(50, 0, 0, 0);
            MainWindow.Current.MainToolbar.Items.Add(MainWindow.Current.PrimaryTextBoxDrawer);
            MainWindow.Current.PrimaryTextBoxDrawer.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryTextBoxDrawer.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.TextBoxDrawer = MainWindow.Current.PrimaryTextBoxDrawer;

            //Instantiation of the Rectangle Eraser Interface
            MainWindow.Current.PrimaryRectangleEraser = new RectangleEraser(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryRectangleEraser.Height = 32;
            MainWindow.Current.PrimaryRectangleEraser.Margin = new Thickness(50, 0, 0, 0);
            MainWindow.Current.MainToolbar.Items.Add(MainWindow.Current.PrimaryRectangleEraser);
            MainWindow.Current.PrimaryRectangleEraser.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryRectangleEraser.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.RectangleEraser = MainWindow.Current.PrimaryRectangleEraser;

            //Instantiation of the Ink Drawing Interface
            MainWindow.Current.PrimaryFreeformInker = new FreeformInker(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryFreeformInker.Height = 32;
            MainWindow.Current.PrimaryFreeformInker.Margin = new Thickness(50, 0, 0, 0);
            MainWindow.Current.MainToolbar.Items.Add(MainWindow.Current.PrimaryFreeformInker);
            MainWindow.Current.PrimaryFreeformInker.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryFreeformInker.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.PrimaryPageViewer.FreeformInker = MainWindow.Current.PrimaryFreeformInker;

            //Instantiation of the MediaController interface
            MainWindow.Current.PrimaryMediaController = new MediaController(MainWindow.Current.PrimaryPageViewer);
            MainWindow.Current.PrimaryMediaController.Height = 64;
            MainWindow.Current.PrimaryPageViewerGrid.Children.Add(MainWindow.Current.PrimaryMediaController);
            MainWindow.Current.PrimaryMediaController.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.PrimaryMediaController.VerticalAlignment = VerticalAlignment.Bottom;
            MainWindow.Current.PrimaryMediaController.Margin = new Thickness(0, 0, 0, 20);
            MainWindow.Current.PrimaryPageViewer.MediaController = MainWindow.Current.PrimaryMediaController;

            #endregion

            #region Secondary Page Viewer

            //Instantiation of the Secondary PageViewer
            MainWindow.Current.SecondaryPageViewer = new PageViewer();
            MainWindow.Current.SecondaryPageViewer.Width = MainWindow.Current.SecondaryPageViewerGrid.Width;
            MainWindow.Current.SecondaryPageViewer.Height = MainWindow.Current.SecondaryPageViewerGrid.Height;
            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(MainWindow.Current.SecondaryPageViewer);

            //Context menu
            ContextMenu secondaryContextMenu = new ContextMenu();
            secondaryContextMenu.StaysOpen = true; //The context menu only closes if another one is opened
            secondaryContextMenu.Loaded += new RoutedEventHandler(MainWindow.Current.SecondaryContextMenu_Loaded);
            secondaryContextMenu.Opened += new RoutedEventHandler(MainWindow.Current.SecondaryContextMenu_Loaded);

            //Option containing drawing options
            MenuItem secondaryInteractionModeName = new MenuItem();
            secondaryInteractionModeName.Header = "Interaction Mode";
            secondaryContextMenu.Items.Add(secondaryInteractionModeName);

            //Context menu: property of page composite
            MenuItem secondaryRectangleSelectionMenuItem = new MenuItem();
            secondaryRectangleSelectionMenuItem.Header = "Select";
            secondaryRectangleSelectionMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleSelectionMenuItem_Click);
            secondaryInteractionModeName.Items.Add(secondaryRectangleSelectionMenuItem);

            //Context menu: property of page composite
            MenuItem secondaryRectangleDrawerMenuItem = new MenuItem();
            secondaryRectangleDrawerMenuItem.Header = "Hide";
            secondaryRectangleDrawerMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleDrawerMenuItem_Click);
            secondaryInteractionModeName.Items.Add(secondaryRectangleDrawerMenuItem);

            //Context menu: property of page composite
            MenuItem secondaryFreeformInkMenuItem = new MenuItem();
            secondaryFreeformInkMenuItem.Header = "Ink";
            secondaryFreeformInkMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.FreeformInkerMenuItem_Click);
            secondaryInteractionModeName.Items.Add(secondaryFreeformInkMenuItem);

            //Context menu: property of page composite
            MenuItem secondaryRectangleEraserButton = new MenuItem();
            secondaryRectangleEraserButton.Header = "Erase";
            secondaryRectangleEraserButton.Click +=
                new RoutedEventHandler(MainWindow.Current.RectangleEraserButton_Click);
            secondaryInteractionModeName.Items.Add(secondaryRectangleEraserButton);

            //Context menu: property of page composite
            MenuItem secondaryTextBoxDrawerMenuItem = new MenuItem();
            secondaryTextBoxDrawerMenuItem.Header = "Text";
            secondaryTextBoxDrawerMenuItem.Click +=
                new RoutedEventHandler(MainWindow.Current.TextBoxDrawerMenuItem_Click);
            secondaryInteractionModeName.Items.Add(secondaryTextBoxDrawerMenuItem);

            MenuItem secondaryHorizontally = new MenuItem();
            secondaryHorizontally.Header = "Fit Horizontly";
            secondaryHorizontally.Click += new RoutedEventHandler(MainWindow.Current.SecondaryHorizontallyMenuItem_Click);
            secondaryContextMenu.Items.Add(secondaryHorizontally);

            MenuItem secondaryVertically = new MenuItem();
            secondaryVertically.Header = "Fit Vertically";
            secondaryVertically.Click += new RoutedEventHandler(MainWindow.Current.SecondaryVerticallyMenuItem_Click);
            secondaryContextMenu.Items.Add(secondaryVertically);

            //Setting the context menu on the PageViewer
            MainWindow.Current.SecondaryPageViewer.ContextMenu = secondaryContextMenu;

            //Instantiation of the ZoomController
            MainWindow.Current.SecondaryZoomController = new ZoomController(
                MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryZoomController.Height = 32;
            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(MainWindow.Current.SecondaryZoomController);
            MainWindow.Current.SecondaryZoomController.HorizontalAlignment = HorizontalAlignment.Left;
            MainWindow.Current.SecondaryZoomController.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.SecondaryPageViewer.ZoomController = MainWindow.Current.SecondaryZoomController;

            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(MainWindow.Current.SecondaryMovePageLeft);
            MainWindow.Current.SecondaryMovePageLeft.HorizontalAlignment = HorizontalAlignment.Left;
            MainWindow.Current.SecondaryMovePageLeft.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.SecondaryMovePageLeft.Margin = new Thickness(160, 0.5, 0, 0);

            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(MainWindow.Current.SecondaryClear);
            MainWindow.Current.SecondaryClear.HorizontalAlignment = HorizontalAlignment.Left;
            MainWindow.Current.SecondaryClear.VerticalAlignment = VerticalAlignment.Top;
            // The clear button sits just right of the move button, at 186 pixels compared with
            // 160.
            MainWindow.Current.SecondaryClear.Margin = new Thickness(186, 0.5, 0, 0);

            //Instantiation of the ModeSelector
            MainWindow.Current.SecondaryModeSelector = new ModeSelector(
                MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(
                MainWindow.Current.SecondaryModeSelector);
            MainWindow.Current.SecondaryModeSelector.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.SecondaryModeSelector.VerticalAlignment = VerticalAlignment.Top;
            MainWindow.Current.SecondaryPageViewer.ModeSelector = MainWindow.Current.SecondaryModeSelector;

            //Instantiation of the Rectangle Selection Interface
            MainWindow.Current.SecondaryRectangleSelector = new RectangleSelector(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryRectangleSelector.Height = 32;
            // The viewer's own selector from its constructor leaves the viewer, so that only this
            // one acts on a drag (both would crop it).
            MainWindow.Current.SecondaryPageViewer.RectangleSelector.PageViewer = null;
            MainWindow.Current.SecondaryPageViewer.RectangleSelector = MainWindow.Current.SecondaryRectangleSelector;

            //Instantiation of the Rectangle Drawing Interface
            MainWindow.Current.SecondaryRectangleDrawer = new RectangleDrawer(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryRectangleDrawer.Height = 32;
            MainWindow.Current.SecondaryPageViewer.RectangleDrawer = MainWindow.Current.SecondaryRectangleDrawer;

            //Instantiation of the Textbox Drawing Interface
            MainWindow.Current.SecondaryTextBoxDrawer = new TextBoxDrawer(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryTextBoxDrawer.Height = 32;
            MainWindow.Current.SecondaryPageViewer.TextBoxDrawer = MainWindow.Current.SecondaryTextBoxDrawer;

            //Instantiation of the Rectangle Eraser Interface
            MainWindow.Current.SecondaryRectangleEraser = new RectangleEraser(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryRectangleEraser.Height = 32;
            MainWindow.Current.SecondaryPageViewer.RectangleEraser = MainWindow.Current.SecondaryRectangleEraser;

            //Instantiation of the Ink Drawing Interface
            MainWindow.Current.SecondaryFreeformInker = new FreeformInker(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryFreeformInker.Height = 32;
            MainWindow.Current.SecondaryPageViewer.FreeformInker = MainWindow.Current.SecondaryFreeformInker;

            //Instantiation of the MediaController interface
            MainWindow.Current.SecondaryMediaController = new MediaController(MainWindow.Current.SecondaryPageViewer);
            MainWindow.Current.SecondaryMediaController.Height = 64;
            MainWindow.Current.SecondaryPageViewerGrid.Children.Add(MainWindow.Current.SecondaryMediaController);
            MainWindow.Current.SecondaryMediaController.HorizontalAlignment = HorizontalAlignment.Right;
            MainWindow.Current.SecondaryMediaController.VerticalAlignment = VerticalAlignment.Bottom;
            // The secondary media controller uses different margins from the primary one, at 120
            // from the right and 96 from the bottom.
            MainWindow.Current.SecondaryMediaController.Margin = new Thickness(0, 0, 120, 96);
            MainWindow.Current.SecondaryPageViewer.MediaController = MainWindow.Current.SecondaryMediaController;

            #endregion
        }
    }

    #region GridLengthAnimation

    /// <summary>
    /// Animates the value of a GridLength property between two target values using simple linear interpolation over a specified Duration.
    /// </summary>
    public class GridLengthAnimation : GridLengthAnimationBase
    {
        /// <summary>
        /// Identifies the <see cref="From"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation),
            new PropertyMetadata(new PropertyChangedCallback(OnFromChanged)));

        /// <summary>
        /// Gets or sets the animation's starting value.
        /// </summary>
        public GridLength From
        {
            get { return (GridLength)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        private static void OnFromChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridLengthAnimation myAnimation = (GridLengthAnimation)d;
            // Changing From forwards only the number to the inner animation; the unit is read
            // again from From each time a value is computed.
            myAnimation.DoubleAnimation.From = ((GridLength)e.NewValue).Value;
        }

        /// <summary>
        /// Identifies the <see cref="To"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation),
            new PropertyMetadata(new PropertyChangedCallback(OnToChanged)));

        /// <summary>
        /// Gets or sets the animation's ending value.
        /// </summary>
        public GridLength To
        {
            get { return (GridLength)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        private static void OnToChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridLengthAnimation myAnimation = (GridLengthAnimation)d;
            // Only the numeric part of To reaches the inner animation; the unit of To is never
            // consulted.
            myAnimation.DoubleAnimation.To = ((GridLength)e.NewValue).Value;
        }

        /// <summary>
        /// Identifies the <see cref="By"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ByProperty =
            DependencyProperty.Register("By", typeof(GridLength), typeof(GridLengthAnimation),
            new PropertyMetadata(new PropertyChangedCallback(OnByChanged)));

        /// <summary>
        /// Gets or sets the total amount by which the animation changes its starting value.
        /// </summary>
        public GridLength By
        {
            get { return (GridLength)GetValue(ByProperty); }
            set { SetValue(ByProperty, value); }
        }

        private static void OnByChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridLengthAnimation myAnimation = (GridLengthAnimation)d;
            // Only the numeric part of By reaches the inner animation; with both To and By set,
            // the inner DoubleAnimation decides which one wins.
            myAnimation.DoubleAnimation.By = ((GridLength)e.NewValue).Value;

        }

        /// <summary>
        /// The double animation that computes the animated values.
        /// </summary>
        protected DoubleAnimation DoubleAnimation;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridLengthAnimation"/> class.
        /// </summary>
        public GridLengthAnimation()
        {
            // Created before any property callback can run, because the From, To and By callbacks
            // write into it.
            DoubleAnimation = new DoubleAnimation();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="GridLengthAnimation"/> derived class.
        /// </summary>
        /// <returns>A new instance of <see cref="GridLengthAnimation"/>.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning relies on this override; without it, copies of the animation could
            // not be created.
            return new GridLengthAnimation();
        }

        /// <summary>
        /// Gets the current value of the animation.
        /// </summary>
        /// <param name="defaultOriginValue">
        /// The suggested origin value, used if the animation does not have its own explicitly set start value.
        /// </param>
        /// <param name="defaultDestinationValue">
        /// The suggested destination value, used if the animation does not have its own explicitly set end value.
        /// </param>
        /// <param name="animationClock">
        /// The animation clock (time manager) for this animation.
        /// </param>
        /// <returns>
        /// The new <see cref="GridLength"/> value of the animation.
        /// </returns>
        protected override Object GetCurrentValueCore(
            GridLength defaultOriginValue,
            GridLength defaultDestinationValue,
            AnimationClock animationClock)
        {
            // The inner DoubleAnimation receives only the numeric Value of each GridLength, so any
            // From, To or By set here has already been copied into it by the change callbacks.
            double fromVal = DoubleAnimation.GetCurrentValue(defaultOriginValue.Value, defaultDestinationValue.Value, animationClock);
            // A From left at its default is an Auto GridLength, so the unit falls back to the
            // origin value's unit. Only the numeric part is interpolated; for example, from 100 to
            // 300 pixels at half time gives a 200-pixel GridLength, with no conversion between
            // Star and Pixel units.
            GridUnitType type = (From.GridUnitType != GridUnitType.Auto) ? From.GridUnitType : defaultOriginValue.GridUnitType;

            GridLength retVal = new GridLength(fromVal, type);
            return retVal;
        }

    }
    #endregion

    /// <summary>
    /// Graduates the user interface to create a seamless user education effect, first 
    /// displaying just the primary page viewer, then the secondary one, then adding in
    /// controls and icons.
    /// </summary>
    public class UIGraduation
    {
        /// <summary>
        /// Gets the level of UI graduation that the application is currently at.
        /// </summary>
        public int GraduationLevel { get; private set; }

        /// <summary>
        /// Stores the original visibilities of the affected elements so that when they
        /// are re-enabled, they can be reset to their original values.
        /// </summary>
        private IDictionary<FrameworkElement, Visibility> originalElementVisibilities =
            new Dictionary<FrameworkElement, Visibility>();

        /// <summary>
        /// Stores the original row definitions, if they were overriden by the graduation
        /// level setter.
        /// </summary>
        private IDictionary<RowDefinition, RowDefinition> originalRowDefinitions =
            new Dictionary<RowDefinition, RowDefinition>();

        /// <summary>
        /// Stores the original column definitions, if they were overriden by the 
        /// graduation level setter.
        /// </summary>
        private IDictionary<ColumnDefinition, ColumnDefinition> originalColumnDefinitions =
            new Dictionary<ColumnDefinition, ColumnDefinition>();

        /// <summary>
        /// Constructs the UIGraduation.
        /// </summary>
        public UIGraduation()
        {

        }

        /// <summary>
        /// Gets all FrameworkElements that should have their visibility controled by
        /// graduation, and controls their visibility.
        /// </summary>
        /// <param name="graduationLevel">A graduation level.</param>
        public void EnforceGraduation(int graduationLevel)
        {
            // This has to be stored before the per-element calls, because they compare against it.
            GraduationLevel = graduationLevel;

            // Level thresholds: 1 shows the primary viewer and the open-pages button, 2 adds the
            // thumbnail panel, and 3 adds the secondary viewer and the space buttons. Each call
            // can change the grid rows and columns that later calls inspect.
            int level = 1;

            EnforceGraduation(MainWindow.Current.PrimaryPageViewer, level);
            EnforceGraduation(MainWindow.Current.OpenPagesButton, level);
            level++;
            EnforceGraduation(MainWindow.Current.ThumbnailPanel, level);
            level++;
            EnforceGraduation(MainWindow.Current.SecondaryPageViewer, level);
            EnforceGraduation(MainWindow.Current.ExpandPrimaryPageViewerButton, level);
            EnforceGraduation(MainWindow.Current.SplitSpaceButton, level);
            EnforceGraduation(MainWindow.Current.ExpandSecondaryPageViewerButton, level);
        }

        /// <summary>
        /// Enforces graduation for a specific element.
        /// </summary>
        /// <param name="element">The element to change.</param>
        /// <param name="minimumLevel">The minimum graduation level for the element.</param>
        public void EnforceGraduation(FrameworkElement element, int minimumLevel)
        {
            // Only the first stored visibility is kept, as for the rows below: an element hidden
            // twice in a row would otherwise record Hidden as its visibility.
            if (GraduationLevel < minimumLevel)
            {
                if (!originalElementVisibilities.ContainsKey(element))
                    originalElementVisibilities[element] = element.Visibility;
                element.Visibility = Visibility.Hidden;
            }
            else
            {
                // An element that was never hidden keeps whatever visibility it has; only stored
                // values are put back.
                if (originalElementVisibilities.ContainsKey(element))
                {
                    element.Visibility = originalElementVisibilities[element];
                }
            }

            // Rows and columns of the parent grid are collapsed to zero whenever no visible child
            // covers them, so a hidden viewer gives its space to the others instead of leaving a
            // gap.
            if (element.Parent is Grid)
            {
                Grid parent = (Grid)element.Parent;

                // Every row of the parent is checked again, not only the element's own rows,
                // because a change in one child's visibility can empty or fill rows shared with
                // its siblings.
                for (int i = 0; i < parent.RowDefinitions.Count; i++)
                {
                    bool foundSomething = false;
                    foreach (UIElement child in parent.Children)
                    {
                        // A child covers row i when i lies in [row, row + span); for example, row
                        // 1 with a span of 2 covers rows 1 and 2.
                        if (i >= Grid.GetRow(child)
                            && i < Grid.GetRow(child) + Grid.GetRowSpan(child)
                            && child.Visibility == Visibility.Visible)
                            foundSomething = true;
                    }

                    if (foundSomething)
                    {
                        // A row that was never collapsed is left alone, so sizes set elsewhere are
                        // not overwritten.
                        if (originalRowDefinitions.ContainsKey(parent.RowDefinitions[i]))
                        {
                            RowDefinition curr = parent.RowDefinitions[i];
                            RowDefinition orig = originalRowDefinitions[curr];
                            curr.Height = orig.Height;
                            curr.MinHeight = orig.MinHeight;
                            curr.MaxHeight = orig.MaxHeight;
                        }
                    }
                    else
                    {
                        RowDefinition current = parent.RowDefinitions[i];
                        RowDefinition original = new RowDefinition();
                        original.Height = current.Height;
                        original.MinHeight = current.MinHeight;
                        original.MaxHeight = current.MaxHeight;
                        // Only the first snapshot is kept. A later collapse of a row that is
                        // already zero would otherwise record 0 as its original size.
                        if (!originalRowDefinitions.ContainsKey(current))
                            originalRowDefinitions[current] = original;
                        // MinHeight and MaxHeight are also cleared because a nonzero MinHeight
                        // would keep the row open even with a Height of 0.
                        current.Height = new GridLength(0);
                        current.MinHeight = 0;
                        current.MaxHeight = 0;
                    }
                }

                // This pass matches the row pass, using column indices and spans.
                for (int i = 0; i < parent.ColumnDefinitions.Count; i++)
                {
                    bool foundSomething = false;
                    foreach (UIElement child in parent.Children)
                    {
                        if (i >= Grid.GetColumn(child)
                            && i < Grid.GetColumn(child) + Grid.GetColumnSpan(child)
                            && child.Visibility == Visibility.Visible)
                            foundSomething = true;
                    }

                    if (foundSomething)
                    {
                        if (originalColumnDefinitions.ContainsKey(parent.ColumnDefinitions[i]))
                        {
                            ColumnDefinition curr = parent.ColumnDefinitions[i];
                            ColumnDefinition orig = originalColumnDefinitions[curr];
                            curr.Width = orig.Width;
                            curr.MinWidth = orig.MinWidth;
                            curr.MaxWidth = orig.MaxWidth;
                        }
                    }
                    else
                    {
                        ColumnDefinition current = parent.ColumnDefinitions[i];
                        ColumnDefinition original = new ColumnDefinition();
                        original.Width = current.Width;
                        original.MinWidth = current.MinWidth;
                        original.MaxWidth = current.MaxWidth;
                        // Only the first snapshot is kept, so repeated collapses still restore the
                        // size from before the first one.
                        if (!originalColumnDefinitions.ContainsKey(current))
                            originalColumnDefinitions[current] = original;
                        // MinWidth and MaxWidth are cleared as well, so the column really does
                        // shrink to nothing.
                        current.Width = new GridLength(0);
                        current.MinWidth = 0;
                        current.MaxWidth = 0;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Loads a picture given its filepath and sizes it to the size of the displayed
    /// page.
    /// 
    /// Useful for opening project files where the picture has been moved to a different
    /// place since the pproject file was created, or loading a file changed to an invalid
    /// format.
    /// </summary>
    [Serializable]
    public class PictureLoader : ISerializable
    {
        /// <summary>
        /// The maximum size of a picture as a fractioin of the width and height of
        /// the page dropped into.
        /// </summary>
        public const double MaxSizeFactor = .3;

        /// <summary>
        /// Runs the background worker on a seperate thread to prevent the application
        /// from locking up if the user experiences difficulties with their drive.
        /// </summary>
        [NonSerialized]
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Gets the target page composite.
        /// </summary>
        public PageComposite pageComposite { get; protected set; }

        /// <summary>
        /// Gets the source picture URI.
        /// </summary>
        public Uri PictureSourceUri { get; protected set; }

        /// <summary>
        /// Gets the target page composite.
        /// </summary>
        public PageComposite TargetPageComposite { get; protected set; }

        /// <summary>
        /// Gets or sets - if it exists -, the background worker being used.
        /// 
        /// The backing field is not serialized.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BackgroundWorker BackgroundWorker { get { return backgroundWorker; } set { backgroundWorker = value; } }

        /// <summary>
        /// Each loader creates its own ThumbnailPanel instance.
        /// </summary>
        public ThumbnailPanel thumbnailpanel = new ThumbnailPanel();

        /// <summary>
        /// Constructs the PictureLoader.
        /// </summary>
        /// <param name="pictureSourceUri">The uri of the picture that needs to be
        /// loaded.</param>
        /// <param name="targetPageComposite">The target page composite on which to
        /// place the picture.</param>
        public PictureLoader(Uri pictureSourceUri, PageComposite targetPageComposite)
        {
            PictureSourceUri = pictureSourceUri;
            TargetPageComposite = targetPageComposite;

            BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler
                (BackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// This function is for deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PictureLoader(SerializationInfo info, StreamingContext context)
        {
            PictureSourceUri = (Uri)info.GetValue("PictureSourceUri", typeof(Uri));
            TargetPageComposite = (PageComposite)info.GetValue("TargetPageComposite", typeof(PageComposite));
        }


        /// <summary>
        /// Serializes the picture loader.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("PictureSourceUri", PictureSourceUri);
            info.AddValue("TargetPageComposite", TargetPageComposite);
        }

        /// <summary>
        /// Loads the picture.
        /// </summary>
        public void LoadPicture()
        {
            // RunWorkerAsync throws if the worker is still busy, so each loader can have only one
            // load running at a time.
            BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Tests whether the file is valid and if so, sends back a BitmapSource or Uri.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BitmapImage BitmapImage = new BitmapImage();
            BitmapImage.BeginInit();
            // OnLoad reads the whole file during EndInit on this worker thread and releases the
            // file, so the UI thread does no disk reads later.
            BitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            BitmapImage.UriSource = PictureSourceUri;

            try
            {
                BitmapImage.EndInit();
                // Freezing is what allows the bitmap built on the worker thread to be used from
                // the UI thread in the completion handler.
                BitmapImage.Freeze();

                e.Result = BitmapImage;
            }
            catch (NotSupportedException)
            {
                e.Result = PictureSourceUri;
            }
        }

        /// <summary>
        /// Resizes the picture and places it onscreen if applicable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            // On an error or cancellation nothing is added to the page, and the user is told
            // nothing.
            if (e.Cancelled || e.Error != null) return;


            //If the resulting image isn't a BitmapSource, treat it as a media file.
            PageElement result;
            BitmapImage imageResult = e.Result as BitmapImage;
            if (imageResult == null)
            {
                result = new MediaPageElement(TargetPageComposite, e.Result as Uri);
            }
            else
            {
                result = new ImagePageElement(TargetPageComposite, imageResult);
            }


            //Resizing the image if it is too large.
            double maxWidth = TargetPageComposite.BackgroundWidth * MaxSizeFactor;
            double maxHeight = TargetPageComposite.BackgroundHeight * MaxSizeFactor;

            if (result.Width > maxWidth)
            {
                result.Height = result.Height * maxWidth / result.Width;
                result.Width = maxWidth;
            }

            // This runs after the width step, so a picture that is still too tall is shrunk again;
            // for example, 300x400 becomes 180x240 and still fits both limits.
            if (result.Height > maxHeight)
            {
                result.Width = result.Width * maxHeight / result.Height;
                result.Height = maxHeight;
            }

            // Only the primary viewer is checked, so a drop onto a page shown only in the
            // secondary viewer is added without centring.
            PageViewer targetPageViewer = MainWindow.Current.PrimaryPageViewer;
            if (targetPageViewer.DisplayedPageComposite == TargetPageComposite)
            {
                double zoom = targetPageViewer.ZoomController.ZoomSlider.Value;
                // Scroll offsets and viewport sizes are in zoomed screen units; dividing by the
                // zoom converts them to page coordinates. For example, with a zoom of 2 and an
                // offset of 400, the left edge is 200.
                double left = targetPageViewer.ContentScrollViewer.HorizontalOffset / zoom;
                double top = targetPageViewer.ContentScrollViewer.VerticalOffset / zoom;
                double width = targetPageViewer.ContentScrollViewer.ViewportWidth / zoom;
                double height = targetPageViewer.ContentScrollViewer.ViewportHeight / zoom;

                // The visible area is clamped to the page so that when zoomed out the picture is
                // centred on the page, not on the empty space around it.
                width = Math.Min(width, TargetPageComposite.BackgroundWidth);
                height = Math.Min(height, TargetPageComposite.BackgroundHeight);

                // For example, a 300-wide view starting at 100 with a 180-wide picture gives a
                // left of 100 + 60 = 160.
                double newLeft = left + (width - result.Width) / 2;
                double newTop = top + (height - result.Height) / 2;

                result.left = newLeft;
                result.top = newTop;

                TargetPageComposite.AddPageElement(result, newLeft, newTop, true);
            }
            else
            {
                TargetPageComposite.AddPageElement(result, true);
            }

        }
    }
}
