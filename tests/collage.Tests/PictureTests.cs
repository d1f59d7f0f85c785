/*
 * Loads sample files straight into Picture and checks the rules that adding a picture rests on:
 * how Border names map to shared instances, how EXIF orientation or a picasa.ini entry swaps width
 * and height, and where the caption comes from.
 */
using Xunit;

namespace collage.Tests
{
    /// <summary>The rules that adding a picture rests on.</summary>
    public class PictureTests
    {
        static Picture Load(string name)
        {
            // A fresh form is made before each load; the Picture is built with the simple border
            // at position zero.
            Harness.NewForm();
            return new Picture(Harness.Data(name), 0, 0, 0, 1, 0, 0, Border.getSimpleBorder(), false, false);
        }

        [Fact]
        public void BorderFromNameKnowsOnlyTheFourNames()
        {
            Assert.Same(Border.getSimpleBorder(), Border.fromName("no border"));
            Assert.Same(Border.getPolaroidBorder(), Border.fromName(Border.getPolaroidBorder().sName));
            Assert.Same(Border.getWhiteBorder(), Border.fromName(Border.getWhiteBorder().sName));
            Assert.Same(Border.getTornBorder(), Border.fromName("torn paper"));
            // The name lookup is case-sensitive, so "Torn paper" gives null.
            Assert.Null(Border.fromName("Torn paper"));
        }

        [Fact]
        public void ExifOrientationTurnsThePicture()
        {
            Picture p = Load("turned.jpg"); // 40x20, orientation 6
            Assert.Equal(20, p.origWidth);
            Assert.Equal(40, p.origHeight);
        }

        [Fact]
        public void PicasaIniTurnsThePicture()
        {
            Picture p = Load("picasa/e.jpg"); // 60x30, rotate(1) in picasa.ini
            Assert.Equal(30, p.origWidth);
            Assert.Equal(60, p.origHeight);
            // A file without such an entry keeps its width of 60.
            Assert.Equal(60, Load("plain.jpg").origWidth);
        }

        [Fact]
        public void CaptionComesFromIptcAndIsEmptyWithout()
        {
            Assert.Equal("Holiday at the sea", Load("caption.jpg").legend);
            Assert.Equal("", Load("plain.jpg").legend);
        }
    }
}
