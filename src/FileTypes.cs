namespace Collage {
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides icons and data structures for commonly opened and saved image and media types.
    /// </summary>
    public static class FileTypes {

        /// <summary>
        /// Representation of BMP images.
        /// </summary>
        public static FileType Bmp = new FileType("BMP \x2014 Bitmap Format Images", // em dash
                                                  "bmp");

        /// <summary>
        /// Representation of JPEG images.
        /// </summary>
        public static FileType Jpeg = new FileType("JPEG \x2014 Joint Photographics Experts Group Format Images", // em dash
                                                   "jpg", "jpeg");

        /// <summary>
        /// Representation of PNG images.
        /// </summary>
        public static FileType Png = new FileType("PNG \x2014 Portable Network Graphics Format Images", // em dash
                                                  "png");

        /// <summary>
        /// Representation of GIF images.
        /// </summary>
        public static FileType Gif = new FileType("GIF \x2014 Graphics Interchange Format Images", // em dash
                                                  "gif");

        /// <summary>
        /// Representation of TIFF images.
        /// </summary>
        public static FileType Tiff = new FileType("TIFF \x2014 Tagged Image File Format Images", // em dash
                                                   "tif", "tiff");

        /// <summary>
        /// Representation of HDP images.
        /// </summary>
        public static FileType Hdp = new FileType("HDP \x2014 HD Photo Format Images", // em dash
                                                  "hdp", "wdp");

        /// <summary>
        /// Representation of ASF audios/videos.
        /// </summary>
        public static FileType Asf = new FileType("ASF \x2014 Advanced Systems Format", // em dash
                                                  "asf");

        /// <summary>
        /// Representation of WM audios/videos.
        /// </summary>
        public static FileType Wm = new FileType("WM \x2014 Windows Media", // em dash
                                                 "wm", "wma", "wmv");

        /// <summary>
        /// Representation of AVI audios/videos.
        /// </summary>
        public static FileType Avi = new FileType("AVI \x2014 Audio Video Interleave", // em dash
                                                  "avi");

        /// <summary>
        /// Representation of MPEG audios/videos.
        /// </summary>
        public static FileType Mpeg = new FileType("MPEG \x2014 Moving Picture Experts Group Format", // em dash
                                                   "mpeg", "mpg", "mp3", "mp4");

        /// <summary>
        /// Representation of Ogg audios/videos.
        /// </summary>
        public static FileType Ogg = new FileType("Ogg \x2014 Ogg Format", // em dash
                                                  "ogg", "ogv", "oga");

        /// <summary>
        /// Representation of WAV audios/videos.
        /// </summary>
        public static FileType Wav = new FileType("WAV \x2014 Waveform Audio Format,", // em dash
                                                  "wav");

        /// <summary>
        /// Representation of FLV audios/videos.
        /// </summary>
        public static FileType Flv = new FileType("FLV \x2014 Flash Video,", // em dash
                                                  "Flv");

        /// <summary>
        /// A collection of all known image file types.
        /// </summary>
        public static IList<FileType> Images = new FileType[] { Bmp,
                                                                Jpeg,
                                                                Png,
                                                                Gif,
                                                                Tiff,
                                                                Hdp };

        /// <summary>
        /// A collection of all known audio/video file types.
        /// </summary>
        public static IList<FileType> VideoAudio = new FileType[] { Asf,
                                                                    Wm,
                                                                    Avi,
                                                                    Mpeg,
                                                                    Ogg,
                                                                    Wav,
                                                                    Flv };

        /// <summary>
        /// A collection of all known media file types.
        /// </summary>
        public static IList<FileType> Media = new List<FileType>(Images.Concat(VideoAudio));

        /// <summary>
        /// A string for filtering to known image file types.
        /// </summary>
        public static string OpenImageFilter = FileType.ConcatenateFilters(FileTypes.Images, true);

        /// <summary>
        /// A string for filtering to known media file types.
        /// </summary>
        public static string OpenMediaFilter = FileType.ConcatenateFilters(FileTypes.Media, true);

        /// <summary>
        /// A string for filtering to known image file types that can be saved.
        /// </summary>
        public static string SaveImageFilter = FileType.ConcatenateFilters(Images, false);

        /// <summary>
        /// The default type that images are saved as.
        /// </summary>
        public static int SaveImageDefaultIndex = FileType.GetFileTypeIndex(Images, "png");

        /// <summary>
        /// Checks whether a given file type extension identifies an image type.
        /// </summary>
        /// <param name="extension">The file type extension to check.</param>
        /// <returns>Whether the file type extension represents an image type.</returns>
        public static bool IsImageExtension(string extension) {
            // Images lists only the six image types, so media extensions such as "mp4" give -1
            // here.
            int i = FileType.GetFileTypeIndex(Images, extension);

            // GetFileTypeIndex reports "not found" as -1, which is the only value treated as
            // non-image.
            return i != -1;
        }
    }
}
