using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Collage
{
    /// <summary>
    /// The base of animations of a GridLength property (a grid column's width): the animation
    /// system asks GetCurrentValue at each tick, which hands over to GetCurrentValueCore.
    /// </summary>
    public abstract class GridLengthAnimationBase : AnimationTimeline
    {
        public override Type TargetPropertyType
        {
            get { return typeof(GridLength); }
        }

        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            return GetCurrentValueCore((GridLength)defaultOriginValue, (GridLength)defaultDestinationValue, animationClock);
        }

        protected abstract object GetCurrentValueCore(GridLength defaultOriginValue, GridLength defaultDestinationValue, AnimationClock animationClock);
    }
}
