namespace Collage
{
    /// <summary>
    /// What a drag on a page does. None is the hand tool. ModeSpacingConverter shows the names
    /// split at their capitals.
    /// </summary>
    public enum CanvasInteractionMode
    {
        None,
        RectangleSelection,
        RectangleDrawing,
        FreeformInking,
        RectangleEraser,
        TextInput,
        Hyperlinking,
        WordSelection
    }
}
