using System;
using System.Runtime.Serialization;
using System.Windows;
using Microsoft.Win32;


namespace Collage
{
    /// <summary>
    /// Serializable page whose content comes from an image file; thumbnails and page loading are
    /// delegated to image-specific loaders.
    /// </summary>
    [Serializable]
    public class ImagePageComposite : PageComposite
    {
        public PageComposite pageComposite;

        /// <summary>
        /// Used to create an ImagePageComposite instance with data from an image file.
        /// </summary>
        /// <param name="textDescription">The text description to display for the image page.</param>
        /// <param name="pageSourceUri">The source <see cref="Uri" /> of the image page.</param>
        public static ImagePageComposite Create(string textDescription, Uri pageSourceUri)
        {
            return new ImagePageComposite(textDescription, pageSourceUri);
        }
        

        /// <summary>
        /// Initializes a new instance of the ImagePageComposite class with the specified text description and page source URI.
        /// </summary>
        /// <param name="textDescription">The text description to display for the image page.</param>
        /// <param name="pageSourceUri">The source <see cref="Uri" /> of the image page.</param>
        public ImagePageComposite(string textDescription, Uri pageSourceUri): base(textDescription, pageSourceUri)
        {
            // Passing false to the canvas update right after the base constructor has stored the
            // description and source URI.
            UpdatePageCanvas(false);
        }

        /// <summary>
        /// Initializes a new instance of the ImagePageComposite class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public ImagePageComposite(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Restores the source URI from the same "PageSourceUri" key that GetObjectData writes;
            // the two key strings must stay identical.
            this.PageSourceUri = (Uri)info.GetValue("PageSourceUri", typeof(Uri));
        }

        /// <summary>
        /// Returns a new <see cref="ThumbnailLoader" /> for use in loading thumbnails for the current <see cref="PageComposite" />.
        /// </summary>
        public override ThumbnailLoader CreateThumbnailLoader()
        {
            // Each call returns a new loader bound to this page, so callers own the instance they
            // get.
            return new ImageThumbnailLoader(this);
        }

        /// <summary>
        /// Returns a new <see cref="PageLoader" /> for use in loading the current <see cref="PageComposite" />.
        /// </summary>
        public override PageLoader CreatePageLoader()
        {
            return new ImagePageLoader(this);
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds the URI before the base data, so this key must not clash with any key the base
            // class writes.
            info.AddValue("PageSourceUri", this.PageSourceUri);
            base.GetObjectData(info, context);
        }

        
    }
}
