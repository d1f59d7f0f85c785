using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Collage
{
    /// <summary>
    /// Attached properties that let thumbnail list boxes start drags and page viewers accept drops.
    /// </summary>
    internal class ThumbDragDrop
    {


        public static readonly DependencyProperty DragEnabledProperty =
            DependencyProperty.RegisterAttached("DragEnabled", typeof(bool), typeof(ThumbDragDrop),
            new FrameworkPropertyMetadata(OnDragEnabledChanged));


        public static readonly DependencyProperty DropEnabledProperty =
            DependencyProperty.RegisterAttached("DropEnabled", typeof(bool), typeof(ThumbDragDrop),
            new FrameworkPropertyMetadata(OnDropEnabledChanged));

        /// <summary>
        /// The drag state is static, so one drag at a time is tracked across all list boxes.
        /// </summary>
        public static ListBox DragSource = null;
        public static Type DragType = null;
         

        private static object GetObjectDataFromPoint(ListBox source, Point point)
        {
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                // Walks up from the hit element until an item container is found or the list box
                // itself is reached.
                while (data == DependencyProperty.UnsetValue)
                {
                    // Try to get the object value for the selected element
                    data = source.ItemContainerGenerator.ItemFromContainer(element);

                    // If this is NOT the data, then get the element's parent and try again.
                    // Walk up the tree until you find the item, or there's no more tree.
                    if (data == DependencyProperty.UnsetValue)
                        element = VisualTreeHelper.GetParent(element) as UIElement;

                    // If we get to the root and the data still hasn't been found, just bail.
                    if (element == source)
                        return null;
                }

                if (data != DependencyProperty.UnsetValue)
                    return data;
            }
            return null;
        }

        public static void SetDragEnabled(DependencyObject element, bool value)
        {
            element.SetValue(DragEnabledProperty, value);
        }
        public static bool GetDragEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(DragEnabledProperty);
        }
        public static void OnDragEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Setting the property back to false does not remove the handler, and setting true
            // twice adds it twice.
            if ((bool)args.NewValue)
            {
                ListBox source = (ListBox)obj;
                source.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(listbox_PreviewMouseLeftButtonDown);
            }
        }

       // Drop Enabled
        public static void SetDropEnabled(DependencyObject element, bool value)
        {
            element.SetValue(DropEnabledProperty, value);
        }
        public static bool GetDropEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(DropEnabledProperty);
        }
        public static void OnDropEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if ((bool)args.NewValue)
            {
                PageViewer dest = (PageViewer)obj;
                // Drop events only fire once AllowDrop is true.
                dest.AllowDrop = true;
                dest.Drop += new DragEventHandler(pageviewer_Drop);
            }
        }
        
        private static void pageviewer_Drop(object sender, DragEventArgs e)
        {
            // DragType is the type captured when the drag began, so the data is fetched in that
            // same format. The sender is the page viewer: a page dropped on it opens as a picture,
            // as a thumbnail released over a viewer does.
            object data = e.Data.GetData(DragType);
            if (data is PageComposite)
                ThumbnailPanel.OpenPageAsPicture((PageComposite)data);
        }

        private static void listbox_Drop(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(DragType);

            //remove the item from the source listbox
            if(DragType.IsVisible)
                DragSource.Items.Remove(data);

            //add to destination list box
            ((ListBox)sender).Items.Add(data);
        }

        // keep track of the drag source and selected item with static variables
        private static void listbox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragSource = (ListBox)sender;
            object data = GetObjectDataFromPoint(DragSource, e.GetPosition(DragSource));
            if (data != null)
            {
                // The item's runtime type becomes the data format name, which the drop handler
                // reads back.
                DragType = data.GetType();
                //pick up the item
                DragDrop.DoDragDrop(DragSource, data, DragDropEffects.Copy);

            }
        }
    }
}
