/*
 * Defines the abstract base for a collage page, built around one layered WPF canvas: a background
 * image at z-index -1, an ink layer, a layer for page elements and a loading panel. The static
 * factories pick ImagePageComposite or MediaPageComposite from the file extension under
 * App.DataPath\Images, and the protected constructor builds the layers and starts the thumbnail
 * loader. Adding and removing elements keeps PageElements and PageElementCanvas.Children in step,
 * moves the selection and feeds the stacks that the undo and redo handlers use. Many members read
 * and write state on MainWindow.Current's primary and secondary page viewers. Serialization saves
 * the description, elements and view offsets, and UpdateThumbnail renders the canvas and encodes a
 * small PNG thumbnail on a worker thread.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Globalization;
using System.IO;
using Image = System.Windows.Controls.Image;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace Collage
{
	/// <summary>
	/// Subclasses supply the loaders through CreateThumbnailLoader and CreatePageLoader. The base
	/// constructor calls CreateThumbnailLoader, so an override runs before the subclass's own
	/// constructor body.
	/// </summary>
	[Serializable()]
	public abstract class PageComposite : SerializableDependencyObject, ISerializable, IDisposable
	{
		#region Dependency Properties
		public static readonly DependencyProperty ThumbnailVisualProperty =
			DependencyProperty.Register("ThumbnailVisual", typeof(VisualBrush), typeof(PageComposite));
		
		public VisualBrush ThumbnailVisual
		{
			get { return (VisualBrush)this.GetValue(ThumbnailVisualProperty); }
			set { this.SetValue(ThumbnailVisualProperty, value); }
		}
		
		/// <summary>
		/// UpdateThumbnail sets this from its worker through the Dispatcher. The value is a frozen,
		/// PNG-decoded image 100 pixels high.
		/// </summary>
		public static readonly DependencyProperty ThumbnailImageProperty =
			DependencyProperty.Register("ThumbnailImage", typeof(BitmapSource), typeof(PageComposite));
		
		public BitmapSource ThumbnailImage
		{
			get { return (BitmapSource)this.GetValue(ThumbnailImageProperty); }
			set { this.SetValue(ThumbnailImageProperty, value); }
		}
		
		/// <summary>
		/// Registered without metadata, so until set it holds the enum's default value,
		/// Stretch.None.
		/// </summary>
		public static readonly DependencyProperty ThumbnailImageStretchProperty =
			DependencyProperty.Register("ThumbnailImageStretch", typeof(Stretch), typeof(PageComposite));
		
		public Stretch ThumbnailImageStretch
		{
			get { return (Stretch)this.GetValue(ThumbnailImageStretchProperty); }
			set { this.SetValue(ThumbnailImageStretchProperty, value); }
		}
		
		public static double BackgroundEnlargementFactor = 0;
		
		/// <summary>
		/// Hidden from debugger variable windows; the value itself is unaffected.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static Color BackgroundEnlargementColor = Color.FromRgb(245, 245, 245);
		
		/// <summary>
		/// Relative URI; like every page source URI here, it is resolved by appending it to
		/// App.DataPath + "\Images\".
		/// </summary>
		public static Uri BlankImageUri = new Uri("Blank1200.png", UriKind.Relative);

		/// <summary>
		/// The concrete subclass depends on how FileTypes classifies the blank image's extension,
		/// as in Create.
		/// </summary>
		public static PageComposite CreateBlank(string textDescription)
		{
			return PageComposite.Create(textDescription, BlankImageUri);
		}

		/// <summary>
		/// The description is the part of the unescaped file name after its last '-', with the
		/// extension kept. For example, "Lecture%201-Slide3.png" unescapes to "Lecture
		/// 1-Slide3.png", splits into "Lecture 1" and "Slide3.png", and yields "Slide3.png". A name
		/// with no dash is used whole.
		/// </summary>
		public static PageComposite Create(Uri relPageSourceUri)
		{
			// Uri.AbsolutePath returns the path percent-escaped, so a space becomes %20 in
			// fi.Name; that is why the name is unescaped before splitting. App.DataPath must be an
			// absolute path for this Uri constructor to accept the string.
			Uri imagePath = new Uri(App.DataPath + "\\Images\\" + relPageSourceUri.ToString());
			FileInfo fi = new System.IO.FileInfo(imagePath.AbsolutePath);
			
			string fileName = Uri.UnescapeDataString(fi.Name);
			string[] parts = fileName.Split('-');
			fileName = parts[parts.GetLength(0) - 1];
			return Create(fileName, relPageSourceUri);
		}

		/// <summary>
		/// FileInfo.Extension includes the leading dot, and FileTypes.IsImageExtension receives it
		/// in that form. Anything it rejects becomes a MediaPageComposite.
		/// </summary>
		public static PageComposite Create(string textDescription, Uri relPageSourceUri)
		{
			Uri imagePath = new Uri(App.DataPath + "\\Images\\" + relPageSourceUri.ToString());
			FileInfo fi = new System.IO.FileInfo(imagePath.AbsolutePath);
			
			string extension = fi.Extension;
			if (FileTypes.IsImageExtension(extension))
			{
				return ImagePageComposite.Create(textDescription, relPageSourceUri);
			}
			return MediaPageComposite.Create(textDescription, relPageSourceUri);
			
		}

		/// <summary>
		/// Called once from the base constructor; its LoadThumbnail runs right away.
		/// </summary>
		public abstract ThumbnailLoader CreateThumbnailLoader();
		/// <summary>
		/// LoadPage calls this on every load, so each load gets a fresh PageLoader.
		/// </summary>
		public abstract PageLoader CreatePageLoader();

		/// <summary>
		/// Builds the canvas layers, wires mouse handlers, starts the thumbnail load and creates
		/// the stacks, in that order. PageElementStack and the two global stacks exist only after
		/// LoadThumbnail returns.
		/// </summary>
		protected PageComposite(string textDescription, Uri relPageSourceUri)
		{
			// Base constructor

			// Get file extension
			Uri imagePath = new Uri(App.DataPath + "\\Images\\" + relPageSourceUri.ToString());
			FileInfo fi = new System.IO.FileInfo(imagePath.AbsolutePath);
			string extension = fi.Extension;
			// Repeats the factory's extension test, so this flag matches the subclass the factory
			// would choose for the same URI.
			if (FileTypes.IsImageExtension(extension))
			{
				this.isImagePageComposite = true;
			}
				
			else
			{
				this.isImagePageComposite = false;
			}
			
			// Set text description of page
			this.TextDescription = textDescription;
			this.PageSourceUri = relPageSourceUri;

			// The MouseDown handler clears the selection when a press lands outside every page
			// element.
			this.PageCanvas = new Canvas();
			this.PageCanvas.MouseDown += this.PageCanvas_MouseDown;
			this.InkCanvas = new InkCanvas();

			// Create BackgroundImage
			this.BackgroundImage = new Image();
			// -1 keeps the background behind every other child whatever order they are added in.
			// OnBackgroundBitmapChanged relies on this when it re-adds the image.
			Panel.SetZIndex(this.BackgroundImage, -1);
			this.PageCanvas.Children.Add(this.BackgroundImage);

			// Create PageElementCanvas
			this.PageElementCanvas = new Canvas();

			// Add canvas layers in correct order
			this.PageCanvas.Children.Add(this.InkCanvas);
			// Ink is added before the element layer, but its z-index of 10000 puts it on top.
			// AddPageElement later lowers ink to 9999 and raises the element layer to 10001.
			this.PageCanvas.Children.Add(this.PageElementCanvas);

			// Configure InkCanvas
			Panel.SetZIndex(this.InkCanvas, 10000);
			this.InkCanvas.Background = System.Windows.Media.Brushes.Transparent;
			// With hit testing off, mouse input passes through the ink layer to the elements and
			// canvas beneath it.
			this.InkCanvas.IsHitTestVisible = false;

			// Give this.InkCanvas its ICCS
			this.InkCanvasCommandStack = new InkCanvasCommandStack(this.InkCanvas);

			// Add loading canvas (only appears while loading)
			this.PageLoadingPanel = new PageLoadingPanel();
			
			// The loading panel keeps the default z-index 0. UpdatePageCanvas shows it only while
			// the page is not loaded.
			this.PageCanvas.Children.Add(this.PageLoadingPanel);
			
			// Setup PageElement stuff
			this.PageElements = new List<PageElement>();

			// Create, load and apply ThumbnailImage
			this.ThumbnailLoader = this.CreateThumbnailLoader();
			this.ThumbnailLoader.LoadThumbnail();
			// RemovePageElement clears this flag on the displayed pages.
			this.updatedThumbnail = true;
			
			this.PageElementStack = new Stack<PageElement>();
			this.UndoGlobalStack = new Stack<int>();
			this.RedoGlobalStack = new Stack<int>();
			
			// These four handlers make up drag-to-scroll. The press records a Y position and sets
			// mouseDown, the move scrolls, and release or leave clears mouseDown.
			this.PageCanvas.MouseLeftButtonDown += this.PageCanvas_MouseLeftButtonDown;
			this.PageCanvas.MouseLeftButtonUp += this.PageCanvas_MouseLeftButtonUp;
			this.PageCanvas.MouseMove += this.PageCanvas_MouseMove;
			this.PageCanvas.MouseLeave += this.PageCanvas_MouseLeave;
		}
		
		/// <summary>
		/// These offsets and scale values are only saved and restored by the serialization members
		/// here.
		/// </summary>
		public double csvhorizontaloffset;
		public double csvverticaloffset;
		public double contentscrollhorizontaloffset;
		public double scaleXvalue;
		public double scaleYvalue;
		
		public Uri ThumbnailUri;
		public double zoomMaximum;
		public double previousZoomFactor;
		public bool updatedThumbnail;
		public bool updatecheck = false;
		public PageElement selectedPageElement;
		/// <summary>
		/// Y of the last left press relative to the pressed page's canvas. PageCanvas_MouseMove
		/// compares against it.
		/// </summary>
		public double mouseposition;
		/// <summary>
		/// True from a left press until release, pointer leave, or the first scroll step in
		/// PageCanvas_MouseMove.
		/// </summary>
		public bool mouseDown;
		
		/// <summary>
		/// Clearing on leave stops a drag from resuming when the pointer comes back with the button
		/// already released.
		/// </summary>
		public void PageCanvas_MouseLeave (object sender, System.Windows.Input.MouseEventArgs e)
		{
			mouseDown = false;
		}

		public void PageCanvas_MouseLeftButtonUp (object sender, MouseButtonEventArgs e)
		{
			mouseDown = false;
			// When either viewer is in the None mode, the hand cursor is loaded from App.ExePath
			// on every release and set on both viewers' displayed pages, not just the one released
			// on.
			if(MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.None || MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.None) {
				string cursorPath = App.ExePath + "/handcursor.png";
				Bitmap cursorImage = new Bitmap(cursorPath);//changes cursor to grab
				System.Windows.Input.Cursor cursor = WinFXCursorFromBitmap.CreateCursor(cursorImage);
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
			}
		}

		/// <summary>
		/// Scrolls only while the pointer is over this canvas and mouseDown is set. The primary
		/// viewer is tested first, and its scrolling branches return, so the secondary is checked
		/// only when the primary is not under the pointer or did not scroll.
		/// </summary>
		public void PageCanvas_MouseMove (object sender, MouseEventArgs e)
		{
			//code to scroll
			if(this.PageCanvas.IsMouseOver && mouseDown) {
				double mousePos;
				if(MainWindow.Current.PrimaryPageViewer.IsMouseOver) { //focus on page viewer last moused over
					// Measured on the primary viewer's displayed canvas, which is the canvas the
					// press position was taken on when the press was in that viewer.
					mousePos = e.GetPosition(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas).Y;
					// When already scrolled down, any movement scrolls. Moving down (mousePos
					// greater than mouseposition) scrolls to pointer Y in the viewer minus canvas
					// height; otherwise it scrolls to canvas height minus pointer Y.
					if (MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.VerticalOffset > 0)
					{
						if(mouseposition - mousePos < 0) {
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(e.GetPosition(MainWindow.Current.PrimaryPageViewer).Y - MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Height);
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.PrimaryPageViewer).X);
							// Clearing mouseDown limits a press to a single scroll step.
							mouseDown = false;
							return;
						}
						else {
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Height - e.GetPosition(MainWindow.Current.PrimaryPageViewer).Y);
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.PrimaryPageViewer).X);
							mouseDown = false;
							return;
						}

					}
					else
					{
						// At the top, only upward movement scrolls. Example: press at 300, move to
						// 250, so the difference is 50 > 0. With a canvas height of 864 and
						// pointer Y 200 in the viewer, the target offset is 664.
						if(mouseposition - mousePos > 0) {
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Height - e.GetPosition(MainWindow.Current.PrimaryPageViewer).Y);
							MainWindow.Current.PrimaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.PrimaryPageViewer).X);
							mouseDown = false;
							return;
						}
					}
					
				}
				// Same scheme for the secondary viewer, but its branches do not return.
				if(MainWindow.Current.SecondaryPageViewer.IsMouseOver) { //focus on page viewer last moused over
					mousePos = e.GetPosition(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas).Y;
					if (MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.VerticalOffset > 0)
					{
						if(mouseposition - mousePos < 0) {
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(e.GetPosition(MainWindow.Current.SecondaryPageViewer).Y - MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Height);
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.SecondaryPageViewer).X);
							mouseDown = false;
						}
						else {
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Height - e.GetPosition(MainWindow.Current.SecondaryPageViewer).Y);
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.SecondaryPageViewer).X);
							mouseDown = false;
						}
					}
					else
					{
						if(mouseposition - mousePos > 0) {
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToVerticalOffset(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Height - e.GetPosition(MainWindow.Current.SecondaryPageViewer).Y);
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.SecondaryPageViewer).X);
							mouseDown = false;
						}
						else
						{
							MainWindow.Current.SecondaryPageViewer.ContentScrollViewer.ScrollToHorizontalOffset(e.GetPosition(MainWindow.Current.SecondaryPageViewer).X);
						}
					}
				}
			}
		}
		
		public void PageCanvas_MouseLeftButtonDown (object sender, MouseButtonEventArgs e)
		{
			// Stores the Y position of the press relative to this page's canvas, the one of the
			// viewer pressed on. PageCanvas_MouseMove compares later positions on that viewer's
			// canvas against this value to pick the scroll direction.
			mouseposition = e.GetPosition(this.PageCanvas).Y;
			mouseDown = true;
			string cursorPath;
			Bitmap cursorImage;
			Cursor cursor;
			// In None mode the cursor image is loaded from App.ExePath on each press and applied
			// to both viewers. Release swaps it back to handcursor.png.
			if(MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.None || MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.None) {
				cursorPath = App.ExePath + "/cursors.png";
				cursorImage = new Bitmap(cursorPath);
				cursor = WinFXCursorFromBitmap.CreateCursor(cursorImage);
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
			}
			return;
			
		}
		#endregion

		#region Attributes and properties
		/// <summary>
		/// Set from the file extension in the protected constructor and restored by the
		/// deserialization constructor.
		/// </summary>
		public bool isImagePageComposite { get; set; }

		/// <summary>
		/// A plain field, not a dependency property, so setting it raises no change notification
		/// and does not affect rendering here.
		/// </summary>
		private double opacity = 0;
		public double Opacity
		{
			get { return this.opacity; }
			set { this.opacity = value; }
		}

		private string textDescription = null;
		public string TextDescription { get { return this.textDescription; }
			protected set { this.textDescription = value; }
		}

		private Uri pageSourceUri = null;
		public Uri PageSourceUri { get { return this.pageSourceUri;  }
			set { this.pageSourceUri = value; }
		}

		/// <summary>
		/// Changed only through OnPageLoaded and OnPageUnloaded. UpdateThumbnail does nothing while
		/// this is false.
		/// </summary>
		private bool isLoaded = false;
		public bool IsLoaded { get { return this.isLoaded; }
			protected set { this.isLoaded = value; }
		}

		private PageViewer pageViewer = null;
		public PageViewer PageViewer { get { return this.pageViewer; }
			set { this.pageViewer = value; }
		}

		private ThumbnailLoader thumbnailLoader = null;
		public ThumbnailLoader ThumbnailLoader { get { return this.thumbnailLoader; }
			set { this.thumbnailLoader = value; }
		}

		/// <summary>
		/// Replaced by LoadPage and set to null by UnloadPage; the private setter keeps those two
		/// methods as the only writers.
		/// </summary>
		private PageLoader pageLoader = null;
		public PageLoader PageLoader { get { return this.pageLoader; }
			private set { this.pageLoader = value; }
		}

		/// <summary>
		/// Kept in the same order as PageElementCanvas.Children, because AddPageElement and both
		/// removal methods update the two together. The undo handlers index Children, and removal
		/// reselects from this list.
		/// </summary>
		private List<PageElement> pageElements = null;
		public List<PageElement> PageElements { get { return this.pageElements; }
			private set { this.pageElements = value; }
		}
		#endregion

		#region User interface properties
		public PageElement SelectedPageElement
		{
			get 
			{ 
				return selectedPageElement; 
			}
			// Assigning the current element again is a no-op, so adorners and handlers fire only
			// on a real change. The old value goes into the event args before the field is
			// overwritten.
			set
			{
				if(this.selectedPageElement != value)
				{
					PageElementChangedEventArgs eventArgs = new PageElementChangedEventArgs(this.selectedPageElement, value);
					this.selectedPageElement = value;
					this.OnSelectedPageElementChanged(eventArgs);
				}
			}
		}
		#endregion

		#region Event handling
		private EventHandler<PageLoadedEventArgs> pageLoaded = null;
		/// <summary>
		/// Explicit accessors over a private delegate field, so only this class invokes the
		/// handlers.
		/// </summary>
		public event EventHandler<PageLoadedEventArgs> PageLoaded
		{
			add { this.pageLoaded += value; }
			remove { this.pageLoaded -= value; }
		}

		/// <summary>
		/// IsLoaded is set before the handlers run, so they already see the page as loaded.
		/// </summary>
		protected virtual void OnPageLoaded(PageLoadedEventArgs eventArgs)
		{
			this.IsLoaded = true;
			if (null != this.pageLoaded) this.pageLoaded(this, eventArgs);
		}

		private EventHandler<PageUnloadedEventArgs> pageUnloaded = null;
		public event EventHandler<PageUnloadedEventArgs> PageUnloaded
		{
			add { this.pageUnloaded += value; }
			remove { this.pageUnloaded -= value; }
		}

		/// <summary>
		/// IsLoaded is cleared before the handlers run.
		/// </summary>
		protected virtual void OnPageUnloaded(PageUnloadedEventArgs eventArgs)
		{
			this.IsLoaded = false;
			if (null != this.pageUnloaded) this.pageUnloaded(this, eventArgs);
		}

		private EventHandler<PageElementChangedEventArgs> selectedPageElementChanged = null;
		public event EventHandler<PageElementChangedEventArgs> SelectedPageElementChanged
		{
			add { selectedPageElementChanged += value; }
			remove { selectedPageElementChanged -= value; }
		}
		/// <summary>
		/// Runs after the new selection is stored, so this page's own new selection already counts
		/// in the font-button check when it is displayed in a viewer. The adorner and background
		/// colour move from the old element to the new one before any handler runs.
		/// </summary>
		protected virtual void OnSelectedPageElementChanged(PageElementChangedEventArgs eventArgs)
		{
			if (null != eventArgs.OldValue) eventArgs.OldValue.DisableResizingAdorner();
			if (null != eventArgs.NewValue) eventArgs.NewValue.EnableResizingAdorner();
			
			if (null != eventArgs.OldValue) eventArgs.OldValue.DisableBackgroundColour();
			if (null != eventArgs.NewValue) eventArgs.NewValue.EnableBackgroundColour();
			
			// change text font button back
			if(null != eventArgs.NewValue)
			{
				// Matches on the text that the element's ToString returns, not on its type.
				if(eventArgs.NewValue.ToString().Contains("TextBoxPageElement"))
				{
					MainWindow.Current.PrimaryTextBoxDrawer.FontSelectButton.IsEnabled = true;
				}
			}
			// The font button stays enabled if either viewer's selection is still a text box. A
			// viewer without a page has no selection.
			if(!(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite?.SelectedPageElement is TextBoxPageElement) && !(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite?.SelectedPageElement is TextBoxPageElement)) {
				MainWindow.Current.PrimaryTextBoxDrawer.FontSelectButton.IsEnabled = false;
			}
			
			//focus on this.PreviewKeyDown event
			this.PageCanvas.Focusable = true;
			// Focus succeeds only on a focusable element, which is why Focusable is set first.
			this.PageCanvas.Focus();
			
			if (null != this.selectedPageElementChanged) this.selectedPageElementChanged(this, eventArgs);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Any previous loader is unloaded before a new one is created, so a reload never runs two
		/// loaders on one page.
		/// </summary>
		public void LoadPage()
		{
			if (null != this.PageLoader)
			{ // Succesful unload-load sequence
				this.PageLoader.UnloadPage();
			}
			this.PageLoader = this.CreatePageLoader();
			this.PageLoader.LoadPage();
		}

		/// <summary>
		/// Calling this again does nothing, since the loader is already null.
		/// </summary>
		public void UnloadPage()
		{
			if (null != this.PageLoader)
			{ // Succesful unload
				this.PageLoader.UnloadPage();
			}
			this.PageLoader = null;
		}

		/// <summary>
		/// Public wrappers that let code outside the class hierarchy raise the events. They also
		/// update IsLoaded.
		/// </summary>
		public void RaisePageLoaded()
		{
			this.OnPageLoaded(new PageLoadedEventArgs(this));
		}

		public void RaisePageUnloaded()
		{
			this.OnPageUnloaded(new PageUnloadedEventArgs(this));
		}

		
		/// <summary>
		/// The shorter overloads place the element at (0, 0) and do not select it unless asked.
		/// </summary>
		public void AddPageElement(PageElement pageElement)
		{
			this.AddPageElement(pageElement, false);
		}

		public void AddPageElement(PageElement pageElement, bool mustSelect)
		{
			this.AddPageElement(pageElement, 0, 0, mustSelect);
		}

		public void AddPageElement(PageElement pageElement, double left, double top)
		{
			this.AddPageElement(pageElement, left, top, false);
		}

		/// <summary>
		/// Records left and top on the element and places it on the element layer. It also marks
		/// the deckbuilder dirty, may select the element, pushes 0 onto UndoGlobalStack and
		/// reorders the layer z-indices on both displayed pages.
		/// </summary>
		public void AddPageElement(PageElement pageElement, double left, double top, bool mustSelect)
		{
			pageElement.PageComposite = this;
			// left and top are the place DeckIO saves and redo restores.
			pageElement.left = left;
			pageElement.top = top;
			// Adding to both the list and the canvas keeps the order the undo handlers depend on.
			this.PageElements.Add(pageElement);
			this.PageElementCanvas.Children.Add(pageElement);
			
			// Deckbuilder window becomes dirty when items added
			MainWindow.Current.deckbuilder.isDirty = true;
			
			// Configure relative position
			Canvas.SetLeft(pageElement, left);
			Canvas.SetTop(pageElement, top);

			// Handle requests to select
			if (mustSelect)
			{
				// Selection happens before the z-index changes below, so selection handlers see
				// the old layer order.
				this.SelectedPageElement = pageElement;
			}
			
			//Sets TED and RD to be the top opaque page element
			if(this is MediaPageComposite) {			
				// On a media page an image element lifts the element layer to 10002, above ink at
				// 10000. If this page is displayed in a viewer, the block below then sets it back
				// to 10001.
				if(pageElement is ImagePageElement) {
					Panel.SetZIndex(this.PageElementCanvas,10002);
				}
			}
			UndoGlobalStack.Push(0); //adding page element
			
			//if it was not removed from hide, if it has been demoted 
			if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null) {
				// The layers are reordered to element 10001 over ink 9999 unless a middle click
				// was flagged and the viewer is in freeform inking. That case keeps whatever order
				// the ink layer already has.
				if(!MainWindow.MouseMidClicked || (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode != CanvasInteractionMode.FreeformInking)) {
					Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas,10001);
					Panel.SetZIndex(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas,9999);
				}
			}
			if(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null) {
				if(!MainWindow.MouseMidClicked || (MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode != CanvasInteractionMode.FreeformInking)) {
					Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas,10001);
					Panel.SetZIndex(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.InkCanvas,9999);
				}
			}
			// Cleared on every add, so a flagged middle click affects one add only.
			MainWindow.MouseMidClicked = false;
		}
		
		/// <summary>
		/// Iterates over a copy because RemovePageElement changes PageElements. Each removed
		/// element is also pushed onto PageElementStack, so redo can bring them back one at a time.
		/// </summary>
		public virtual void ClearPage ()
		{
			foreach(PageElement pageElement in new List<PageElement>(this.PageElements)) {
				this.RemovePageElement(pageElement);
			}
		}

		/// <summary>
		/// Unlike RemovePageElementFromPageComposite, this pushes the element onto PageElementStack
		/// and 0 onto RedoGlobalStack, which makes the removal redoable. With elements A, B and C,
		/// removing C pushes C and then selects B.
		/// </summary>
		public virtual void RemovePageElement(PageElement pageElement)
		{
			// Argument check
			if (null == pageElement) return;

			// Detect if this pageElement is the currently selected pageElement
			if (this.SelectedPageElement == pageElement)
			{
				this.SelectedPageElement = null;
			}

			this.PageElementStack.Push(pageElement); //makes undo able to go back further that one undo	
			this.RedoGlobalStack.Push(0); //added for removal of page element
			this.PageElements.Remove(pageElement);
			this.PageElementCanvas.Children.Remove(pageElement);
			
			// Deckbuilder window becomes dirty when items removed
			MainWindow.Current.deckbuilder.isDirty = true;
			
			// Timestamps entries
			string log_timestamp = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
			string log_entry;
			// Only text boxes and rectangles whose Type is "RectangleDraw" or "RectangleSelect"
			// are logged and counted. Other elements are removed silently.
			if (pageElement is TextBoxPageElement) {
				log_entry = log_timestamp + " - TextBox Removed";
				MainWindow.Logger.NTextBoxRemove++;
				MainWindow.Logger.LogStream.WriteLine(log_entry);
			}
			else if(pageElement is RectanglePageElement) {
				var rectElement = pageElement as RectanglePageElement;
				if (rectElement != null)
				{
					if(rectElement.Type.Equals("RectangleDraw")) {
						log_entry = log_timestamp + " - RectangleDrawer Removed";
						MainWindow.Logger.NRectDrawRemove++;
						MainWindow.Logger.LogStream.WriteLine(log_entry);
					}
					else if(rectElement.Type.Equals("RectangleSelect")){
						log_entry = log_timestamp + " - RectangleSelection Removed";
						MainWindow.Logger.NRectSelectRemove++;
						MainWindow.Logger.LogStream.WriteLine(log_entry);
					}
				}
			}
			
			// Handle side-effects
			pageElement.PageComposite = null;

			// Select the last remaining pageElement
			if (this.PageElements.Count > 0)
			{
				this.SelectedPageElement = this.PageElements[this.PageElements.Count - 1];
			}

			if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null) {
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = false; //forces pollMasterThumbnail to reloadThumbnails
			}
			if(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null) {
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false; //forces pollMasterThumbnail to reloadThumbnails
			}
		}
		
		/// <summary>
		/// The same steps as RemovePageElement without the two stack pushes, so a removal made here
		/// cannot be brought back by Primaryredo or Secondaryredo.
		/// </summary>
		public virtual void RemovePageElementFromPageComposite(PageElement pageElement)
		{
			// Argument check
			if (null == pageElement) return;

			// Detect if this pageElement is the currently selected pageElement
			if (this.SelectedPageElement == pageElement)
			{
				this.SelectedPageElement = null;
			}

			this.PageElements.Remove(pageElement);
			this.PageElementCanvas.Children.Remove(pageElement);
			
			// Deckbuilder window becomes dirty when items removed
			MainWindow.Current.deckbuilder.isDirty = true;
			
			// Timestamps entries
			string log_timestamp = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
			string log_entry;
			if (pageElement is TextBoxPageElement) {
				log_entry = log_timestamp + " - TextBox Removed";
				MainWindow.Logger.NTextBoxRemove++;
				MainWindow.Logger.LogStream.WriteLine(log_entry);
			}
			else if(pageElement is RectanglePageElement) {
				var rectElement = pageElement as RectanglePageElement;
				if (rectElement != null)
				{
					if(rectElement.Type.Equals("RectangleDraw")) {
						log_entry = log_timestamp + " - RectangleDrawer Removed";
						MainWindow.Logger.NRectDrawRemove++;
						MainWindow.Logger.LogStream.WriteLine(log_entry);
					}
					else if(rectElement.Type.Equals("RectangleSelect")){
						log_entry = log_timestamp + " - RectangleSelection Removed";
						MainWindow.Logger.NRectSelectRemove++;
						MainWindow.Logger.LogStream.WriteLine(log_entry);
					}
				}
			}
			
			// Handle side-effects
			pageElement.PageComposite = null;

			// Select the last remaining pageElement
			if (this.PageElements.Count > 0)
			{
				this.SelectedPageElement = this.PageElements[this.PageElements.Count - 1];
			}

			if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null) {
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = false; //forces pollMasterThumbnail to reloadThumbnails
			}
			if(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null) {
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false; //forces pollMasterThumbnail to reloadThumbnails
			}
		}

		/// <summary>
		/// The null check on BackgroundImage is needed because OnBackgroundBitmapChanged removes
		/// and clears it when the bitmap is set to null.
		/// </summary>
		public virtual void UpdatePageCanvas(bool isLoaded)
		{
			// Make LoadingCanvas, BackgroundImage, ElementCanvas and InkCanvas (in)visible according to isloaded value.
			if(null != this.BackgroundImage) this.BackgroundImage.Visibility = isLoaded ? Visibility.Visible : Visibility.Hidden;
			this.PageElementCanvas.Visibility = isLoaded ? Visibility.Visible : Visibility.Hidden;
			this.InkCanvas.Visibility = isLoaded ? Visibility.Visible : Visibility.Hidden;
			this.PageLoadingPanel.Visibility = !isLoaded ? Visibility.Visible : Visibility.Hidden;

			// If page is loaded adjust canvas to size of the background
			if (isLoaded)
			{
				if (null != this.BackgroundBitmap)
				{ // BackgroundImage exists
					// BitmapSource.Width is in device-independent units. A 2400-pixel-wide image
					// at 192 DPI gives a width of 1200.
					this.PageCanvas.Width = this.BackgroundBitmap.BitmapSource.Width;
					this.PageCanvas.Height = this.BackgroundBitmap.BitmapSource.Height;

					this.PageElementCanvas.Width = this.BackgroundBitmap.BitmapSource.Width;
					this.PageElementCanvas.Height = this.BackgroundBitmap.BitmapSource.Height;

					this.InkCanvas.Width = this.BackgroundBitmap.BitmapSource.Width;
					this.InkCanvas.Height = this.BackgroundBitmap.BitmapSource.Height;
				}
				else
				{ // No BackgroundImage (e.g. loading error)
					// Both fallbacks are 4:3, since 1152/864 and 768/576 both equal 1.333. A
					// subclass that is neither type keeps its previous sizes.
					if(this is ImagePageComposite) { // No BackgroundImage, on an imagepagecomposite, can assume 4:3
						this.PageCanvas.Width = 1152;
						this.PageCanvas.Height = 864;
	
						this.PageElementCanvas.Width = 1152;
						this.PageElementCanvas.Height = 864;
	
						this.InkCanvas.Width = 1152;
						this.InkCanvas.Height = 864;
					}
					if(this is MediaPageComposite) { // No BackgroundImage, on a mediapagecomposite, can probably assume 4:3
						this.PageCanvas.Width = 768;
						this.PageCanvas.Height = 576;
					
						this.PageElementCanvas.Width = 768;
						this.PageElementCanvas.Height = 576;
					
						this.InkCanvas.Width = 768;
						this.InkCanvas.Height = 576;
					}
				}
			}
			else
			{ // Page not loaded, adjust canvas to size of loading graphic
				// Only PageCanvas shrinks to the loading panel; the element and ink layers keep
				// their last sizes for the next load.
				this.PageCanvas.Width = this.PageLoadingPanel.Width;
				this.PageCanvas.Height = this.PageLoadingPanel.Height;
			}
		}

		public override string ToString()
		{
			return this.TextDescription;
		}

		/// <summary>
		/// Renders the whole canvas at the background's pixel size and DPI, in Pbgra32, the one
		/// format a RenderTargetBitmap takes. BackgroundBitmap must be set before calling this.
		/// </summary>
		public BitmapSource Snapshot()
		{
			BitmapSource bitmapSource = this.BackgroundBitmap.BitmapSource;
			RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(bitmapSource.PixelWidth, bitmapSource.PixelHeight, bitmapSource.DpiX, bitmapSource.DpiY, PixelFormats.Pbgra32);
			// Renders the canvas with every visible layer, including ink and elements, into a
			// bitmap the size of the background.
			renderTargetBitmap.Render(this.PageCanvas);
			return renderTargetBitmap;
		}

		/// <summary>
		/// Removes the viewer page's selected element or, when none is selected, the last child of
		/// the element layer. The count and child index come from this page, while the selection
		/// and removal act on the primary viewer's page. The two agree when this is the page
		/// displayed there.
		/// </summary>
		public void Primaryundo(object sender, RoutedEventArgs e)
		{
			int number_of_children = this.PageElementCanvas.Children.Count;

			if ((number_of_children) > 0)
			{
				if(this.PageElementCanvas.Background != null) {
					// Only the element layer's background brush is made transparent; the brush
					// object stays in place.
					this.PageElementCanvas.Background.Opacity = 0.0;
				}
				if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement == null)
				{
					MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement = ((PageElement)this.PageElementCanvas.Children[number_of_children-1]);
				}
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.RemovePageElement(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement);
			}
		}

		/// <summary>
		/// Pops the most recently removed element of this page and re-adds it, selected, at its
		/// saved left and top on the primary viewer's page.
		/// </summary>
		public void Primaryredo(object sender, RoutedEventArgs e)
		{
			if(this.PrimaryCanRedo)
			{
				// AddPageElement does not clear PageElementStack, so earlier removals stay
				// redoable after new elements are added.
				PageElement pageElementReadd = PageElementStack.Pop();
				
				MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.AddPageElement(pageElementReadd, pageElementReadd.left, pageElementReadd.top, true);
			}
		}
		
		public void Secondaryredo(object sender, RoutedEventArgs e)
		{
			if(this.SecondaryCanRedo)
			{
				PageElement pageElementReadd = PageElementStack.Pop();
				
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.AddPageElement(pageElementReadd, pageElementReadd.left, pageElementReadd.top, true);
			}
		}

		/// <summary>
		/// Same as Primaryundo for the secondary viewer, without making the element layer's
		/// background transparent.
		/// </summary>
		public void Secondaryundo(object sender, RoutedEventArgs e)
		{
			int number_of_children = this.PageElementCanvas.Children.Count;

			if ((number_of_children) > 0)
			{
				if(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement == null)
				{
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement = ((PageElement)this.PageElementCanvas.Children[number_of_children-1]);
				}
				MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.RemovePageElement(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement);

			}
		}

		/// <summary>
		/// One PageElementStack serves both viewers, so both properties give the same answer for a
		/// page.
		/// </summary>
		public bool PrimaryCanRedo
		{
			get
			{
				return this.PageElementStack.Count > 0;
			}
		}
		
		public bool SecondaryCanRedo
		{
			get
			{
				return this.PageElementStack.Count > 0;
			}
		}
		
		/// <summary>
		/// Returns false when the page is not loaded or has no background, leaving the thumbnail
		/// unchanged. The bitmap is rendered on the UI thread and frozen so the worker thread can
		/// encode it.
		/// </summary>
		public virtual bool UpdateThumbnail ()
		{
			if(this.IsLoaded && this.BackgroundBitmap != null){
				BitmapSource bitmapSource = this.BackgroundBitmap.BitmapSource;
				RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(bitmapSource.PixelWidth, bitmapSource.PixelHeight, bitmapSource.DpiX, bitmapSource.DpiY, PixelFormats.Pbgra32);
				renderTargetBitmap.Render(this.PageCanvas);
				// Rendering must happen here on the UI thread; only the encode and decode run on
				// the worker.
				renderTargetBitmap.Freeze();
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork +=
					delegate(object doWorkSender, DoWorkEventArgs doWorkEventArgs)
					{
						BitmapEncoder bitmapEncoder = new PngBitmapEncoder();
						BitmapFrame frame = BitmapFrame.Create(renderTargetBitmap);
						bitmapEncoder.Frames.Add(frame);
						using(var thumbnailStream = new MemoryStream()) {
							bitmapEncoder.Save(thumbnailStream);
							// Once the PNG bytes are in the stream, the full-size render is no
							// longer needed, so it is let go before decoding. It is frozen, so it
							// cannot be cleared.
							renderTargetBitmap = null;
							GC.Collect();
							var bitmapImage = new BitmapImage();
							bitmapImage.BeginInit();
							// Only the height is set, so the decoder keeps the aspect ratio. A
							// 1152x864 render becomes about 133x100.
							bitmapImage.DecodePixelHeight = 100;
							// OnLoad reads the whole stream during EndInit, so the image stays
							// valid after the using block disposes the stream.
							bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
							bitmapImage.StreamSource = thumbnailStream;
							bitmapImage.EndInit();
							bitmapImage.Freeze();
							// Invoke blocks the worker until the UI thread has assigned the
							// property. The image is frozen first so the UI thread may use it.
							this.Dispatcher.Invoke(new Action(() => this.ThumbnailImage = bitmapImage));
						}
					};
				backgroundWorker.RunWorkerAsync();
				// Returns as soon as the worker starts, before ThumbnailImage is updated.
				return true;
			}
			else return false;
		}
		#endregion

		#region Deserialisation constructor
		/// <summary>
		/// Restores only the listed values and does not call the protected constructor. The
		/// canvases, loaders, stacks and mouse handlers are not created here. The keys must match
		/// the names written by GetObjectData.
		/// </summary>
		public PageComposite(SerializationInfo info, StreamingContext context)
		{	
			// A new ScaleTransform must exist before the saved ScaleX and ScaleY can be applied to
			// it.
			this.ScaleTransform = new ScaleTransform();
			this.TextDescription = (string)info.GetValue("TextDescription", typeof(string));
			this.pageElement = (PageElement)info.GetValue("pageElement", typeof(PageElement));
			this.selectedPageElement = (PageElement)info.GetValue("selectedPageElement", typeof(PageElement));
			this.PageElements = (List<PageElement>)info.GetValue("PageElements", typeof(List<PageElement>));
			this.ScaleTransform.ScaleX = (double)info.GetValue("ScaleTransform.ScaleX", typeof(double));
			this.ScaleTransform.ScaleY = (double)info.GetValue("ScaleTransform.ScaleY", typeof(double));
			this.HorizontalScrollOffset = (double)info.GetValue("HorizontalScrollOffset", typeof(double));
			this.VerticalScrollOffset = (double)info.GetValue("VerticalScrollOffset", typeof(double));
			this.csvhorizontaloffset = (double)info.GetValue("csvhorizontaloffset", typeof(double));
			this.csvverticaloffset = (double)info.GetValue("csvverticaloffset", typeof(double));
			this.contentscrollhorizontaloffset = (double)info.GetValue("contentscrollhorizontaloffset", typeof(double));
			this.scaleXvalue = (double)info.GetValue("scaleXvalue", typeof(double));
			this.scaleYvalue = (double)info.GetValue("scaleYvalue", typeof(double));
			this.ThumbnailUri = (Uri)info.GetValue("ThumbnailUri", typeof(Uri));
			this.zoomMaximum = (double)info.GetValue("zoomMaximum", typeof(double));
			this.updatedThumbnail = (bool)info.GetValue("updatedThumbnail", typeof(bool));
			this.isImagePageComposite = (bool)info.GetValue("isImagePageComposite", typeof(bool));
		}
		#endregion
		
		#region ISerializable Members
		/// <summary>
		/// SerializationInfo looks values up by name, so the write order need not match the read
		/// order in the deserialization constructor.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{	
			this.ScaleTransform = new ScaleTransform();
			info.AddValue("TextDescription", this.TextDescription);
			info.AddValue("pageElement", this.pageElement);
			info.AddValue("PageElements", this.PageElements);
			info.AddValue("selectedPageElement", this.selectedPageElement);
			info.AddValue("ScaleTransform.ScaleX", this.ScaleTransform.ScaleX);
			info.AddValue("ScaleTransform.ScaleY", this.ScaleTransform.ScaleY);
			info.AddValue("HorizontalScrollOffset", this.HorizontalScrollOffset);
			info.AddValue("VerticalScrollOffset", this.VerticalScrollOffset);
			info.AddValue("csvhorizontaloffset", this.csvhorizontaloffset);
			info.AddValue("csvverticaloffset", this.csvverticaloffset);
			info.AddValue("contentscrollhorizontaloffset", this.contentscrollhorizontaloffset);
			info.AddValue("scaleXvalue", this.scaleXvalue);
			info.AddValue("scaleYvalue", this.scaleYvalue);
			info.AddValue("ThumbnailUri", this.ThumbnailUri);
			info.AddValue("zoomMaximum", this.zoomMaximum);
			info.AddValue("updatedThumbnail", this.updatedThumbnail);
			info.AddValue("isImagePageComposite", this.isImagePageComposite);
		}

		/// <summary>
		/// Hit-tests each element by its own bounds. An element at (100, 100) sized 200x50 reports
		/// (50, 20) for a press at canvas point (150, 120), and so counts as hit.
		/// </summary>
		public void PageCanvas_MouseDown(object sender, MouseButtonEventArgs e)
		{
			var found = false;
			Point relativePosition;
			foreach (PageElement pageElement in this.PageElements)
			{
				relativePosition = e.GetPosition(pageElement);
				// A NaN Width or Height makes the comparisons false, so such an element never
				// counts as hit here.
				if(relativePosition.X >= 0 && relativePosition.Y >= 0 && relativePosition.X < pageElement.Width && relativePosition.Y < pageElement.Height)
				{
					found = true;
					break;
				}
			}
			if(!found)
			{
				this.SelectedPageElement = null;
			}
		}
		#endregion

		#region Dependencies
		/// <summary>
		/// The change callback keeps BackgroundImage in sync with this value.
		/// </summary>
		public static readonly DependencyProperty BackgroundBitmapProperty =
			DependencyProperty.Register("BackgroundBitmap", typeof(ProcessedBitmap), typeof(PageComposite), new PropertyMetadata(PageComposite.OnBackgroundBitmapChanged));

		public ProcessedBitmap BackgroundBitmap
		{
			get { return (ProcessedBitmap)this.GetValue(BackgroundBitmapProperty); }
			set { this.SetValue(BackgroundBitmapProperty, value); }
		}

		/// <summary>
		/// Forwards to the virtual instance method so subclasses can override the reaction.
		/// </summary>
		private static void OnBackgroundBitmapChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PageComposite pageComposite = d as PageComposite;
			if (null != pageComposite)
			{
				pageComposite.OnBackgroundBitmapChanged(e);
			}
		}

		/// <summary>
		/// A non-null bitmap is shown, recreating the Image if an earlier null cleared it. Null
		/// removes the Image from the canvas and clears the reference.
		/// </summary>
		protected virtual void OnBackgroundBitmapChanged(DependencyPropertyChangedEventArgs e)
		{
			ProcessedBitmap newBitmap = e.NewValue as ProcessedBitmap;
			if (null != newBitmap)
			{
				if (null == this.BackgroundImage)
				{
					this.BackgroundImage = new Image();
					Panel.SetZIndex(this.BackgroundImage, -1);
					this.PageCanvas.Children.Add(this.BackgroundImage);
				}
				this.BackgroundImage.Source = newBitmap.BitmapSource;
			}
			else
			{
				this.PageCanvas.Children.Remove(this.BackgroundImage);
				this.BackgroundImage = null;
			}
		}
		
		/// <summary>
		/// In device-independent units, like the sizes in UpdatePageCanvas. Requires
		/// BackgroundBitmap to be set.
		/// </summary>
		public double BackgroundWidth
		{
			get
			{
				return this.BackgroundBitmap.BitmapSource.Width;
			}
		}
		
		public double BackgroundHeight
		{
			get
			{
				return this.BackgroundBitmap.BitmapSource.Height;
			}
		}
		
		/// <summary>
		/// The protected constructor does not set this, so it stays null until assigned elsewhere
		/// or restored by deserialization.
		/// </summary>
		public static readonly DependencyProperty ScaleTransformProperty =
			DependencyProperty.Register("ScaleTransform", typeof(ScaleTransform), typeof(PageComposite));

		public ScaleTransform ScaleTransform
		{
			get { return (ScaleTransform)this.GetValue(ScaleTransformProperty); }
			set { this.SetValue(ScaleTransformProperty, value); }
		}
		
		public static readonly DependencyProperty VerticalScrollOffsetProperty =
			DependencyProperty.Register("VerticalScrollOffset", typeof(double), typeof(PageComposite));

		public double VerticalScrollOffset
		{
			get { return (double)this.GetValue(VerticalScrollOffsetProperty); }
			set { this.SetValue(VerticalScrollOffsetProperty, value); }
		}
		
		public static readonly DependencyProperty HorizontalScrollOffsetProperty =
			DependencyProperty.Register("HorizontalScrollOffset", typeof(double), typeof(PageComposite));

		public double HorizontalScrollOffset
		{
			get { return (double)this.GetValue(HorizontalScrollOffsetProperty); }
			set { this.SetValue(HorizontalScrollOffsetProperty, value); }
		}
		
		/// <summary>
		/// The Snapshot method returns a new bitmap and does not store it in this property.
		/// </summary>
		public static readonly DependencyProperty SnapshotProperty =
			DependencyProperty.Register("Snapshot", typeof(BitmapSource), typeof(PageComposite));

		#endregion

		#region UserInterface
		private Canvas pageCanvas = null;
		public Canvas PageCanvas
		{
			get { return this.pageCanvas; }
			set { this.pageCanvas = value; }
		}

		private Image backgroundImage = null;
		public Image BackgroundImage
		{
			get { return this.backgroundImage; }
			set { this.backgroundImage = value; }
		}

		private Canvas pageElementCanvas = null;
		public Canvas PageElementCanvas
		{
			get { return this.pageElementCanvas; }
			set { this.pageElementCanvas = value; }
		}

		private InkCanvas inkCanvas = null;
		public InkCanvas InkCanvas
		{
			get { return this.inkCanvas; }
			set { this.inkCanvas = value; }
		}

		private PageElement currentPageElement = null;
		/// <summary>
		/// Saved and restored under the key "pageElement".
		/// </summary>
		public PageElement pageElement
		{
			get { return this.currentPageElement; }
			protected set { this.currentPageElement = value; }
		}

		/// <summary>
		/// Created in the protected constructor from InkCanvas and bound to that instance.
		/// </summary>
		private InkCanvasCommandStack inkCanvasCommandStack = null;
		public InkCanvasCommandStack InkCanvasCommandStack
		{
			get { return this.inkCanvasCommandStack; }
			set { this.inkCanvasCommandStack = value; }
		}
		
		private PageLoadingPanel pageLoadingPanel = null;
		public PageLoadingPanel PageLoadingPanel
		{
			get { return this.pageLoadingPanel; }
			set { this.pageLoadingPanel = value; }
		}

		/// <summary>
		/// Holds elements removed by RemovePageElement; the redo handlers pop from it newest first.
		/// </summary>
		private Stack<PageElement> pageElementStack = null;
		public Stack<PageElement> PageElementStack
		{
			get { return this.pageElementStack; }
			set { this.pageElementStack = value; }
		}
		
		/// <summary>
		/// Gets a 0 for each RemovePageElement call; 0 is the only value pushed in this file.
		/// </summary>
		private Stack<int> redoGlobalStack = null;
		public Stack<int> RedoGlobalStack
		{
			get { return this.redoGlobalStack; }
			set { this.redoGlobalStack = value; }
		}
		
		/// <summary>
		/// Gets a 0 for each AddPageElement call, including adds made by redo.
		/// </summary>
		private Stack<int> undoGlobalStack = null;
		public Stack<int> UndoGlobalStack
		{
			get { return this.undoGlobalStack; }
			set { this.undoGlobalStack = value; }
		}
		#endregion

		/// <summary>
		/// Only suppresses finalization; nothing held by this class is released here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
