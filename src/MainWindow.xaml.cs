/*
 * Main window of a two-viewer page editor. The constructor shows a login dialog, creates the data
 * folders and a log file for the session, and wires the whiteboard buttons. The left (primary)
 * viewer shows pages from the PageComposites deck listed in the thumbnail panel, and the right
 * (secondary) viewer holds a whiteboard that can be moved into or out of the deck. Each tool
 * handler switches both viewers' ModeSelector modes and sets the z-order of each page's element
 * canvas and ink canvas, so only one layer takes mouse input. Menus, keys and undo/redo commands
 * act on the secondary viewer when it is under the mouse or its menu is open, and on the primary
 * one otherwise. On closing, the counters of the static Logger are written out and the deck
 * builder may cancel the close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using Collage.Properties;
using System.Collections;
using System.Windows.Shapes;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Timers;
using System.Windows.Threading;
using System.Windows.Documents;

namespace Collage
{
	public partial class MainWindow : Window
	{
	//This is the default constructor for MainWindow, called when the view is first loaded.
		public MainWindow()
		{
			//Fix to prevent bug on launch

			this.UpdateLayout();

			// Current is set before InitializeComponent, so anything that reads MainWindow.Current
			// while the XAML loads already finds this instance.
			MainWindow.Current = this;

			// Everything below that uses elements or resources from the XAML, such as the move
			// buttons and ThumbnailPanel, needs this call to have run first.
			this.InitializeComponent();

			//Create movePageButton and clear buttons for Whiteboard option

			PrimaryMovePageRight = (Button)this.Resources["MoveBtnRight"];
			// The move buttons are taken from the window resources. They start at 0.3 opacity, and
			// the MouseEnter and MouseLeave handlers below raise it to 1 while hovered and drop it
			// back afterwards.
			PrimaryMovePageRight.Width = 24;
			PrimaryMovePageRight.Height = 24;
			PrimaryMovePageRight.Opacity = 0.3;
			PrimaryMovePageRight.Click += new RoutedEventHandler(PrimaryMovePageRight_Click);
			PrimaryMovePageRight.MouseEnter += new MouseEventHandler(PrimaryMovePageRight_MouseEnter);
			PrimaryMovePageRight.MouseLeave += new MouseEventHandler(PrimaryMovePageRight_MouseLeave);

            // Same setup as the right-move button: 24×24, faint until hovered, clicks go to
            // SecondaryMovePageLeft_Click.
            SecondaryMovePageLeft = (Button)this.Resources["MoveBtnLeft"];
            SecondaryMovePageLeft.Width = 24;
			SecondaryMovePageLeft.Height = 24;
			SecondaryMovePageLeft.Opacity = 0.3;
			SecondaryMovePageLeft.Click += new RoutedEventHandler(SecondaryMovePageLeft_Click);
			SecondaryMovePageLeft.MouseEnter += new MouseEventHandler(SecondaryMovePageLeft_MouseEnter);
			SecondaryMovePageLeft.MouseLeave += new MouseEventHandler(SecondaryMovePageLeft_MouseLeave);

			// The clear button is built in code, not taken from resources. It is wider (54) so the
			// "Clear" text fits, and it uses the same 0.3/1 hover opacity as the move buttons.
			SecondaryClear = new Button();
			SecondaryClear.Height = 24;
			SecondaryClear.Width = 54;
			SecondaryClear.Content = "Clear";
			SecondaryClear.ToolTip = "Clear Whiteboard";
			SecondaryClear.Opacity = 0.3;
			SecondaryClear.Click += new RoutedEventHandler(SecondaryClear_Click);
			SecondaryClear.MouseEnter += new MouseEventHandler(SecondaryClear_MouseEnter);
			SecondaryClear.MouseLeave += new MouseEventHandler(SecondaryClear_MouseLeave);

            Interaction ti1 = new Interaction();
			
			// This collection is the deck. Opening pages appends to it, and the whiteboard buttons
			// insert the whiteboard into it or take a page out of it.
			PageComposites = new ObservableCollection<PageComposite>();
			PageCacher = new PageCacher();
			int lpThreadCount;
			int cpThreadCount;
			// GetMinThreads is called so the current minimum for I/O completion threads can be
			// passed back unchanged. Only the worker minimum is raised, to MinWorkerThreads. For
			// example, with 4 and 4 reported, the pool minimums become 20 workers and 4 completion
			// threads.
			ThreadPool.GetMinThreads(out lpThreadCount, out cpThreadCount);
			ThreadPool.SetMinThreads(MinWorkerThreads, cpThreadCount);

			this.KeyDown += new System.Windows.Input.KeyEventHandler(this.MainWindow_KeyDown);

			// onClosing may cancel the close after the save prompt. Closed only fires when the
			// close goes ahead, and it shuts the whole application down.
			this.Closing += new CancelEventHandler(this.onClosing);
			this.Closed += new EventHandler(this.MainWindow_Closed);
			this.KeyUp += new System.Windows.Input.KeyEventHandler(this.MainWindow_KeyUp);

			// A double-click on either viewer toggles play and pause when the displayed page is a
			// media page.
			PrimaryPageViewer.MouseDoubleClickEventHandler += PrimaryPageViewer_MouseDoubleClickEventHandler;
			SecondaryPageViewer.MouseDoubleClickEventHandler += SecondaryPageViewer_MouseDoubleClickEventHandler;

			//Display login screen
			LoginScreen = new Login();
			// ShowDialog blocks until the login window closes, and LoginScreen_Closing copies the
			// teacher, subject and purpose first. That is why the code below can use those values
			// in the log file name and its first line.
			this.LoginScreen.Closing += new System.ComponentModel.CancelEventHandler(LoginScreen_Closing);
			this.LoginScreen.ShowDialog();

			//Inintialize variables
			onlyCtrlPressed = false;
			// MouseMidClicked is static, so it is reset here for the whole process.
			MouseMidClicked = false;

			// CreateDirectory makes the Log and Images folders under App.DataPath if they are
			// missing.
			if (!Directory.Exists(App.DataPath + "/Log"))
				Directory.CreateDirectory(App.DataPath + "/Log");

			if (!Directory.Exists(App.DataPath + "/Images"))
				Directory.CreateDirectory(App.DataPath + "/Images");
	
			if (!Directory.Exists(App.DataPath + "/Images"))
				Directory.CreateDirectory(App.DataPath + "/Images");

			// OpenPages copies each file into Images and passes only its new name as a relative
			// URI, and OpenBlankSlide passes "NewSlide.png" the same way. So the built-in images
			// are written into the same folder, once, when missing.
			if (!File.Exists(App.DataPath + "/Images/Blank1200.png"))
			{
				System.Drawing.Image blankBitmap = Properties.Resources.Blank1200;
				blankBitmap.Save(App.DataPath + "/Images/Blank1200.png");
			}

			if (!File.Exists(App.DataPath + "/Images/NewSlide.png"))
			{
				System.Drawing.Image newSlideBitmap = Properties.Resources.NewSlide;
				newSlideBitmap.Save(App.DataPath + "/Images/NewSlide.png");
			}
		
			// StartTime serves two uses: the timestamp in the log file name here, and the session
			// length in onClosing. The yyyyMMdd-HHmmss pattern has no slashes or colons, so it can
			// go into a file name, unlike the pattern used for log lines in MainWindow_KeyDown.
			StartTime = DateTime.Now;
			String time = StartTime.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
			
			// The log file is named teacher-subject-timestamp.txt under Log. FileMode.Create
			// replaces a file with the same name, and the stream stays open for the rest of the
			// session through Logger.
			try
			{
				//Inintialize the log file
				fileStream = new FileStream(App.DataPath + "\\Log\\" + TeacherName + "-" + SubjectName + "-" + time + ".txt", FileMode.Create, FileAccess.Write);

			}
			catch (Exception e)
			{
				throw e;
			}
			
			// Logger is static so other code can reach it as MainWindow.Logger. onClosing reads
			// its counters and OrderThumbnailClick list to write the session summary.
			MainWindow.Logger = new FileLogger(fileStream);
			
			//Write the name of the file
			String startLogMessage = "This is the Log File for application execution at " + time + " for " + PurposeOfUse;
			// The first line of the log names the start time and the purpose entered at login.
			Logger.LogStream.Write(startLogMessage);
			Logger.LogStream.WriteLine();

			// LastLogin.txt gets the teacher name and the subject as two lines, so the latest
			// credentials are kept in a file for later use.
			try
			{
				//Open file with last used login parameters
				FileStream fileStream1 = new FileStream(App.DataPath + "\\Log\\LastLogin.txt", FileMode.OpenOrCreate, FileAccess.Write);
				StreamWriter streamWrite = new StreamWriter(fileStream1);
				streamWrite.AutoFlush = true;
				
				//Print the last input credentials
				streamWrite.WriteLine(TeacherName);
				streamWrite.WriteLine(SubjectName);
				// Closing the StreamWriter also closes fileStream1, so the Close call on the
				// stream that follows has nothing left to release.
				streamWrite.Close();

				fileStream1.Close();
			}
			catch (Exception e)
			{
				throw e;
			}
		}

        /// <summary>
        /// The hover handlers below set each button's opacity to 1 while the mouse is over it and
        /// back to 0.3 when it leaves.
        /// </summary>
        private void SecondaryClear_MouseLeave(object sender, MouseEventArgs e)
        {
            SecondaryClear.Opacity = 0.3;
        }

        private void SecondaryClear_MouseEnter(object sender, MouseEventArgs e)
        {
            SecondaryClear.Opacity = 1;
        }

        private void SecondaryMovePageLeft_MouseLeave(object sender, MouseEventArgs e)
        {
			SecondaryMovePageLeft.Opacity = 0.3;
        }

        private void SecondaryMovePageLeft_MouseEnter(object sender, MouseEventArgs e)
        {
			SecondaryMovePageLeft.Opacity = 1;
        }

        private void PrimaryMovePageRight_MouseLeave(object sender, MouseEventArgs e)
        {
			PrimaryMovePageRight.Opacity = 0.3;
        }

        private void PrimaryMovePageRight_MouseEnter(object sender, MouseEventArgs e)
        {
			PrimaryMovePageRight.Opacity = 1;
		}

        /// <summary>
        /// Only Yes clears the whiteboard; No and Cancel leave it as it is. The old page canvas is
        /// taken out of the secondary ZoomCanvas before a fresh blank named "WhiteBoard" replaces
        /// it. The old composite is dropped and does not go into the deck.
        /// </summary>
        private void SecondaryClear_Click(object sender, RoutedEventArgs e)
        {
			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Are you sure want to clear the whiteboard ?", "Collage", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				SecondaryPageViewer.ZoomCanvas.Children.Remove(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
				DefaultPageComposite = PageComposite.CreateBlank("WhiteBoard");
				SecondaryPageViewer.DisplayedPageComposite = DefaultPageComposite;
			}
		}

		/// <summary>
		/// Counts whiteboards moved into the deck and names the next blank one. After the first
		/// move it is 1, so the new board is "WhiteBoard2". SecondaryMovePageLeft_Click and
		/// MovePageButton_Click share this counter.
		/// </summary>
		public int secpageCount = 0;
        /// <summary>
        /// Moves the whiteboard into the deck just after the selected thumbnail and gives the
        /// secondary viewer a fresh blank. For example, with index 2 selected, the board is
        /// inserted at 3 and selection moves to 3. With nothing selected (-1), the board goes in at
        /// 0.
        /// </summary>
        private void SecondaryMovePageLeft_Click(object sender, RoutedEventArgs e)
        {
			secpageCount++;
			//Get the index of the current selected item in ThumbnailListBox
			int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;
			//Copy the instance of page composite currently in the secondary (right) page viewer
			PageComposites.Insert(index + 1, SecondaryPageViewer.DisplayedPageComposite);
			

			//Populate page viewer with the Whiteboard
			if (SecondaryPageViewer.DisplayedPageComposite != null)
			{
				// A WPF element can have only one visual parent, so the whiteboard canvas must
				// leave the secondary ZoomCanvas before it can be added to the primary one.
				SecondaryPageViewer.ZoomCanvas.Children.Remove(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);

				if (PrimaryPageViewer.ZoomCanvas.Children.Count == 0)
				{
					// Marking the thumbnail as stale makes ThumbnailPanelGrid_MouseLeftButtonDown
					// render it again the next time the panel opens.
					SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;
					PrimaryPageViewer.ZoomCanvas.Children.Add(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
				}

			}

				ThumbnailPanel.ThumbnailListBox.SelectedIndex = index + 1; //update the slider just like the MouseDown

				
				//Get the blank whiteboard
				DefaultPageComposite = PageComposite.CreateBlank("WhiteBoard" + (secpageCount + 1));
				//Set the whiteboard as the secondary page viewer
				SecondaryPageViewer.DisplayedPageComposite = DefaultPageComposite;

		}

        /// <summary>
        /// Takes the page shown in the primary viewer out of the deck and shows it in the secondary
        /// viewer in place of the whiteboard. That is why it asks for confirmation, and only Yes
        /// proceeds.
        /// </summary>
        private void PrimaryMovePageRight_Click(object sender, RoutedEventArgs e)
        {
			//Ask for confirmation before clearing the whiteboard
			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("This will result in erasing the Whiteboard content. Are you sure you want to proceed?", "Collage", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			

			if(result == System.Windows.Forms.DialogResult.Yes)
			{
				//The current selected item in thumbnail bar
				int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;
				// An index of -1 means no thumbnail is selected, so no page is moved.
				if (index > -1)
				{
					//Get a copy of the whiteboard drawn
					Canvas pageCanvas = PrimaryPageViewer.DisplayedPageComposite.PageCanvas;
				
					// The composite and its canvas are kept in locals before the removal. The
					// later steps work with these values rather than reading the primary viewer
					// again.
					PageComposite pageComposite = PrimaryPageViewer.DisplayedPageComposite;
					//Remove the whiteboard.
					PrimaryPageViewer.ZoomCanvas.Children.Remove(PrimaryPageViewer.DisplayedPageComposite.PageCanvas);

					//Add the whiteboard to the second page viewer.
					SecondaryPageViewer.DisplayedPageComposite = PrimaryPageViewer.DisplayedPageComposite;

					// This takes the page out of the deck only. The composite stays alive as the
					// secondary viewer's page.
					PageComposites.Remove(PrimaryPageViewer.DisplayedPageComposite);

					//Add back the whiteboard back to the currently selected index in individual page viewer/ Move the whiteboard back to same index where it was before clearing
					SecondaryPageViewer.DisplayedPageComposite.PageCanvas = pageCanvas;

					SecondaryPageViewer.DisplayedPageComposite = pageComposite;

					//Change thumbnail selection
					if (index == 0)
					{
						// When the first page was removed, index 0 now holds what was the second
						// page, so the selection stays at 0. Otherwise it moves to the page before
						// the removed one: removing index 3 selects 2.
						ThumbnailPanel.ThumbnailListBox.SelectedIndex = index;
                    }
					else
					{
						ThumbnailPanel.ThumbnailListBox.SelectedIndex = index - 1;
                    }	
				}
				else
				{
					return;
				}
			}
		}

       

        /// <summary>
        /// Shutdown ends the application when this window closes, whatever other windows are still
        /// open.
        /// </summary>
        private void MainWindow_Closed(object sender, EventArgs e)
        {
			Application.Current.Shutdown();
        }

        /// <summary>
        /// Runs while the login dialog is closing, before ShowDialog returns in the constructor. It
        /// copies the values the constructor uses for the log and LastLogin.txt.
        /// </summary>
        private void LoginScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.TeacherName = this.LoginScreen.Teacher;
			this.SubjectName = this.LoginScreen.Subject;
			this.PurposeOfUse = this.LoginScreen.Purpose;
		}

		/// <summary>
		/// Releasing either Ctrl key clears the flag that MainWindow_KeyDown sets when Control is
		/// the only modifier held.
		/// </summary>
		private void MainWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if(e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
			{
				onlyCtrlPressed = false;
			}
		}

		/// <summary>
		/// mediaElementClick is a per-page counter whose parity picks the action: even plays, odd
		/// pauses, then it is incremented. From 0, the first double-click plays and sets it to 1,
		/// and the next one pauses and sets it to 2. Pages that are not media pages ignore
		/// double-clicks.
		/// </summary>
		public void SecondaryPageViewer_MouseDoubleClickEventHandler(object sender, RoutedEventArgs e)
		{
			 if (SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
			{
				MediaPageComposite mediaPageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
				MediaElement mediaElement = ((MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite).MediaElement;
                if (mediaPageComposite.mediaElementClick % 2 == 0)
                {
					mediaElement.Play();
					mediaElement.Visibility = Visibility.Visible;
				}
				if (mediaPageComposite.mediaElementClick % 2 != 0)
				{
					mediaElement.Pause();
					mediaElement.Visibility = Visibility.Visible;
				}
				mediaPageComposite.mediaElementClick = mediaPageComposite.mediaElementClick + 1;
			}
		}
		/// <summary>
		/// Same parity toggle as the secondary handler, but it goes through the viewer's
		/// MediaController PlayButton_Click and PauseButton_Click instead of calling
		/// MediaElement.Play and Pause directly.
		/// </summary>
		public void PrimaryPageViewer_MouseDoubleClickEventHandler(object sender, RoutedEventArgs e)
		{
			 if (PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
			{
				MediaPageComposite mediaPageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
				MediaElement mediaElement = ((MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite).MediaElement;
                if (mediaPageComposite.mediaElementClick % 2 == 0)
                {
					PrimaryPageViewer.MediaController.PlayButton_Click(sender, e);
					mediaElement.Visibility = Visibility.Visible;
				}
				if (mediaPageComposite.mediaElementClick % 2 != 0)
				{
					PrimaryPageViewer.MediaController.PauseButton_Click(sender, e);
					mediaElement.Visibility = Visibility.Visible;
                }
				mediaPageComposite.mediaElementClick = mediaPageComposite.mediaElementClick + 1;
			}
		}
		/// <summary>
		/// Each Ctrl shortcut switches a tool or saves the deck, clears onlyCtrlPressed, adds one
		/// to Logger.NKeysPressed and writes a timestamped line to the log. Page Up and Page Down
		/// are counted and logged too.
		/// </summary>
		private void MainWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
			// The selected index is read before any shortcut runs, and Page Up uses it to step the
			// selection back.
			int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;

			// Modifiers must equal Control exactly, so Ctrl+Shift or Ctrl+Alt combinations neither
			// set this flag nor match the shortcuts below.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				onlyCtrlPressed = true;
			}
			// This timestamp has slashes and colons, which is fine because it only goes into log
			// text.
			String time = System.DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", CultureInfo.InvariantCulture);
			
			// Ctrl+H leads to rectangle drawing through Switch_ToHide, as the log text says.
			if (e.Key == Key.H && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				Switch_ToHide(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed: Rectangle Draw";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}
				

			if (e.Key == Key.E && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				Switch_ToErase(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Eraser";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}
				
			if (e.Key == Key.R && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{

				Switch_ToSelect(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Rectangle Selection";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
				
			}
			   

			// Ctrl+S uses the same save logic as the Save menu item, including the Save As path
			// for a deck with no file name yet.
			if (e.Key == Key.S && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				SaveDeckMenuItem_Click(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Save Deck";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}

			if (e.Key == Key.I && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				Switch_ToInking(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Inking";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
            }

			if (e.Key == Key.T && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				Switch_ToText(sender, e);
				onlyCtrlPressed = false;
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  TextBox Draw";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}

			// Key.Prior is Page Up. From the first page (index 0) this sets -1, which a ListBox
			// treats as no selection.
			if (e.Key == Key.Prior)
			{
				ThumbnailPanel.ThumbnailListBox.SelectedIndex = index - 1;

				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Thumbnail PageUp";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}

			if (e.Key == Key.Next)
			{
				String mssgToBeWritten = time + " - Shortcut Key Pressed:  Thumbnail PageDown";
				Logger.NKeysPressed = Logger.NKeysPressed + 1;
				Logger.LogStream.WriteLine(mssgToBeWritten);
			}
		}

        #region MenuItemClickEventHandlers

        /// <summary>
        /// The deck's dirty flag is set after OpenPages returns, including when its dialog was
        /// cancelled.
        /// </summary>
        private void OpenPagesButton_Click(object sender, RoutedEventArgs e)
		{
			OpenPages();
			deckbuilder.isDirty = true;
		}

		/// <summary>
		/// Pictures are loaded onto the page in the primary viewer, unlike OpenPages, which adds
		/// whole pages to the deck.
		/// </summary>
		private void OpenPicturesButton_Click(object sender, RoutedEventArgs e)
		{
			OpenPictures();
		}

		/// <summary>
		/// Both save buttons share SavePage and differ only in which viewer's page is rendered.
		/// </summary>
		private void SavePrimaryPageButton_Click(object sender, RoutedEventArgs e)
		{
			SavePage(PrimaryPageViewer);
		}

		private void SaveSecondaryPageButton_Click(object sender, RoutedEventArgs e)
		{
			SavePage(SecondaryPageViewer);
		}

		/// <summary>
		/// Finds the animated column by the storyboard's target name and writes the animation's To
		/// value as the column's Width, so the column keeps the end size once the clock completes.
		/// The target must be a ColumnDefinition or the cast throws.
		/// </summary>
		private void GridLengthAnimation_Completed(object sender, EventArgs e)
		{
			AnimationClock clock = (AnimationClock)sender;
			GridLengthAnimation animation = (GridLengthAnimation)clock.Timeline;
			object target = FindName(Storyboard.GetTargetName(animation));
			ColumnDefinition column = (ColumnDefinition)target;
			column.Width = animation.To;
		}

		/// <summary>
		/// Each Switch_To method is the keyboard path into a tool. It calls the matching button
		/// handler only when the primary viewer is in a different mode. Only the primary viewer's
		/// mode is checked, because the handlers update both viewers.
		/// </summary>
		public void Switch_ToSelect(object sender, RoutedEventArgs e)
		{
			if (!(PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection))
				RectSelectButton_Click(sender, e);
		}

		public void Switch_ToHide(object sender, RoutedEventArgs e)
		{
			if (!(PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing))
				RectDrawButton_Click(sender, e);
		}

		public void Switch_ToInking(object sender, RoutedEventArgs e)
		{
			if (!(PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking))
				FreeformInkButton_Click(sender, e);
		}

		public void Switch_ToErase(object sender, RoutedEventArgs e)
		{
			if (!(PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser))
				RectangleEraserButton_Click(sender, e);
		}

		public void Switch_ToText(object sender, RoutedEventArgs e)
		{
			if (!(PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput))
				TextBoxButton_Click(sender, e);
		}


		/// <summary>
		/// Toggles between drawing ink and erasing by point. The secondary ink canvas is used when
		/// the mouse is over that viewer and it is in freeform inking; otherwise the primary ink
		/// canvas is used, whatever mode the primary viewer is in.
		/// </summary>
		public void InkingExecutedCustomCommand(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.IsMouseOver && SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking)
			{
				if (SecondaryInkCanvas.EditingMode == InkCanvasEditingMode.Ink)
					SecondaryInkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
				else
					SecondaryInkCanvas.EditingMode = InkCanvasEditingMode.Ink;
			}
			else
			{
				if (InkCanvas.EditingMode == InkCanvasEditingMode.Ink)
					InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
				else
				{
					// Returning to Ink on the primary page lifts its ink canvas to 10000, which is
					// above the page element canvas at 9999 set by freeform mode, so new strokes
					// land on the ink layer.
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 10000);
					InkCanvas.EditingMode = InkCanvasEditingMode.Ink;
				}

			}
		}
        #endregion MenuItemClickEventHandlers

        #region ButtonClickEventHandlers
        //Event handler for Rectangle Select Mode cursor actions performed.
        private void RectSelectButton_Click(object sender, RoutedEventArgs e)
        {
			// Tool handlers set the z-order of each page's two layers. Rectangle selection,
			// rectangle drawing and text input put PageElementCanvas at 10001 over InkCanvas at
			// 9999, so clicks reach page elements. The eraser reverses the two so the ink canvas
			// is on top.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection)
			{
				// Do nothing if already in Rectangle Select Mode
			}
			else
			{
				// ButtonBackground highlights this tool's button, and PrimaryMode records the tool
				// that was chosen.
				ButtonBackground(RectSelectButton);
				PrimaryMode = CanvasInteractionMode.RectangleSelection;
				
				// The secondary ink canvas stops taking hit tests so clicks pass through to the
				// elements beneath it. The eraser handler turns hit-testing back on.
				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;

				// When the primary viewer has no page, neither viewer's mode changes here. Only
				// the highlight, PrimaryMode and the secondary ink canvas's hit-testing are
				// updated.
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleSelection;
					SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
					SecondaryPageViewer.ZoomCanvas.Cursor = Cursors.Arrow;

					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleSelection;
					SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = Cursors.Arrow;
					SecondaryPageViewer.ZoomCanvas.Cursor = Cursors.Arrow;
					// Raising the element canvases to 10001 over the ink canvases at 9999 lets
					// rectangle selection hit page elements on both viewers instead of ink.
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
				}
			}
			
		}
		//Event handler for Rectangle Draw Mode  cursor.
		private void RectDrawButton_Click(object sender, RoutedEventArgs e)
		{
			// Switches both viewers to rectangle drawing. The secondary viewer's mode and cursor
			// are set even when the primary viewer has no page.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing)
			{
				// Do nothing if already in Rectangle Drawing Mode
			}
			else
			{
				ButtonBackground(RectDrawButton);
				PrimaryMode = CanvasInteractionMode.RectangleDrawing;
				
				
				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;

				SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleDrawing;
				// The cursor image is loaded from the program folder on every switch.
				// System.Drawing.Bitmap throws if the file is missing, so Rectangles.png must be
				// shipped next to the program.
				String originalCursor = App.ExePath + "/Rectangles.png";
				System.Drawing.Bitmap bmap = new System.Drawing.Bitmap(originalCursor);
				Cursor cursor = WinFXCursorFromBitmap.CreateCursor(bmap);
				SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
				SecondaryPageViewer.ZoomCanvas.Cursor = cursor;
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleDrawing;
					PrimaryPageViewer.ZoomCanvas.Cursor = cursor;
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
				}
			}
			
		}
		//Event handler for Freeform Draw Mode.
		public void FreeformInkButton_Click(object sender, RoutedEventArgs e)
		{
			// Switches both viewers to freeform inking. Pen colour and thickness come from the
			// primary viewer's FreeformInker for both pages, so the secondary viewer's own ink
			// controls are not read here.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking)
			{
				// Do nothing if already in Freeform Inking Mode
			}
			else
			{
				ButtonBackground(FreeFormInkButton);
				Current.PrimaryPageViewer.FreeformInker.InkButton.Content = "Select"; //These two lines are included in case the user presses the inktoolbutton itself, to have it respond to the button state
				Current.SecondaryPageViewer.FreeformInker.InkButton.Content = "Select";
				Current.PrimaryPageViewer.FreeformInker.InkButton.ToolTip = "Go to Select Mode";
				Current.SecondaryPageViewer.FreeformInker.InkButton.ToolTip = "Go to Select Mode";


				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					// Width and Height both take the slider value, so the pen tip is as wide as it
					// is tall. A slider value of 4 gives a 4×4 tip.
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink; //setting default freeform check on DisplayedPageComposite.InkCanvas, and not Primaryink/secondaryinkcanvas
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Color = PrimaryPageViewer.FreeformInker.InkColorSelector.SelectedColor;
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Width = PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value;
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Height = PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value;
					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.FreeformInking;
					// Only the element canvas is moved down, to 9999, here. The menu path raises
					// both ink canvases to 25000 before calling this, and
					// InkingExecutedCustomCommand lifts the primary ink canvas to 10000. After
					// that, each viewer's FreeformInker runs its own InkButton_Click.
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
					PrimaryPageViewer.FreeformInker.InkButton_Click(sender, e);
					SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink;
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
					SecondaryPageViewer.FreeformInker.InkButton_Click(sender, e);
				}
				// The secondary viewer gets inking mode and pen settings even when the primary
				// viewer has no page.
				SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.FreeformInking;
				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Color = PrimaryPageViewer.FreeformInker.InkColorSelector.SelectedColor;
				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Width = PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value;
				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.DefaultDrawingAttributes.Height = PrimaryPageViewer.FreeformInker.InkThicknessSlider.Value; ;

			}
		}
		//Event handler for Rectangle Eraser Mode actions performed.
		public void RectangleEraserButton_Click(object sender, RoutedEventArgs e)
		{
			// Puts each ink canvas above its element canvas (10001 over 9999), makes it
			// hit-testable and sets EraseByPoint. Dragging then removes only the parts of strokes
			// under the pointer, not whole strokes.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
			{
				// Do nothing if already in Rectangle Eraser Mode
			}
			else
			{
				ButtonBackground(RectangleEraserButton);

				PrimaryMode = CanvasInteractionMode.RectangleEraser;
			

				SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleEraser;
                Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
                Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 10001);
                SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = true;

				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;

			

				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.RectangleEraser;
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 10001);
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 9999);
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = true;
				}
				// When the ink canvas shows the pen cursor, custom cursors are turned off on both
				// pages so InkCanvas chooses its own cursor for the erase mode.
				if (PrimaryPageViewer.DisplayedPageComposite != null && PrimaryPageViewer.DisplayedPageComposite.InkCanvas.Cursor == Cursors.Pen)
				{
					PrimaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
					SecondaryPageViewer.DisplayedPageComposite.InkCanvas.UseCustomCursor = false;
				}	
			}
		}
		//Event handler for Handtool actions performed
        private void Handtool_Click(object sender, RoutedEventArgs e)
        {
			// Mode None stands for the hand tool here. Cursors and modes change only when the
			// primary viewer has a page, and the z-order is left as the previous tool set it.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.None)
			{
				// Do nothing if already in Hand Tool Mode
			}
			else
			{
				ButtonBackground(HandtoolButton);
				PrimaryMode = CanvasInteractionMode.None;
				String originalCursor = App.ExePath + "/handcursor.png";
				System.Drawing.Bitmap bmap = new System.Drawing.Bitmap(originalCursor);
				Cursor cursor = WinFXCursorFromBitmap.CreateCursor(bmap);
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.None;
					PrimaryPageViewer.ZoomCanvas.Cursor = cursor;

					SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
					SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.None;
					SecondaryPageViewer.ZoomCanvas.Cursor = cursor;
				}
			}
		}

		//Event handler for background highlighting of each toggle button according to the mode it is pressed under
		public void ButtonBackground(Button button)
		{
			// The clicked button's current background is copied to all six tool buttons as the
			// plain brush, and then only the clicked one is painted yellow. This needs the clicked
			// button not to be yellow already, which the handlers make likely by skipping the call
			// when the tool is already active.
			buttonbrush = button.Background;
			RectSelectButton.Background = buttonbrush;
			RectDrawButton.Background = buttonbrush;
			FreeFormInkButton.Background = buttonbrush;
			RectangleEraserButton.Background = buttonbrush;
			HandtoolButton.Background = buttonbrush;
			TextBoxButton.Background = buttonbrush;

			if (button == RectSelectButton)
			{
				RectSelectButton.Background = Brushes.Yellow;
			}
			if (button == RectDrawButton)
			{
				RectDrawButton.Background = Brushes.Yellow;
			}
			if (button == FreeFormInkButton)
			{
				FreeFormInkButton.Background = Brushes.Yellow;
			}
			if (button == RectangleEraserButton)
			{
				RectangleEraserButton.Background = Brushes.Yellow;
			}
			if (button == HandtoolButton)
			{
				HandtoolButton.Background = Brushes.Yellow;
			}
			if (button == TextBoxButton)
			{
				TextBoxButton.Background = Brushes.Yellow;
			}
		}

		#endregion ButtonClickEventHandlers

		#region HelperMethods

		//A function to check if the current page is a media or a document.
		public Boolean IsMedia()
		{
			// ContextMenu_Loaded uses IsMedia to enable the Media submenu only when the primary
			// viewer shows a MediaPageComposite. SecIsMedia does the same for the secondary
			// viewer.
			if (PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
			{
				return true;
			}

			return false;
		}

		public Boolean SecIsMedia()
		{
			if (SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
			{
				return true;
			}

			return false;
		}
		
		//Method to check if the page inked is freeform inking or not
		public bool IsFreeformInking()
		{
			// Enables the "Ink To Eraser" menu item only while the viewer is in freeform inking.
			// SecIsFreeformInking does the same for the secondary viewer.
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking)
			{
				return true;
			}

			return false;
		}
		public bool SecIsFreeformInking()
		{
			if (SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking)
			{
				return true;
			}

			return false;
		}

		public bool CanUndo
		{
			get { return this.UndoStack.Count > 0; }
		}

		/// <summary>
		/// Copies each chosen file into the Images folder under a new name, then opens the copies
		/// as pages. Names are sorted with StringLogicalComparer first, so pages are added in that
		/// order.
		/// </summary>
		public void OpenPages()
		{
			OpenPagesDialog.Multiselect = true;
			OpenPagesDialog.RestoreDirectory = true; //This is to open the dialog box from where it was before, and not the default location.
			OpenPagesDialog.Filter = FileTypes.OpenMediaFilter;
			bool? result = OpenPagesDialog.ShowDialog();

			if (result != true) return;
			var fileNames = new List<String>(OpenPagesDialog.FileNames);
			fileNames.Sort(new StringLogicalComparer());

			var uris = new List<Uri>(fileNames.Count);
			foreach (string fileName in fileNames)
			{
				//To Enable Slide Navigation, in case the same file is loaded again:
				String time = System.DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);
				Uri oldUri = new Uri(fileName);
				String newName = System.IO.Path.GetFileName(oldUri.LocalPath);
				// Spaces become underscores and a per-second timestamp is added. For example, "my
				// slide.png" becomes "<timestamp>-my_slide.png". File.Copy without overwrite
				// throws if the target already exists, so the timestamp keeps a re-opened file
				// from clashing with its earlier copy.
				if (newName.Contains(" "))
				{
					newName = newName.Replace(" ", "_");
				}
				
				String newFileName = time + "-" + newName;
				String toDataPath = App.DataPath + "\\Images\\" + newFileName;
				System.IO.File.Copy(fileName, toDataPath);
				// Only the new file name is kept, as a relative URI, and PageComposite.Create
				// receives that instead of the original path.
				uris.Add(new Uri(newFileName, UriKind.Relative));
			}
			OpenPages(uris);
            // Selects the last thumbnail, which is the last page just added.
            this.ThumbnailPanel.ThumbnailListBox.SelectedIndex = this.ThumbnailPanel.ThumbnailListBox.Items.Count - 1;
		}

		/// <summary>
		/// Each new composite is appended to the deck and shown in the primary viewer in turn, so
		/// after the loop the last one is displayed. Only pages with a BackgroundBitmap are fitted
		/// horizontally. The pageComposite field is reused here as scratch, as it is in
		/// OpenBlankSlide and SavePage.
		/// </summary>
		public void OpenPages(IList<Uri> uris)
		{
			foreach (var uri in uris)
			{
				pageComposite = PageComposite.Create(uri);

				PageComposites.Add(pageComposite);

				PrimaryPageViewer.DisplayedPageComposite = pageComposite;

				if (PrimaryPageViewer.DisplayedPageComposite.BackgroundBitmap != null)
				{
					PrimaryPageViewer.ZoomController.FitPageSize(System.Windows.Controls.Orientation.Horizontal);
				}
			}
		}

		/// <summary>
		/// Appends a blank slide, then moves it to just after the page that was selected. With 5
		/// pages and index 1 selected, the slide is added at 5, removed from there and inserted at
		/// 2, and index 2 is selected. If nothing was selected (-1), it goes to index 0. If it is
		/// the only page (index 0), it stays where it is.
		/// </summary>
		public void OpenBlankSlide()
		{
			int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;

			Uri uri = new Uri("NewSlide.png", UriKind.Relative);
			pageComposite = PageComposite.Create(uri);

			PageComposites.Add(pageComposite);

			PrimaryPageViewer.DisplayedPageComposite = pageComposite;

			//update slider
			ThumbnailPanel.ThumbnailListBox.SelectedIndex = this.ThumbnailPanel.ThumbnailListBox.Items.Count - 1;
			// SelectedItem is read after SelectedIndex is set, so it is the new slide. The as-cast
			// gives null for any item that is not a PageComposite, and the move is then skipped.
			PageComposite pageComposite1 = this.ThumbnailPanel.ThumbnailListBox.SelectedItem as PageComposite;
			if (pageComposite1 != null && this.ThumbnailPanel.ThumbnailListBox.SelectedIndex > 0)
			{
				// The ItemsSource is taken as an IList<PageComposite> so the slide can be removed
				// and re-inserted in place. RightClickedIndex is kept on the slide's new position.
				IList<PageComposite> pageCompositesToInsert = this.ThumbnailPanel.ThumbnailListBox.ItemsSource as IList<PageComposite>;
				pageCompositesToInsert.RemoveAt(this.ThumbnailPanel.ThumbnailListBox.SelectedIndex);
				pageCompositesToInsert.Insert(index + 1, pageComposite1);
				ThumbnailPanel.ThumbnailListBox.SelectedIndex = index + 1;
				ThumbnailPanel.ThumbnailListBox.ScrollIntoView(pageComposite1);
				ThumbnailPanel.RightClickedIndex = index + 1;
			}
		
		}

		/// <summary>
		/// Picture paths are passed as absolute file URIs and are not copied into the data folder,
		/// unlike OpenPages.
		/// </summary>
		public void OpenPictures()
		{
			OpenPicturesDialog.Multiselect = true;
			OpenPicturesDialog.Filter = FileTypes.OpenImageFilter;
			OpenPicturesDialog.RestoreDirectory = true;//This is to open the dialog box from where it was before, and not the default location.
			bool? result = OpenPicturesDialog.ShowDialog();

			if (result != true) return;

			IList<String> fileNames = OpenPicturesDialog.FileNames;
			var uris = new List<Uri>(fileNames.Count);
			foreach (String fileName in fileNames)
				uris.Add(new Uri(fileName));

			OpenPictures(uris);
		}

		/// <summary>
		/// Loads each picture onto the primary viewer's page with a PictureLoader, but only when
		/// the pages in both viewers report IsLoaded.
		/// </summary>
		public void OpenPictures(IList<Uri> uris)
		{
			if (SecondaryPageViewer.DisplayedPageComposite.IsLoaded)
			{
				PageComposite pageComposite = PrimaryPageViewer.DisplayedPageComposite;

				if (!pageComposite.IsLoaded)
					return;

				foreach (Uri uri in uris)
				{
					var pictureLoader = new PictureLoader(uri, pageComposite);
					pictureLoader.LoadPicture();
				}
			}
		}

		/// <summary>
		/// The page is saved at the pixel size and DPI of its background bitmap, so the saved
		/// image matches the source resolution, in Pbgra32, the one format a RenderTargetBitmap
		/// takes. A page without a background (media not opened) is not saved.
		/// </summary>
		public void SavePage(PageViewer pageViewer)
		{
			var bitmapSaver = new BitmapSaver();
			
			pageComposite = pageViewer.DisplayedPageComposite;

			if (pageComposite != null && pageComposite.IsLoaded && pageComposite.BackgroundBitmap != null)
			{
				BitmapSource bitmapSource = pageComposite.BackgroundBitmap.BitmapSource;
				bitmapSaver.Save(pageComposite.PageCanvas, bitmapSource.PixelWidth, bitmapSource.PixelHeight,
								 bitmapSource.DpiX, bitmapSource.DpiY, PixelFormats.Pbgra32);
			}
		}
		#endregion HelperMethods

		#region EventHandlers

		/// <summary>
		/// Used by the constructor to raise the thread pool's minimum number of worker threads.
		/// </summary>
		public static int MinWorkerThreads = 20;

		public static Brush GridSplitterBackground = Brushes.DarkGray;
		public static Double AccelerationRatio = 0.4;
		public static Double DecelerationRatio = 0.6;

		#endregion EventHandlers

		#region Animation

		/// <summary>
		/// The storyboard is looked up in ThumbnailPanelGrid's resources and begun with that grid
		/// as the containing object, so its target names resolve in the grid's scope. If the key is
		/// missing, the lookup yields null and nothing happens.
		/// </summary>
		private void StartThumbAnimation()
		{
			var storyboard = (Storyboard)this.ThumbnailPanelGrid.Resources["ThumbAnimation"];
			if (storyboard != null)
				storyboard.Begin(this.ThumbnailPanelGrid);
		}

		private void StartThumbAnimationClose()
		{
			var storyboard = (Storyboard)this.ThumbnailPanelGrid.Resources["ThumbAnimationClose"];
			if (storyboard != null)
				storyboard.Begin(this.ThumbnailPanelGrid);
		}
                    
		#endregion

		#region Rendering PageComponent types

		/// <summary>
		/// The zoom, fit and original-size menu items below only forward to the matching
		/// ZoomController button handler of their viewer.
		/// </summary>
		public void PrimaryHorizontallyMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrimaryPageViewer.ZoomController.FitHorizontalButton_Click(sender, e);
		}

		public void SecondaryHorizontallyMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ZoomController.FitHorizontalButton_Click(sender, e);
		}

		public void PrimaryVerticallyMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrimaryPageViewer.ZoomController.FitVerticalButton_Click(sender, e);
		}

		public void SecondaryVerticallyMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ZoomController.FitVerticalButton_Click(sender, e);
		}

		public void PrimaryZoomInMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrimaryPageViewer.ZoomController.ZoomInButton_Click(sender, e);
		}
		
		public void SecondaryZoomInMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ZoomController.ZoomInButton_Click(sender, e);
		}

		public void PrimaryZoomOutMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrimaryPageViewer.ZoomController.ZoomOutButton_Click(sender, e);
		}

		public void SecondaryZoomOutMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ZoomController.ZoomOutButton_Click(sender, e);
		}

		/// <summary>
		/// The tool menu items reuse the button handlers, so a tool chosen from a menu gets the
		/// same highlight, modes and z-order as one chosen from its button.
		/// </summary>
		public void RectangleSelectionMenuItem_Click(object sender, RoutedEventArgs e)
		{
			RectSelectButton_Click(sender, e);
		}

		public void RectangleDrawerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			RectDrawButton_Click(sender, e);
		}
		public void TextBoxDrawerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			TextBoxButton_Click(sender, e);
		}
		public void FreeformInkerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// 25000 is above every z-index the tool handlers use (at most 10001), so both ink
			// canvases end up on top of their pages before inking starts.
			Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 25000);
			Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 25000);
			FreeformInkButton_Click(sender, e);
		}

		private void HyperlinkerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			// Hyperlinking changes only this viewer's mode. It does not touch the button
			// highlight, PrimaryMode or the other viewer.
			PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.Hyperlinking;
		}

		private void SecHyperlinkerMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.Hyperlinking;
		}

		/// <summary>
		/// The secondary viewer is the target when the mouse is over it or its context menu is
		/// open; otherwise the primary one is. The cast expects a media page, and
		/// ContextMenu_Loaded enables the Media submenu only then.
		/// </summary>
		public void PlayMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.IsMouseOver || SecondaryPageViewer.ContextMenu.IsOpen)
			{
				MediaPageComposite pageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Play();
				// Slider maxima are set to the media length in milliseconds, so slider values and
				// MediaElement.Position use the same unit: a 90-second clip gives a maximum of
				// 90000. NaturalDuration has a TimeSpan only once the media has opened;
				// Duration.TimeSpan throws otherwise.
				SecondaryProgressslider.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
				pageComposite.slider2.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Start();
			}
			else
			{
				MediaPageComposite pageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Play();
				PrimaryProgressslider.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
				pageComposite.slider2.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Start();
			}

                

		}
		/// <summary>
		/// Stop rewinds the media and halts the progress timer. The ignore flag is set while the
		/// sliders are set to the new position, so ProgressSlider_ValueChanged does not seek in
		/// response, and it is cleared afterwards.
		/// </summary>
		public void StopMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.IsMouseOver || SecondaryPageViewer.ContextMenu.IsOpen)
			{
				MediaPageComposite pageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Stop();
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Stop();
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
				SecondaryProgressslider.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.slider2.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
			}
			else
			{
				MediaPageComposite pageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Stop();
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Stop();
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
				PrimaryProgressslider.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.slider2.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
			}
					
		}
		/// <summary>
		/// Same as Stop, except that Pause keeps the position, so the sliders are set to where
		/// playback halted.
		/// </summary>
		public void PauseMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.IsMouseOver || SecondaryPageViewer.ContextMenu.IsOpen)
			{
				MediaPageComposite pageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Pause();
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Stop();
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
				SecondaryProgressslider.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.slider2.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
			}
			else
			{
				MediaPageComposite pageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
				pageComposite.MediaElement.Pause();
				pageComposite.MediaPageCompositeProgressDispatcherTimer.Stop();
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = true;
				PrimaryProgressslider.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.slider2.Value = pageComposite.MediaElement.Position.TotalMilliseconds;
				pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges = false;
			}
				
			
		}

		/// <summary>
		/// The secondary viewer is the target only when its context menu is open, not when it is
		/// merely under the mouse as in the other media handlers. Slider.Value binds two-way by
		/// default, so after this binding the slider and MediaElement.Volume follow each other. The
		/// value is also copied to the page's own slider1.
		/// </summary>
		public void VolumeMenuItem_Click(object sender, RoutedPropertyChangedEventArgs<Double> e)
		{
			Slider slider = (Slider)sender;
			
			if (SecondaryPageViewer != null && SecondaryPageViewer.DisplayedPageComposite != null && SecondaryPageViewer.ContextMenu.IsOpen)
			{
				MediaPageComposite mediaPageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
				mediaPageComposite.MediaElement = ((MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite).MediaElement;
				Binding binding = new Binding();
				binding.Source = mediaPageComposite.MediaElement;
				binding.Path = new PropertyPath(MediaElement.VolumeProperty);
				slider.SetBinding(Slider.ValueProperty, binding);
				mediaPageComposite.MediaElement.Volume = slider.Value;
				mediaPageComposite.slider1.Value = slider.Value;
			}
			else 
			{
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					MediaPageComposite mediaPageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
					mediaPageComposite.MediaElement = ((MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite).MediaElement;
					Binding binding = new Binding();
					binding.Source = mediaPageComposite.MediaElement;
					binding.Path = new PropertyPath(MediaElement.VolumeProperty);
					slider.SetBinding(Slider.ValueProperty, binding);
					mediaPageComposite.MediaElement.Volume = slider.Value;
					mediaPageComposite.slider1.Value = slider.Value;
				}
			}

		}
		/// <summary>
		/// Unless the page has set its ignore flag, the secondary branch seeks directly: a slider
		/// value of 15000 sets Position to 15 seconds and mirrors the value to slider2. The primary
		/// branch instead passes the value to its MediaController's ProgressSlider, and only when
		/// the page is a media page.
		/// </summary>
		public void ProgressSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
		{
			if ((SecondaryPageViewer.IsMouseOver) || SecondaryPageViewer.ContextMenu.IsOpen)
			{
				if (SecondaryPageViewer.DisplayedPageComposite != null)
				{
					MediaPageComposite pageComposite = (MediaPageComposite) SecondaryPageViewer.DisplayedPageComposite;
					if (!pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges)
					{
						pageComposite.MediaElement.Position = TimeSpan.FromMilliseconds(SecondaryProgressslider.Value);
						pageComposite.slider2.Value = SecondaryProgressslider.Value;
					}
				}
			}
			else
			{
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					if (PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
					{
						MediaPageComposite pageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
						if (!pageComposite.MediaPageCompositeIgnoreProgressSliderValueChanges)
						{
							PrimaryPageViewer.MediaController.ProgressSlider.Value = PrimaryProgressslider.Value;
						}
					}
				}
			}	
		}

		public void PrimaryOriginalSizeMenuItem_Click(object sender, RoutedEventArgs e)
		{
			PrimaryPageViewer.ZoomController.RestoreOriginalSizeButton_Click(sender, e);
		}

		public void SecondaryOriginalSizeMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryPageViewer.ZoomController.RestoreOriginalSizeButton_Click(sender, e);
		}

		/// <summary>
		/// The zoom sliders in the context menus copy their value into the viewer's ZoomController
		/// slider.
		/// </summary>
		public void PrimaryZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
		{
			Slider slider = (Slider)sender;
			PrimaryPageViewer.ZoomController.ZoomSlider.Value = slider.Value;
		}
		/// <summary>
		/// ContextMenu_Loaded and SecondaryContextMenu_Loaded replace these fields with the sliders
		/// found in each Media submenu. Until then they are detached Slider instances.
		/// </summary>
		public Slider PrimaryVolumeslider = new Slider();
		public Slider SecondaryVolumeslider = new Slider();
		public Slider PrimaryProgressslider = new Slider();
		public Slider SecondaryProgressslider = new Slider();

		public void SecondaryZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
		{
			Slider slider = (Slider)sender;
			SecondaryPageViewer.ZoomController.ZoomSlider.Value = slider.Value;
		}

		/// <summary>
		/// Runs each time the primary context menu loads. It enables Media and "Ink To Eraser" to
		/// match the current page and mode, and takes the volume and progress sliders from the
		/// Media submenu. Every top-level item must be a MenuItem, because foreach casts each one.
		/// </summary>
		public void ContextMenu_Loaded(object sender, RoutedEventArgs e)
		{
			ContextMenu menu = (ContextMenu)sender;
			
			foreach(MenuItem m in menu.Items)
			{
				
				// Header.Equals compares the header object with the string, so a header that is
				// not that exact string simply does not match.
				if (m.Header.Equals("Media"))
				{
					
					if(IsMedia())
					{
						m.IsEnabled = true;
					}
					else
					{
						m.IsEnabled = false;
						
					}
					
					// The Media submenu must hold a Slider at positions 4 and 6, volume then
					// progress, or these casts throw.
					PrimaryVolumeslider = (Slider)m.Items[4];
					PrimaryVolumeslider.Name = "PrimaryVolumeslider";
					PrimaryVolumeslider.ValueChanged += new RoutedPropertyChangedEventHandler<Double>(VolumeMenuItem_Click);

					PrimaryProgressslider = (Slider)m.Items[6];
					PrimaryProgressslider.Name = "PrimaryProgressslider";
					PrimaryProgressslider.ValueChanged += new RoutedPropertyChangedEventHandler<Double>(ProgressSlider_ValueChanged);

					if (PrimaryPageViewer.DisplayedPageComposite is MediaPageComposite)
					{
						MediaPageComposite pageComposite = (MediaPageComposite)PrimaryPageViewer.DisplayedPageComposite;
						if (pageComposite.MediaElement != null)
						{
							// For a media page, the progress maximum is set to the length in
							// milliseconds, and the volume slider starts from the
							// MediaController's volume slider.
							PrimaryProgressslider.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
							PrimaryVolumeslider.Value = PrimaryPageViewer.MediaController.VolumeSlider.Value;
						}
					}
					
				
				}
				if (m.Header.Equals("Ink To Eraser"))
				{
					if (IsFreeformInking())
					{
						m.IsEnabled = true;
					}
					else
					{
						m.IsEnabled = false;
					}
				}
				
			}
			
		}

		/// <summary>
		/// Mirrors ContextMenu_Loaded for the secondary viewer, storing its sliders in the
		/// Secondary fields.
		/// </summary>
		public void SecondaryContextMenu_Loaded(object sender, RoutedEventArgs e)
		{
			ContextMenu menu = (ContextMenu)sender;

			foreach (MenuItem m in menu.Items)
			{

				if (m.Header.Equals("Media"))
				{

					if (SecIsMedia())
					{
						m.IsEnabled = true;
					}
					else
					{
						m.IsEnabled = false;

					}

					SecondaryVolumeslider = (Slider)m.Items[4];
					SecondaryVolumeslider.Name = "SecondaryVolumeslider";
					SecondaryVolumeslider.ValueChanged += new RoutedPropertyChangedEventHandler<Double>(VolumeMenuItem_Click);


					SecondaryProgressslider = (Slider)m.Items[6];
					SecondaryProgressslider.Name = "SecondaryProgressslider";
					SecondaryProgressslider.ValueChanged += new RoutedPropertyChangedEventHandler<Double>(ProgressSlider_ValueChanged);

					if (SecondaryPageViewer.DisplayedPageComposite is MediaPageComposite)
					{
						MediaPageComposite pageComposite = (MediaPageComposite)SecondaryPageViewer.DisplayedPageComposite;
						if (pageComposite.MediaElement != null)
						{
							SecondaryProgressslider.Maximum = pageComposite.MediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
							SecondaryVolumeslider.Value = PrimaryPageViewer.MediaController.VolumeSlider.Value;
						}
					}

				}
				if (m.Header.Equals("Ink To Eraser"))
				{
					if (SecIsFreeformInking())
					{
						m.IsEnabled = true;
					}
					else
					{
						m.IsEnabled = false;
					}
				}

			}

		}
	
		/// <summary>
		/// These menu items switch the ink canvas to point erasing without changing the viewer's
		/// interaction mode.
		/// </summary>
		public void PrimaryEraserMenuItem_Click(object sender, RoutedEventArgs e)
		{
			InkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
		}

		public void SecondaryEraserMenuItem_Click(object sender, RoutedEventArgs e)
		{
			SecondaryInkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
		}

		/// <summary>
		/// UndoGlobalStack records which kind of action each step was: 0 for a rectangle or
		/// hyperlink element, anything else for ink. For example, if a 0 was pushed and then an ink
		/// entry, the first undo pops the ink entry and undoes the stroke, and the second pops 0
		/// and undoes the element. An entry is popped even when there turns out to be nothing to
		/// undo.
		/// </summary>
		public void PriUndoMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (PrimaryPageViewer.DisplayedPageComposite != null && PrimaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Count > 0)
			{
				Int32 type = PrimaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Pop();
				if (type == 0) //For Rectangle and Hyperlink Tool
				{
					if (PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas.Children.Count != 0)
						{
							PrimaryPageViewer.DisplayedPageComposite.Primaryundo(sender, e);
						}
				}
				else ///For InkCanvas
				{
					if (PrimaryInkCanvasCommandStack.CanUndo)
					{
						PrimaryInkCanvasCommandStack.Undo();
					}
				}
			}
		}

		/// <summary>
		/// Same dispatch as PriUndoMenuItem_Click, for the page in the secondary viewer.
		/// </summary>
		public void SecUndoMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Count > 0)
			{
				Int32 type = SecondaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Pop();
				if (type == 0) //For Rectangle and Hyperlink Tool
				{
					if (SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas.Children.Count != 0)
					{
						SecondaryPageViewer.DisplayedPageComposite.Secondaryundo(sender, e);
					}
				}
				else
				{
					if (SecondaryInkCanvasCommandStack.CanUndo)
					{
						SecondaryInkCanvasCommandStack.Undo();
					}
				}
			}
		}

		/// <summary>
		/// Redo pops the same kind code from RedoGlobalStack. Element redo goes to the page's own
		/// redo method, and ink redo goes to the shared ink command stack.
		/// </summary>
		public void PriRedoMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (PrimaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Count > 0)
			{
				Int32 type = PrimaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Pop();
				if (type == 0) //For Rectangle and Hyperlink Tool
				{
					PrimaryPageViewer.DisplayedPageComposite.Primaryredo(sender, e);
				}
				else ///For InkCanvas
				{
					if (PrimaryInkCanvasCommandStack.CanRedo)
					{
						PrimaryInkCanvasCommandStack.Redo();
					}
				}
			}
		}

		public void SecRedoMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if (SecondaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Count > 0)
			{
				Int32 type = SecondaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Pop();
				if (type == 0) //For Rectangle and Hyperlink Tool
				{
					SecondaryPageViewer.DisplayedPageComposite.Secondaryredo(sender, e);
				}
				else ///For InkCanvas
				{
					if (SecondaryInkCanvasCommandStack.CanRedo)
					{
						SecondaryInkCanvasCommandStack.Redo();
					}
				}
			}
		}
		#endregion

		#region ThumbnailPanelMouseEventHandler
		/// <summary>
		/// Hovering the thumbnail panel marks its border yellow, and leaving removes the border
		/// brush.
		/// </summary>
		private void ThumbnailPanelGrid_MouseEnter(object sender, MouseEventArgs e)
		{
			ThumbnailBorder.BorderBrush = Brushes.Yellow; //Highlight the border of the cell of thumb panel
		}

		private void ThumbnailPanelGrid_MouseLeave(object sender, MouseEventArgs e)
		{
			ThumbnailBorder.BorderBrush = null;
		}

		/// <summary>
		/// A left click toggles the thumbnail panel. Clicks where the middle or right button is
		/// also down are ignored.
		/// </summary>
		private void ThumbnailPanelGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if(e.MiddleButton == MouseButtonState.Pressed)
			{
				return;
			}
			else if (e.RightButton == MouseButtonState.Pressed)
			{
				return;
			}

			// The panel column is 200 pixels when open and 24 when closed. GridLengthConverter
			// turns the numbers into pixel GridLengths for the comparison below.
			int tgColumn = 200;
			int scColumn = 24;
				
			GridLengthConverter conv = new GridLengthConverter();
			GridLength tgColumnGridLength = (GridLength)conv.ConvertFromString(tgColumn.ToString());
			GridLength scColumnGridLength = (GridLength)conv.ConvertFromString(scColumn.ToString());

			// GridLength equality compares value and unit, so only a width of exactly 24 pixels
			// counts as closed and starts the open animation. Any other width, including one
			// caught mid-animation, closes the panel.
			if (ThumbnailPanelColumn.Width == scColumnGridLength) // Perform the animation to display thumb panel
			{
				StartThumbAnimation();

				if(PrimaryPageViewer.DisplayedPageComposite != null)
				{ 
					if(PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false))
					{
						// updatedThumbnail is set only when UpdateThumbnail reports success, so a
						// failed refresh is tried again the next time the panel opens.
						if (PrimaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
							PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
					}
				}

				if (SecondaryPageViewer.DisplayedPageComposite != null)
				{
					if (SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false))
					{
						if (SecondaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
							SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
					}
				}
			}
			else // Perform the animation to close thumb panel
			{
				StartThumbAnimationClose();
			}
		}

		/// <summary>
		/// The "Ink To Eraser" menu item uses the same ink and eraser toggle as the custom inking
		/// command.
		/// </summary>
		public void PrimaryInkEraserMenuItem_Click(object sender, RoutedEventArgs e)
		{
			InkingExecutedCustomCommand(sender, e);
		}

		#endregion ThumbnailPanelMouseEventHandler

		#region WhiteboardButtonClickEventHandler

		/// <summary>
		/// Same steps as SecondaryMovePageLeft_Click, and it shares the secpageCount counter used
		/// to name new whiteboards.
		/// </summary>
		private void MovePageButton_Click(object sender, RoutedEventArgs e)
		{
			secpageCount++;
			//Get the index of the current selected item in ThumbnailListBox
			int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;
			//Copy the instance of page composite currently in the secondary (right) page viewer
			PageComposites.Insert(index + 1, SecondaryPageViewer.DisplayedPageComposite);


			//Populate page viewer with the Whiteboard
			if (SecondaryPageViewer.DisplayedPageComposite != null)
			{
				SecondaryPageViewer.ZoomCanvas.Children.Remove(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);

				if (PrimaryPageViewer.ZoomCanvas.Children.Count == 0)
				{
					SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;
					PrimaryPageViewer.ZoomCanvas.Children.Add(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
				}

			}

			ThumbnailPanel.ThumbnailListBox.SelectedIndex = index + 1; //update the slider just like the MouseDown


			//Get the blank whiteboard
			DefaultPageComposite = PageComposite.CreateBlank("WhiteBoard" + (secpageCount + 1));
			//Set the whiteboard as the secondary page viewer
			SecondaryPageViewer.DisplayedPageComposite = DefaultPageComposite;


		}

		/// <summary>
		/// Same steps as SecondaryClear_Click: only Yes replaces the whiteboard with a blank named
		/// "WhiteBoard".
		/// </summary>
		private void ClearPageButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Are you sure want to clear the whiteboard ?", "Collage", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				SecondaryPageViewer.ZoomCanvas.Children.Remove(SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
				DefaultPageComposite = PageComposite.CreateBlank("WhiteBoard");
				SecondaryPageViewer.DisplayedPageComposite = DefaultPageComposite;
			}
		}

		/// <summary>
		/// Same steps as PrimaryMovePageRight_Click: after Yes, the selected primary page leaves
		/// the deck and replaces the whiteboard.
		/// </summary>
		private void MoveRightPageButton_Click(object sender, RoutedEventArgs e)
		{
			//Ask for confirmation before clearing the whiteboard
			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("This will result in erasing the Whiteboard content. Are you sure you want to proceed?", "Collage", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);

			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				//The current selected item in thumbnail bar
				int index = ThumbnailPanel.ThumbnailListBox.SelectedIndex;
				if (index > -1)
				{
					//Get a copy of the whiteboard drawn
					Canvas pageCanvas = PrimaryPageViewer.DisplayedPageComposite.PageCanvas;

					PageComposite pageComposite = PrimaryPageViewer.DisplayedPageComposite;
					//Remove the whiteboard.
					PrimaryPageViewer.ZoomCanvas.Children.Remove(PrimaryPageViewer.DisplayedPageComposite.PageCanvas);

					//Add the whiteboard to the second page viewer.
					SecondaryPageViewer.DisplayedPageComposite = PrimaryPageViewer.DisplayedPageComposite;

					PageComposites.Remove(PrimaryPageViewer.DisplayedPageComposite);

					//Add back the whiteboard back to the currently selected index in individual page viewer/ Move the whiteboard back to same index where it was before clearing
					SecondaryPageViewer.DisplayedPageComposite.PageCanvas = pageCanvas;

					SecondaryPageViewer.DisplayedPageComposite = pageComposite;

					//Change thumbnail selection
					if (index == 0)
					{
						ThumbnailPanel.ThumbnailListBox.SelectedIndex = index;
					}
					else
					{
						ThumbnailPanel.ThumbnailListBox.SelectedIndex = index - 1;
					}
				}
				else
				{
					return;
				}
			}
		}

		#endregion WhiteboardButtonClickEventHandler

		#region AppTitleBarButtonClickEventHandler
		private void OpenDeckMenuItem_Click(object sender, RoutedEventArgs e)
		{
			deckbuilder.openFile();
		}

		/// <summary>
		/// An empty deck always clears the stored file name and uses saveFile. A deck without a
		/// stored name also uses saveFile, and only a named deck is written back with
		/// saveCurrentFile.
		/// </summary>
		private void SaveDeckMenuItem_Click(object sender, RoutedEventArgs e)
		{

			//Is Fresh, and doesn't have name
			if (PageComposites.Count == 0)
			{
				deckbuilder.currentSavedFile = "";
				deckbuilder.saveFile();
			}
			else if (deckbuilder.currentSavedFile.Equals(""))
			{
				deckbuilder.saveFile();
			}
			else
			{
				deckbuilder.saveCurrentFile();
			}

		}

		/// <summary>
		/// Closing the window starts the closing sequence: onClosing prompts for a save and may
		/// cancel it, and MainWindow_Closed then shuts the application down.
		/// </summary>
		private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
			// Close runs onClosing, including its save prompt, before it returns, so these lines
			// run afterwards. If the close was cancelled, the window stays open and the deck stays
			// marked dirty.
			deckbuilder.isDirty = true;
			if (popUp != null)
			{
				popUp.Close();
			}
		}

		#endregion AppTitleBarButtonClickEventHandler

		#region LogProcessingMethod
		/// <summary>
		/// Writes the session summary to the log: the slide count taken from the thumbnail list,
		/// every counter kept on Logger, the order of thumbnail clicks and the session length. It
		/// then lets the deck builder decide whether the close goes ahead.
		/// </summary>
		private void onClosing(object sender, CancelEventArgs e)
		{
			IList<PageComposite> pageCompositesToInsert = this.ThumbnailPanel.ThumbnailListBox.ItemsSource as IList<PageComposite>;
            
			
			TimeSpan timeSpent = DateTime.Now - StartTime;

			if (Logger != null)
			{
				if (Logger.LogStream != null)
				{
					Logger.LogStream.WriteLine();
					Logger.LogStream.WriteLine("The no. of slides at the end : " + pageCompositesToInsert.Count);
					Logger.LogStream.WriteLine("The no. of times Rectangle Drawer Addition is perfomed: " + MainWindow.Logger.NRectDrawAdd);
					Logger.LogStream.WriteLine("The no. of times Rectangle Selection Addition is perfomed: " + MainWindow.Logger.NRectSelectAdd);
					Logger.LogStream.WriteLine("The no. of times TextBox Addition is perfomed: " + MainWindow.Logger.NTextBoxAdd);
					Logger.LogStream.WriteLine("The no. of times Ink Stroke Action is perfomed: " + MainWindow.Logger.NInkStroke);
					Logger.LogStream.WriteLine("The no. of times Rectangle Drawer Removal is perfomed: " + MainWindow.Logger.NRectDrawRemove);
					Logger.LogStream.WriteLine("The no. of times Rectangle Selection Removal is perfomed: " + MainWindow.Logger.NRectSelectRemove);
					Logger.LogStream.WriteLine("The no. of times TextBox Removal is perfomed: " + MainWindow.Logger.NTextBoxRemove);
					Logger.LogStream.WriteLine("The no. of times Ink Eraser Action is perfomed: " + MainWindow.Logger.NEraser);
					Logger.LogStream.WriteLine("The no. of times Zoom In is performed: " + MainWindow.Logger.NZoomUp);
					Logger.LogStream.WriteLine("The no. of times Zoom Out is performed: " + MainWindow.Logger.NZoomDown);
					Logger.LogStream.WriteLine("The no. of times Thumbnail Selection is changed: " + MainWindow.Logger.NThumbChanged);
					Logger.LogStream.WriteLine("The no. of times Thumbnail Middle Click for Image Overlaying is perfomed: " + MainWindow.Logger.NMidClicks);
					Logger.LogStream.WriteLine("The no. of times Shortcut Keys are pressed: " + MainWindow.Logger.NKeysPressed);
					Logger.LogStream.WriteLine("The no. of times ScrollBar is moved: " + MainWindow.Logger.NScrollBarMove);

					Logger.LogStream.WriteLine("The order of Thumnail clicks: ");
					foreach(Object mi in Logger.OrderThumbnailClick)
					{
						Logger.LogStream.WriteLine(mi);
					}

					// Hours, Minutes and Seconds are components of the span, not totals. A span of
					// 1:05:30 prints "1hours,5minutes,30seconds", and whole days are not shown.
					Logger.LogStream.WriteLine("The duration of usage is: " + String.Format("{0}hours,{1}minutes,{2}seconds", timeSpent.Hours, timeSpent.Minutes, timeSpent.Seconds));
				}
			}

			if (deckbuilder != null)
			{
				// Only an OK result from dirtySave lets the window close; any other result cancels
				// the close. popUp is closed in either case.
				if (deckbuilder.dirtySave() == System.Windows.Forms.DialogResult.OK)
				{
					e.Cancel = false;
				}
				else
				{
					e.Cancel = true;
				}
			}
			if (popUp != null)
			{
				popUp.Close();
			}
			
		}


		#endregion LogProcessingMethod

		/// <summary>
		/// Undo and redo go to the secondary viewer when the mouse is over it, and to the primary
		/// viewer otherwise.
		/// </summary>
		private void UndoExecutedCustomCommand(object sender, ExecutedRoutedEventArgs e)
		{

			if (SecondaryPageViewer.IsMouseOver)
			{
				SecUndoMenuItem_Click(sender, e);
			}
			else
				PriUndoMenuItem_Click(sender, e);
		}

		private void RedoExecutedCustomCommand(object sender, ExecutedRoutedEventArgs e)
		{

			if (SecondaryPageViewer.IsMouseOver)
			{
				SecRedoMenuItem_Click(sender, e);
			}
			else
				PriRedoMenuItem_Click(sender, e);
		}

		/// <summary>
		/// The layout is scaled to fit a 1280×1024 design. The names are swapped, so "ht" holds the
		/// width, and the smaller ratio keeps the aspect. A 1920×1080 window gives min(1.5,
		/// 1.0546875), or about 1.05. The new size is the one the window has now, maximized too.
		/// </summary>
		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Determine the best fit zoom ratio.
			double ht = e.NewSize.Width;
			double wd = e.NewSize.Height;

			double heightZoom = ht / 1280.0;
			double widthZoom = wd / 1024.0;
			double ft = Math.Min(heightZoom, widthZoom);

			ScaleTransform trans =
				(ScaleTransform)this.MainDockPanel.Resources["rootscale"];
			trans.ScaleX = ft;
			trans.ScaleY = ft;
		}

		/// <summary>
		/// Switches both viewers to text input in the same way RectDrawButton_Click switches to
		/// rectangle drawing, with the same Rectangles.png cursor and element canvases above ink.
		/// </summary>
		public void TextBoxButton_Click(object sender, RoutedEventArgs e)
		{
			if (PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.TextInput)
			{
				// Do nothing if already in Text Input Mode
			}
			else
			{
				ButtonBackground(TextBoxButton);
				PrimaryMode = CanvasInteractionMode.TextInput;


				SecondaryPageViewer.DisplayedPageComposite.InkCanvas.IsHitTestVisible = false;

				SecondaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.TextInput;
				String originalCursor = App.ExePath + "/Rectangles.png";
				System.Drawing.Bitmap bmap = new System.Drawing.Bitmap(originalCursor);
				Cursor cursor = WinFXCursorFromBitmap.CreateCursor(bmap);
				SecondaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
				SecondaryPageViewer.ZoomCanvas.Cursor = cursor;
				if (PrimaryPageViewer.DisplayedPageComposite != null)
				{
					PrimaryPageViewer.DisplayedPageComposite.PageCanvas.Cursor = cursor;
					PrimaryPageViewer.ModeSelector.CurrentMode = CanvasInteractionMode.TextInput;
					PrimaryPageViewer.ZoomCanvas.Cursor = cursor;
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(PrimaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.PageElementCanvas, 10001);
					Panel.SetZIndex(SecondaryPageViewer.DisplayedPageComposite.InkCanvas, 9999);
				}
			}

		}

		/// <summary>
		/// Opens a font dialog for the selected text box. The primary viewer's box takes
		/// precedence, and the secondary one is used only when the primary has none. Sizes are
		/// shown multiplied by the page's scaleXvalue and divided back afterwards. For example,
		/// FontSize 12 at scale 2 shows as 24, and choosing 30 sets FontSize 15.
		/// </summary>
		public void FontSelectButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog();
			TextBoxPageElement pmPageComposite = null;
			TextBoxPageElement smPageComposite = null;

			if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is TextBoxPageElement)
			{
				//To check for primary page viewer
				pmPageComposite = (TextBoxPageElement)MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement;
			}
			if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement is TextBoxPageElement)
			{
				//To check for secondary page viewer
				smPageComposite = (TextBoxPageElement)MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement;
			}

			
			double pmScaleX = MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.scaleXvalue;
			double smScaleX = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.scaleXvalue;
			

			dialog.AllowScriptChange = false;
			dialog.ShowEffects = true;
			dialog.ShowColor = true;
			if (pmPageComposite != null)
			{
				//manipulate font dialog, to initially set font selected properties
				string fontName = pmPageComposite.textBox.FontFamily.ToString();
				double fontSize = pmPageComposite.textBox.FontSize;
				// The WPF brush is turned into a System.Drawing colour through its string form, so
				// the foreground must be a SolidColorBrush for the cast to succeed.
				string fontColor = pmPageComposite.textBox.Foreground.ToString();

				var brushConverter = new BrushConverter();
				var mySrBrush = (SolidColorBrush)brushConverter.ConvertFromString(fontColor);
				var color = System.Drawing.Color.FromArgb(mySrBrush.Color.A, mySrBrush.Color.R, mySrBrush.Color.G, mySrBrush.Color.B);

				dialog.Color = color;
				dialog.Font = new System.Drawing.Font(fontName, (float)(fontSize * pmScaleX));

				// Any result other than Cancel applies the choice. When both viewers have a
				// selected text box, the primary box drives the dialog and the font goes to both,
				// each divided by its own page scale.
				if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
				{
					string pmFontName = dialog.Font.FontFamily.Name;
					double pmFontSize = (double)dialog.Font.Size;
					System.Windows.Media.Color dialogColor = System.Windows.Media.Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
					System.Windows.Media.SolidColorBrush selectedColor = new System.Windows.Media.SolidColorBrush();
					selectedColor.Color = dialogColor;

					// For bold, the document is replaced by one paragraph holding the whole text
					// as a single bold run, so earlier run formatting and paragraph structure are
					// not kept.
					if (dialog.Font.Bold)
					{
						//logic to convert richtextbox font to bold
						FlowDocument copy = new FlowDocument();
						FlowDocument fd = pmPageComposite.textBox.Document;
						TextRange tr = new TextRange(fd.ContentStart, fd.ContentEnd);
						Paragraph p = new Paragraph();
						Bold b = new Bold(new Run(tr.Text));
						p.Inlines.Add(b);
						copy.Blocks.Add(p);
						pmPageComposite.textBox.Document = copy;
					}

					if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement is TextBoxPageElement)
					{
						pmPageComposite.textBox.FontSize = pmFontSize / pmScaleX;
						pmPageComposite.textBox.FontFamily = new System.Windows.Media.FontFamily(pmFontName);
						pmPageComposite.textBox.Foreground = selectedColor;

						//This is required for saving proper state of the font size
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontSize = pmFontSize / pmScaleX;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontFamily = pmFontName;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColour = dialogColor;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourA = dialogColor.A;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourR = dialogColor.R;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourG = dialogColor.G;
						MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourB = dialogColor.B;

					}

					// secondary page composite selected element
					if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement is TextBoxPageElement)
					{
						smPageComposite.textBox.FontSize = pmFontSize / smScaleX;
						smPageComposite.textBox.FontFamily = new System.Windows.Media.FontFamily(pmFontName);
						smPageComposite.textBox.Foreground = selectedColor;

						//This is required for saving proper state of the font size
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontSize = pmFontSize / smScaleX;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontFamily = pmFontName;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColour = dialogColor;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourA = dialogColor.A;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourR = dialogColor.R;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourG = dialogColor.G;
						MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourB = dialogColor.B;

					}

					// The static defaults receive the size as shown in the dialog, before division
					// by the page scale. The secondary branch below does the same.
					updateTextBoxProperties(pmFontSize, pmPageComposite.textBox.Foreground.ToString(), pmFontName);

				}

			}

			
			if (pmPageComposite == null && smPageComposite != null)
			{
				//manipulate font dialog, to initially set font selected properties
				string fontName = smPageComposite.textBox.FontFamily.ToString();
				double fontSize = smPageComposite.textBox.FontSize;
				string fontColor = smPageComposite.textBox.Foreground.ToString();

				var brushConverter = new BrushConverter();
				var mySrBrush = (SolidColorBrush)brushConverter.ConvertFromString(fontColor);
				var color = System.Drawing.Color.FromArgb(mySrBrush.Color.A, mySrBrush.Color.R, mySrBrush.Color.G, mySrBrush.Color.B);

				dialog.Color = color;
				dialog.Font = new System.Drawing.Font(fontName, (float)(fontSize * smScaleX));
				if(dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
				{
					string pmFontName = dialog.Font.FontFamily.Name;
					double pmFontSize = (double)dialog.Font.Size / smScaleX;
					System.Windows.Media.Color dialogColor = System.Windows.Media.Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
					System.Windows.Media.SolidColorBrush selectedColor = new System.Windows.Media.SolidColorBrush();
					selectedColor.Color = dialogColor;

					smPageComposite.textBox.FontSize = pmFontSize;
					smPageComposite.textBox.FontFamily = new System.Windows.Media.FontFamily(pmFontName);
					smPageComposite.textBox.Foreground = selectedColor;

					//This is required for saving proper state of the font size
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontSize = pmFontSize;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.fontFamily = pmFontName;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColour = dialogColor;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourA = dialogColor.A;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourR = dialogColor.R;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourG = dialogColor.G;
					MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.SelectedPageElement.ForeColourB = dialogColor.B;

					updateTextBoxProperties(dialog.Font.Size, smPageComposite.textBox.Foreground.ToString(), pmFontName);
				}
			}
		}
		/// <summary>
		/// These fields are static on TextBoxPageElement, so one last-chosen font, colour and size
		/// is shared by every text box and both viewers.
		/// </summary>
		private void updateTextBoxProperties(double fsize, string fcolor, string ffamily)
		{
			TextBoxPageElement.fontsize = fsize;
			TextBoxPageElement.fontColor = fcolor;
			TextBoxPageElement.fontfamily = ffamily;
		}

		private void NewSlide_Click(object sender, RoutedEventArgs e)
		{
			OpenBlankSlide();
		}

		/// <summary>
		/// Split and Collapse swap which of the two buttons is visible and enabled. The collapse
		/// button is raised to z-index 1 while it is shown and dropped to 0 when hidden.
		/// </summary>
		private void SplitSpaceButton_Click(object sender, RoutedEventArgs e)
		{
			Panel.SetZIndex(CollapseSpaceButton, 1);
			CollapseSpaceButton.IsEnabled = true;
			
			CollapseSpaceButton.Visibility = Visibility.Visible;
			SplitSpaceButton.Visibility = Visibility.Hidden;
			SplitSpaceButton.IsEnabled = false;
		}

		private void CollapseSpaceButton_Click(object sender, RoutedEventArgs e)
		{
			Panel.SetZIndex(CollapseSpaceButton, 0);
			CollapseSpaceButton.Visibility = Visibility.Hidden;
			SplitSpaceButton.Visibility = Visibility.Visible;
			SplitSpaceButton.IsEnabled = true;
			CollapseSpaceButton.IsEnabled = false;
		}

		/// <summary>
		/// Save As always goes through saveFile, even when the deck already has a file name.
		/// </summary>
		private void SaveDeckAsMenuItem_Click(object sender, RoutedEventArgs e)
		{
			deckbuilder.saveFile();
		}

		//MainWindow is the current active page. There should only ever be one.
		public static MainWindow Current;

		public static bool MouseMidClicked;

		/// <summary>
		/// The logger is shared through this static field so any code can update the counters that
		/// onClosing reports.
		/// </summary>
		public static FileLogger Logger;
		/// <summary>
		/// The log file stream opened in the constructor, which stays open for the session.
		/// </summary>
		public FileStream fileStream;

		public PageComposite PageComposite { get; set; }


		/// <summary>
		/// Used as scratch by OpenPages, OpenBlankSlide and SavePage. It holds the composite they
		/// last created or saved.
		/// </summary>
		public PageComposite pageComposite;

		/// <summary>
		/// When set, this window is closed both on Exit and in onClosing.
		/// </summary>
		public Window popUp;
		public bool onlyCtrlPressed;
		/// <summary>
		/// Filled from the login dialog. Teacher and subject name the log file and are written to
		/// LastLogin.txt.
		/// </summary>
		private string TeacherName;
		private string SubjectName;
		private string PurposeOfUse;
		private Login LoginScreen;
		private DateTime StartTime;

		// The 2 objects of the id PageViewer and their
		// corresponding tool objects in the code behind.
		public PageViewer PrimaryPageViewer;
		public PageViewer SecondaryPageViewer;
		public ZoomController PrimaryZoomController;
		public ZoomController SecondaryZoomController;
		public ModeSelector PrimaryModeSelector;
		public ModeSelector SecondaryModeSelector;
		public RectangleSelector PrimaryRectangleSelector;
		public RectangleSelector SecondaryRectangleSelector;
		public RectangleDrawer PrimaryRectangleDrawer;
		public RectangleDrawer SecondaryRectangleDrawer;
		public TextBoxDrawer PrimaryTextBoxDrawer;
		public TextBoxDrawer SecondaryTextBoxDrawer;
		public RectangleEraser PrimaryRectangleEraser;
		public RectangleEraser SecondaryRectangleEraser;
		public FreeformInker PrimaryFreeformInker;
		public FreeformInker SecondaryFreeformInker;
		public MediaController PrimaryMediaController;
		public MediaController SecondaryMediaController;
		/// <summary>
		/// The whiteboard buttons set up in the constructor. The right-move and left-move buttons
		/// come from window resources, and the clear button is created in code.
		/// </summary>
		public Button PrimaryMovePageRight;
		public Button SecondaryMovePageLeft;
		public Button SecondaryClear;

	    
        #region Dependency Property PageComposites

        /// <summary>
        /// The registration gives no default value, so the property is null until the constructor
        /// assigns the deck collection.
        /// </summary>
        public ObservableCollection<PageComposite> PageComposites
		{
			get { return (ObservableCollection<PageComposite>)GetValue(PageCompositesProperty); }
			set { SetValue(PageCompositesProperty, value); }
		}

		public static readonly DependencyProperty PageCompositesProperty = DependencyProperty.Register("PageComposites", typeof(ObservableCollection<PageComposite>), typeof(MainWindow));

		#endregion Dependency Property PageComposites

		public Stack<InkCanvasCommandItem> UndoStack { get; private set; }

		public Stack<InkCanvasCommandItem> RedoStack { get; private set; }

		public Canvas PageCanvas { get; set; }

		public Canvas PageElementCanvas { get; set; }

		/// <summary>
		/// Created in the constructor.
		/// </summary>
		public PageCacher PageCacher { get; private set; }

		/// <summary>
		/// The blank whiteboard currently in the secondary viewer. Each clear or move of the
		/// whiteboard replaces it with a new blank composite.
		/// </summary>
		public PageComposite DefaultPageComposite { get; protected set; }
		/// <summary>
		/// Follows whichever composite the primary viewer displays, so each page has its own ink
		/// undo history. It is null when no page is shown.
		/// </summary>
		public InkCanvasCommandStack PrimaryInkCanvasCommandStack
		{
			get
			{
				return (this.PrimaryPageViewer.DisplayedPageComposite != null)            //This object only exists when reaching the else for inkcanvas to undo/redo
					 ? this.PrimaryPageViewer.DisplayedPageComposite.InkCanvasCommandStack
					 : null;
			}
		}

		protected InkCanvasCommandStack SecondaryInkCanvasCommandStack
		{
			get { return (this.SecondaryPageViewer.DisplayedPageComposite != null) ? this.SecondaryPageViewer.DisplayedPageComposite.InkCanvasCommandStack : null; }
		}

		/// <summary>
		/// Inside this class, InkCanvas.EditingMode refers to this property, not the type, under
		/// C#'s rule for a member named like its type. It is the primary viewer's ink canvas, and
		/// null when no page is shown.
		/// </summary>
		protected InkCanvas InkCanvas
		{
			get { return (this.PrimaryPageViewer.DisplayedPageComposite != null) ? this.PrimaryPageViewer.DisplayedPageComposite.InkCanvas : null; }
		}

		protected InkCanvas SecondaryInkCanvas
		{
			get { return (this.SecondaryPageViewer.DisplayedPageComposite != null) ? this.SecondaryPageViewer.DisplayedPageComposite.InkCanvas : null; }
		}

		public InkCanvasEditingMode EditingMode { get; private set; }

		/// <summary>
		/// The dialogs are kept as fields, so each open reuses the same instance with its settings.
		/// </summary>
		private Microsoft.Win32.OpenFileDialog OpenPagesDialog = new Microsoft.Win32.OpenFileDialog();

		private Microsoft.Win32.OpenFileDialog OpenPicturesDialog = new Microsoft.Win32.OpenFileDialog();

		/// <summary>
		/// Created with the window, before the constructor body runs. It opens and saves decks,
		/// holds the dirty flag and the current file name, and is asked to confirm saving when the
		/// window closes.
		/// </summary>
		public DeckBuilder deckbuilder = new DeckBuilder();

		/// <summary>
		/// Starts as rectangle selection. Every tool handler updates it except freeform inking and
		/// the hyperlink menu items.
		/// </summary>
		public CanvasInteractionMode PrimaryMode = CanvasInteractionMode.RectangleSelection;
		public Cursor PrimaryCursor = null;
		/// <summary>
		/// The plain button background captured by ButtonBackground and given to every tool button
		/// that is not highlighted.
		/// </summary>
		public Brush buttonbrush;

	}
}
