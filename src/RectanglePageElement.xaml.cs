/*
 * Wraps a Rectangle as a page element: the element takes the rectangle's size, and the rectangle
 * is then left unsized so it follows the element when resized. Serialization stores only Width and
 * Height under fixed keys. Clone copies the rectangle through a XAML round trip. TypeConverter
 * converts a bound value with Convert.ChangeType in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Runtime.Serialization;
using System.Xml;
using System.Windows.Markup;
using System.IO;


namespace Collage
{
    [Serializable]
    public class RectanglePageElement : PageElement
    {
        public Rectangle rectangle;
        public string Type;


        #region Constructors

        public RectanglePageElement(PageComposite pageComposite, Rectangle rectangle)
            : base(pageComposite)
        {
            this.rectangle = rectangle;
            // Drawing mode in either viewer wins over selection mode; when neither viewer is in
            // one of these modes, Type stays null.
            if ((MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing) || (MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleDrawing))
            {
                Type = "RectangleDraw";
            }
            else if ((MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection) || (MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleSelection))
            {
                Type = "RectangleSelect";
            }
            this.AddChild(rectangle);
            this.Width = rectangle.Width;
            this.Height = rectangle.Height;


            // NaN clears the explicit size, so the rectangle is laid out by the element instead.
            rectangle.Width = double.NaN;
            rectangle.Height = double.NaN;
            
            this.ResizingAdorner = new ResizingAdorner(this, false);
            // Raising updatecheck lets OnRender in PageElement mark the composite's thumbnail as
            // stale.
            pageComposite.updatecheck = true;
        }

        #endregion Constructors

        #region ISerializable Members
        /// <summary>
        /// Reads the keys that GetObjectData writes, so the key strings in both places must match;
        /// everything else, the rectangle included, keeps its default.
        /// </summary>
        public RectanglePageElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Info Class is a dictionary that allows us to pass values between parent and child



            this.Width = (double)info.GetValue("this.Width", typeof(double));
            this.Height = (double)info.GetValue("this.Height", typeof(double));
            base.GetObjectData(info, context);
        }

        //Este método es llamado por el sistema de serialización durante la ejecución del método
        //BinaryFormatter.Serialize. El destino y el contexto de la transmisión son proporcionados cuando
        //se llama a GetObjectData. Se debe garantizar una llamada base.GetObjectData desde el método
        //invalidado GetObjectData.
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("this.Width", this.Width);
            info.AddValue("this.Height", this.Height);
            base.GetObjectData(info, context);
        }
        #endregion
        #region clone
        //This method returns a cloned page element.

        public override PageElement Clone()
        {
            // Saving and reloading through XAML makes an independent Rectangle with the same
            // properties. Its Width and Height are NaN, as the original's were set in the
            // constructor, so the new element is unsized until DuplicateMenuItem_Click sets the
            // size. Type is worked out again from the current modes.
            string strXaml = System.Windows.Markup.XamlWriter.Save(rectangle);
            XmlTextReader xReader = new XmlTextReader(new StringReader(strXaml));
            Rectangle newE = (Rectangle)System.Windows.Markup.XamlReader.Load(xReader);
            RectanglePageElement newR = new RectanglePageElement(this.PageComposite, newE);

            return newR;
        }
        #endregion
    }

    # region thing
    [ValueConversion(typeof(int), typeof(Object))]
    public class TypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Works for values that implement IConvertible, using the current culture: an int 5
            // bound to a string target becomes "5", and other values make ChangeType throw.
            object result = System.Convert.ChangeType(value, targetType);
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = System.Convert.ChangeType(value, targetType);
            return result;
        }
    }
    #endregion thing
}
