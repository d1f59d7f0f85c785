using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace collage
{
    /// <summary>
    /// Picture
    /// 
    /// This is the class of the image pasted in a collage. It contains all the informations about
    /// an image and its rendering/position/decoration in a collage.
    /// </summary>
    public class Picture
    {
        # region members

        /// <summary>
        /// Full path; it is reread from disk every time the preview is recomputed.
        /// </summary>
        public string fileName;		// full path of file
        public string shortFileName;	// file name with no path information
        public Border border;		// pointer to the border object (defines decoration, type, etc)
        public string legend;		// caption from IPTC information of the file

        public bool hasShadow;		// true is an automatic shadow is painted to the picture
        public bool hasReflexion;	// true is the picture has a mirroring table reflexion
        public bool hasGloss;		// true is the picture has a glossy white surface on it
        public bool hasPaperClip;	// true is the picture is stuck with a paper clip
        public bool hasScotch;		// true is the picture is stuck with a scotch

        public float scaleFactor;	// zoom factor of the picture
        public int origWidth;		// picture width in the file
        public int origHeight;		// picture height in the file
        public Bitmap preview;		// preview of the picture in the collage
        public Bitmap reflexion;	// fake picture mirroring table reflexion
        public Image thumbnail;		// smaller image of the picture when mouse is pressed
        public int prevWidth;		// width of the preview picture
        public int prevHeight;		// height of the preview picture
        public int posX;		// horizontal position of the picture in the collage
        public int posY;		// vertical position of the picture in the collage
        public bool hidden;		// true if the picture is hidden when the user changes its internal caption

        public float rotation;		// rotation of the picture in degrees
        public float shearX;		// horizontal shearing of the picture
        public float shearY;		// vertical shearing of the picture

        public Rectangle clipBounds;	// clipping region
        public Region region;		// area of the control in the collage
        public PointF[] points;		// coordinates of the four corners of the picture once displayed

        #endregion

        #region read INI file

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath
        );

        #endregion

        /// <summary>
        /// Picture constructor
        /// </summary>
        public Picture (string fn, int x, int y, float rot, float scale, float shX, float shY, Border bord, bool shad, bool refl)
        {
            fileName = fn;
            shortFileName = Path.GetFileName(fileName);
            posX = x;
            posY = y;
            rotation = rot;
            scaleFactor = scale;
            shearX = shX;
            shearY = shY;
            border = bord;
            // Runs an external helper process and waits for it, so construction blocks until it
            // exits.
            legend = readIptcImageCaption (fileName);
            hasShadow = shad;
            hasReflexion = refl;
            hasPaperClip = false;
            hasScotch = false;
            hidden = false;
            points = new PointF[7];
            prevWidth = 0;
            prevHeight = 0;
            // First-time computation resets scaleFactor to 1 and sizes the preview from the
            // border, overriding the scale argument; border must not be null.
            computePreview (true);
        }

        /// <summary>
        /// computePreview
        /// Computes the preview displayed in the collage from the original file
        /// </summary>
        public void computePreview()
        {
            computePreview (false);
        }

        /// <summary>
        /// computePreview
        /// Computes the preview displayed in the collage from the original file
        /// </summary>
        public void computePreview(bool firstTime)
        {
            // read original file
            Image buffer = System.Drawing.Image.FromFile(fileName);

            // get original image size
            rotateImage(buffer, fileName);
            // Read the size only after rotation, so a 90 or 270 degree turn swaps width and
            // height.
            origWidth = buffer.Width;
            origHeight = buffer.Height;
            // The border code builds the new preview, so the old one is released first.
            if (preview != null) preview.Dispose();

            // compute preview image size
            if (firstTime == true)
            {
                thumbnail = buffer.GetThumbnailImage(50, 50, null, new IntPtr());
                clipBounds = new Rectangle(0, 0, buffer.Width, buffer.Height);
                prevWidth = border.szDefaultSize.Width;
                // A default height of -1 keeps the aspect ratio, e.g. width 200 on a 3000x2000
                // file gives 200*2000/3000 = 133 (integer division).
                if (border.szDefaultSize.Height == -1)
                    prevHeight = prevWidth * origHeight / origWidth;
                else
                    prevHeight = border.szDefaultSize.Height;
                scaleFactor = 1.0f;
            }

            // Initialization must run before the preview is computed, and ComputeReflexion below
            // needs that preview.
            border.ppInitializePicture (this, buffer);
            border.ppComputePicturePreview(this, buffer);

            // do we have a reflexion ?
            if (hasReflexion == true)
                ComputeReflexion ();
            else
                if (reflexion != null) reflexion.Dispose();

            // The border code must not keep the buffer, since it is released here.
            buffer.Dispose();
        }

        /// <summary>
        /// rotateImage
        /// Rotates the image depending on the EXIF description
        /// </summary>
        public void rotateImage(Image img, string fileName)
        {
            // Indexed by the EXIF orientation value 1..8; slot 0 is a placeholder.
            RotateFlipType[] orientations = new RotateFlipType[] {
                RotateFlipType.RotateNoneFlipNone,	// value == 0 => ignore
                RotateFlipType.RotateNoneFlipNone,	// value == 1 => rotation 0 flip 0
                RotateFlipType.RotateNoneFlipX,		// value == 2 => rotation 0 flip h
                RotateFlipType.Rotate180FlipNone,	// value == 3 => rotation 180 flip 0
                RotateFlipType.Rotate180FlipX,		// value == 4 => rotation 180 flip h
                RotateFlipType.Rotate90FlipX,		// value == 5 => rotation 90 flip h
                RotateFlipType.Rotate90FlipNone,	// value == 6 => rotation 90 flip 0
                RotateFlipType.Rotate270FlipX,		// value == 7 => rotation 270 flip h
                RotateFlipType.Rotate270FlipNone
            };	// value == 8 => rotation 270 flip 0

            try
            {
                // Tag 274 is EXIF Orientation. A missing tag or a value above 8 throws, and the
                // image is then left as read. The value is a short of 1..8, so one of its two bytes
                // holds it: libgdiplus gives the bytes in the file's byte order, GDI+ in Intel order.
                byte[] orientation = img.GetPropertyItem (274).Value;
                img.RotateFlip (orientations[orientation[0] | orientation[1]]);
            }
            catch (Exception)
            {
            }

            // look for rotate information in Picasa's INI file
            string strRotation;

            // Picasa rotation is applied after any EXIF rotation, so both can add up.
            if (System.IO.File.Exists(Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar + "picasa.ini") == false)
                return;

            StringBuilder strValue = new StringBuilder(255);
            // The section is the bare file name; an absent key yields the empty default and no
            // rotation.
            GetPrivateProfileString(System.IO.Path.GetFileName(fileName), "rotate", "", strValue, 255,
                Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar + "picasa.ini");
            strRotation = strValue.ToString();
            if (strRotation == "rotate(1)") //90° rotation
                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            else if (strRotation == "rotate(2)") //180° rotation
                img.RotateFlip(RotateFlipType.Rotate180FlipNone);
            else if (strRotation == "rotate(3)") //270° rotation
                img.RotateFlip(RotateFlipType.Rotate270FlipNone);
        }


        /// <summary>
        /// readIptcImageCaption
        /// Reads the IPTC <caption> information that is contained in the file
        /// by running the iptccaption external program
        /// </summary>
        private string readIptcImageCaption(string fileName)
        {
            using Process process = new Process ();
            process.StartInfo.FileName = MainForm.resourcesPath + "iptccaption.exe";
            // Quoting keeps a path with spaces as a single argument.
            process.StartInfo.Arguments = "\"" + fileName + "\"";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();

            // Reading all output before WaitForExit stops a full output pipe from blocking the
            // helper.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Drops the last three characters of the output; output shorter than that gives an
            // empty caption.
            return output.Substring(0, Math.Max (output.Length - 3, 0));
        }

        /// <summary>
        /// ComputeReflexion
        /// Computes the reflexion bitmap from the picture preview
        /// </summary>
        public unsafe void ComputeReflexion ()
        {
            if (reflexion != null) reflexion.Dispose();
            // Needs preview already computed; the copy is flipped upside down below.
            reflexion = (Bitmap) preview.Clone ();
            reflexion.RotateFlip (RotateFlipType.Rotate180FlipX);
            System.Drawing.Imaging.BitmapData bmpData = reflexion.LockBits(new Rectangle(0, 0, reflexion.Width, reflexion.Height),
                                                                            System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            byte* ptr = (byte*)bmpData.Scan0;
            // Bytes of row padding to skip when the stride exceeds the row width.
            int step = bmpData.Stride - reflexion.Width * 4;
            int w = reflexion.Width;
            for (int y = 0, h = reflexion.Height; y < h; y ++)
            {
                for (int x = 0; x < w; x ++)
                {
                    // Byte 3 of each 32bpp ARGB pixel is alpha. The factor fades from 128/255 at
                    // the top toward 16/255, e.g. opaque 255 becomes 128 on row 0 and 72 halfway
                    // down.
                    ptr[3] = (byte)(ptr[3] * (128 - 112 * y / h) / 255);
                    ptr += 4;
                }
                ptr += step;
            }
            reflexion.UnlockBits(bmpData);
        }
    }
}
