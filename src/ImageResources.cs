using System;
using System.Windows.Media.Imaging;

namespace Collage
{
    /// <summary>
    /// Provides access to image resources included with the application
    /// </summary>
    public static class ImageResources
    {
        /// <summary>
        /// Base path for the image files
        /// </summary>
        public const string ResourceDirectory = "pack://application:,,,/Resources/";


        /// <summary>
        /// Fetches the resource path
        /// </summary>
        /// <param name="resourceFileName">File name of appropriate image</param>
        /// <returns>Resource path</returns>
        public static string GetPath(string resourceFileName)
        {
            return ResourceDirectory+resourceFileName;
        }


        /// <summary>
        /// Properly fetches the URI of image resource files included with the application
        /// </summary>
        /// <param name="resourceFileName">File name of the image resource</param>
        /// <returns>URI of the image</returns>
        public static Uri GetUri(string resourceFileName)
        {
            // Throws UriFormatException if the combined string is not a valid absolute URI; the
            // one-argument GetImage turns that into a null result.
            return new Uri(GetPath(resourceFileName));            
        }


        /// <summary>
        /// Fetches an image.
        /// </summary>
        /// <param name="resourceFileName">File name of the image resource</param>
        /// <returns>Image. If all else fails returns null.</returns>
        public static BitmapSource GetImage(string resourceFileName)
        {
            // Any failure while building the URI or decoding the image yields null, so callers
            // must check for null rather than catch.
            try
            {
                // By default, freeze the image (makes execution faster for loaded slides)
                return GetImage(resourceFileName, true);
            }
            catch(Exception)
            {
                // If something goes wrong, return null.
                return null;
            }

        }


        /// <summary>
        /// Fetches an image.
        /// </summary>
        /// <param name="resourceFileName">File name of the image resource</param>
        /// <param name="mustFreeze">Determines whether the bitmap will be frozen.
        ///  It will make execution faster for loaded slides.
        /// </param>
        /// <returns>Image</returns>
        public static BitmapSource GetImage(string resourceFileName, bool mustFreeze)
        {
            // Create the bitmap
            BitmapImage image = new BitmapImage();

            // Begin initialization
            image.BeginInit();

            // Set options
            image.CacheOption = BitmapCacheOption.OnLoad;
            // With OnLoad the image is decoded fully during EndInit, so a missing or bad resource
            // throws here instead of later when drawn.
            image.UriSource = ImageResources.GetUri(resourceFileName);

            // Apply settings
            image.EndInit();

            // Freeze for maximum speed, if desired
            if (mustFreeze)
            {
                // A frozen bitmap can be read from threads other than the one that created it but
                // can no longer be modified.
                image.Freeze();
            }

            // When mustFreeze is false the caller receives a mutable image tied to the creating
            // thread.
            return image;
        }


    }
}
