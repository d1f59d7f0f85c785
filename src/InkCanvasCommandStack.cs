using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows;

namespace Collage
{
    /// <summary>
    /// Set of undo/redo operations for an ink canvas.
    /// </summary>
    public class InkCanvasCommandStack
    {
        private InkCanvas inkCanvas;
        private Stack<InkCanvasCommandItem> undoStack;
        private Stack<InkCanvasCommandItem> redoStack;
        private bool disableChangeTracking;
        private Canvas pageElementCanvas;
        private int editingOperationCount;

        /// <summary>
        /// The ink canvas whose operations are managed by this object.
        /// </summary>
        public InkCanvas InkCanvas {
            get { return inkCanvas; }
            private set { inkCanvas = value; }
        }

        /// <summary>
        /// The strokes associated with Ink Canvas.
        /// </summary>
        public StrokeCollection StrokeCollection {
            get { return (InkCanvas == null ? null : InkCanvas.Strokes); }
        }

        /// <summary>
        /// Undo operations.
        /// </summary>
        public Stack<InkCanvasCommandItem> UndoStack {
            get { return undoStack; }
            private set { undoStack = value; }
        }

        /// <summary>
        /// Redo operations.
        /// </summary>
        public Stack<InkCanvasCommandItem> RedoStack {
            get { return redoStack; }
            private set { redoStack = value; }
        }

        /// <summary>
        /// True if changes to the ink canvas's content should not be tracked.
        /// </summary>
        public bool DisableChangeTracking {
            get { return disableChangeTracking; }
            private set { disableChangeTracking = value; }
        }

        /// <summary>
        /// The canvas containing the page elements of the current page.
        /// </summary>
        public Canvas PageElementCanvas {
            get { return pageElementCanvas; }
            protected set { pageElementCanvas = value; }
        }

        ///<Summary>
        /// Can undo.
        ///</Summary>
        public bool CanUndo
        {
            get { return (UndoStack.Count > 0); }
        }

        ///<Summary>
        /// Can redo.
        ///</Summary>
        public bool CanRedo
        {
            get { return (RedoStack.Count > 0); }
        }

        ///<Summary>
        /// Counts the number of editing (mouse down/mouse up) operations since
        /// the creation of this object.
        ///</Summary>
        public int EditingOperationCount {
            get { return editingOperationCount; }
            private set { editingOperationCount = value; }
        }

        /// <summary>
        /// Constructs an InkCanvasCommandStack for the given ink canvas.
        /// </summary>
        /// <param name="inkCanvas">The ink canvas.</param>
        public InkCanvasCommandStack(InkCanvas inkCanvas)
        {
            // Every member assumes a non-null ink canvas, since the constructor subscribes to its
            // events right away.
            if (inkCanvas == null)
                throw new ArgumentNullException("inkCanvas");

            // initialize command stacks
            InkCanvas = inkCanvas;
            UndoStack = new Stack<InkCanvasCommandItem>();
            RedoStack = new Stack<InkCanvasCommandItem>();
            // monitor ink canvas for stroke changes
            InkCanvas.Strokes.StrokesChanged += Strokes_StrokesChanged;
            InkCanvas.SelectionMoving += InkCanvas_SelectionMovingOrResizing;
            InkCanvas.SelectionResizing += InkCanvas_SelectionMovingOrResizing;
            InkCanvas.MouseUp += InkCanvas_MouseUp;

            // set defaults
            DisableChangeTracking = false;
            EditingOperationCount = 0;
        }

        /// <summary>
        /// Undoes the last operation (throws InvalidOperationException if the operation stack is empty).
        /// </summary>
        public void Undo()
        {
            if (!CanUndo)
                throw new InvalidOperationException("No actions to undo.");
            InkCanvasCommandItem commandItem = UndoStack.Pop();
            // Undoing changes the strokes, which raises StrokesChanged; tracking is switched off
            // so that change does not land on the undo stack and clear the redo stack.
            DisableChangeTracking = true;
            try
            {
                commandItem.Undo();
                // The item is pushed only after its Undo succeeds; if Undo throws, the item has
                // already been popped and is dropped from both stacks.
                RedoStack.Push(commandItem);
                // The global stack of the viewer under the mouse records the step, falling back to
                // the primary viewer otherwise.
                if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Push(1);
                else
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.RedoGlobalStack.Push(1);
            }
            finally
            {
                // Reset in finally so a failed undo does not leave tracking switched off for good.
                DisableChangeTracking = false;
            }
        }

