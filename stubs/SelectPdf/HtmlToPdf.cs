// Stand-in for SelectPdf (an HTML-to-PDF renderer): the members the reporting activity calls.
// No renderer is here: ConvertUrl loads nothing and gives a valid PDF of one blank page of the
// chosen size.
using System;
using System.IO;
using System.Text;

namespace SelectPdf
{
    public static class GlobalProperties
    {
        public static string LicenseKey { get; set; }
    }

    public enum PdfPageSize
    {
        Letter
    }

    public class HtmlToPdfOptions
    {
        public int WebPageWidth { get; set; }
        public int WebPageHeight { get; set; }
        public PdfPageSize PdfPageSize { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool RenderPageOnTimeout { get; set; }
        public bool KeepImagesTogether { get; set; }
        public bool KeepTextsTogether { get; set; }
        public bool GenerateSinglePagePdf { get; set; }
        public string VisibleWebElementId { get; set; }
        public int MinPageLoadTime { get; set; }
    }

    public class HtmlToPdf
    {
        public HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        /// <summary>
        /// The url and every option are ignored: the result is always one blank Letter page,
        /// whatever page size, width or single-page setting is asked for.
        /// </summary>
        public PdfDocument ConvertUrl(string url)
        {
            // Letter in PDF points (1/72 inch).
            return new PdfDocument(612, 792);
        }
    }

    public class PdfDocument
    {
        private readonly int width;
        private readonly int height;

        internal PdfDocument(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void Save(Stream stream)
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            int[] offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Close()
        {
        }
    }
}
