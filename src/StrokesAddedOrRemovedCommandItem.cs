using System;
using System.Windows.Ink;
using System.Windows.Controls;


namespace Collage
{
    /// <summary>
    /// Represents an object that has added or removed strokes, in response to mouse input.
    /// </summary>
    public class StrokesAddedOrRemovedCommandItem : InkCanvasCommandItem
    {
        /// <summary>
        /// The editing mode that created this object.
        /// </summary>
        private InkCanvasEditingMode editingMode;


        /// <summary>
        /// The strokes to add to the stroke collection.
        /// </summary>
        private StrokeCollection addedStrokes;


        /// <summary>
        /// The strokes to remove from the stroke collection.
        /// </summary>
        private StrokeCollection removedStrokes;


        /// <summary>
        /// The number of discrete event calls that were made to eraser or selection logic.
        /// </summary>
        private int editingOperationCount;


        /// <summary>
        /// Gets a value that indicates the editing mode that created this object.
        /// </summary>
        protected InkCanvasEditingMode EditingMode
        {
            get { return this.editingMode; }
            set { this.editingMode = value; }
        }


        /// <summary>
        /// Gets a value that represents the collection of added strokes.
        /// </summary>
        protected StrokeCollection AddedStrokes
        {
            get { return this.addedStrokes; }
            set { this.addedStrokes = value; }
        }


        /// <summary>
        /// Gets a value that represents the collection of removed strokes.
        /// </summary>
        protected StrokeCollection RemovedStrokes
        {
            get { return this.removedStrokes; }
            set { this.removedStrokes = value; }
        }


        /// <summary>
        /// Gets a value that indicates the number of discrete event calls that were made 
        /// to eraser or selection logic.
        /// </summary>
        protected int EditingOperationCount
        {
            get { return this.editingOperationCount; }
            set { this.editingOperationCount = value; }
        }


        /// <summary>
        /// Initializes a new instance of the StrokesAddedOrRemovedCommandItem class.
        /// </summary>
        /// <param name="commandStack">
        /// The command stack that creates this command item.
        /// </param>
        /// <param name="editingMode">
        /// The editing mode that created this object.
        /// </param>
        /// <param name="addedStrokes">
        /// The strokes to add to the stroke collection.
        /// </param>
        /// <param name="removedStrokes">
        /// The strokes to remove from the stroke collection.
        /// </param>
        /// <param name="editingOperationCount">
        /// The number of discrete event calls that were made to eraser or selection logic.
        /// </param>
        public StrokesAddedOrRemovedCommandItem(
            InkCanvasCommandStack commandStack,
            InkCanvasEditingMode editingMode,
            StrokeCollection addedStrokes,
            StrokeCollection removedStrokes,
            int editingOperationCount)
            : base(commandStack)
        {
            this.EditingMode = editingMode;
            this.AddedStrokes = addedStrokes;
            this.RemovedStrokes = removedStrokes;
            this.EditingOperationCount = editingOperationCount;
        }


        /// <summary>
        /// Handles undo actions: removes the added strokes and restores the removed strokes.
        /// </summary>
        public override void Undo()
        {
            // Added strokes come off before removed ones go back, reversing the order Redo applies
            // them.
            this.CommandStack.StrokeCollection.Remove(this.AddedStrokes);
            this.CommandStack.StrokeCollection.Add(this.RemovedStrokes);
        }


        /// <summary>
        /// Handles redo actions: adds the added strokes again and removes the removed strokes.
        /// </summary>
        public override void Redo()
        {
            // Redo re-adds before removing, the mirror of Undo, so a stroke that appears in both
            // collections is handled consistently.
            this.CommandStack.StrokeCollection.Add(this.AddedStrokes);
            this.CommandStack.StrokeCollection.Remove(this.RemovedStrokes);
        }


        /// <summary>
        /// Merges two command items when the editing mode and the editing
        /// operation count of both command items match and both were
        /// created by an erase by point operation.
        /// </summary>
        /// <param name="commandItem">
        /// The command item to merge with the current command item.
        /// </param>
        /// <returns>true if the command items are merged.</returns>
        public override bool Merge(InkCanvasCommandItem commandItem)
        {
            // Only items of this type carry the stroke lists needed to combine; any other item
            // stays a separate undo step.
            if (!(commandItem is StrokesAddedOrRemovedCommandItem))
            {
                return false;
            }
            StrokesAddedOrRemovedCommandItem item = commandItem as StrokesAddedOrRemovedCommandItem;
            // Merging happens only for erase-by-point items from the same operation count, so
            // separate gestures remain separate undo steps.
            if (
                item.EditingMode != this.EditingMode ||
                item.EditingOperationCount != this.EditingOperationCount ||
                item.EditingMode != InkCanvasEditingMode.EraseByPoint)
            {
                return false;
            }
            // A stroke removed by the newer item may be a fragment this item itself produced by
            // splitting a stroke; dropping it from AddedStrokes keeps it out of RemovedStrokes, so
            // Undo never tries to restore a stroke that was never in the canvas to begin with.
            foreach (Stroke stroke in item.RemovedStrokes)
            {
                // If the stroke was added by this command item, drop it from the added strokes;
                // otherwise record it as removed.
                if (this.AddedStrokes.Contains(stroke))
                {
                    // For example, erasing through stroke S yields fragments A and B; a second
                    // pass removing A leaves this item with added {B} and removed {S}.
                    this.AddedStrokes.Remove(stroke);
                }
                else
                {
                    this.RemovedStrokes.Add(stroke);
                }
            }
            // The newer item's surviving fragments join this item, so one Undo removes every
            // fragment and restores the original strokes.
            this.AddedStrokes.Add(item.AddedStrokes);
            // The caller can discard the newer item, since this item now represents both edits.
            return true;
        }
    }
}
