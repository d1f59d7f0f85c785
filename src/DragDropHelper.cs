using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Collage
{
    /// <summary>
    /// Moves a page element on its page canvas by dragging it with the left button. The drag
    /// starts once the mouse has moved past the system's drag distance, so a plain click still
    /// selects the element and a double click still reaches it.
    /// </summary>
    public class DragDropHelper
    {
        private readonly PageElement pageElement;
        private Point startPoint;
        private double startLeft, startTop;
        private bool pressed, dragging;

        public DragDropHelper(PageElement pageElement)
        {
            this.pageElement = pageElement;
            pageElement.PreviewMouseLeftButtonDown += PageElement_PreviewMouseLeftButtonDown;
            pageElement.PreviewMouseMove += PageElement_PreviewMouseMove;
            pageElement.PreviewMouseLeftButtonUp += PageElement_PreviewMouseLeftButtonUp;
            pageElement.LostMouseCapture += delegate { pressed = dragging = false; };
        }

        private Canvas Canvas
        {
            get { return pageElement.Parent as Canvas; }
        }

        private void PageElement_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The eraser works on the ink under the element, the pressed page thumbnail is dropped
            // on it, and a text box opened for editing (focusable) selects its text: none moves it.
            TextBoxPageElement textElement = pageElement as TextBoxPageElement;
            if (Canvas == null || ThumbnailPanel.isPressed || (textElement != null && textElement.textBox.Focusable)
                || MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
                return;
            pressed = true;
            startPoint = e.GetPosition(Canvas);
            startLeft = Canvas.GetLeft(pageElement);
            startTop = Canvas.GetTop(pageElement);
            if (double.IsNaN(startLeft)) startLeft = 0;
            if (double.IsNaN(startTop)) startTop = 0;
        }

        private void PageElement_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!pressed || e.LeftButton != MouseButtonState.Pressed || Canvas == null)
                return;
            Vector offset = e.GetPosition(Canvas) - startPoint;
            if (!dragging)
            {
                if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
                    return;
                dragging = true;
                pageElement.CaptureMouse();
            }
            Canvas.SetLeft(pageElement, startLeft + offset.X);
            Canvas.SetTop(pageElement, startTop + offset.Y);
            e.Handled = true;
        }

        private void PageElement_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (dragging)
            {
                // left and top are what DeckIO saves of the element's place.
                pageElement.left = Canvas.GetLeft(pageElement);
                pageElement.top = Canvas.GetTop(pageElement);
                pageElement.right = pageElement.left + pageElement.ActualWidth;
                pageElement.bottom = pageElement.top + pageElement.ActualHeight;
                MainWindow.Current.deckbuilder.isDirty = true;
                e.Handled = true;
            }
            pressed = dragging = false;
            if (pageElement.IsMouseCaptured)
                pageElement.ReleaseMouseCapture();
        }
    }
}
