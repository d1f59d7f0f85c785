/*
 * Drives a MainForm built by Harness through its private handlers and fields. Each handler is
 * called by name with the sender and event arguments a control would pass. The tests then check
 * the pictures, the selection, the preview buffer and the saved files. Placed puts one picture at
 * (400, 300), turns it 30 degrees, renders the preview and clicks its centre, so the tests built
 * on it start with that picture selected and its handle points computed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace collage.Tests
{
    /// <summary>The collage program's jobs, through MainForm's own handlers and controls.</summary>
    public class MainFormTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each Fact, so each test gets its own form
        /// and sees no pictures or selection left by another test.
        /// </summary>
        readonly MainForm form = Harness.NewForm();

        T Get<T>(string name) { return Harness.Field<T>(form, name); }
        void Call(string method, params object[] args) { Harness.Call(form, method, args); }
        /// <summary>
        /// Builds a left-button single click at the point, truncating the coordinates to whole
        /// pixels; the preview handlers get a null sender.
        /// </summary>
        void Mouse(string handler, PointF at) { Call(handler, null, new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y, 0)); }

        /// <summary>
        /// A press, a single move straight to the target and a release; the tests check the picture
        /// only after the release.
        /// </summary>
        void Drag(PointF from, PointF to)
        {
            Mouse("PreviewBoxMouseDown", from);
            Mouse("PreviewBoxMouseMove", to);
            Mouse("PreviewBoxMouseUp", to);
        }

        /// <summary>One picture at a known place, turned by 30 degrees, selected.</summary>
        Picture Placed()
        {
            Picture p = Harness.Add(form, "plain.jpg")[0];
            p.posX = 400; p.posY = 300; p.rotation = 30;
            // The position and rotation were set on the fields directly, so the preview is
            // rendered at low quality before the click at (400, 300) is meant to hit the picture.
            Call("ComputePreviewBuffer", InterpolationMode.Low);
            Mouse("PreviewBoxMouseDown", new PointF(400, 300));
            Mouse("PreviewBoxMouseUp", new PointF(400, 300));
            return p;
        }

        [Fact]
        public void AddPicturesButtonAddsEachChosenFile()
        {
            // Both files are answered in one string, each path quoted; the assertions expect the
            // pictures in the same order.
            Harness.Answer(Get<OpenFileDialog>("openFileDialog"), "\"" + Harness.Data("caption.jpg") + "\" \"" + Harness.Data("turned.jpg") + "\"");
            Call("AddPicturesButtonClick", null, EventArgs.Empty);
            List<Picture> pictures = Get<List<Picture>>("pictures");
            Assert.Equal(new[] { "caption.jpg", "turned.jpg" }, pictures.Select(p => p.shortFileName));
            // caption.jpg carries its caption in its metadata, and turned.jpg is stored 40x20 with
            // an orientation that turns it, so its width reads 20.
            Assert.Equal("Holiday at the sea", pictures[0].legend);
            Assert.Equal(20, pictures[1].origWidth);
        }

        [Fact]
        public void ClickSelectsAndTheButtonsFollowTheSelection()
        {
            Picture p = Placed();
            Assert.Same(p, Get<Picture>("selectedPic"));
            // On selection the border and decoration buttons show the selected picture's own
            // settings.
            Assert.True(Get<RadioButton>("rbBorderPolaroid").Checked);
            Assert.True(Get<CheckBox>("cbDecoShadow").Checked);
            // (5, 5) lies well outside the picture centred at (400, 300), so the press clears the
            // selection and disables the border buttons.
            Mouse("PreviewBoxMouseDown", new PointF(5, 5));
            Assert.Null(Get<Picture>("selectedPic"));
            Assert.False(Get<RadioButton>("rbBorderPolaroid").Enabled);
        }

        [Fact]
        public void HandlesSitOnTheTransformedPicture()
        {
            Picture p = Placed();
            // points[4] is the centre handle; the precision argument rounds to one decimal before
            // comparing.
            Assert.Equal(400, p.points[4].X, 1);
            Assert.Equal(300, p.points[4].Y, 1);
            // Any corner of a rectangle lies half its diagonal from the centre whatever the
            // rotation; a 300x400 preview, for example, gives sqrt(90000 + 160000) / 2 = 250.
            double half = Math.Sqrt(p.prevWidth * p.prevWidth + p.prevHeight * p.prevHeight) / 2;
            Assert.Equal(half, Math.Sqrt(Math.Pow(p.points[2].X - 400, 2) + Math.Pow(p.points[2].Y - 300, 2)), 0);
            // The hit region contains the centre, which is why the click in Placed selects the
            // picture.
            Assert.True(p.region.IsVisible(p.points[4]));
        }

        [Fact]
        public void DragMovesThePicture()
        {
            Picture p = Placed();
            // Moving by (40, 20) from the centre moves posX and posY by the same amounts, so the
            // position follows the pointer one to one at this window size.
            Drag(new PointF(400, 300), new PointF(440, 320));
            Assert.Equal(440, p.posX);
            Assert.Equal(320, p.posY);
        }

        [Fact]
        public void DragACornerRotatesAndScales()
        {
            Picture p = Placed();
            PointF corner = p.points[2];
            // a quarter turn around the centre, twice as far out
            PointF to = new PointF(400 - 2 * (corner.Y - 300), 300 + 2 * (corner.X - 400));
            Drag(corner, to);
            Assert.Equal(120, p.rotation, 0);
            // The lower bound is 1.9 × 60 = 114; the upper bound is 2.1 times the polaroid
            // border's default width.
            Assert.InRange(p.scaleFactor * p.prevWidth, 1.9f * 60, 2.1f * Border.getPolaroidBorder().szDefaultSize.Width);
        }

        [Fact]
        public void DragAnEdgeShears()
        {
            Picture p = Placed();
            PointF edge = p.points[6];
            // A horizontal drag of 75 pixels on the edge handle is expected to give shearX 0.5, to
            // two decimals, and no vertical shear.
            Drag(edge, new PointF(edge.X + 75, edge.Y));
            Assert.Equal(0.5f, p.shearX, 2);
            Assert.Equal(0f, p.shearY, 2);
        }

        [Fact]
        public void WheelMovesTheSelectionInTheStack()
        {
            List<Picture> pictures = Harness.Add(form, "plain.jpg", "caption.jpg", "turned.jpg");
            // The last picture in the list is selected first, so the first wheel step has
            // somewhere to move it.
            Call("SelectionChanged", pictures[2]);
            // The wheel acts only while the pointer is over the preview; once the pointer has
            // left, a wheel step changes nothing.
            Call("PreviewBoxMouseEnter", null, EventArgs.Empty);
            Picture selected = pictures[2];
            // A delta of +120 moves the selection one place towards index 0, from 2 to 1. Two
            // steps of -120 then go to 2 and stay there, since 2 is the last index.
            Call("MainFormMouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(1, pictures.IndexOf(selected));
            Call("MainFormMouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Call("MainFormMouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal(2, pictures.IndexOf(selected));
            Call("PreviewBoxMouseLeave", null, EventArgs.Empty);
            Call("MainFormMouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(2, pictures.IndexOf(selected));
        }

        [Fact]
        public void BorderAndDecorationButtonsChangeTheSelectedPicture()
        {
            Picture p = Placed();
            // Setting Checked fires the button's change handler. The border getters return shared
            // instances, so the assertions compare references.
            Get<RadioButton>("rbBorderTorn").Checked = true;
            Assert.Same(Border.getTornBorder(), p.border);
            Get<RadioButton>("rbBorderWhite").Checked = true;
            Assert.Same(Border.getWhiteBorder(), p.border);
            Get<RadioButton>("rbBorderSimple").Checked = true;
            Assert.Same(Border.getSimpleBorder(), p.border);
            // Each box is flipped. Shadow starts on, as the selection test shows, and the others
            // start off, which gives false, true, true, true, true.
            foreach (string name in new[] { "cbDecoShadow", "cbDecoReflection", "cbDecoGlossy", "cbDecoPaperClip", "cbDecoScotch" })
                Get<CheckBox>(name).Checked = !Get<CheckBox>(name).Checked;
            Assert.Equal(new[] { false, true, true, true, true }, new[] { p.hasShadow, p.hasReflexion, p.hasGloss, p.hasPaperClip, p.hasScotch });
            // Turning the reflection on also builds the reflection image.
            Assert.NotNull(p.reflexion);
        }

        [Fact]
        public void PolaroidWritesTheCaptionUnderThePicture()
        {
            Picture withCaption = Harness.Add(form, "caption.jpg")[0];
            // Add returns the whole list, so the picture added second is at index 1.
            Picture without = Harness.Add(form, "plain.jpg")[1];
            // Counts the pixels with brightness under 0.5 in a band from 82% to 97% of the preview
            // height, across the middle 80% of the width. A 100-pixel-high preview, for example,
            // scans rows 82 to 96.
            Func<Picture, int> darkUnder = p => Enumerable.Range(p.prevHeight * 82 / 100, p.prevHeight * 15 / 100).Sum(y =>
                Enumerable.Range(p.prevWidth / 10, p.prevWidth * 8 / 10).Count(x => p.preview.GetPixel(x, y).GetBrightness() < 0.5f));
            Assert.True(darkUnder(withCaption) > 0);
            // plain.jpg has an empty caption, so nothing dark is drawn in that band.
            Assert.Equal(0, darkUnder(without));
        }

        [Fact]
        public void BackgroundFillGradientAndPicture()
        {
            Bitmap buffer() => Get<Bitmap>("previewBuffer");
            Harness.Add(form, "plain.jpg");
            RadioButton fill = Get<RadioButton>("rbBackgroundFill");
            Harness.Answer(Get<ColorDialog>("colorDialog1"), Color.Red);
            Call("BackgroundButtonMouseDown", fill, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Call("BackgroundButtonMouseDown", fill, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // After the second press, with the dialog answered red, the buffer corner is red.
            Assert.Equal(Color.Red.ToArgb(), buffer().GetPixel(2, 2).ToArgb());

            RadioButton gradient = Get<RadioButton>("rbBackgroundGradient");
            form.ClientSize = new Size(640, 480); // a window smaller than the output
            gradient.Checked = true;
            Harness.Answer(Get<ColorDialog>("colorDialog1"), Color.Blue);
            // The press is at y 1, near the button's top edge, and it is followed by blue in the
            // buffer's top row.
            Call("BackgroundButtonMouseDown", gradient, new MouseEventArgs(MouseButtons.Left, 1, 5, 1, 0));
            Call("BackgroundButtonMouseDown", gradient, new MouseEventArgs(MouseButtons.Left, 1, 5, 1, 0));
            Assert.Equal(Color.Blue.ToArgb(), buffer().GetPixel(2, 0).ToArgb());
            Assert.True(buffer().GetPixel(2, 760).R > 150); // towards the dark orange at the bottom
            Assert.True(buffer().GetPixel(1020, 760).G > 100); // the whole output, not the red left from before

            Get<RadioButton>("rbBackgroundPicture").Checked = true;
            ContextMenuStrip menu = Get<ContextMenuStrip>("contextMenuStrip1");
            // The menu lists the pictures by short file name. Choosing one makes it the background
            // and hides it from the stack.
            Assert.Equal("plain.jpg", menu.Items[0].Text);
            menu.Items[0].PerformClick();
            Picture p = Get<List<Picture>>("pictures")[0];
            Assert.True(p.hidden);
            Assert.True(buffer().GetPixel(2, 2).B > buffer().GetPixel(2, 2).R); // the blue picture, under its veil
            // Choosing fill again brings the picture back into the stack.
            fill.Checked = true;
            Assert.False(p.hidden);
        }

        [Fact]
        public void SaveWritesTheChosenFormatNextToTheFirstPicture()
        {
            // A unique temporary folder, because the save dialog should propose a name in the
            // first picture's folder.
            string dir = Path.Combine(Path.GetTempPath(), "collage-save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Harness.Data("plain.jpg"), Path.Combine(dir, "plain.jpg"));
            Call("addPictures", new[] { Path.Combine(dir, "plain.jpg") }, "polaroïd", false, false);
            SaveFileDialog dialog = Get<SaveFileDialog>("saveFileDialog");
            string proposed = null;
            // Answers with the path and filter index 2, which is PNG here (3 is BMP and 1 is
            // JPEG). It also records the FileName the form set before the dialog opened.
            Harness.Answer(dialog, Path.Combine(dir, "out.png"), 2, () => proposed = dialog.FileName);
            Call("SaveButtonClick", null, EventArgs.Empty);
            Assert.Equal(Path.Combine(dir, "collage"), proposed);
            using (Image saved = Image.FromFile(Path.Combine(dir, "out.png")))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, saved.RawFormat.Guid);
                // The output has the 1024x768 output size whatever the window size, and with no
                // background chosen the corner is black.
                Assert.Equal(new Size(1024, 768), saved.Size);
                Assert.Equal(Color.Black.ToArgb(), ((Bitmap)saved).GetPixel(2, 2).ToArgb());
            }
            Harness.Answer(dialog, Path.Combine(dir, "out.bmp"), 3);
            Call("SaveButtonClick", null, EventArgs.Empty);
            Harness.Answer(dialog, Path.Combine(dir, "out.jpg"), 1);
            Call("SaveButtonClick", null, EventArgs.Empty);
            using (Image bmp = Image.FromFile(Path.Combine(dir, "out.bmp")))
            using (Image jpg = Image.FromFile(Path.Combine(dir, "out.jpg")))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp.Guid, bmp.RawFormat.Guid);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, jpg.RawFormat.Guid);
            }
            // A successful save clears the modified flag.
            Assert.False(Get<bool>("modified"));
        }

        [Fact]
        public void OptionsResizeTheOutputAndThePreview()
        {
            Picture p = Harness.Add(form, "plain.jpg")[0];
            int x = p.posX;
            // BOptionClick opens OptionsForm as a modal dialog, which runs its own message loop on
            // this thread. This WinForms timer ticks inside that loop, finds the open dialog, sets
            // 2048x768 and presses OK.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                OptionsForm options = Application.OpenForms.OfType<OptionsForm>().FirstOrDefault();
                // A tick that comes before the dialog is open does nothing and waits for the next
                // one.
                if (options == null) return;
                timer.Stop();
                Harness.Field<NumericUpDown>(options, "nudWidth").Value = 2048;
                Harness.Field<NumericUpDown>(options, "nudHeight").Value = 768;
                Harness.Field<Button>(options, "bOk").PerformClick();
            };
            timer.Start();
            Call("BOptionClick", null, EventArgs.Empty);
            Assert.Equal(new Size(2048, 768), Get<Bitmap>("previewBuffer").Size);
            Assert.Equal(2048, Get<PictureBox>("previewBox").Width);
            // Doubling the output width doubles posX, so 512 would become 1024; the height stays
            // at 768.
            Assert.Equal(2 * x, p.posX);
        }

        [Fact]
        public void RenderingGoesFromThePreviewToFullQuality()
        {
            Placed();
            Timer render = Get<Timer>("renderTimer");
            // The Low render in Placed leaves the render timer armed for a full-quality pass.
            Assert.True(render.Enabled);
            Assert.Equal(InterpolationMode.Low, Get<InterpolationMode>("lastRenderQuality"));
            // A tick with no drag going on renders at HighQualityBicubic and stops the timer.
            Call("RenderTimerTick", null, EventArgs.Empty);
            Assert.Equal(InterpolationMode.HighQualityBicubic, Get<InterpolationMode>("lastRenderQuality"));
            Assert.False(render.Enabled);
            // Renders at NearestNeighbor first, so the Low quality seen after the next tick comes
            // from that tick.
            Call("ComputePreviewBuffer", InterpolationMode.NearestNeighbor);
            Mouse("PreviewBoxMouseDown", new PointF(400, 300)); // a drag is going on
            // During a drag a tick renders only at Low and keeps the timer running.
            Call("RenderTimerTick", null, EventArgs.Empty);
            Assert.Equal(InterpolationMode.Low, Get<InterpolationMode>("lastRenderQuality"));
            Assert.True(render.Enabled);
        }
    }
}
