using System;

namespace Collage
{
    /// <summary>
    /// What DeckIO keeps of a page element in a deck file: its place and size, its colours as
    /// bytes, a text's font and content, an image's source (and the picture itself in base64),
    /// a media element's source.
    /// </summary>
    [Serializable]
    public class Memento
    {
        public double width;
        public double height;
        public double left;
        public double top;

        public byte RectA;
        public byte RectR;
        public byte RectG;
        public byte RectB;

        public byte TextA;
        public byte TextR;
        public byte TextG;
        public byte TextB;
        public string TextFont;
        public double TextSize;
        public string TextContent;

        public double Imageleft;
        public double Imagetop;
        public double Imageright;
        public double Imagebottom;
        public Uri imagesrce;
        public string imageexception;
        public string image;

        public double medialeft;
        public double mediatop;
        public Uri mediasrce;
    }

    /// <summary>
    /// What DeckIO keeps of an ink stroke: its points, pen size and colour.
    /// </summary>
    [Serializable]
    public class MyCustomStrokes
    {
        public System.Windows.Point[][] StrokeCollection;
        public double width;
        public double height;
        public byte A;
        public byte R;
        public byte G;
        public byte B;
    }
}
