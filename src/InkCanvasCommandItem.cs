/*
 * Abstract base for undoable ink-canvas commands: each item keeps the command stack it was built
 * with and must supply undo, redo and merge behaviour.
 */
namespace Collage
{
    #region Commands

    public abstract class InkCanvasCommandItem
    {
        protected InkCanvasCommandStack CommandStack;

        public abstract void Undo();

        public abstract void Redo();

        public abstract bool Merge(InkCanvasCommandItem commandItem);

        protected InkCanvasCommandItem(InkCanvasCommandStack commandStack)
        {
            CommandStack = commandStack;
        }
    }

    #endregion
}
