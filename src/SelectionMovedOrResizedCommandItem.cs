using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;


namespace Collage
{
    /// <summary>
    /// Undo and redo of an ink selection that was moved or resized from one rectangle to
    /// another.
    /// </summary>
    public class SelectionMovedOrResizedCommandItem : InkCanvasCommandItem
    {
        private StrokeCollection selection;

        private Rect newRectangle;

        private Rect oldRectangle;

        private int editingOperationCount;


        public SelectionMovedOrResizedCommandItem(
            InkCanvasCommandStack commandStack,
            StrokeCollection selection,
            Rect newRectangle,
            Rect oldRectangle,
            int editingOperationCount)
            : base(commandStack)
        {
            this.selection = selection;
            this.newRectangle = newRectangle;
            this.oldRectangle = oldRectangle;
            this.editingOperationCount = editingOperationCount;
        }


        public override void Undo()
        {
            this.selection.Transform(Map(this.newRectangle, this.oldRectangle), false);
        }


        public override void Redo()
        {
            this.selection.Transform(Map(this.oldRectangle, this.newRectangle), false);
        }


        /// <summary>
        /// Steps of one gesture on the same strokes become one step, from the first rectangle
        /// to the last.
        /// </summary>
        public override bool Merge(InkCanvasCommandItem commandItem)
        {
            SelectionMovedOrResizedCommandItem item = commandItem as SelectionMovedOrResizedCommandItem;
            if (item == null || item.editingOperationCount != this.editingOperationCount || !SameStrokes(item.selection))
            {
                return false;
            }
            this.newRectangle = item.newRectangle;
            return true;
        }


        private bool SameStrokes(StrokeCollection strokes)
        {
            if (strokes.Count != this.selection.Count)
                return false;
            foreach (Stroke stroke in strokes)
                if (!this.selection.Contains(stroke))
                    return false;
            return true;
        }


        /// <summary>
        /// The matrix that takes the rectangle from onto to.
        /// </summary>
        private static Matrix Map(Rect from, Rect to)
        {
            Matrix matrix = Matrix.Identity;
            matrix.Translate(-from.X, -from.Y);
            matrix.Scale(from.Width == 0 ? 1 : to.Width / from.Width, from.Height == 0 ? 1 : to.Height / from.Height);
            matrix.Translate(to.X, to.Y);
            return matrix;
        }
    }
}
