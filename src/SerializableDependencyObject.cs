using System;
using System.Windows;

namespace Collage
{
    /// <summary>
    /// A DependencyObject that the binary formatter may write: DependencyObject itself is not
    /// serializable, so a subclass (PageComposite) writes and reads its own fields through
    /// ISerializable; ReflectionHelper lists such a subclass's fields.
    /// </summary>
    [Serializable]
    public abstract class SerializableDependencyObject : DependencyObject
    {
    }
}
