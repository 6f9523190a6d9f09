// Stand-in for the Paroxe PDF Renderer asset: reads the page count from a PDF file's bytes.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace Paroxe.PdfRenderer
{
    public static class PDFFileParser
    {
        private static readonly Regex PageObject = new Regex(@"/Type\s*/Page(?![A-Za-z0-9])", RegexOptions.CultureInvariant);
        private static readonly Regex PagesCount = new Regex(@"/Type\s*/Pages\b[^>]*?/Count\s+(\d+)|/Count\s+(\d+)[^>]*?/Type\s*/Pages\b", RegexOptions.CultureInvariant);

        public static bool IsPdf(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 5)
                return false;
            int limit = Math.Min(bytes.Length - 5, 1024);
            for (int i = 0; i <= limit; i++)
            {
                if (bytes[i] == '%' && bytes[i + 1] == 'P' && bytes[i + 2] == 'D' && bytes[i + 3] == 'F' && bytes[i + 4] == '-')
                    return true;
            }
            return false;
        }

        public static int CountPages(byte[] bytes)
        {
            if (!IsPdf(bytes))
                return 0;
            string text = Encoding.Latin1.GetString(bytes);
            // Newer files keep their page objects in compressed object streams: those are
            // inflated and read as well.
            string objects = text + ReadObjectStreams(bytes, text);
            int pages = PageObject.Matches(objects).Count;
            if (pages > 0)
                return pages;
            foreach (Match match in PagesCount.Matches(objects))
            {
                int count;
                string value = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                if (int.TryParse(value, out count) && count > pages)
                    pages = count;
            }
            return pages;
        }

        private static string ReadObjectStreams(byte[] bytes, string text)
        {
            StringBuilder result = new StringBuilder();
            int index = 0;
            while ((index = text.IndexOf("stream", index, StringComparison.Ordinal)) >= 0)
            {
                int keyword = index;
                index += 6;
                if (keyword >= 3 && string.CompareOrdinal(text, keyword - 3, "end", 0, 3) == 0)
                    continue;
                int objStart = text.LastIndexOf("obj", keyword, StringComparison.Ordinal);
                if (objStart < 0)
                    continue;
                string dictionary = text.Substring(objStart, keyword - objStart);
                if (dictionary.IndexOf("/ObjStm", StringComparison.Ordinal) < 0 || dictionary.IndexOf("/FlateDecode", StringComparison.Ordinal) < 0)
                    continue;
                int dataStart = index;
                if (dataStart < text.Length && text[dataStart] == '\r')
                    dataStart++;
                if (dataStart < text.Length && text[dataStart] == '\n')
                    dataStart++;
                int dataEnd = text.IndexOf("endstream", dataStart, StringComparison.Ordinal);
                if (dataEnd < 0)
                    break;
                result.Append(Inflate(bytes, dataStart, dataEnd - dataStart));
                index = dataEnd + 9;
            }
            return result.ToString();
        }

        private static string Inflate(byte[] bytes, int offset, int length)
        {
            try
            {
                using (MemoryStream input = new MemoryStream(bytes, offset, length))
                using (ZLibStream inflater = new ZLibStream(input, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    inflater.CopyTo(output);
                    return Encoding.Latin1.GetString(output.ToArray());
                }
            }
            catch (InvalidDataException)
            {
                return "";
            }
        }
    }
}
