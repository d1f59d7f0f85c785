/*
 * Wraps a RichTextBox as a page element that is dragged as a whole until it is double-clicked in
 * text-input mode. The constructor copies the text box's size onto the element and lets the box
 * fill it. It also hooks the composite's selection change, so editing ends when another element is
 * selected. Only width and height are serialized. Clone copies the box's content through XAML.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml;
using System.IO;
using System.Linq;

namespace Collage
{
    [Serializable]
    public class TextBoxPageElement : PageElement
    {
        // Specified font size

        public static double fontsize = 24;
        /// <summary>
        /// Static, so these defaults are shared by every instance.
        /// </summary>
        public static String fontColor = "Black";
        public static String fontfamily = "Arial";
        
        // The RichTextBox which is the actual drawing surface

        public RichTextBox textBox;


        public TextBoxPageElement(PageComposite pageComposite, RichTextBox textBox) : base(pageComposite)
        {
            // The handler turns editing off whenever selection moves to a different element.
            this.PageComposite.SelectedPageElementChanged += new EventHandler<PageElementChangedEventArgs>(PageComposite_SelectedPageElementChanged);

            this.textBox = textBox;
            this.AddChild(textBox);
            this.MouseDoubleClick += new MouseButtonEventHandler(TextBoxPageElement_MouseDoubleClick);

            // The text box uses the element's inherited context menu, which the double-click and
            // selection handlers show and hide.
            this.textBox.ContextMenu = this.contextMenu;
            
            // The size is copied before the box is set to NaN. Reversing the order would give the
            // element a NaN size.
            this.Width = textBox.Width;
            this.Height = textBox.Height;
            textBox.Focusable = false;
            textBox.Cursor=System.Windows.Input.Cursors.SizeAll;
            // NaN means automatic size, so the box stretches to whatever size the element or its
            // resizing adorner sets.
            textBox.Width = double.NaN;
            textBox.Height = double.NaN;
            this.ResizingAdorner = new ResizingAdorner(this, false);
            this.PageComposite.updatecheck = true;
        }

        private void TextBoxPageElement_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            
            // Editing only begins on an element that is already selected. A double-click on an
            // unselected box does nothing here.
            if (this.PageComposite != null && this.PageComposite.SelectedPageElement == this)
            {
                // Each viewer's mode selector is checked on its own, so text-input mode in either
                // viewer enables editing.
                if (MainWindow.Current.PrimaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput)
                {
                    textBox.Focusable = true; 
                    textBox.Cursor = System.Windows.Input.Cursors.IBeam;
                    textBox.ContextMenu.Visibility = Visibility.Collapsed;
                }
                if (MainWindow.Current.SecondaryPageViewer.ModeSelector.currentMode == CanvasInteractionMode.TextInput)
                {
                    textBox.Focusable = true;
                    textBox.Cursor = System.Windows.Input.Cursors.IBeam;
                    textBox.ContextMenu.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void PageComposite_SelectedPageElementChanged(object sender, PageElementChangedEventArgs e)
        {
            // Only a change to some other element, or to none, ends editing. Reselecting this
            // element keeps it editable.
            if (e.NewValue != this)
            {
                
                this.textBox.Focusable = false;
                textBox.Cursor = System.Windows.Input.Cursors.SizeAll;
                textBox.ContextMenu.Visibility = Visibility.Visible;
            }
        }


        // Constructor which is used in deserialization

        public TextBoxPageElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match those written in GetObjectData.
            this.Width = (double)info.GetValue("this.Width", typeof(double));
            this.Height = (double)info.GetValue("this.Height", typeof(double));

            base.GetObjectData(info, context);
        }

        // Method which is used in serialization

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("this.Width", this.Width);
            info.AddValue("this.Height", this.Height);

            base.GetObjectData(info, context);
        }

        public override PageElement Clone()
        {
            // Serialize the contents of the RichTextBox in XAML

            // There's no obvious way to clone a RichTextBox, so we'll serialize it and
            // create a different object from the serialized contents

            String xamlSerializedRichTextBox = XamlWriter.Save(this.textBox);

            // Read the serialized shape and deserialize it

            XmlTextReader xmlReader = new XmlTextReader(new StringReader(xamlSerializedRichTextBox));

            // The new RichTextBox is built from the saved XAML. The clone belongs to the same
            // composite and subscribes to its selection event again.
            RichTextBox richTextBox = (RichTextBox)XamlReader.Load(xmlReader);

            // Create a new TextBoxPageElement with this shape

            TextBoxPageElement clonedPageElement = new TextBoxPageElement(this.PageComposite, richTextBox);

            return clonedPageElement;
        }
    }
}
