/*
 * Lists the application's pages as thumbnails bound to MainWindow.Current's page collection, and
 * lets the user switch, reorder, delete and overlay them. A selection change redraws stale
 * thumbnails in both viewers, shows the chosen page in the primary viewer and rebuilds the
 * secondary viewer's page. A right press records a menu target in RightClickedIndex and
 * RightClickedItem and then puts the selection back, so menu commands act on that target without
 * switching pages. A left press on a thumbnail starts a drag kept in static fields, and a release
 * over a viewer opens the page there as a picture. Clicks and overlays are written to
 * MainWindow.Logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Markup;
using System.Windows.Ink;
namespace Collage
{
    /// <summary>
    /// Interaction logic for ThumbnailPanel.xaml
    /// </summary>
    public partial class ThumbnailPanel : UserControl
    {
        public ThumbnailPanel()
        {
            InitializeComponent();

            // MainWindow.Current must already be set when the panel is built, since it is the
            // binding source; reorders and deletes below edit the bound collection itself through
            // ItemsSource.
            Binding bind = new Binding();
            bind.Source = MainWindow.Current;
            bind.Path = new PropertyPath(MainWindow.PageCompositesProperty);

            this.ThumbnailListBox.SetBinding(ListBox.ItemsSourceProperty, bind);
            // Preview handlers run before the list reacts to the press, so they can record the
            // state from before it.
            this.ThumbnailListBox.PreviewMouseRightButtonDown += new MouseButtonEventHandler(ThumbnailListBox_PreviewMouseRightButtonDown);
            this.ThumbnailListBox.PreviewMouseDown += new MouseButtonEventHandler(ThumbnailListBox_PreviewMouseDown);
        }

        /// <summary>
        /// Set to 1 by every press on the list and cleared by the next selection change, which then
        /// takes the newly selected item as the menu target.
        /// </summary>
        private int flag = 0;
      
        private void ThumbnailListBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

            flag = 1;

        }
        /// <summary>
        /// SelectedItem keeps the selection as it stood before this press, so the change the right
        /// press causes can be undone in the selection handler. Only that assignment is guarded by
        /// the null check; the index and item below are recorded on every right press and are -1
        /// and null when nothing is selected.
        /// </summary>
        private void ThumbnailListBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

            isRight = true;
            // A press that changes no selection (on the selected item), or whose change is not
            // put back (nothing was selected before), would leave the flag set for the next
            // change, so it is cleared once the press has been handled.
            Dispatcher.BeginInvoke(new Action(() => isRight = false));
            
            if(ThumbnailListBox.SelectedItem != null)
            SelectedItem = ThumbnailListBox.SelectedItem;
               RightClickedIndex = ThumbnailListBox.SelectedIndex;
                RightClickedItem = ThumbnailListBox.SelectedItem as PageComposite;

            
           
           
        }
 

        /// <summary>
        /// After a press, the clicked page first becomes the menu target. After a right press the
        /// earlier selection is restored and nothing else happens; any other change switches the
        /// displayed pages.
        /// </summary>
        private void ThumbnailListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (flag == 1)
            {
                RightClickedIndex = ThumbnailListBox.SelectedIndex;
                RightClickedItem = ThumbnailListBox.SelectedItem as PageComposite;

                flag = 0;
            }

            if (isRight)
            {

                // Putting SelectedItem back changes the selection again. If that change reaches
                // this handler, isRight is still true and flag is 0, so the inner call only
                // reassigns the same item and clears isRight without switching pages.
                if (SelectedItem != null)
                {

                    ThumbnailListBox.SelectedItem = SelectedItem;
                    isRight = false;

                }


            }
            else
            {
           

                // A page leaving a viewer has its thumbnail redrawn if updatedThumbnail is false.
                // The flag is set only when UpdateThumbnail returns true, so a failed redraw is
                // tried again on the next change.
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                {
                    if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false)) //Boolean for updating thumbnail
                    {
                        if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
                            MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
                    }
                }

                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false))  //Boolean for updating thumbnail
                    {
                            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
                                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
                    }
                }

                // Null when nothing is selected; each step below that uses it checks for that.
                PageComposite pageComposite = (PageComposite)ThumbnailListBox.SelectedItem;

                if (pageComposite != null)
                {
                    string fileName = "Blank";
                    foreach (PageComposite pc in e.RemovedItems)
                    {
                        if(pc != null)
                        {
                            Uri removeduri = new Uri(App.DataPath + @"\Images\" + pageComposite.PageSourceUri.ToString());
                            fileName = Path.GetFileName(removeduri.LocalPath);

                        }
                    }
                }

                // The ink editing mode is read from the page the primary viewer still shows, so
                // this must run before the new page is displayed below. Only Ink and Select are
                // carried over; any other mode leaves the new page's setting as it was.
                if(MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking && pageComposite != null)
                {
                    if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode == InkCanvasEditingMode.Ink)
                    {
                        pageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink;

                    }
                    if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode == InkCanvasEditingMode.Select)
                    {
                        pageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;

                    }

                }
        

                // The zoom slider takes the page's own stored scale and maximum, so each page
                // reopens at its own zoom.
                if (pageComposite != null)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite = pageComposite;
                    MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Value = pageComposite.scaleXvalue;
                    MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Maximum = pageComposite.zoomMaximum;

                }

                // The secondary viewer's page is rebuilt by PageComposite.Create from its
                // description and source URI. Only when the shown page has no PageLoader is its
                // canvas taken out of the zoom canvas and the fresh page put in its place;
                // otherwise the secondary viewer keeps its page.
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                {
                    Uri tempURI = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageSourceUri;
                    string tempString = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.TextDescription;
                    PageComposite freshpagecomposite = PageComposite.Create(tempString, tempURI);

                    if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageLoader == null)
                    {

                        MainWindow.Current.SecondaryPageViewer.ZoomCanvas.Children.Remove(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite = freshpagecomposite;


                    }
                }
            }         

            

           
          
        }

        /// <summary>
        /// Static, so drag state is shared by every ThumbnailPanel. It is set by a left press on a
        /// thumbnail and cleared by the next left release on the list.
        /// </summary>
        public static bool isPressed = false;
        /// <summary>
        /// Set by a right press and cleared once the selection it changed has been put back, or by
        /// the reset queued during the press.
        /// </summary>
        public static bool isRight = false;
        /// <summary>
        /// Page chosen by the last Overlay menu command, or pressed to be dragged onto a page.
        /// </summary>
        public static PageComposite pressedPageComposite;
        public static Point thumbDropPoint;
        private void MoveUpButton_Click(object sender, RoutedEventArgs e)

        {
            // Buttons and menu items share MoveUp, MoveDown and Delete. These act on the
            // right-clicked target and fall back to the current selection.
            MoveUp();

        }

       

        private void MoveUpMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveUp();
        }

        private void MoveDownButton_Click(object sender, RoutedEventArgs e)
        {
            MoveDown();
        }

        private void MoveDownMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveDown();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Delete();


        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Delete();
        }
        private void ThumbnailList_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // e.Handled is not set, so the key still reaches the list after the delete.
            if (e.Key == Key.Delete)
                Delete();
        }

        public const double ThumbnailHeight = 100;

        private void ThumbnailStackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A left press starts a drag of this page: a viewer or page element it is released
            // over overlays it as a picture.
            if (e.ChangedButton == MouseButton.Left && (sender as StackPanel)?.Tag is PageComposite pressed)
            {
                // The drag stays pending until ThumbnailListBox_MouseLeftButtonUp, which reads and
                // clears both fields.
                isPressed = true;
                pressedPageComposite = pressed;
            }

            /* logging, middle mouse button click, overlay an image on to the current canvas */
            if (e.ChangedButton == MouseButton.Middle)
            {
                // log
                StackPanel thumbsp = sender as StackPanel;
                if (thumbsp == null) return;

                PageComposite myPC = thumbsp.Tag as PageComposite;
                if (myPC == null) return;
                // Set before the page is opened below.
                MainWindow.MouseMidClicked = true;

                // The invariant culture keeps the timestamp format fixed whatever the user's
                // locale. "None" stands for an empty primary viewer.
                String currentTime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                Uri curruri = MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null ? new Uri(App.DataPath + @"\Images\" + MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageSourceUri.ToString()) : null;
                string currentfilename;
                if(MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                currentfilename = Path.GetFileName(curruri.LocalPath);
                else currentfilename = "None";

                // The file name comes from the same Images path that OpenPageAsPicture opens, so
                // the log names the file actually overlaid.
                Uri thumburi = new Uri(App.DataPath + @"\Images\" + myPC.PageSourceUri.ToString());
                string thumbfilename = Path.GetFileName(thumburi.LocalPath);
                string message = currentTime + " - " + "Thumbnail Middle Clicked" + " - Image Overlayed" + "- Target Page: " + currentfilename + " Overlayed Page: " + thumbfilename;

                // NMidClicks counts both middle clicks and Overlay menu commands, since
                // OverlayMenuItem_Click increments it too.
                MainWindow.Logger.NMidClicks++;
                MainWindow.Logger.LogStream.WriteLine(message);

                OpenPageAsPicture(myPC);
            }


        }

        private void OverlayMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The overlay acts on the right-clicked page, not the selection, and writes the same
            // message as a middle click. If no page was right-clicked, it returns before anything
            // is logged.
            pressedPageComposite = RightClickedItem;

            if (pressedPageComposite == null) return;

            /* logging, overlay an image on to the current canvas */

            String currentTime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            Uri curruri = MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null ? new Uri(App.DataPath + @"\Images\" + MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.PageSourceUri.ToString()) : null;
            string currentfilename;
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                currentfilename = Path.GetFileName(curruri.LocalPath);
            else currentfilename = "None";

            Uri thumburi = new Uri(App.DataPath + @"\Images\" + pressedPageComposite.PageSourceUri.ToString());
            string thumbfilename = Path.GetFileName(thumburi.LocalPath);
            string message = currentTime + " - " + "Thumbnail Middle Clicked" + " - Image Overlayed" + "- Target Page: " + currentfilename + " Overlayed Page: " + thumbfilename;

            MainWindow.Logger.NMidClicks++;
            MainWindow.Logger.LogStream.WriteLine(message);

            OpenPageAsPicture(pressedPageComposite);
        }

        /// <summary>
        /// The stored target is used unless it is null or its index lies past the end of the list,
        /// as after pages were removed; then the current selection is used. With pages A, B, C and
        /// target index 2, C is removed and inserted at index 1, giving A, C, B, and the selection
        /// and target follow it to index 1.
        /// </summary>
        public void MoveUp()
        {
            int index = RightClickedIndex;
            PageComposite pageComposite = RightClickedItem;
            // This needs ItemsSource to be an IList<PageComposite>, since the reorder edits the
            // bound collection directly.
            IList<PageComposite> itemsSource = ThumbnailListBox.ItemsSource as IList<PageComposite>;

            if (pageComposite == null || index > itemsSource.Count - 1)
            {
                index = ThumbnailListBox.SelectedIndex;
                pageComposite = ThumbnailListBox.SelectedItem as PageComposite;
            }

            // index > 0 leaves the first page in place. With nothing selected, index is -1 and
            // pageComposite null, so nothing happens.
            if (pageComposite != null && index > 0)
            {
                itemsSource.RemoveAt(index);
                itemsSource.Insert(index - 1, pageComposite);

                ThumbnailListBox.SelectedIndex = index - 1;
                ThumbnailListBox.ScrollIntoView(pageComposite);

                RightClickedIndex = ThumbnailListBox.SelectedIndex;
                RightClickedItem = ThumbnailListBox.SelectedItem as PageComposite;
            }

        }
        /// <summary>
        /// Mirrors MoveUp in the other direction. With pages A, B, C and target index 0, A moves to
        /// index 1, giving B, A, C.
        /// </summary>
        public void MoveDown()
        {
            int index = RightClickedIndex;
            PageComposite pageComposite = RightClickedItem;
            IList<PageComposite> itemsSource = ThumbnailListBox.ItemsSource as IList<PageComposite>;
            if (pageComposite == null || index > itemsSource.Count - 1)
            {
                index = ThumbnailListBox.SelectedIndex;
                pageComposite = ThumbnailListBox.SelectedItem as PageComposite;
            }

            // The last page, at Items.Count - 1, is never moved.
            if (pageComposite != null && index < ThumbnailListBox.Items.Count - 1)
            {
                itemsSource.RemoveAt(index);
                itemsSource.Insert(index + 1, pageComposite);

                ThumbnailListBox.SelectedIndex = index + 1;
                ThumbnailListBox.ScrollIntoView(pageComposite);

                RightClickedIndex = ThumbnailListBox.SelectedIndex;
                RightClickedItem = ThumbnailListBox.SelectedItem as PageComposite;
            }
        }
        /// <summary>
        /// With three pages and index 2, the last page is removed and the selection moves to
        /// Math.Min(2, 1) = 1, the new last page. Deleting the only page shows the primary viewer's
        /// DefaultPageComposite instead.
        /// </summary>
        private void Delete()
        {
            // Deletes a thumbnail from the list of thumbnails
            int index = RightClickedIndex;
            PageComposite pageComposite = RightClickedItem;
            IList<PageComposite> itemsSource = ThumbnailListBox.ItemsSource as IList<PageComposite>;

            if (pageComposite == null || index > itemsSource.Count - 1)
            {
                index = ThumbnailListBox.SelectedIndex;
                pageComposite = ThumbnailListBox.SelectedItem as PageComposite;
            }

            if (pageComposite != null)
            {
                    itemsSource.RemoveAt(index);
               
                if (ThumbnailListBox.Items.Count == 0)
                {
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite = MainWindow.Current.PrimaryPageViewer.DefaultPageComposite;
                }
                else
                {
                    ThumbnailListBox.SelectedIndex = Math.Min(index, ThumbnailListBox.Items.Count - 1);
                    ThumbnailListBox.ScrollIntoView(ThumbnailListBox.SelectedItem);
                }
                // The target follows the selection, so Move Up or Down never acts on the deleted page.
                RightClickedIndex = ThumbnailListBox.SelectedIndex;
                RightClickedItem = ThumbnailListBox.SelectedItem as PageComposite;

                
            }

        }
        /// <summary>
        /// Static, so drag, menu and middle-click paths can all call it. The page is opened as a
        /// one-item picture list from its source file under the data path's Images folder.
        /// </summary>
        public static void OpenPageAsPicture(PageComposite openPageComposite)
        {

            IList<Uri> pictureUriCollection = new Uri[] { new Uri(App.DataPath + @"\Images\" + openPageComposite.PageSourceUri.ToString()) };
            MainWindow.Current.OpenPictures(pictureUriCollection);
        }

        /// <summary>
        /// The selection saved by the last right press, which the selection handler restores.
        /// </summary>
        public object SelectedItem;
        //added for pop up menu
        public PageComposite RightClickedItem;
        // Index of real place right clicked thumbnail
        public int RightClickedIndex;
     
        
        private void ThumbnailListBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The list keeps the mouse captured from the press, so a release outside it comes
            // here rather than to the viewer under it: over a viewer the page is dropped there.
            // Any release ends the drag.
            if (isPressed && !new Rect(ThumbnailListBox.RenderSize).Contains(e.GetPosition(ThumbnailListBox)))
            {
                // Each viewer's bounds are tested against the release point in that viewer's own
                // coordinates, primary first. The first viewer that contains it gets the point
                // written to PageViewer.thumbDropPoint before OpenPageAsPicture is called.
                foreach (PageViewer viewer in new[] { MainWindow.Current.PrimaryPageViewer, MainWindow.Current.SecondaryPageViewer })
                {
                    if (new Rect(viewer.RenderSize).Contains(e.GetPosition(viewer)))
                    {
                        PageViewer.thumbDropPoint = e.GetPosition(viewer);
                        OpenPageAsPicture(pressedPageComposite);
                        break;
                    }
                }
            }
            // Cleared on every release, including one inside the list, so a plain click never
            // leaves a drag pending.
            isPressed = false;
            pressedPageComposite = null;

            // Every left release on the list, whether a click or the end of a drag, makes the
            // selected page the menu target and is logged as a thumbnail click.
            PageComposite pageComposite = (PageComposite)ThumbnailListBox.SelectedItem;
            RightClickedIndex = ThumbnailListBox.SelectedIndex;
            RightClickedItem = pageComposite;
           

            // "Blank" is logged when nothing is selected. OrderThumbnailClick keeps the sequence
            // of clicked file names.
            string fileName = "Blank";
            Uri fileUri;
            if (pageComposite != null)
            {
                fileUri = new Uri(App.DataPath + @"\Images\" + pageComposite.PageSourceUri.ToString());
                fileName = Path.GetFileName(fileUri.LocalPath);
            }

            String currentTime = DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            string message = currentTime + " - " + "Thumbnail Clicked: " + fileName;
            MainWindow.Logger.NThumbChanged++;
            MainWindow.Logger.LogStream.WriteLine(message);
            MainWindow.Logger.OrderThumbnailClick.Add(fileName);

        }
       
        /// <summary>
        /// Switches pages like the non-right-press branch of ThumbnailListBox_SelectionChanged, but
        /// without the right-press handling or menu-target update.
        /// </summary>
        private void ChangeDisplayPage(object sender, SelectionChangedEventArgs e)
        {


            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false)) //Boolean for updating thumbnail
                {
                    if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
                        MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
                }
            }

            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
            {
                if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail.Equals(false))  //Boolean for updating thumbnail
                {
                    if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.UpdateThumbnail())
                        MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = true;
                }
            }

            PageComposite pageComposite = (PageComposite)ThumbnailListBox.SelectedItem;

            if (pageComposite != null)
            {
                string fileName = "Blank";
                foreach (PageComposite pc in e.RemovedItems)
                {
                    if (pc != null)
                    {
                        Uri removeduri = new Uri(App.DataPath + @"\Images\" + pageComposite.PageSourceUri.ToString());
                        fileName = Path.GetFileName(removeduri.ToString());
                    }
                }

            }




            // As in the selection handler, the mode is read from the page the primary viewer still
            // shows, before it changes below.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking && pageComposite != null)
            {
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode == InkCanvasEditingMode.Ink)
                {
                    pageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Ink;

                    

                }
                if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.InkCanvas.EditingMode == InkCanvasEditingMode.Select)
                {
                    pageComposite.InkCanvas.EditingMode = InkCanvasEditingMode.Select;

                    

                }

            }

            // The fresh secondary page is built before the primary viewer's page is set. It
            // replaces the secondary viewer's page only when that page has no PageLoader.
            Uri tempURI = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageSourceUri;
            string tempString = MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.TextDescription;
            PageComposite freshpagecomposite = PageComposite.Create(tempString, tempURI);




            if (pageComposite != null)
            {
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite = pageComposite;
                MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Value = pageComposite.scaleXvalue;
                MainWindow.Current.PrimaryPageViewer.ZoomController.ZoomSlider.Maximum = pageComposite.zoomMaximum;

            }
            



            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageLoader == null)
            {

                MainWindow.Current.SecondaryPageViewer.ZoomCanvas.Children.Remove(MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.PageCanvas);
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite = freshpagecomposite;


            }


        }
    }
}
