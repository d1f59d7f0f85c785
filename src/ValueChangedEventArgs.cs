using System;
using System.Windows.Media;


namespace Collage
{
    /// <summary>
    /// Contains information for an value-changed event.
    /// </summary>
    public abstract class ValueChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets or sets the old value of the element.
        /// </summary>
        public T OldValue { get; protected set; }

        /// <summary>
        /// Gets or sets the new value of the element.
        /// </summary>
        public T NewValue { get; protected set; }

        /// <summary>
        /// Creates a new instance fo the ValueChangedEventArgs class.
        /// </summary>
        /// <param name="oldValue">The old value of the element.</param>
        /// <param name="newValue">The new value of the element.</param>
        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            // Both values are stored as given; no check is made that they differ.
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }

    /// <summary>
    /// Contains information for a page-composite-changed event.
    /// </summary>
    public class PageCompositeChangedEventArgs : ValueChangedEventArgs<PageComposite>
    {
        /// <summary>
        /// Creates a new instance fo the PageCompositeChangedEventArgs class.
        /// </summary>
        /// <param name="oldValue">The old value of the element.</param>
        /// <param name="newValue">The new value of the element.</param>
        public PageCompositeChangedEventArgs(PageComposite oldValue, PageComposite newValue)
            : base(oldValue, newValue)
        {
        }
    }

    /// <summary>
    /// Contains information for a page-element-changed event.
    /// </summary>
    public class PageElementChangedEventArgs : ValueChangedEventArgs<PageElement>
    {
        /// <summary>
        /// Creates a new instance fo the PageElementChangedEventArgs class.
        /// </summary>
        /// <param name="oldValue">The old value of the element.</param>
        /// <param name="newValue">The new value of the element.</param>
        public PageElementChangedEventArgs(PageElement oldValue, PageElement newValue)
            : base(oldValue, newValue)
        {
        }
    }

    /// <summary>
    /// Contains information for a color-changed event.
    /// </summary>
    public class ColorChangedEventArgs : ValueChangedEventArgs<Color>

    {
        /// <summary>
        /// Creates a new instance fo the ColorChangedEventArgs class.
        /// </summary>
        /// <param name="oldValue">The old value of the element.</param>
        /// <param name="newValue">The new value of the element.</param>
        public ColorChangedEventArgs(Color oldValue, Color newValue)
            : base(oldValue, newValue)
        {
        }
    }
}
