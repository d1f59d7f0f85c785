/*
 * Draws resize handles and a thin outline over a PageElement on a Canvas, and resizes the element
 * when a handle is dragged. The constructor builds the outline and four corner thumbs, plus four
 * edge thumbs unless the aspect ratio is preserved. All of them sit in visualChildren, which the
 * two visual-child overrides expose to WPF. Each thumb sends DragDelta to HandleResize, which uses
 * the Is* helpers to decide which edges move, clamps the size to the parent and shifts Left or Top
 * for handles on those sides. ArrangeOverride scales the handles and outline against the
 * PageComposite's zoom.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Collage
{
    [Serializable]
    public class ResizingAdorner : Adorner
    {
        /// <summary>
        /// The edge thumbs stay null when preserveAspectRatio is true; a null field never matches a
        /// sender, so the Is* helpers still work.
        /// </summary>
        private Thumb topLeft, topCenter, topRight, middleLeft, middleRight, bottomLeft, bottomCenter, bottomRight;
        private bool preserveAspectRatio;
        private Rectangle borderRectangle;
        /// <summary>
        /// Render order follows insertion order, so children added later draw above earlier ones.
        /// </summary>
        private VisualCollection visualChildren;

        public ResizingAdorner(UIElement adornedElement, bool preserveAspectRatio)
            : base(adornedElement)
        {
            this.preserveAspectRatio = preserveAspectRatio;

            visualChildren = new VisualCollection(this);
            // Built before the thumbs, so the outline is added first and the thumbs draw on top of
            // it.
            BuildBorderRectangle(ref borderRectangle);

            BuildAdornerCorner(ref topLeft, Cursors.SizeNWSE);
            BuildAdornerCorner(ref topRight, Cursors.SizeNESW);
            BuildAdornerCorner(ref bottomLeft, Cursors.SizeNESW);
            BuildAdornerCorner(ref bottomRight, Cursors.SizeNWSE);

            topLeft.DragDelta += HandleResize;
            topRight.DragDelta += HandleResize;
            bottomLeft.DragDelta += HandleResize;
            bottomRight.DragDelta += HandleResize;

            // With a fixed ratio only corners are offered, because an edge handle would change
            // just one dimension.
            if (!preserveAspectRatio)
            {
                BuildAdornerCorner(ref topCenter, Cursors.SizeNS);
                BuildAdornerCorner(ref middleLeft, Cursors.SizeWE);
                BuildAdornerCorner(ref middleRight, Cursors.SizeWE);
                BuildAdornerCorner(ref bottomCenter, Cursors.SizeNS);

                topCenter.DragDelta += HandleResize;
                middleLeft.DragDelta += HandleResize;
                middleRight.DragDelta += HandleResize;
                bottomCenter.DragDelta += HandleResize;
            }
        }

        /// <summary>
        /// Width changes by HorizontalChange for right handles and by its negative otherwise, and
        /// height does the same for bottom handles. Example: dragging a left handle by −10 on a
        /// 100-wide element gives width 110, and Left moves by −10 so the right edge stays in
        /// place.
        /// </summary>
        void HandleResize(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement adornedElement = AdornedElement as FrameworkElement;
            Thumb thumb = sender as Thumb;

            if (adornedElement == null || thumb == null)
                return;

            FrameworkElement parentElement = adornedElement.Parent as FrameworkElement;

            // The arithmetic below reads Width and Height, so auto (NaN) sizes must first be
            // replaced by real values.
            EnforceSize(adornedElement);

            double initialWidth = adornedElement.Width;
            double initialHeight = adornedElement.Height;

            double width = initialWidth + args.HorizontalChange * (IsRight(thumb) ? 1 : -1);
            double height = initialHeight + args.VerticalChange * (IsBottom(thumb) ? 1 : -1);

            // A drag cannot shrink the element below the size of the handle itself.
            width = Math.Max(width, thumb.DesiredSize.Width);
            height = Math.Max(height, thumb.DesiredSize.Height);

            // Each dimension grows to match the other at the original ratio. Example: 200×100
            // dragged to 220×100 becomes 220×110.
            if (preserveAspectRatio)
            {
                width = Math.Max(width, height * initialWidth / initialHeight);
                height = Math.Max(height, width * initialHeight / initialWidth);
            }

            // A right or bottom handle can extend to the parent's far edge, and a left or top
            // handle can extend to the canvas origin. Example: at Left 350 in a 500-wide parent,
            // the limit for a right handle is 150. The parent must be a FrameworkElement here.
            double maxWidth = IsRight(thumb) ? parentElement.Width - Canvas.GetLeft(adornedElement) : Canvas.GetLeft(adornedElement) + initialWidth;
            double maxHeight = IsBottom(thumb) ? parentElement.Height - Canvas.GetTop(adornedElement) : Canvas.GetTop(adornedElement) + initialHeight;

            // After clamping, the other dimension is recomputed from the original ratio so the
            // shape stays proportional.
            if (width > maxWidth)
            {
                width = maxWidth;
                if (preserveAspectRatio)
                    height = width * initialHeight / initialWidth;
            }

            if (height > maxHeight)
            {
                height = maxHeight;
                if (preserveAspectRatio)
                    width = height * initialWidth / initialHeight;
            }

            // Center handles change only the height and middle handles only the width; the other
            // computed value is discarded.
            if(!IsCenter(thumb))
                adornedElement.Width = width;

            if (!IsMiddle(thumb))
                adornedElement.Height = height;

            // Moving Left by the amount of growth keeps the right edge fixed. The new position is
            // also copied into the PageElement's left field, so the adorned element must be a
            // PageElement.
            if (IsLeft(thumb))
            {
                Canvas.SetLeft(adornedElement, Canvas.GetLeft(adornedElement) - (width - initialWidth));
                ((PageElement)adornedElement).left = Canvas.GetLeft(adornedElement);
            }

            // Same for the top edge, so the bottom edge stays fixed.
            if (IsTop(thumb))
            {
                Canvas.SetTop(adornedElement, Canvas.GetTop(adornedElement) - (height - initialHeight));
                ((PageElement)adornedElement).top = Canvas.GetTop(adornedElement);
            }
        }

        /// <summary>
        /// Creates a thumb only when the element has a PageComposite and the field is still null,
        /// so repeat calls do not add duplicates. ArrangeOverride replaces the initial size of 8
        /// divided by ScaleX squared.
        /// </summary>
        void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            if (((PageElement)AdornedElement).PageComposite != null)
            {
                if (cornerThumb != null) return;

                cornerThumb = new Thumb();
                cornerThumb.Cursor = customizedCursor;

                if (((PageElement)AdornedElement).PageComposite.ScaleTransform!=null)
                {
                    cornerThumb.Height=cornerThumb.Width=8 / Math.Pow(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX, 2);
                }
                cornerThumb.Opacity = 0.4;
                cornerThumb.Background = new SolidColorBrush(Colors.DarkBlue);
                visualChildren.Add(cornerThumb);
            }
        }

        void BuildBorderRectangle(ref Rectangle borderRectangle)
        {
            borderRectangle = new Rectangle();
            borderRectangle.Stroke = Brushes.Blue;
            borderRectangle.StrokeThickness = 1.0;
            borderRectangle.Opacity = 0.4;
            visualChildren.Add(borderRectangle);
        }

        /// <summary>
        /// Uses Double.Equals because NaN == NaN is false while NaN.Equals(NaN) is true. It also
        /// caps the maximum size at the parent's current actual size.
        /// </summary>
        void EnforceSize(FrameworkElement adornedElement)
        {
            if (adornedElement.Width.Equals(Double.NaN))
                adornedElement.Width = adornedElement.DesiredSize.Width;

            if (adornedElement.Height.Equals(Double.NaN))
                adornedElement.Height = adornedElement.DesiredSize.Height;

            FrameworkElement parent = adornedElement.Parent as FrameworkElement;
            if (parent != null)
            {
                adornedElement.MaxHeight = parent.ActualHeight;
                adornedElement.MaxWidth = parent.ActualWidth;
            }
        }

        /// <summary>
        /// Classifies a handle by field identity. Each helper names one row or column, so a corner
        /// matches both a row helper and a column helper.
        /// </summary>
        bool IsLeft(Thumb thumb)
        {
            return thumb == topLeft || thumb == middleLeft || thumb == bottomLeft;
        }

        bool IsCenter(Thumb thumb)
        {
            return thumb == topCenter || thumb == bottomCenter;
        }

        bool IsRight(Thumb thumb)
        {
            return thumb == topRight || thumb == middleRight || thumb == bottomRight;
        }

        bool IsTop(Thumb thumb)
        {
            return thumb == topLeft || thumb == topCenter || thumb == topRight;
        }

        bool IsMiddle(Thumb thumb)
        {
            return thumb == middleLeft || thumb == middleRight;
        }

        bool IsBottom(Thumb thumb)
        {
            return thumb == bottomLeft || thumb == bottomCenter || thumb == bottomRight;
        }

        /// <summary>
        /// Thumb sides are 24 divided by the square root of the scale, e.g. 12 at scale 4, so the
        /// handles shrink in canvas units as the page is zoomed in.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double desiredWidth = AdornedElement.DesiredSize.Width;
            double desiredHeight = AdornedElement.DesiredSize.Height;

            double adornerWidth = 40;
            double adornerHeight = 40;

            double width;
            if (((PageElement)AdornedElement).PageComposite != null)
            {
                topLeft.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                topLeft.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                topRight.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                topRight.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                bottomLeft.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                bottomLeft.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                bottomRight.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                bottomRight.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);

                // Each slot is 40×40 and centred on its anchor point, so half of each handle lies
                // outside the element's edge.
                topLeft.Arrange(new Rect(-adornerWidth / 2, -adornerHeight / 2, adornerWidth, adornerHeight));
                topRight.Arrange(new Rect(desiredWidth - adornerWidth / 2, -adornerHeight / 2, adornerWidth, adornerHeight));
                bottomLeft.Arrange(new Rect(-adornerWidth / 2, desiredHeight - adornerHeight / 2, adornerWidth, adornerHeight));
                bottomRight.Arrange(new Rect(desiredWidth - adornerWidth / 2, desiredHeight - adornerHeight / 2, adornerWidth, adornerHeight));

                if (!preserveAspectRatio)
                {
                    topCenter.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                    topCenter.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                    middleLeft.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                    middleLeft.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                    middleRight.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                    middleRight.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);
                    bottomCenter.Width = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX);
                    bottomCenter.Height = 24 / Math.Sqrt(((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleY);

                    topCenter.Arrange(new Rect(desiredWidth / 2 - adornerWidth / 2, -adornerHeight / 2, adornerWidth, adornerHeight));
                    middleLeft.Arrange(new Rect(-adornerWidth / 2, desiredHeight / 2 - adornerHeight / 2, adornerWidth, adornerHeight));
                    middleRight.Arrange(new Rect(desiredWidth - adornerWidth / 2, desiredHeight / 2 - adornerHeight / 2, adornerWidth, adornerHeight));
                    bottomCenter.Arrange(new Rect(desiredWidth / 2 - adornerWidth / 2, desiredHeight - adornerHeight / 2, adornerWidth, adornerHeight));
                }

                // The outline is pushed out by one stroke width in unscaled units, 0.5 at ScaleX
                // 2, so it surrounds the element without covering it.
                width = borderRectangle.StrokeThickness / ((PageElement)AdornedElement).PageComposite.ScaleTransform.ScaleX;
                borderRectangle.Arrange(new Rect(-width, -width, desiredWidth + 2 * width, desiredHeight + 2 * width));
            }

            // The adorner reports the size it was given; its children were positioned explicitly
            // above.
            return finalSize;
        }

        /// <summary>
        /// Together with GetVisualChild, this lets WPF find the thumbs and outline for layout,
        /// rendering and input.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visualChildren.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }
    }
}
