/*
 * Provides four frame styles for collage pictures, each one static Border pairing an initialize
 * step with a preview step, both called with a Picture and its source image. The initialize step
 * folds the picture's pending scaleFactor into prevWidth and prevHeight, sets clipBounds for the
 * polaroid, then resets scaleFactor to 1. The preview step reads those fields to draw
 * picture.preview, so initialize must run first. Callers get styles through the getters or look
 * them up by iId or sName.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace collage
{
    #region class Border

    public class Border
    {
        #region fields

        public string sName;
        public string sDescription;
        /// <summary>
        /// Key matched by fromId; the four styles use 0 to 3.
        /// </summary>
        public int iId;

        // processed picture size
        public Size szDefaultSize;

        public PictureProcessing ppInitializePicture;
        public PictureProcessing ppComputePicturePreview;

        /// <summary>
        /// Base width that the no-border, white and torn styles scale against; their szDefaultSize
        /// holds -1 as height, while their preview height is computed from the image's aspect
        /// ratio.
        /// </summary>
        private const int DEFAULT_PICTURE_WIDTH = 400;

        #endregion

        #region constructors

        public Border(string name, string description, int id, Size defaultSize,
            PictureProcessing initializePicture, PictureProcessing recomputePicturePreview)
        {
            sName = name;
            sDescription = description;
            iId = id;

            szDefaultSize = defaultSize;

            ppInitializePicture = initializePicture;
            ppComputePicturePreview = recomputePicturePreview;
        }

        #endregion

        #region simple border

        public static Border getSimpleBorder() { return bSimpleBorder; }

        private static void initializePictureNoBorder(Picture picture, Image buffer)
        {
            // Turns width times scale into a new scale against the 400 px base: prevWidth 200 with
            // scaleFactor 1.5 gives 0.75, so prevWidth becomes round(0.75 * 400) = 300.
            picture.scaleFactor = picture.prevWidth * picture.scaleFactor / DEFAULT_PICTURE_WIDTH;
            picture.prevWidth = (int)Math.Round(picture.scaleFactor * DEFAULT_PICTURE_WIDTH);
            // Height follows the original aspect ratio: 300 wide for a 3000x2000 original gives
            // 200.
            picture.prevHeight = picture.prevWidth * picture.origHeight / picture.origWidth;
            // The scale now lives in prevWidth, so it is reset; left as is, the next initialize
            // would apply it again.
            picture.scaleFactor = 1.0f;
        }

        private static void computePreviewNoBorder(Picture picture, Image buffer)
        {
            picture.preview = new Bitmap(picture.prevWidth, picture.prevHeight, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(picture.preview);

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.Clear(Color.Transparent);
            // The clipBounds region of the source is stretched into the bitmap minus a one-pixel
            // transparent margin on every side.
            g.DrawImage(buffer, new RectangleF(1, 1, picture.prevWidth - 2, picture.prevHeight - 2),
                picture.clipBounds, GraphicsUnit.Pixel);

            g.Dispose();
        }

        static private Border bSimpleBorder = new Border(
            "no border",
            "No border",
            0, new Size(DEFAULT_PICTURE_WIDTH, -1), new PictureProcessing(initializePictureNoBorder), new PictureProcessing(computePreviewNoBorder)
        );

        #endregion

        #region polaroid style

        public static Border getPolaroidBorder() { return bPolaroidBorder; }
        /// <summary>
        /// Crops the source to a centred square, so a 600x400 buffer gets clipBounds (100, 0, 400,
        /// 400), then sizes the card against the 355x428 base.
        /// </summary>
        private static void initializePicturePolaroid(Picture picture, Image buffer)
        {
            // square
            if (buffer.Width > buffer.Height)
                picture.clipBounds = new Rectangle((buffer.Width - buffer.Height) / 2, 0, buffer.Height, buffer.Height);
            else
                picture.clipBounds = new Rectangle(0, (buffer.Height - buffer.Width) / 2, buffer.Width, buffer.Width);

            // size
            picture.scaleFactor = picture.prevWidth * picture.scaleFactor / DEFAULT_POLA_PREVIEW_WIDTH;
            // Same folding as the no-border style but on both base dimensions, so the card keeps
            // its 355:428 ratio; prevWidth 710 at scale 1 gives 710x856.
            picture.prevWidth = (int)Math.Round(picture.scaleFactor * DEFAULT_POLA_PREVIEW_WIDTH);
            picture.prevHeight = (int)Math.Round(picture.scaleFactor * DEFAULT_POLA_PREVIEW_HEIGHT);
            picture.scaleFactor = 1.0f;
        }

        private static void computePreviewPolaroid(Picture picture, Image buffer)
        {
            picture.preview = new Bitmap(picture.prevWidth, picture.prevHeight, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(picture.preview);

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.Clear(Color.Transparent);

            // polaroid paper
            Brush b = new SolidBrush(Color.FromArgb(255, 217, 217, 217));
            // The grey card fills everything except the one-pixel margin.
            g.FillRectangle(b, 1, 1, picture.prevWidth - 2, picture.prevHeight - 2);

            // image bounds
            float off = (picture.prevWidth - POLA_PREVIEW_IMG_PERCENT * picture.prevWidth) / 2.0f;

            // image
            g.DrawImage(buffer,
                new RectangleF(off, off, POLA_PREVIEW_IMG_PERCENT * picture.prevWidth,
                    POLA_PREVIEW_IMG_PERCENT * picture.prevWidth),
                picture.clipBounds, GraphicsUnit.Pixel);

            // legend
            if (picture.legend != "")
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // Font size scales with the card: 5% of a 428 px height is about 21.4.
                Font font = new Font("Calibri", picture.prevHeight * POLA_FONT_SIZE_PERCENT, FontStyle.Bold);

                // For a 355x428 card the legend box spans x 35.5 to 319.5 and y 342.4 to about
                // 423.7, below the photo.
                RectangleF rf = new RectangleF(
                    POLA_LEGEND_RECT_PERCENT.Left * picture.prevWidth,
                    POLA_LEGEND_RECT_PERCENT.Top * picture.prevHeight,
                    POLA_LEGEND_RECT_PERCENT.Width * picture.prevWidth,
                    POLA_LEGEND_RECT_PERCENT.Height * picture.prevHeight
                );

                g.DrawString(picture.legend, font, Brushes.Black, rf, format);

                font.Dispose();
                format.Dispose();
            }

            b.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Base card size; unlike the other styles, szDefaultSize here gets a real height.
        /// </summary>
        private const int DEFAULT_POLA_PREVIEW_WIDTH = 355;
        private const int DEFAULT_POLA_PREVIEW_HEIGHT = 428;
        /// <summary>
        /// Share of card width used by the square photo: at 355 wide it gives a 320 px square inset
        /// 17.5 px left, top and right, leaving the lower band for the legend.
        /// </summary>
        private const float POLA_PREVIEW_IMG_PERCENT = 0.90140843f;
        private const float POLA_FONT_SIZE_PERCENT = 0.05f;
        static private RectangleF POLA_LEGEND_RECT_PERCENT = new RectangleF(0.1f, 0.8f, 0.8f, 0.19f);

        static private Border bPolaroidBorder = new Border(
            "polaroïd",
            "Polaroïd",
            1, new Size(DEFAULT_POLA_PREVIEW_WIDTH, DEFAULT_POLA_PREVIEW_HEIGHT),
            new PictureProcessing(initializePicturePolaroid), new PictureProcessing(computePreviewPolaroid)
        );

        #endregion

        #region white border

        public static Border getWhiteBorder() { return bWhiteBorder; }
        private static void initializePictureWhiteBorder(Picture picture, Image buffer)
        {
            // Sizing matches the no-border style, so the white frame is drawn inside the same
            // preview size instead of enlarging it.
            initializePictureNoBorder(picture, buffer);
        }

        private static void computePreviewWhiteBorder(Picture picture, Image buffer)
        {
            picture.preview = new Bitmap(picture.prevWidth, picture.prevHeight, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(picture.preview);

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.Clear(Color.Transparent);
            g.FillRectangle(Brushes.White, 1, 1, picture.prevWidth - 2, picture.prevHeight - 2);

            // The inset is 3% per axis, so the frame is thicker on the longer side: 400x300 gives
            // 12 px at the sides, 9 px top and bottom, and a 376x282 photo.
            float dw = WHITEBORDER_SIZE_PERCENT * picture.prevWidth;
            float dh = WHITEBORDER_SIZE_PERCENT * picture.prevHeight;

            g.DrawImage(buffer, new RectangleF(dw, dh, picture.prevWidth - 2 * dw, picture.prevHeight - 2 * dh),
                picture.clipBounds, GraphicsUnit.Pixel);

            g.Dispose();
        }

        private const float WHITEBORDER_SIZE_PERCENT = 0.03f;

        static private Border bWhiteBorder = new Border(
            "white border 3%",
            "White border",
            2, new Size(DEFAULT_PICTURE_WIDTH, -1), new PictureProcessing(initializePictureWhiteBorder), new PictureProcessing(computePreviewWhiteBorder)
        );

        #endregion

        #region torn border

        public static Border getTornBorder() { return bTornBorder; }
        private static void initializePictureTornPaper(Picture picture, Image buffer)
        {
            // Same sizing as no border.
            initializePictureNoBorder(picture, buffer);
        }

        private static void computePreviewTornPaper(Picture picture, Image buffer)
        {
            // The texture is read from disk on every preview and disposed at the end, so torn.png
            // must exist under resourcesPath each time.
            Bitmap bTornBorderImage = new Bitmap(MainForm.resourcesPath + "torn.png");

            // size
            picture.preview = new Bitmap(picture.prevWidth, picture.prevHeight, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(picture.preview);

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.Clear(Color.Transparent);

            // torn paper
            g.DrawImage(bTornBorderImage, new RectangleF(1, 1, picture.prevWidth - 2, picture.prevHeight - 2));

            // image
            float off = Math.Max(picture.prevWidth, picture.prevHeight) * (1.0f - TORN_PICTURE_SIZE_PERCENT);
            // A single offset taken from the longer side gives equal margins all round: 400x300
            // gives off 64, placing a 336x236 photo at (32, 32) over the stretched texture.
            g.DrawImage(buffer,
                new RectangleF(off / 2, off / 2, picture.prevWidth - off, picture.prevHeight - off),
                picture.clipBounds, GraphicsUnit.Pixel);

            g.Dispose();
            bTornBorderImage.Dispose();
        }

        private const float TORN_PICTURE_SIZE_PERCENT = 0.84f;

        static private Border bTornBorder = new Border(
            "torn paper",
            "Torn paper",
            3, new Size(DEFAULT_PICTURE_WIDTH, -1), new PictureProcessing(initializePictureTornPaper), new PictureProcessing(computePreviewTornPaper)
        );

        #endregion

        #region functions

        static public Border fromId(int id)
        {
            // Checks each style's iId in turn; an unknown id returns null, which callers must
            // handle.
            if (id == bSimpleBorder.iId) return bSimpleBorder;
            if (id == bPolaroidBorder.iId) return bPolaroidBorder;
            if (id == bWhiteBorder.iId) return bWhiteBorder;
            if (id == bTornBorder.iId) return bTornBorder;
            return null;
        }

        static public Border fromName(string name)
        {
            // Exact, case-sensitive match on sName such as "torn paper"; any other string,
            // including a description, returns null.
            if (name == bSimpleBorder.sName) return bSimpleBorder;
            if (name == bPolaroidBorder.sName) return bPolaroidBorder;
            if (name == bWhiteBorder.sName) return bWhiteBorder;
            if (name == bTornBorder.sName) return bTornBorder;
            return null;
        }

        #endregion
    }

    #endregion
}
