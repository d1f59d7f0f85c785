/*
 * Defines five overlay effects, each a static Decoration carrying an iLayer value and a delegate
 * that draws onto a Graphics given a Picture and its rectangle r. Layer values are -128 for the
 * shadow, 0 for the reflection and 128 for the rest. The gloss, paper clip and tape images are
 * loaded from resourcesPath once, when the static fields are initialised.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace collage
{
    #region Decoration

    public class Decoration
    {
        // object members
        public string sName;
        public string sDescription;
        public int iId;

        public int iLayer;

        public DecorationRendering drRenderDecoration;

        // constructor
        public Decoration(string name, string description, int id, int layer, DecorationRendering renderDecoration)
        {
            sName = name;
            sDescription = description;
            iId = id;
            iLayer = layer;

            drRenderDecoration = renderDecoration;
        }

        #region get decoration

        public static Decoration getDropShadow() { return dDropShadow; }

        // draw shadow
        private static void RenderDropShadow(Graphics g, collage.Picture picture, Rectangle r)
        {
            // gradient colors
            ColorBlend blend = new ColorBlend(3);
            blend.Colors[0] = Color.Transparent;
            blend.Colors[1] = Color.FromArgb(128, Color.Black);
            blend.Colors[2] = Color.FromArgb(255, Color.Black);
            // In a path gradient position 0 is the path edge and 1 its centre, so the shadow fades
            // from transparent at the rim through half-opaque black 10% inward to solid black.
            blend.Positions = new float[3] { 0.0f, 0.1f, 1.0f };


            // shadow path
            GraphicsPath gp = new GraphicsPath();
            int x, y, w, h, off;
            // The box grows prevWidth/44 left and up and the rest of prevWidth/16 right and down,
            // shifting it toward the lower right: at prevWidth 440 it starts 10 px before r and
            // ends 17 px past it.
            x = r.X - picture.prevWidth / 44;
            y = r.Y - picture.prevWidth / 44;
            w = r.Width + picture.prevWidth / 16;
            h = r.Height + picture.prevWidth / 16;

            // Corner radius; each arc's bounding square is off * 2, so 14 px radius at prevWidth
            // 440.
            off = picture.prevWidth / 30;

            gp.AddLine(x + off, y, x + w - off * 2, y);
            gp.AddArc(x + w - off * 2, y, off * 2, off * 2, 270, 90);
            gp.AddLine(x + w, y + off, x + w, y + h - off * 2);
            gp.AddArc(x + w - off * 2, y + h - off * 2, off * 2, off * 2, 0, 90);
            gp.AddLine(x + w - off * 2, y + h, x + off, y + h);
            gp.AddArc(x, y + h - off * 2, off * 2, off * 2, 90, 90);
            gp.AddLine(x, y + h - off * 2, x, y + off);
            gp.AddArc(x, y, off * 2, off * 2, 180, 90);
            gp.CloseFigure();

            PathGradientBrush br = new PathGradientBrush(gp);
            br.WrapMode = WrapMode.Clamp;
            br.InterpolationColors = blend;

            g.FillPath(br, gp);

            br.Dispose();
            gp.Dispose();
        }

        static Decoration dDropShadow = new Decoration(
            "dropShadow", "Drop shadow", 0, -128, new DecorationRendering(RenderDropShadow)
        );

        //---------------------------------------

        public static Decoration getReflection() { return dReflection; }

        // draw reflection
        private static void RenderReflection(Graphics g, collage.Picture picture, Rectangle r)
        {
            // The reflection bitmap is drawn at its own size directly under r's bottom edge.
            g.DrawImage(picture.reflexion, r.X, r.Bottom);
        }

        static Decoration dReflection = new Decoration(
            "reflection", "Reflection", 1, 0, new DecorationRendering(RenderReflection)
        );

        //---------------------------------------

        public static Decoration getGlossy() { return dGlossy; }

        static Image iGloss = Image.FromFile(MainForm.resourcesPath + "gloss.png");

        // draw gloss effect
       private static void RenderGloss(Graphics g, collage.Picture picture, Rectangle r)
        {
            // The gloss overlay is stretched to fill r exactly.
            g.DrawImage(iGloss, r);
        }

        static Decoration dGlossy = new Decoration(
            "glossy", "Glossy", 2, 128, new DecorationRendering(RenderGloss)
        );

        //---------------------------------------

        public static Decoration getPaperClip() { return dPaperClip; }

        static Image iPaperClip = Image.FromFile(MainForm.resourcesPath + "paperclip.png");

        // draw paper clip
        private static void RenderPaperClip(Graphics g, collage.Picture picture, Rectangle r)
        {
            // Clip and tape ignore r and are placed from the Graphics origin, centred on x = 0 and
            // straddling y = -prevHeight/2, so they sit on the top edge only when the origin is
            // the picture centre; a 400 px tall picture gets a 100 px clip starting at y = -214.
            int clipHeight = (int)(0.25 * picture.prevHeight);
            int clipWidth = clipHeight * iPaperClip.Width / iPaperClip.Height;
            g.DrawImage(iPaperClip, new Rectangle(-clipWidth/2, (int)(-picture.prevHeight / 2 - 0.14 * clipHeight), clipWidth, clipHeight));
        }

        static Decoration dPaperClip = new Decoration(
            "paperclip", "Paper clip", 3, 128, new DecorationRendering(RenderPaperClip)
        );

        //---------------------------------------

        public static Decoration getScotch() { return dScotch; }

        static Image iScotch = Image.FromFile(MainForm.resourcesPath + "scotch.png");

        // draw scotch effect
        private static void RenderScotch(Graphics g, collage.Picture picture, Rectangle r)
        {
            // Tape height is 13% of prevHeight; at 400 it is 52 px, starting at y = -234, so about
            // two thirds lies above the top edge.
            int tapeHeight = (int)(0.13 * picture.prevHeight);
            int tapeWidth = tapeHeight * iScotch.Width / iScotch.Height;
            g.DrawImage(iScotch, new Rectangle(-tapeWidth/2, (int)(-picture.prevHeight / 2 - 0.66 * tapeHeight), tapeWidth, tapeHeight));
        }

        static Decoration dScotch = new Decoration(
            "scotch", "Scotch", 4, 128, new DecorationRendering(RenderScotch)
        );

        #endregion
    }
    #endregion
}
