// Stand-in for SelectPdf (Select.HtmlToPdf.NetCore is not served here). An HTML renderer is not rebuilt:
// each converted HTML string becomes one PDF page that holds the HTML's text in plain lines.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SelectPdf
{
    public class HtmlToPdf
    {
        public PdfDocument ConvertHtmlString(string htmlString)
        {
            var text = Regex.Replace(htmlString, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(br|/p|/div|/tr|/li|/h\d|/table)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(/td|/th)[^>]*>", " ", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", ""));
            var lines = text.Split('\n')
                .Select(l => Regex.Replace(l, @"\s+", " ").Trim())
                .Where(l => l.Length > 0)
                .SelectMany(l => l.Chunk(95).Select(c => new string(c)));
            var document = new PdfDocument();
            // Each HTML string yields one page whatever its length. Lines start at y 800 and step
            // down 13 points, so the 63rd line onward falls below the 842-point-high page, whereas
            // SelectPdf flows content onto further pages.
            document.Pages.Add(lines.ToList());
            return document;
        }
    }

    public class PdfDocument
    {
        internal List<List<string>> Pages { get; } = new();

        public void Append(PdfDocument document) => Pages.AddRange(document.Pages);

        /// <summary>
        /// Close does nothing in this stub, whereas SelectPdf's Close releases the document.
        /// </summary>
        public void Close() { }

        /// <summary>The document as the bytes of a PDF file, one page per converted HTML (A4, Helvetica).</summary>
        public byte[] Save()
        {
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Pages.Select((_, i) => $"{4 + 2 * i} 0 R")) + $"] /Count {Pages.Count} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var (page, i) in Pages.Select((p, i) => (p, i)))
            {
                var content = new StringBuilder("BT /F1 10 Tf 40 800 Td 13 TL\n");
                foreach (var line in page)
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>");
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        // Helvetica with WinAnsi has no Czech carons: letters keep their base form.
        private static string Escape(string line)
        {
            var plain = new string(line.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark && c < 256).ToArray());
            return plain.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}
