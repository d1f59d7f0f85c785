/*
 * Serves as the base for thumbnail loaders: LoadThumbnail puts a placeholder on the page
 * composite, shown at its natural size. Derived loaders call it first and replace the image once
 * their own content is ready.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.XPath;
using System.Windows.Ink;

namespace Collage
{
    public abstract class ThumbnailLoader
    {
        #region Static
        /// <summary>
        /// Loaded once for the type and shared by every loader; ThumbnailLoadingImage can be
        /// overridden to show another picture.
        /// </summary>
        public static readonly BitmapSource ThumbnailLoadingImageSingleton = ImageResources.GetImage("ThumbnailLoadingHS.png");
        #endregion Static

        #region Fields
        private PageComposite pageComposite;
        #endregion Fields

        #region Properties
        public PageComposite PageComposite
        {
            get { return this.pageComposite; }
            protected set { this.pageComposite = value; }
        }

        public virtual BitmapSource ThumbnailLoadingImage
        {
            get { return ThumbnailLoadingImageSingleton; }
        }
        #endregion Properties

        #region Constructors
        protected ThumbnailLoader(PageComposite pageComposite)
        {
            this.PageComposite = pageComposite;
        }
        #endregion Constructors

        #region Methods
        public virtual void LoadThumbnail()
        {
            this.PageComposite.ThumbnailImage = ThumbnailLoadingImage;
            this.PageComposite.ThumbnailImageStretch = Stretch.None;
        }
        #endregion Methods
    }
}
