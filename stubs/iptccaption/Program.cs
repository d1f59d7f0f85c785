// Stand-in for the outside helper iptccaption.exe that Picture.readIptcImageCaption runs.
// It prints the IPTC caption (record 2, dataset 120) found in the JPEG's APP13 block of the
// file named by its argument, followed by three characters that the caller drops.
using System;
using System.IO;
using System.Text;

namespace iptccaption
{
    static class Program
    {
        static int Main(string[] args)
        {
            string caption = "";
            try
            {
                if (args.Length > 0) caption = ReadCaption(File.ReadAllBytes(args[0]));
            }
            catch (IOException)
            {
            }
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.Write(caption + " \r\n");
            return 0;
        }

        /// <summary>Walks the JPEG segments up to the image data and reads each APP13 block.</summary>
        static string ReadCaption(byte[] jpeg)
        {
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8) return "";
            int pos = 2;
            while (pos + 4 <= jpeg.Length && jpeg[pos] == 0xFF)
            {
                int marker = jpeg[pos + 1];
                if (marker == 0xDA || marker == 0xD9) break;
                int length = (jpeg[pos + 2] << 8) | jpeg[pos + 3];
                if (marker == 0xED)
                {
                    string caption = ReadPhotoshopBlock(jpeg, pos + 4, Math.Min(pos + 2 + length, jpeg.Length));
                    if (caption != null) return caption;
                }
                pos += 2 + length;
            }
            return "";
        }

        /// <summary>Finds the IPTC-NAA resource (8BIM 0x0404) among the Photoshop resources.</summary>
        static string ReadPhotoshopBlock(byte[] data, int start, int end)
        {
            byte[] header = Encoding.ASCII.GetBytes("Photoshop 3.0\0");
            if (end - start < header.Length) return null;
            for (int i = 0; i < header.Length; i++)
                if (data[start + i] != header[i]) return null;
            int pos = start + header.Length;
            while (pos + 12 <= end && Encoding.ASCII.GetString(data, pos, 4) == "8BIM")
            {
                int id = (data[pos + 4] << 8) | data[pos + 5];
                int nameLength = data[pos + 6];
                pos += 6 + ((nameLength + 2) & ~1);
                if (pos + 4 > end) break;
                int size = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
                pos += 4;
                if (id == 0x0404) return ReadIptc(data, pos, Math.Min(pos + size, end));
                pos += (size + 1) & ~1;
            }
            return null;
        }

        /// <summary>Reads the IPTC datasets; 1:90 tells whether the text is UTF-8.</summary>
        static string ReadIptc(byte[] data, int pos, int end)
        {
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            while (pos + 5 <= end && data[pos] == 0x1C)
            {
                int record = data[pos + 1], dataset = data[pos + 2];
                int size = (data[pos + 3] << 8) | data[pos + 4];
                pos += 5;
                if ((size & 0x8000) != 0) // extended length: the next bytes hold the size
                {
                    int count = size & 0x7FFF;
                    size = 0;
                    for (int i = 0; i < count && pos < end; i++) size = (size << 8) | data[pos++];
                }
                size = Math.Min(size, end - pos);
                if (record == 1 && dataset == 90 && size >= 3 && data[pos] == 0x1B && data[pos + 1] == 0x25 && data[pos + 2] == 0x47)
                    encoding = Encoding.UTF8;
                if (record == 2 && dataset == 120) return encoding.GetString(data, pos, size);
                pos += size;
            }
            return null;
        }
    }
}
