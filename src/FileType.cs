namespace Collage {
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A file type: its description and extensions (kept without the dot, in lower case).
    /// </summary>
    public class FileType {

        public FileType(string description, params string[] extensions) {
            Description = description;
            Extensions = extensions.Select(ConvertExtension).ToList();
        }

        public string Description { get; private set; }

        public IList<string> Extensions { get; private set; }

        /// <summary>
        /// A file dialog filter, one entry a type, in the list's order so that a type's index
        /// is its FilterIndex; the all-files entry, where asked, comes last.
        /// </summary>
        public static string ConcatenateFilters(IList<FileType> fileTypes, bool includeAllFiles) {
            IEnumerable<string> filters = fileTypes.Select(fileType => {
                string patterns = string.Join(";", fileType.Extensions.Select(extension => "*." + extension));
                return fileType.Description + " (" + patterns + ")|" + patterns;
            });
            if (includeAllFiles)
                filters = filters.Concat(new[] { "All Files (*.*)|*.*" });
            return string.Join("|", filters);
        }

        /// <summary>
        /// The 1-based index of the type that has the extension (with or without the dot, in
        /// any case), as a file dialog's FilterIndex counts; -1 when no type has it.
        /// </summary>
        public static int GetFileTypeIndex(IList<FileType> fileTypes, string extension) {
            extension = ConvertExtension(extension);
            for (int i = 0; i < fileTypes.Count; i++)
                if (fileTypes[i].Extensions.Contains(extension))
                    return i + 1;
            return -1;
        }

        /// <summary>
        /// ".JPG" and "jpg" both give "jpg".
        /// </summary>
        public static string ConvertExtension(string extension) {
            return (extension ?? "").TrimStart('.').ToLowerInvariant();
        }
    }
}