        /// <summary>
        /// Redoes the last operation (throws InvalidOperationException if the operation stack is empty).
        /// </summary>
        public void Redo()
        {
            if (!CanRedo)
                throw new InvalidOperationException("No actions to redo.");
            InkCanvasCommandItem commandItem = RedoStack.Pop();
            DisableChangeTracking = true;
            try
            {
                commandItem.Redo();
                // Mirrors Undo: the item goes back onto the undo stack only after Redo succeeds.
                UndoStack.Push(commandItem);
                if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Push(1);
                else
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Push(1);
            }
            finally
            {
                DisableChangeTracking = false;
            }
        }

        // adds a command stack item for an action that could be undone/redone.
        public void Add(InkCanvasCommandItem commandItem)
        {
            if (commandItem == null)
                throw new ArgumentNullException("commandItem");
            // Calls made while Undo or Redo are replaying are ignored so replayed changes are not
            // recorded again.
            if (DisableChangeTracking)
                return;

            // Merge lets items from the same mouse-down-to-mouse-up operation collapse into one
            // undo step; only an unmerged item adds a global stack entry.
            bool merged = false;
            // merge the action with the previous one, if possible
            if (UndoStack.Count > 0)
            {
                // get the topmost item on the stack
                InkCanvasCommandItem topCommand = UndoStack.Peek();
                // try to merge the new command with the top one
                merged = topCommand.Merge(commandItem);
            }
            // if the new command could not be merged with the command stack
            // then push the command item onto the stack
            if (!merged)
            {
                UndoStack.Push(commandItem);
                if (MainWindow.Current.SecondaryPageViewer.IsMouseOver)
                    MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Push(1);
                else
                    MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.UndoGlobalStack.Push(1);
            }
            // can't redo since the new command created an alternate time-line
            RedoStack.Clear();
        }

        #region event handlers
        public void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            // The added and removed strokes are copied into new collections, so the command item
            // keeps its own snapshot.
            StrokeCollection added = new StrokeCollection(e.Added);
            StrokeCollection removed = new StrokeCollection(e.Removed);

            // EditingOperationCount groups all changes made between one mouse-down and mouse-up
            // into one mergeable unit.
            InkCanvasCommandItem commandItem = new StrokesAddedOrRemovedCommandItem(this, InkCanvas.EditingMode,
            added, removed, EditingOperationCount);
            Add(commandItem);
        }
        #endregion //event handlers

        public void InkCanvas_SelectionMovingOrResizing(object sender, InkCanvasSelectionEditingEventArgs e)
        {
            InkCanvasCommandItem commandItem = new SelectionMovedOrResizedCommandItem(this, InkCanvas.GetSelectedStrokes(),
            e.NewRectangle, e.OldRectangle, EditingOperationCount);
            Add(commandItem);
        }

        // eventhandler: when mouse up, it adds a log entry
        public void InkCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // increment the counter that is used to group mouse-down-to-mouse-up operations
            EditingOperationCount += 1;
            // Each viewer's thumbnail is marked stale because the edit could be on either one.
            if (MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite != null)
                MainWindow.Current.PrimaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;
            if (MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite != null)
                MainWindow.Current.SecondaryPageViewer.DisplayedPageComposite.updatedThumbnail = false;

            // Logger output for ink-stroke adding:
            string strDate;
            string ColorSelected;
            string OutputString;
            // One mouse-up writes at most one log line; freeform inking is checked first, so the
            // eraser line is written only when neither viewer is inking.
            if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking ||
                MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.FreeformInking)
            {
                strDate = System.DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                ColorSelected = InkCanvas.DefaultDrawingAttributes.Color.ToString();
                OutputString = strDate + " - " + "InkStroke Added: " + ColorSelected;
                MainWindow.Logger.NInkStroke++;
                MainWindow.Logger.LogStream.WriteLine(OutputString);
            }

            // Logger output for eraser usage:
            else if (MainWindow.Current.PrimaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser
                || MainWindow.Current.SecondaryPageViewer.ModeSelector.CurrentMode == CanvasInteractionMode.RectangleEraser)
            {
                strDate = System.DateTime.Now.ToString("yyyy/MM/dd-HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                OutputString = strDate + " - " + "Eraser Used";
                MainWindow.Logger.NEraser++;
                MainWindow.Logger.LogStream.WriteLine(OutputString);
            }
        }
    }
}
