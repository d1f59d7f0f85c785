/*
 * Wraps a media clip as a page element. The constructor builds a manually controlled MediaElement
 * for the given source and adds it as a child. The first render pauses the clip, sets the volume,
 * and plays it only if it has both audio and video. Two sliders track the playback position in
 * milliseconds. Code that moves a slider itself raises that slider's ignore flag first, so the
 * value-changed handler does not seek. Only the source is serialized, and a clone is rebuilt from
 * that source alone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Data;
using System.Windows.Media.Effects;
using System.Runtime.Serialization;

namespace Collage
{
    [Serializable]
    public class MediaPageElement : PageElement
    {
        /// <summary>
        /// Manual loaded and unloaded behaviour means the clip plays, pauses and stops only on
        /// explicit Play, Pause or Stop calls, not when the element enters or leaves the visual
        /// tree.
        /// </summary>
        public System.Windows.Controls.MediaElement mediaElement { get; protected set; }
        /// <summary>
        /// Kept apart from the MediaElement's Source because it is the only value GetObjectData
        /// writes and the one Clone rebuilds from.
        /// </summary>
        public System.Uri mediaSource { get; protected set; }
        public System.Windows.Threading.DispatcherTimer MediaElementProgressDispatcherTimer { get; protected set; }
        /// <summary>
        /// While true, Progressmedia_Click does nothing. This lets code write the current position
        /// into slider2 without seeking the media to that same position.
        /// </summary>
        public bool MediaElementIgnoreProgressSliderValueChanges { get; protected set; }

        /// <summary>
        /// Read by Volumemedia_Click as the volume to apply to the media.
        /// </summary>
        public Slider slider1 = new Slider();
        /// <summary>
        /// Playback position in milliseconds. Playmedia_Click sets its Maximum to the clip length.
        /// </summary>
        public Slider slider2 = new Slider();
        /// <summary>
        /// Set by the first OnRender, so the set-up there runs once per instance.
        /// </summary>
        private bool rendered;
        public MediaPageElement(PageComposite pageComposite, System.Uri mediaSource)
            : base(pageComposite)
        {
            this.mediaElement = new MediaElement();
            this.mediaElement.BeginInit();

            this.mediaElement.LoadedBehavior = MediaState.Manual;
            this.mediaElement.UnloadedBehavior = MediaState.Manual;
            this.mediaElement.ScrubbingEnabled = true;
            this.mediaElement.Source = mediaSource;
            this.mediaSource = mediaSource;

            this.mediaElement.EndInit();
            this.AddChild(this.mediaElement);

            this.ResizingAdorner = new ResizingAdorner(this, true);
            // Ticks every 500 ms while running and copies the media position into ProgressSlider.
            // The constructor does not start it.
            this.ProgressDispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            this.ProgressDispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            this.ProgressDispatcherTimer.Tick += new EventHandler(ProgressDispatcherTimer_Tick);
            pageComposite.updatecheck = true;

        }
        
        public MediaPageElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the source under the same key GetObjectData writes, so the two key strings
            // must stay identical.
            this.mediaSource = (Uri)info.GetValue("this.mediaSource", typeof(Uri));
            base.GetObjectData(info, context);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The media is set up on the first render only; later renders (a resize, a layout
            // pass) leave its volume, playback and timers as they are.
            if (this.rendered)
                return;
            this.rendered = true;
               VolumeSlider.Value = 0.5;
               // Pausing first fixes the position, so both sliders below get the same millisecond
               // value and the stopped timers cannot move it.
               mediaElement.Pause();
            ProgressDispatcherTimer.Stop();
            if (this.MediaElementProgressDispatcherTimer != null)
            {
                this.MediaElementProgressDispatcherTimer.Stop();
            }

            this.MediaElementIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = mediaElement.Position.TotalMilliseconds;
            this.MediaElementIgnoreProgressSliderValueChanges = false;

            // Playback starts on the first render only when the media has both audio and video.
            if (mediaElement.HasAudio && mediaElement.HasVideo)
            {
                mediaElement.Play();
            }

            // Same pattern for the base class's ProgressSlider with its own ignore flag. The
            // position is read after any Play call above.
            this.IgnoreProgressSliderValueChanges = true;
            this.ProgressSlider.Value = mediaElement.Position.TotalMilliseconds;
            this.IgnoreProgressSliderValueChanges = false;
        }

        public void Play_click()
        {
            this.mediaElement.Play();
        }

        public override PageElement Clone()
        {
            // Goes through the public constructor, so the copy shares the page composite and
            // source but gets its own MediaElement, timer and first-render set-up. Position and
            // volume are not carried over.
            MediaPageElement ResultMediaPageElement = new MediaPageElement(this.PageComposite, this.mediaSource);

            return ResultMediaPageElement;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes only the source.
            info.AddValue("this.mediaSource", this.mediaSource);
        }


        private void ProgressDispatcherTimer_Tick(object sender, EventArgs e)
        {
            this.IgnoreProgressSliderValueChanges = true;
            this.ProgressSlider.Value = mediaElement.Position.TotalMilliseconds;
            this.IgnoreProgressSliderValueChanges = false;
        }
                #region Icons

        /// <summary>
        /// Starts playback and sizes slider2 to the clip length; a 90 s clip gives a Maximum of
        /// 90000. NaturalDuration holds a TimeSpan only once the media has opened, so this relies
        /// on that.
        /// </summary>
        private void Playmedia_Click(object sender, RoutedEventArgs e)
        {
                        this.mediaElement.Play();
           slider2.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalMilliseconds;
            MediaElementProgressDispatcherTimer.Start();
        }


        private void Stopmedia_Click(object sender, RoutedEventArgs e)
        {
            // Stop returns the position to the start, so slider2 is reset to that position with
            // seeking suppressed.
            this.mediaElement.Stop();
            this.mediaElement.Pause();
            this.MediaElementProgressDispatcherTimer.Stop();
            this.MediaElementIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = mediaElement.Position.TotalMilliseconds;
            this.MediaElementIgnoreProgressSliderValueChanges = false;
        }


        private void Pausemedia_Click(object sender, RoutedEventArgs e)
        {
            this.mediaElement.Pause();
            this.MediaElementProgressDispatcherTimer.Stop();
            this.MediaElementIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = mediaElement.Position.TotalMilliseconds;
            this.MediaElementIgnoreProgressSliderValueChanges = false;
        }
        #endregion

        #region Media Controls


        /// <summary>
        /// On each change, binds VolumeSlider's value to the media's Volume and then copies
        /// slider1's value into Volume, so VolumeSlider follows slider1 through the media element.
        /// MediaElement volume runs from 0 to 1.
        /// </summary>
        private void Volumemedia_Click(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Binding binding = new Binding();
            binding.Source = this.mediaElement;
            binding.Path = new PropertyPath(MediaElement.VolumeProperty);
            this.VolumeSlider.SetBinding(Slider.ValueProperty, binding);
            this.mediaElement.Volume = slider1.Value;
        }



        /// <summary>
        /// Handles a user move of slider2. It binds ProgressSlider to slider2 so both show the same
        /// value, then seeks; a slider2 value of 12500 seeks to 12.5 s.
        /// </summary>
        private void Progressmedia_Click(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            if (!this.MediaElementIgnoreProgressSliderValueChanges)
            {
                Binding binding = new Binding();
                // slider2 holds the playback position in milliseconds.
                binding.Source = this.slider2;
                binding.Path = new PropertyPath(Slider.ValueProperty);
                this.ProgressSlider.SetBinding(Slider.ValueProperty, binding);
                this.mediaElement.Position = TimeSpan.FromMilliseconds(slider2.Value);
            }

        }


        /// <summary>
        /// Keeps slider2 in step with playback while MediaElementProgressDispatcherTimer runs.
        /// Playmedia_Click starts that timer and the stop and pause handlers stop it.
        /// </summary>
        private void MediaElementProgressDispatcherTimer_Tick(object sender, EventArgs e)
        {
            this.MediaElementIgnoreProgressSliderValueChanges = true;
            this.slider2.Value = mediaElement.Position.TotalMilliseconds;
            this.MediaElementIgnoreProgressSliderValueChanges = false;
        }

        #endregion

    }
}
