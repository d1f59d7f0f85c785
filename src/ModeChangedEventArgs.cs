namespace Collage
{
    /// <summary>
    /// This class provides a container for event arguments used to indicate a new interaction mode.
    /// </summary>
    public class ModeChangedEventArgs:ValueChangedEventArgs<CanvasInteractionMode>
    {

        // Constructor
        public ModeChangedEventArgs(CanvasInteractionMode oldValue,CanvasInteractionMode newValue) : base(oldValue,newValue)
        {
        }

    }//End of ModeChangedEventArgs
}//End of namespace
