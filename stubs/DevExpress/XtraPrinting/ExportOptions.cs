// Stands in for DevExpress.XtraPrinting: export options and the export of a shown table to text, CSV, RTF, XLS and PDF and its print preview.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class TextExportOptions
    {
        public TextExportOptions() : this("\t") { }
        public TextExportOptions(string separator) { Separator = separator; }
        public string Separator { get; set; }
        public bool QuoteStringsWithSeparators { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
    }

    public class CsvExportOptions : TextExportOptions
    {
        public CsvExportOptions() : base(CultureInfo.CurrentCulture.TextInfo.ListSeparator) { QuoteStringsWithSeparators = true; }
    }

    /// <summary>The rows a control shows, as text: captions and cell texts, written out in the format each export names.</summary>
    internal class ExportTable
    {
        public string[] Headers;
        public List<string[]> Rows = new List<string[]>();
        public int[] Widths;

        public void WriteText(Stream stream, TextExportOptions options)
        {
            // The writer is only flushed, never disposed, so the caller's stream stays open. With
            // Encoding.UTF8 the output starts with a byte order mark.
            var writer = new StreamWriter(stream, options.Encoding);
            foreach (var line in new[] { Headers }.Concat(Rows))
                writer.WriteLine(string.Join(options.Separator, line.Select(v => Quote(v ?? "", options))));
            writer.Flush();
        }

        static string Quote(string v, TextExportOptions o) =>
            o.QuoteStringsWithSeparators && (v.Contains(o.Separator) || v.Contains("\"") || v.Contains("\n")) ? "\"" + v.Replace("\"", "\"\"") + "\"" : v;

        public void WriteRtf(Stream stream)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\fs18" + "\n");
            int[] edges = new int[Headers.Length];
            for (int i = 0, x = 0; i < Headers.Length; i++) edges[i] = x += Math.Max(Widths[i], 20) * 15;
            foreach (var line in new[] { Headers }.Concat(Rows))
            {
                sb.Append(@"\trowd\trgaph60").Append(string.Concat(edges.Select(e => @"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx" + e)));
                foreach (var cell in line) sb.Append(@"\pard\intbl ").Append(line == Headers ? @"\b " : "").Append(Rtf(cell)).Append(line == Headers ? @"\b0" : "").Append(@"\cell ");
                sb.Append("\\row\n");
            }
            var bytes = Encoding.ASCII.GetBytes(sb.Append("}").ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static string Rtf(string v) => string.Concat((v ?? "").Select(c =>
            c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\n' ? @"\line " : c > 127 ? @"\u" + (short)c + "?" : c.ToString()));

        public void WriteXls(Stream stream)
        {
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("Arkusz1");
            var all = new[] { Headers }.Concat(Rows).ToList();
            for (int r = 0; r < all.Count; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < all[r].Length; c++) row.CreateCell(c).SetCellValue(all[r][c] ?? "");
            }
            for (int c = 0; c < Headers.Length; c++) sheet.SetColumnWidth(c, Math.Min(255, Math.Max(Widths[c], 20) / 7) * 256);
            book.Write(stream, true);
        }

        public void WritePdf(Stream stream)
        {
            if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
                PdfSharp.Fonts.GlobalFontSettings.FontResolver = File.Exists(SystemFont.Regular) ? (PdfSharp.Fonts.IFontResolver)new SystemFont() : new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var doc = new PdfSharp.Pdf.PdfDocument();
            var font = new PdfSharp.Drawing.XFont("Arial", 8);
            var bold = new PdfSharp.Drawing.XFont("Arial", 8, PdfSharp.Drawing.XFontStyleEx.Bold);
            PdfSharp.Drawing.XGraphics g = null;
            double y = 0, pageHeight = 0;
            double scale = Math.Min(1, 520.0 / Math.Max(1, Widths.Sum()));
            foreach (var line in new[] { Headers }.Concat(Rows))
            {
                if (g == null || y > pageHeight - 40)
                {
                    g?.Dispose();
                    var page = doc.AddPage();
                    g = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                    pageHeight = page.Height.Point;
                    y = 40;
                }
                double x = 40;
                for (int c = 0; c < line.Length; c++)
                {
                    var w = Widths[c] * scale;
                    g.DrawString(line[c] ?? "", line == Headers ? bold : font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(x, y, w - 2, 12), PdfSharp.Drawing.XStringFormats.TopLeft);
                    x += w;
                }
                y += 12;
            }
            g.Dispose();
            doc.Save(stream, false);
        }

        class SystemFont : PdfSharp.Fonts.IFontResolver
        {
            public const string Regular = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
            const string Bold = "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf";
            public PdfSharp.Fonts.FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                new PdfSharp.Fonts.FontResolverInfo(isBold && File.Exists(Bold) ? Bold : Regular);
            public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
        }

        /// <summary>A print preview of the rows, page by page.</summary>
        public void ShowPrintPreview()
        {
            int next = 0;
            using (var font = new Font("Arial", 8))
            using (var bold = new Font("Arial", 8, FontStyle.Bold))
            using (var document = new PrintDocument())
            {
                document.BeginPrint += (s, e) => next = 0;
                document.PrintPage += (s, e) =>
                {
                    var area = e.MarginBounds;
                    float scale = Math.Min(1f, area.Width / (float)Math.Max(1, Widths.Sum())), y = area.Top, h = font.GetHeight(e.Graphics) + 2;
                    var lines = new[] { Headers }.Concat(Rows).ToList();
                    for (; next < lines.Count && y + h <= area.Bottom; next++, y += h)
                    {
                        float x = area.Left;
                        for (int c = 0; c < lines[next].Length; c++)
                        {
                            e.Graphics.DrawString(lines[next][c] ?? "", next == 0 ? bold : font, Brushes.Black, new RectangleF(x, y, Widths[c] * scale - 2, h));
                            x += Widths[c] * scale;
                        }
                    }
                    e.HasMorePages = next < lines.Count;
                };
                // This shows the Windows Forms preview dialog, not the DevExpress preview window
                // that the real ShowPrintPreview opens.
                using (var dialog = new PrintPreviewDialog { Document = document })
                    dialog.ShowDialog();
            }
        }
    }
}
