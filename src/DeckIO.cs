/*
 * Writes every slide of the open deck into one binary file and reads such a file back into live
 * slides. SaveAsTPT walks MainWindow.Current.PageComposites and, for each page, serializes the
 * following in order: the page object, its background picture, its ink strokes, a Calculate record
 * of per-page element counts, and four lists of Memento records for rectangles, text boxes, images
 * and media. The background picture is stored as base64 text, or the file is copied into a folder
 * beside the deck. OpenTPT reads the same sequence page by page, restores background and embedded
 * image files into the App.DataPath Images folder, builds the canvases, elements and strokes for
 * each page, and appends it to the main window. The nested DeckBinder limits which types the
 * reader will create, and the static lists and counters are shared state that SaveAsTPT fills and
 * resets as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.ObjectModel;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Collage 
{
    /// <summary>
    /// Holds only static members, so every save shares the same Memento lists, counters and
    /// Calculate instance.
    /// </summary>
    internal class DeckIO
    {
        //create and save the slide appearance elements using a list 
        public static List<Memento> meMentoRect = new List<Memento>();
        /// <summary>
        /// Like meMentoRect, these lists are static and SaveAsTPT only adds to them, writing each
        /// whole list for every page. The per-page counters below decide how many leading entries
        /// OpenTPT turns back into elements.
        /// </summary>
        public static List<Memento> meMentoText = new List<Memento>();
        public static List<Memento> meMentoImage = new List<Memento>();
        public static List<Memento> meMentoMedia = new List<Memento>();
        public static List<Memento> meMentoPage = new List<Memento>();
        /// <summary>
        /// One Calculate object is reused for every page. Its count fields are overwritten just
        /// before it is serialized, so each page record in the file carries its own counts.
        /// </summary>
        public static Calculate cal = new Calculate();
        /// <summary>
        /// Per-page counters. Each is the index of the Memento entry filled for the next element of
        /// its kind, and SaveAsTPT sets Rectcount, Textcount, Imagecounts and countMedia back to 0
        /// after every page.
        /// </summary>
        public static int Rectcount = 0;
        public static int Textcount = 0;
        public static int Imagecounts = 0;
        public static int countMedia = 0;
        public static int countMedCont = 0;
        /// <summary>
        /// Goes up once for each page that has at least one element; SaveAsTPT does not reset it.
        /// </summary>
        public static int countpage=0;
        //create the Rectangledrawer
        public static RectangleDrawer RD = new RectangleDrawer();
        // serialize and save the files 
        public static void SaveAsTPT(FileInfo file) 
        {   DirectoryInfo mediaDirectory;
            // FileMode.Create empties any existing file of the same name. For each page the stream
            // receives the PageComposite, then a base64 image string only for image pages, then
            // the stroke list, the Calculate counts, and the rectangle, text, image and media
            // lists. OpenTPT must read them back in exactly that order.
            using (FileStream tptFile = file.Open(FileMode.Create, FileAccess.Write))
            {
                // Pages are written in the order of the main window's collection, which is the
                // order OpenTPT appends them when reading.
                foreach (PageComposite pageComposite in MainWindow.Current.PageComposites)
                {
                    //save the the slide Information
                    Memento page_Memento = new Memento();
                    // This Memento is only added to meMentoPage; none of its fields are set and
                    // that list is not written to the file.
                    meMentoPage.Add(page_Memento);
                    //save the ink strokes
                    List<MyCustomStrokes> strokelist = new List<MyCustomStrokes>();
                    // strokeCount is both the index into strokelist and the index of the stroke
                    // being copied, so the loop relies on the foreach visiting strokes in index
                    // order.
                    int strokeCount = 0;
                    if (pageComposite.InkCanvas.Strokes.Count > 0)
                    {
                        foreach (System.Windows.Ink.Stroke stroke in pageComposite.InkCanvas.Strokes)
                        {
                            MyCustomStrokes mystroke = new MyCustomStrokes();
                            strokelist.Add(mystroke);
                            // Each MyCustomStrokes gets an outer array as long as the page's
                            // stroke count, but only its own slot is filled. With three strokes,
                            // the second record holds a Point[3][] with only element 1 set.
                            // OpenTPT skips null slots, so each record still yields one stroke.
                            strokelist[strokeCount].StrokeCollection = new Point[pageComposite.InkCanvas.Strokes.Count][];
                            strokelist[strokeCount].StrokeCollection[strokeCount] = new Point[pageComposite.InkCanvas.Strokes[strokeCount].StylusPoints.Count];
                            strokelist[strokeCount].height = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Height;
                            strokelist[strokeCount].width = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Width;
                            // Pen width, height and the A, R, G, B colour bytes are copied into
                            // plain fields, because the stroke objects themselves are not written.
                            strokelist[strokeCount].A = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Color.A;
                            strokelist[strokeCount].B = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Color.B;
                            strokelist[strokeCount].R = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Color.R;
                            strokelist[strokeCount].G = pageComposite.InkCanvas.Strokes[strokeCount].DrawingAttributes.Color.G;
                            for (int i = 0; i < pageComposite.InkCanvas.Strokes[strokeCount].StylusPoints.Count; i++)
                            {
                                strokelist[strokeCount].StrokeCollection[strokeCount][i] = new Point();
                                // Coordinates are cast to int, so fractions are dropped: a stylus
                                // point at 10.7, 4.2 is saved as 10, 4. Pressure and other stylus
                                // data are not kept.
                                strokelist[strokeCount].StrokeCollection[strokeCount][i].X = (int)pageComposite.InkCanvas.Strokes[strokeCount].StylusPoints[i].X;
                                strokelist[strokeCount].StrokeCollection[strokeCount][i].Y = (int)pageComposite.InkCanvas.Strokes[strokeCount].StylusPoints[i].Y;
                            }
                            strokeCount++;
                        }
                    }
             
                    // A new formatter is made per page. Each Serialize call appends one object
                    // graph to the same stream, and the reader pulls them off one Deserialize at a
                    // time.
                    BinaryFormatter formatter = new BinaryFormatter();
                    //serialise the PageComposite element, the list of strokes and ImageSourceURI
                    formatter.Serialize(tptFile, pageComposite);// for saving the page files.
                  
                    // Image pages embed their background picture in the deck. The file is read
                    // from App.DataPath\Images, saved again in its own format into memory, and
                    // written as a base64 string right after the page.
                    if (pageComposite.isImagePageComposite)
                    {
                        MemoryStream stream = new MemoryStream();
                        // The page source URI text is used as a file name under the Images folder.
                        // If that file is missing, FromFile throws and the exception leaves
                        // SaveAsTPT.
                        System.Drawing.Image img = System.Drawing.Image.FromFile(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString());
                        img.Save(stream, img.RawFormat);
                        string imageString = Convert.ToBase64String(stream.ToArray());
                        formatter.Serialize(tptFile, imageString);
                    }
                    else
                    {
                        // Other pages do not embed their file; it is copied into a folder next to
                        // the deck, named after the deck file's name up to its first dot. Saving
                        // as talk.v2.tpt uses a sibling folder named talk.
                        string[] data = file.Name.Split('.');
                        string directory = file.DirectoryName;
                        mediaDirectory = new DirectoryInfo(directory + "\\" + data[0]);
                        if (!Directory.Exists(directory + "\\" + data[0]))
                            mediaDirectory = Directory.CreateDirectory(directory + "\\" + data[0]);
                        // A file of the same name already in that folder is kept, not overwritten.
                        if (!File.Exists(mediaDirectory.FullName + "\\"+pageComposite.PageSourceUri.ToString()))
                        {
                            File.Copy(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString(), mediaDirectory.FullName + "\\"+pageComposite.PageSourceUri.ToString());
                        }
                    }
                    // When set, the stored scale factors are pushed onto the live ScaleTransform.
                    // This runs after the page object has already been written.
                    if (pageComposite.scaleXvalue != 0.0)
                    {
                        pageComposite.ScaleTransform.ScaleX = pageComposite.scaleXvalue;
                       
                    }
                    if (pageComposite.scaleYvalue != 0.0)
                    {
                        pageComposite.ScaleTransform.ScaleY = pageComposite.scaleYvalue;
                      
                    }
                    // Written even when empty, so OpenTPT can always read exactly one stroke list
                    // per page.
                    formatter.Serialize(tptFile, strokelist);
                   
                   
                    //page consist of canvas and pageElements
                    if (pageComposite.PageElements.Count > 0)
                    {
                        // Each element is tested against every kind in turn. A match adds one
                        // Memento to that kind's list and advances that kind's counter.
                        foreach (PageElement element in pageComposite.PageElements)
                        {
                            //serialize Image data
                            if (element is ImagePageElement)
                            {
                                ImagePageElement imageElement = (ImagePageElement)element;
                                Memento page_Memento_elements = new Memento();
                                // The cast to BitmapImage throws InvalidCastException when the
                                // element holds another BitmapSource type. The catch then finds
                                // the file through the element's own URI fields instead.
                                try
                                {
                                    BitmapImage bitmapImage = (BitmapImage)imageElement.bitmapSource;
                                    meMentoImage.Add(page_Memento_elements);
                                    meMentoImage[Imagecounts].width = imageElement.Width;
                                    meMentoImage[Imagecounts].height = imageElement.Height;
                                    meMentoImage[Imagecounts].Imageleft = element.left;
                                    meMentoImage[Imagecounts].Imagetop = element.top;
                                    // imagesrce keeps the bitmap's original URI, which OpenTPT
                                    // tries first when loading the image back.
                                    meMentoImage[Imagecounts].imagesrce = bitmapImage.UriSource;
                                    if (imageElement.bitmapSource != null)
                                    {
                                        // The picture file is embedded as base64 so the deck can
                                        // restore it when the original path is gone.
                                        // imageexception records the path, and OpenTPT uses its
                                        // file name inside the Images folder.
                                        string imageURI = bitmapImage.UriSource.LocalPath;
                                        MemoryStream stream = new MemoryStream();
                                        System.Drawing.Image img = System.Drawing.Image.FromFile(imageURI);// for jpeg images 
                                        img.Save(stream, img.RawFormat);
                                        string imageString = Convert.ToBase64String(stream.ToArray());
                                        meMentoImage[Imagecounts].Imageright = element.right;
                                        meMentoImage[Imagecounts].Imagebottom = element.bottom;
                                        meMentoImage[Imagecounts].imageexception = imageURI;
                                        meMentoImage[Imagecounts].image = imageString;
                                        // copuURI remembers the file that was actually read; the
                                        // catch branch prefers it on a later save.
                                        element.copuURI = imageURI;
                                    }
                                }
                                catch (InvalidCastException e)
                                {
                                    // Uses copuURI when it is set and differs from pageElemenURI,
                                    // otherwise pageElemenURI. GetFullPath resolves a relative
                                    // path against the current directory.
                                    string imageUri = element.pageElemenURI.ToString();
                                    if (element.copuURI != null && element.copuURI != imageUri)
                                    {
                                        imageUri = element.copuURI;
                                    }
                                    string dataPath = System.IO.Path.GetFullPath(imageUri);
                                    MemoryStream stream = new MemoryStream();
                                    System.Drawing.Image img = System.Drawing.Image.FromFile(dataPath);// for jpeg images 
                                    img.Save(stream, img.RawFormat);
                                    string imageString = Convert.ToBase64String(stream.ToArray());
                                    // The element's URI is replaced by the absolute path, and that
                                    // same URI becomes imagesrce below. imageexception keeps the
                                    // path as it was before GetFullPath.
                                    element.pageElemenURI = new Uri(dataPath);

                                    meMentoImage.Add(page_Memento_elements);
                                    meMentoImage[Imagecounts].width = imageElement.Width;
                                    meMentoImage[Imagecounts].height = imageElement.Height;
                                    meMentoImage[Imagecounts].Imageleft = element.left;
                                    meMentoImage[Imagecounts].Imagetop = element.top;
                                    meMentoImage[Imagecounts].Imageright = element.right;
                                    meMentoImage[Imagecounts].Imagebottom = element.bottom;
                                    meMentoImage[Imagecounts].imagesrce = element.pageElemenURI;
                                    meMentoImage[Imagecounts].imageexception = imageUri;
                                    meMentoImage[Imagecounts].image = imageString;
                                    element.copuURI = imageUri;
                                }
                                // Advanced once per image element, whichever branch filled the
                                // entry.
                                Imagecounts++;
                            }
                            //serialize Rectangle
                            if (element is RectanglePageElement)
                            {
                                RectanglePageElement rectElement = (RectanglePageElement)element;
                                Memento page_Memento_elements = new Memento();
                                meMentoRect.Add(page_Memento_elements);
                                meMentoRect[Rectcount].width = rectElement.Width;
                                meMentoRect[Rectcount].height = rectElement.Height;
                                meMentoRect[Rectcount].left = element.left;
                                meMentoRect[Rectcount].top = element.top;
                                // The fill colour is stored as the element's four ElementColour
                                // bytes; OpenTPT rebuilds a SolidColorBrush from them.
                                meMentoRect[Rectcount].RectA = element.ElementColourA;
                                meMentoRect[Rectcount].RectB = element.ElementColourB;
                                meMentoRect[Rectcount].RectR = element.ElementColourR;
                                meMentoRect[Rectcount].RectG = element.ElementColourG;
                                Rectcount++;
                            }
                            if (element is TextBoxPageElement)
                            {
                                //serialize TextBox
                                TextBoxPageElement textElement = (TextBoxPageElement)element;
                                Memento textcontent = new Memento();//hold the data of textcontent
                                meMentoText.Add(textcontent);
                                meMentoText[Textcount].width = textElement.Width;
                                meMentoText[Textcount].height = textElement.Height;
                                meMentoText[Textcount].left = element.left;
                                meMentoText[Textcount].top = element.top;

                                // The Rect fields hold the box's background colour and the Text
                                // fields its foreground colour.
                                meMentoText[Textcount].RectA = element.ElementColourA;
                                meMentoText[Textcount].RectB = element.ElementColourB;
                                meMentoText[Textcount].RectR = element.ElementColourR;
                                meMentoText[Textcount].RectG = element.ElementColourG;

                                meMentoText[Textcount].TextA = element.ForeColourA;
                                meMentoText[Textcount].TextB = element.ForeColourB;
                                meMentoText[Textcount].TextR = element.ForeColourR;
                                meMentoText[Textcount].TextG = element.ForeColourG;

                                meMentoText[Textcount].TextFont = element.fontFamily;
                                meMentoText[Textcount].TextSize = element.fontSize;
                                // TextRange.Text flattens the whole document to plain text, so
                                // per-run formatting is not saved. OpenTPT puts the text back as a
                                // single run with one font and one colour.
                                TextRange tr = new TextRange(textElement.textBox.Document.ContentStart, textElement.textBox.Document.ContentEnd);
                                meMentoText[Textcount].TextContent = tr.Text;
                                Textcount++;

                            }// serialize Media
                            if (element is MediaPageElement)
                            {
                                // Media elements keep only their size, position and source URI;
                                // the media file itself is not copied here.
                                MediaPageElement mediaElement = (MediaPageElement)element;
                                Memento mediacontrol = new Memento();

                                meMentoMedia.Add(mediacontrol);
                                meMentoMedia[countMedia].width = mediaElement.Width;
                                meMentoMedia[countMedia].height = mediaElement.Height;
                                meMentoMedia[countMedia].medialeft = mediaElement.left;
                                meMentoMedia[countMedia].mediatop = mediaElement.top;
                                meMentoMedia[countMedia].mediasrce = mediaElement.mediaElement.Source;
                                countMedia++;
                            }
                        }
                        // Reached only for pages with at least one element.
                        countpage++;
                    }
                    //counting the number of elements in a page
                    cal.InkStrokevalue = strokeCount;
                    // Each count is the number of entries made for this page; InkStrokevalue is
                    // the number of strokes copied above.
                    cal.Rectnumber=Rectcount;
                    cal.Imagevalue = Imagecounts;
                    cal.mediavalue = countMedia;
                    cal.Textnumber = Textcount;

                    //serialise the  List memo of  Rectangles,textbox,Image ,Media which are collected
                    formatter.Serialize(tptFile, cal);
                    // The whole static lists are written, but OpenTPT reads only the first
                    // Rectcount, Textcount, Imagecounts and countMedia entries of each when
                    // building elements.
                    formatter.Serialize(tptFile, meMentoRect);
                    formatter.Serialize(tptFile, meMentoText);
                    formatter.Serialize(tptFile, meMentoImage);
                    formatter.Serialize(tptFile, meMentoMedia);
                    // The counters restart for the next page, while the lists keep their entries.
                    Rectcount = 0;
                    Textcount = 0;
                    Imagecounts = 0;
                    countMedia = 0;
                    strokeCount = 0;
                    // Flushing after each page pushes that page's bytes to the file before the
                    // next page begins.
                    tptFile.Flush();
                    
                }



            }

        }
        //deserialize the tpt file and extract the information
        public static ObservableCollection<PageComposite> OpenTPT(FileInfo file)
        {
            // Opens the deck read-only and reads page records until the position reaches the end
            // of the file. The file must therefore hold only complete records in SaveAsTPT's
            // order.
            using (FileStream tptFile = file.Open(FileMode.Open, FileAccess.Read))
            {
                while (tptFile != null && tptFile.Length != tptFile.Position)
                {
                    List<Memento> Rectmemento = new List<Memento>();// element of ComposePage
                    List<Memento> Textmemento = new List<Memento>();
                    List<Memento> Imagemento = new List<Memento>();
                    List<Memento> Mediamemento = new List<Memento>();
                    List<MyCustomStrokes> strokelist = new List<MyCustomStrokes>();
                    Calculate CL = new Calculate();
                    int Rectnumber = 0;
                    int Textnumber = 0;
                    int ImageValue = 0;
                    int Mediavalue = 0;
                    int InkStrokevalue = 0;
                    BinaryFormatter deserializer = new BinaryFormatter();
                    // Every Deserialize call on this formatter goes through DeckBinder, which
                    // refuses other types with a SerializationException. That exception is not
                    // caught in OpenTPT, so it ends the open.
                    deserializer.Binder = new DeckBinder();
                    PageComposite pageComposite = (PageComposite)deserializer.Deserialize(tptFile);//retrieve the pagecomposite information
                    // a page's file stays in the Images folder, whatever name the deck gives it
                    pageComposite.PageSourceUri = new Uri(Path.GetFileName(pageComposite.PageSourceUri.ToString()), UriKind.Relative);
                    // Follows the same branch as SaveAsTPT, because only image pages have the
                    // base64 string next in the stream. A value differing from the saved one would
                    // misalign every later read.
                    if (pageComposite.isImagePageComposite)
                    {
                        //pageComposite is an imagepagecomposite! (hint: see constructor with a  DirectoryInfo parameter in PageElementCreator.cs)
                        string imgString = (string)deserializer.Deserialize(tptFile);
                        // The decoded bytes are written to the Images folder under the page's file
                        // name only when no file of that name exists. An existing file is used as
                        // it is.
                        Byte[] tempByte = Convert.FromBase64String(imgString);//convert the string to data stream
                        MemoryStream mStream = new MemoryStream(tempByte, 0, tempByte.Length);
                        System.Drawing.Image deserializedImage = System.Drawing.Image.FromStream(mStream);
                        if (!File.Exists(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString()))
                        {


                            deserializedImage.Save(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString());
                            // Spins without pausing until File.Exists sees the saved file, before
                            // the page goes on to use it.
                            while (!File.Exists(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString()))
                            {

                            }


                        }
                    }
                    else
                    {
                        // Any exception in this copy is shown in a message box with its stack
                        // trace, and reading continues with the stroke list.
                        try
                        {
                            // The media folder is the deck's folder plus the deck's name up to its
                            // first dot, the same folder SaveAsTPT copied into.
                            string[] data = { file.DirectoryName + "\\" + file.Name.Split('.')[0] };
                            // URL-decoding turns escapes such as %20 back into characters, so a
                            // URI text of my%20clip.wmv names the file my clip.wmv.
                            pageComposite.PageSourceUri = new Uri(Path.GetFileName(System.Web.HttpUtility.UrlDecode(pageComposite.PageSourceUri.ToString())), UriKind.Relative);
                            if (!File.Exists(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString()))
                            {
                                // Files are copied only when missing from Images. If the media
                                // folder itself is absent, a message box says so and the page
                                // still loads.
                                if (Directory.Exists(data[0]))
                                {
                                    File.Copy(data[0] + "\\" + pageComposite.PageSourceUri.ToString(), App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString());
                                    while (!File.Exists(App.DataPath + "\\Images\\" + pageComposite.PageSourceUri.ToString()))
                                    {

                                    }
                                }
                                else MessageBox.Show("The directory does not exist for the video files to be transferred");

                            }

                        }
                        catch (Exception e)
                        { MessageBox.Show(e.Message + " : " + e.StackTrace); 
                        }
                        
                        
                
                    }
                    // unserialize Stroke data and add the files
                    strokelist = (List<MyCustomStrokes>)deserializer.Deserialize(tptFile);
                    // The remaining records are read in the order SaveAsTPT wrote them. The media
                    // list comes after the embedded images are restored below, which matches its
                    // place in the stream.
                    CL = (Calculate)deserializer.Deserialize(tptFile);
                    Rectmemento = (List<Memento>)deserializer.Deserialize(tptFile);
                    Textmemento = (List<Memento>)deserializer.Deserialize(tptFile);
                    Imagemento = (List<Memento>)deserializer.Deserialize(tptFile);
                    // restore the embedded images
                    foreach (Memento list in Imagemento)
                    {
                       
                        // A failure for one image shows a message box and moves on to the next
                        // entry.
                        try
                        {
                            // Every entry of the list with embedded data is restored, not only the
                            // first ImageValue. Each is saved in the Images folder under the file
                            // name of imageexception, and an existing file of that name is kept.
                            if (list.image != null)
                            {
                                Byte[] tempByte = Convert.FromBase64String(list.image);//convert the string to data stream
                                MemoryStream mStream = new MemoryStream(tempByte, 0, tempByte.Length);
                                System.Drawing.Image deserializedImage = System.Drawing.Image.FromStream(mStream);
                                // kept in the Images folder under the saved image's own file name, where the
                                // elements below look for it when the saved path does not load
                                if (!File.Exists(App.DataPath + "\\Images\\" + Path.GetFileName(list.imageexception)))
                                {
                                    deserializedImage.Save(App.DataPath + "\\Images\\" + Path.GetFileName(list.imageexception));

                                    while (!File.Exists(App.DataPath + "\\Images\\" + Path.GetFileName(list.imageexception)))
                                    {

                                    }
                                }
                                
                            }
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message + "  : " + e.StackTrace);
                          
                        }
                    }
                    Mediamemento = (List<Memento>)deserializer.Deserialize(tptFile);
                    Rectnumber = CL.Rectnumber;
                    Textnumber = CL.Textnumber;
                    ImageValue = CL.Imagevalue;
                    Mediavalue = CL.mediavalue;
                    InkStrokevalue = CL.InkStrokevalue;
                    //construct the pageComposite
                    pageComposite.PageCanvas = new Canvas();
                    pageComposite.PageCanvas.MouseDown += pageComposite.PageCanvas_MouseDown;
                    pageComposite.PageCanvas.MouseLeftButtonDown += pageComposite.PageCanvas_MouseLeftButtonDown;
                    pageComposite.PageCanvas.MouseLeftButtonUp += pageComposite.PageCanvas_MouseLeftButtonUp;
                    pageComposite.PageCanvas.MouseMove += pageComposite.PageCanvas_MouseMove;
                    pageComposite.PageCanvas.MouseLeave += pageComposite.PageCanvas_MouseLeave;
                    pageComposite.PageElementCanvas = new Canvas();
                    pageComposite.PageElementStack = new System.Collections.Generic.Stack<PageElement>();
                    pageComposite.UndoGlobalStack = new Stack<int>();
                    pageComposite.RedoGlobalStack = new Stack<int>();
                    pageComposite.PageViewer = new PageViewer();
                    // Elements that came back with the page object are dropped; elements are
                    // rebuilt only from the Memento lists below.
                    if (pageComposite.PageElements.Count > 0)
                    {
                        pageComposite.PageElements.Clear();
                    }
                    // Image and media pages rebuild the same four element kinds. Each loop reads
                    // entries 0 to count minus 1 of its list, using the counts from the saved
                    // Calculate.
                    if (pageComposite is ImagePageComposite)
                    {
                        for (int i = 0; i < Rectnumber; i++)
                        {
                            //deserialize Rectangle to add to the slide
                            System.Windows.Shapes.Rectangle Rect = new System.Windows.Shapes.Rectangle();
                            // Color.FromArgb takes alpha, red, green, blue, so the stored bytes
                            // are passed as RectA, RectR, RectG, RectB.
                            System.Windows.Media.Color ColourR = System.Windows.Media.Color.FromArgb(Rectmemento[i].RectA, Rectmemento[i].RectR, Rectmemento[i].RectG, Rectmemento[i].RectB);
                            System.Windows.Media.SolidColorBrush BrushRound = new SolidColorBrush();
                            BrushRound.Color = ColourR;
                            Rect.Fill = BrushRound;
                            PageElement element = new RectanglePageElement(pageComposite, Rect);
                            element.Width = Rectmemento[i].width;
                            element.Height = Rectmemento[i].height;
                            double Rectleft = Rectmemento[i].left;
                            double Recttop = Rectmemento[i].top;
                            element.left = Rectmemento[i].left;
                            element.top = Rectmemento[i].top;
                            element.ElementColourA = Rectmemento[i].RectA;
                            element.ElementColourB = Rectmemento[i].RectB;
                            element.ElementColourR = Rectmemento[i].RectR;
                            element.ElementColourG = Rectmemento[i].RectG;
                            // The stored left and top go both onto the element and into
                            // AddPageElement, as for every restored element.
                            pageComposite.AddPageElement(element, Rectleft, Recttop, true);
                        }
                        for (int i = 0; i < Textnumber; i++)
                        {
                            //deserialize Texts Box to add to the slide.it containst the left,top parameter
                            RichTextBox content = new RichTextBox();
                            System.Windows.Media.Color ColourT = System.Windows.Media.Color.FromArgb(Textmemento[i].RectA, Textmemento[i].RectR, Textmemento[i].RectG, Textmemento[i].RectB);
                            System.Windows.Media.Color TextT = System.Windows.Media.Color.FromArgb(Textmemento[i].TextA, Textmemento[i].TextR, Textmemento[i].TextG, Textmemento[i].TextB);
                            System.Windows.Media.SolidColorBrush BrushRound = new SolidColorBrush();
                            BrushRound.Color = ColourT;
                            System.Windows.Media.SolidColorBrush TextA = new SolidColorBrush();
                            TextA.Color = TextT;
                            content.Foreground = TextA;
                            content.Background = BrushRound;
                            content.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            content.FontFamily = new FontFamily(Textmemento[i].TextFont);
                            // The saved font size is divided by the page's X scale when one is
                            // set. A size of 24 saved with scaleXvalue 2 becomes 12 on the
                            // RichTextBox, while element.fontSize below keeps 24.
                            content.FontSize = pageComposite.scaleXvalue != 0.0 ? Textmemento[i].TextSize / pageComposite.scaleXvalue : Textmemento[i].TextSize;
                            // The saved plain text comes back as one paragraph holding one run.
                            FlowDocument fDoc = new FlowDocument(new Paragraph(new Run(Textmemento[i].TextContent)));
                            content.Document = fDoc;
                            PageElement element = new TextBoxPageElement(pageComposite, content);
                            element.Width = Textmemento[i].width;
                            element.Height = Textmemento[i].height;
                            double Textleft = Textmemento[i].left;
                            double Texttop = Textmemento[i].top;
                            element.left = Textmemento[i].left;
                            element.top = Textmemento[i].top;
                            element.ElementColourA = Textmemento[i].RectA;
                            element.ElementColourB = Textmemento[i].RectB;
                            element.ElementColourR = Textmemento[i].RectR;
                            element.ElementColourG = Textmemento[i].RectG;
                            element.ForeColourA = Textmemento[i].TextA;
                            element.ForeColourB = Textmemento[i].TextB;
                            element.ForeColourR = Textmemento[i].TextR;
                            element.ForeColourG = Textmemento[i].TextG;
                            element.fontSize = Textmemento[i].TextSize;
                            element.fontFamily = Textmemento[i].TextFont;
                            element.content = Textmemento[i].TextContent;
                            pageComposite.AddPageElement(element, Textleft, Texttop, true);
                        }
                        for (int i = 0; i < ImageValue; i++)
                        {
                            //deserialize image  to add to the slide
                            if (Imagemento[i].imagesrce != null)
                            {
                                BitmapSource sbimage;
                                try
                                {
                                    BitmapImage bimage = new BitmapImage();
                                    bimage.BeginInit();
                                    // With OnLoad, EndInit reads the whole file at once. A missing
                                    // or unreadable file therefore throws inside this try, and the
                                    // catch retries with the copy in the Images folder.
                                    bimage.CacheOption = BitmapCacheOption.OnLoad;
                                    bimage.UriSource = Imagemento[i].imagesrce;
                                    bimage.EndInit();
                                    sbimage = bimage;
                                }
                                catch (Exception e)
                                {
                                    // An error in this second load is not caught here and ends the
                                    // open.
                                    BitmapImage bimage = new BitmapImage();
                                    bimage.BeginInit();
                                    bimage.CacheOption = BitmapCacheOption.OnLoad;
                                    string dir = App.DataPath + "\\Images\\" + Path.GetFileName(Imagemento[i].imageexception); // the embedded copy restored above

                                    bimage.UriSource = new Uri(dir);

                                    bimage.EndInit();
                                    sbimage = bimage;
                                }

                                PageElement element = new ImagePageElement(pageComposite, sbimage);
                                element.Width = Imagemento[i].width;
                                element.Height = Imagemento[i].height;
                                double Imageleft = Imagemento[i].Imageleft;
                                double Imagetop = Imagemento[i].Imagetop;
                                element.left = Imagemento[i].Imageleft;
                                element.top = Imagemento[i].Imagetop;
                                pageComposite.AddPageElement(element, Imageleft, Imagetop, true);
                            }
                        }
                        // Media elements are rebuilt from their saved source URI, with the stored
                        // size and position.
                        for (int i = 0; i < Mediavalue; i++)
                        {
                            //deserialize Media to add to the slide
                            PageElement element = new MediaPageElement(pageComposite, Mediamemento[i].mediasrce);
                            double Media_left = Mediamemento[i].medialeft;
                            double Media_top = Mediamemento[i].mediatop;
                            element.left = Media_left;
                            element.top = Media_top;
                            element.Width = Mediamemento[i].width;
                            element.Height = Mediamemento[i].height;
                            pageComposite.AddPageElement(element, Media_left, Media_top, true);
                        }
                    }
                    if (pageComposite is MediaPageComposite)
                    {
                        // A media page gets a muted MediaElement on its own canvas. Z-index 9999
                        // places that canvas above the element canvas at 1000 and below the ink
                        // canvas at 10000.
                        MediaPageComposite mediaPageComposite = (MediaPageComposite)pageComposite;
                        mediaPageComposite.MediaCanvas = new Canvas();
                        mediaPageComposite.MediaElement = new System.Windows.Controls.MediaElement();
                        mediaPageComposite.MediaElement.IsMuted = true;
                        MediaPageLoader loader = new MediaPageLoader(mediaPageComposite);
                        mediaPageComposite.MediaCanvas.Children.Add(mediaPageComposite.MediaElement);
                        pageComposite.PageCanvas.Children.Add(mediaPageComposite.MediaCanvas);
                        Panel.SetZIndex(mediaPageComposite.MediaCanvas, 9999);
                        RenderTargetBitmap targetBitmap = new RenderTargetBitmap(640, 480, 96, 96, PixelFormats.Pbgra32);
                        targetBitmap.Render(mediaPageComposite.MediaElement);
                        for (int i = 0; i < Rectnumber; i++)
                        {
                            //deserialize Rectangle to add to the slide
                            System.Windows.Shapes.Rectangle Rect = new System.Windows.Shapes.Rectangle();
                            System.Windows.Media.Color ColourR = System.Windows.Media.Color.FromArgb(Rectmemento[i].RectA, Rectmemento[i].RectR, Rectmemento[i].RectG, Rectmemento[i].RectB);
                            System.Windows.Media.SolidColorBrush BrushRound = new SolidColorBrush();
                            BrushRound.Color = ColourR;
                            Rect.Fill = BrushRound;
                            // Here the colour is carried only by the Fill brush; the element's
                            // ElementColour fields are not set from the memento.
                            PageElement element = new RectanglePageElement(pageComposite, Rect);
                            element.Width = Rectmemento[i].width;
                            element.Height = Rectmemento[i].height;
                            double Rectleft = Rectmemento[i].left;
                            double Recttop = Rectmemento[i].top;
                            element.left = Rectmemento[i].left;
                            element.top = Rectmemento[i].top;
                            pageComposite.AddPageElement(element, Rectleft, Recttop, true);


                        }

                        for (int i = 0; i < Textnumber; i++)
                        {
                            //deserialize Texts Box to add to the slide.it containst the left,top parameter
                            RichTextBox content = new RichTextBox();
                            System.Windows.Media.Color ColourT = System.Windows.Media.Color.FromArgb(Textmemento[i].RectA, Textmemento[i].RectR, Textmemento[i].RectG, Textmemento[i].RectB);
                            System.Windows.Media.Color TextT = System.Windows.Media.Color.FromArgb(Textmemento[i].TextA, Textmemento[i].TextR, Textmemento[i].TextG, Textmemento[i].TextB);
                            System.Windows.Media.SolidColorBrush BrushRound = new SolidColorBrush();
                            BrushRound.Color = ColourT;
                            System.Windows.Media.SolidColorBrush TextA = new SolidColorBrush();
                            TextA.Color = TextT;
                            content.Foreground = TextA;
                            content.Background = BrushRound;
                            content.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            content.FontFamily = new FontFamily(Textmemento[i].TextFont);
                            // Unlike the image-page branch, the font size is used as saved,
                            // without dividing by scaleXvalue.
                            content.FontSize = Textmemento[i].TextSize;
                            FlowDocument fDoc = new FlowDocument(new Paragraph(new Run(Textmemento[i].TextContent)));
                            content.Document = fDoc;
                            PageElement element = new TextBoxPageElement(pageComposite, content);
                            element.Width = Textmemento[i].width;
                            element.Height = Textmemento[i].height;
                            double Textleft = Textmemento[i].left;
                            double Texttop = Textmemento[i].top;
                            element.left = Textmemento[i].left;
                            element.top = Textmemento[i].top;
                            element.ElementColourA = Textmemento[i].RectA;
                            element.ElementColourB = Textmemento[i].RectB;
                            element.ElementColourR = Textmemento[i].RectR;
                            element.ElementColourG = Textmemento[i].RectG;
                            element.ForeColourA = Textmemento[i].TextA;
                            element.ForeColourB = Textmemento[i].TextB;
                            element.ForeColourR = Textmemento[i].TextR;
                            element.ForeColourG = Textmemento[i].TextG;
                            element.fontSize = Textmemento[i].TextSize;
                            element.fontFamily = Textmemento[i].TextFont;
                            element.content = Textmemento[i].TextContent;
                            pageComposite.AddPageElement(element, Textleft, Texttop, true);


                        }


                        for (int i = 0; i < ImageValue; i++)
                        {
                            //deserialize image  to add to the slide
                            if (Imagemento[i].imagesrce != null)
                            {
                                BitmapSource sbimage;
                                try
                                {
                                    BitmapImage bimage = new BitmapImage();
                                    bimage.BeginInit();
                                    bimage.CacheOption = BitmapCacheOption.OnLoad;
                                    bimage.UriSource = Imagemento[i].imagesrce;
                                    bimage.EndInit();
                                    sbimage = bimage;
                                }
                                catch (Exception)
                                {
                                    BitmapImage bimage = new BitmapImage();
                                    bimage.BeginInit();
                                    bimage.CacheOption = BitmapCacheOption.OnLoad;
                                    string dir = App.DataPath + "\\Images\\" + Path.GetFileName(Imagemento[i].imageexception); // the embedded copy restored above
                                    bimage.UriSource = new Uri(dir);
                                    bimage.EndInit();
                                    sbimage = bimage;
                                }


                                PageElement element = new ImagePageElement(pageComposite, sbimage);
                                element.Width = Imagemento[i].width;
                                element.Height = Imagemento[i].height;
                                double Imageleft = Imagemento[i].Imageleft;
                                double Imagetop = Imagemento[i].Imagetop;
                                element.left = Imagemento[i].Imageleft;
                                element.top = Imagemento[i].Imagetop;
                                pageComposite.AddPageElement(element, Imageleft, Imagetop, true);
                            }
                        }
                        for (int i = 0; i < Mediavalue; i++)
                        {
                            //deserialize Media to add to the slide
                            PageElement element = new MediaPageElement(pageComposite, Mediamemento[i].mediasrce);
                            double Media_left = Mediamemento[i].medialeft;
                            double Media_top = Mediamemento[i].mediatop;
                            element.left = Media_left;
                            element.top = Media_top;
                            element.Width = Mediamemento[i].width;
                            element.Height = Mediamemento[i].height;
                            pageComposite.AddPageElement(element, Media_left, Media_top, true);
                        }
                    }
                    //addition of stroke to PageComposite
                    pageComposite.InkCanvas = new InkCanvas();
                    Panel.SetZIndex(pageComposite.InkCanvas, 10000);
                    // InkStrokevalue comes from the saved Calculate and indexes strokelist, so the
                    // two must agree in length.
                    for (int i = 0; i < InkStrokevalue; i++)
                    {
                        if (strokelist[i].StrokeCollection != null)
                        {
                            // Only non-null slots produce strokes; with the layout SaveAsTPT
                            // writes, each record has exactly one.
                            for (int j = 0; j < strokelist[i].StrokeCollection.Length; j++)
                            {
                                if (strokelist[i].StrokeCollection[j] != null)
                                {


                                    System.Windows.Input.StylusPointCollection mysp;

                                    // The saved points become stylus points with default pressure.
                                    // Width and height are applied only when non-zero; otherwise
                                    // the stroke keeps its default drawing attributes.
                                    mysp = new System.Windows.Input.StylusPointCollection(strokelist[i].StrokeCollection[j]);
                                    System.Windows.Ink.Stroke MyStroke = new Stroke(mysp);
                                    if (strokelist[i].width != 0.0)
                                    {
                                        MyStroke.DrawingAttributes.Width = strokelist[i].width;
                                    }
                                    if (strokelist[i].height != 0.0)
                                    {
                                        MyStroke.DrawingAttributes.Height = strokelist[i].height;
                                    }
                                    
                                    System.Windows.Ink.StrokeCollection strokeCollection = new System.Windows.Ink.StrokeCollection();
                                    MyStroke.DrawingAttributes.Color = System.Windows.Media.Color.FromArgb(strokelist[i].A, strokelist[i].R, strokelist[i].G, strokelist[i].B);
                                    strokeCollection.Add(MyStroke);
                                    // Each stroke is added to the canvas through a one-stroke
                                    // collection.
                                    pageComposite.InkCanvas.Strokes.Add(strokeCollection);
                                }
                            }
                        }
                    }
                    // The background image gets z-index -1, so it stays beneath the element and
                    // ink layers despite being added after them.
                    pageComposite.PageCanvas.Children.Add(pageComposite.InkCanvas);
                    pageComposite.BackgroundImage = new System.Windows.Controls.Image();
                    pageComposite.ThumbnailImageStretch = System.Windows.Media.Stretch.None;
                    pageComposite.PageCanvas.Children.Add(pageComposite.PageElementCanvas);
                    Panel.SetZIndex(pageComposite.PageElementCanvas, 1000);
                    Panel.SetZIndex(pageComposite.BackgroundImage, -1);
                    pageComposite.PageCanvas.Children.Add(pageComposite.BackgroundImage);
                    // The ink layer is transparent and not hit-testable, so mouse input reaches
                    // the canvases beneath it.
                    pageComposite.InkCanvas.Background = Brushes.Transparent;
                    pageComposite.InkCanvas.IsHitTestVisible = false;
                    pageComposite.InkCanvasCommandStack = new InkCanvasCommandStack(pageComposite.InkCanvas);
                    pageComposite.PageLoadingPanel = new PageLoadingPanel();
                    pageComposite.PageCanvas.Children.Add(pageComposite.PageLoadingPanel);
                    // A thumbnail loader is created for the restored page and started at once.
                    pageComposite.ThumbnailLoader = pageComposite.CreateThumbnailLoader();
                    pageComposite.ThumbnailLoader.LoadThumbnail();
                    //select the slide
                    MainWindow.Current.PageComposites.Add(pageComposite);//add the pageComposite to the pagecomosites
                    // Selects the last thumbnail item and shows this page in the primary viewer,
                    // so after the loop the last page read is the one displayed.
                    MainWindow.Current.ThumbnailPanel.ThumbnailListBox.SelectedIndex = MainWindow.Current.ThumbnailPanel.ThumbnailListBox.Items.Count - 1;// Select this item
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite = pageComposite;// display to primary view
                    // The scale factors are reapplied after the page is displayed, each only when
                    // non-zero.
                    if (pageComposite.scaleXvalue != 0.0)
                    {
                        pageComposite.ScaleTransform.ScaleX = pageComposite.scaleXvalue;
                        
                    }
                    if (pageComposite.scaleYvalue != 0.0)
                    {
                        pageComposite.ScaleTransform.ScaleY = pageComposite.scaleYvalue;
                       
                    }
                    pageComposite.updatedThumbnail = false;
                }
                // Returns the main window's own collection. It holds any pages already open plus
                // those just read, not only the pages of this file.
                return MainWindow.Current.PageComposites;
            }

        }

        /// <summary>
        /// Lets a deck file name only the types SaveAsTPT writes: this program's own, and the
        /// strings, numbers, points, URIs, lists and arrays they hold. Any other type stops the
        /// open with a SerializationException before it is made.
        /// </summary>
        private class DeckBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The name the stream gives is resolved with Type.GetType. A type that cannot be
                // found is refused the same way as one outside the allowed set.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsDeckType(type))
                    throw new System.Runtime.Serialization.SerializationException("A deck file cannot hold " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, recursively: Point[][] reduces to Point[]
            /// and then Point, and passes. The only generic accepted is List&lt;T&gt; whose
            /// arguments pass too, so List&lt;Memento&gt; passes while a Dictionary is refused.
            /// </summary>
            private static bool IsDeckType(Type type)
            {
                if (type.IsArray)
                    return IsDeckType(type.GetElementType());
                if (type.IsGenericType)
                    return type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(IsDeckType);
                // Point here is System.Windows.Point, the type that saved stroke coordinates use.
                return type.Assembly == typeof(DeckIO).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(Uri) || type == typeof(Point);
            }
        }
    }
}
