/*
 * Checks FileType's lookup and filter rules on the program's FileTypes lists: indexes count from 1
 * whatever the dot or case, and a filter holds a description and patterns per type, with all files
 * last where asked.
 */
using Collage;
using Xunit;

namespace Collage.Wpf.Tests
{
    /// <summary>The WPF program's file type rules (they use no WPF type, so they run here).</summary>
    public class FileTypeTests
    {
        [Fact]
        public void IndexIsTheOneBasedFilterIndexWhateverTheDotOrCase()
        {
            Assert.Equal(1, FileType.GetFileTypeIndex(FileTypes.Images, "bmp"));
            Assert.Equal(2, FileType.GetFileTypeIndex(FileTypes.Images, ".JPEG"));
            Assert.Equal(3, FileTypes.SaveImageDefaultIndex);
            Assert.Equal(-1, FileType.GetFileTypeIndex(FileTypes.Images, ".avi"));
            Assert.True(FileTypes.IsImageExtension(".Png"));
            Assert.False(FileTypes.IsImageExtension(".flv"));
            Assert.Equal(FileType.GetFileTypeIndex(FileTypes.Media, "flv"), FileTypes.Media.Count);
        }

        [Fact]
        public void FiltersListEachTypeInOrderWithAllFilesLastWhereAsked()
        {
            string[] save = FileTypes.SaveImageFilter.Split('|');
            Assert.Equal(2 * FileTypes.Images.Count, save.Length);
            // Each type adds two parts, its description and then its patterns, so type i's
            // patterns sit at 2i-1: type 2 gives save[3], and default index 3 gives save[5].
            Assert.Equal("*.jpg;*.jpeg", save[3]);
            Assert.Equal("*.png", save[2 * FileTypes.SaveImageDefaultIndex - 1]);
            string[] open = FileTypes.OpenMediaFilter.Split('|');
            // The two extra parts are the all-files description and *.*, so the last type's
            // patterns sit at Length - 3.
            Assert.Equal(2 * FileTypes.Media.Count + 2, open.Length);
            Assert.Equal("*.*", open[open.Length - 1]);
            Assert.Equal("*.flv", open[open.Length - 3]);
        }

        [Fact]
        public void ConvertExtensionDropsTheDotAndCase()
        {
            Assert.Equal("jpg", FileType.ConvertExtension(".JPG"));
            Assert.Equal("flv", FileTypes.Flv.Extensions[0]);
        }
    }
}
