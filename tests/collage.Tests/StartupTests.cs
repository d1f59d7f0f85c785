using Xunit;

namespace collage.Tests
{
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
            Assert.DoesNotContain("bounds", output);
        }
    }
}
