/*
 * Starts the program in a child process through Harness.Run, with arguments and HARNESS_
 * environment settings that choose what the startup dialog, the message boxes and closing answer.
 * The tests then read the lines the program prints: labels, each picture with its border and
 * flags, the questions asked, the window bounds, the output size and the ini folder.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace collage.Tests
{
    /// <summary>The program started as the README says, in a child process (see Harness).</summary>
    public class StartupTests
    {
        [Fact]
        public void OkOnTheStartupDialogOpensTheMainWindowWithItsLabels()
        {
            string output = Harness.Run(new string[0]);
            Assert.Contains("labels ", output);
            foreach (string label in new[] { "Add pictures...", "Save...", "Options...", "Exit", "Borders", "Decorations", "Background" })
                Assert.Contains(label, output);
        }

        [Fact]
        public void CancelOnTheStartupDialogExits()
        {
            string output = Harness.Run(new string[0], "HARNESS_START=Cancel");
            // Without the main window no bounds line is printed.
            Assert.DoesNotContain("bounds", output);
        }

        [Fact]
        public void PicturesOnTheCommandLineGetTheStartupDialogsChoice()
        {
            string output = Harness.Run(new[] { Harness.Data("plain.jpg"), Harness.Data("caption.jpg") }, "HARNESS_BORDER=torn paper", "HARNESS_REFLECT=1");
            Assert.Contains("picture plain.jpg torn paper True True", output);
            Assert.Contains("picture caption.jpg torn paper True True", output);
            // Two pictures are added without a question.
            Assert.DoesNotContain("asked", output);
        }

        [Fact]
        public void TenPicturesOrMoreAskFirst()
        {
            string[] ten = Enumerable.Repeat(Harness.Data("plain.jpg"), 10).ToArray();
            string output = Harness.Run(ten, "HARNESS_ANSWER=No");
            Assert.Contains("asked Add these 10 pictures", output);
            Assert.DoesNotContain("picture ", output);
            // Yes adds all ten, even though they are the same file.
            Assert.Equal(10, Regex.Matches(Harness.Run(ten, "HARNESS_ANSWER=Yes"), "picture plain.jpg").Count);
        }

        [Fact]
        public void SettingsAreKeptInCollageplusIni()
        {
            // A first run, only to learn which folder holds the ini.
            string ini = Ini(Harness.Run(new string[0]));
            string text = File.ReadAllText(ini);
            Assert.Contains("[Collage]", text);
            Assert.Contains("outputWidth=1024", text);
            Assert.Contains("maximized=0", text);
            // Sets the output to 800x600 and the window width and X in the saved ini; the next run
            // has to read them and write them back.
            File.WriteAllText(ini, text.Replace("outputWidth=1024", "outputWidth=800").Replace("outputHeight=768", "outputHeight=600")
                .Replace(Regex.Match(text, "winW=\\d+").Value, "winW=900").Replace(Regex.Match(text, "winX=-?\\d+").Value, "winX=30"));
            string output = Harness.Run(new string[0]);
            Assert.Contains("output 800 600 buffer {Width=800, Height=600} box {Width=800, Height=600}", output);
            Assert.Matches("bounds \\{X=30,Y=-?\\d+,Width=900,", output);
            Assert.Contains("outputWidth=800", File.ReadAllText(ini));
            File.Delete(ini);
        }

        [Fact]
        public void ExitAsksToSaveAModifiedCollageAndKeepsTheSettings()
        {
            string ini = Ini(Harness.Run(new string[0]));
            // The ini is removed so that the exit run is what writes it again.
            File.Delete(ini);
            string output = Harness.Run(new[] { Harness.Data("plain.jpg") }, "HARNESS_CLOSE=exit", "HARNESS_ANSWER=No");
            Assert.Contains("asked The collage has changed since it was last saved", output);
            Assert.Contains("outputWidth=1024", File.ReadAllText(ini));
        }

        static string Ini(string output)
        {
            // Takes whatever follows "ini " on the printed line, trimmed, as the folder.
            return Path.Combine(Regex.Match(output, "ini (.*)").Groups[1].Value.Trim(), "collageplus.ini");
        }
    }
}
