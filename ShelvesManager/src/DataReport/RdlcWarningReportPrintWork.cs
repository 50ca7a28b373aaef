using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace DataReport
{
    /// <summary>
    /// Prints the report table on the default printer as a table: the shop name as heading, the
    /// columns' captions as the header of every page, then a line per row with each value in its
    /// column (pictures left out), over as many pages as it needs. The page is landscape when the
    /// columns are wider than a portrait page; columns that still do not fit share the width left,
    /// and a longer text is cut inside its own column.
    /// </summary>
    public class RdlcWarningReportPrintWork : IDisposable
    {
        // Room between two columns, in points.
        private const float Gap = 8;
        private readonly PrintDocument document = new PrintDocument();
        private readonly DataTable table;
        private readonly string shopName;
        private readonly List<DataColumn> columns;
        // Each column's widest text and the gap, in points, measured on the first page.
        private float[] widths;
        private readonly Font font = new Font(FontFamily.GenericSansSerif, 9f);
        private readonly Font captionFont = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
        private readonly Font headingFont = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
        private int nextRow;

        public RdlcWarningReportPrintWork(DataTable table, string shopName)
        {
            this.table = table;
            this.shopName = shopName;
            columns = table.Columns.Cast<DataColumn>().Where(c => c.DataType != typeof(Bitmap)).ToList();
            // The columns' width on the screen, in points, tells the orientation before a page is
            // drawn; page sizes and margins are in hundredths of an inch, 0.72 of a point.
            var page = document.DefaultPageSettings;
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
                page.Landscape = Widths(graphics).Sum() * 72 / graphics.DpiX + Gap * columns.Count > (page.PaperSize.Width - page.Margins.Left - page.Margins.Right) * 0.72f;
            document.DocumentName = shopName;
            document.PrintController = new StandardPrintController();
            document.PrintPage += PrintPage;
            document.Print();
        }

        /// <summary>
        /// Each column's widest text, its caption or a value, in the graphics' unit.
        /// </summary>
        private float[] Widths(Graphics graphics)
        {
            return columns.Select(c => table.Rows.Cast<DataRow>().Select(r => graphics.MeasureString(r[c].ToString(), font).Width)
                .Concat(new[] { graphics.MeasureString(c.Caption, captionFont).Width }).Max()).ToArray();
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Drawn and measured in points, the unit Mono's printing draws in whatever the page
            // unit is.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            widths = widths ?? Widths(e.Graphics).Select(w => w + Gap).ToArray();
            float left = e.MarginBounds.Left * 0.72f, top = e.MarginBounds.Top * 0.72f, bottom = e.MarginBounds.Bottom * 0.72f;
            // Columns narrower than an equal share of the width left keep their width; the wider
            // ones share the rest.
            var fitted = new float[widths.Length];
            float rest = e.MarginBounds.Width * 0.72f;
            int count = widths.Length;
            foreach (var k in Enumerable.Range(0, widths.Length).OrderBy(k => widths[k]))
            {
                fitted[k] = Math.Min(widths[k], rest / count--);
                rest -= fitted[k];
            }
            float y = top;
            if (nextRow == 0)
            {
                e.Graphics.DrawString(shopName, headingFont, Brushes.Black, left, y);
                y += e.Graphics.MeasureString(shopName, headingFont).Height * 1.5f;
            }
            float lineHeight = e.Graphics.MeasureString("0", font).Height;
            PrintLine(e.Graphics, columns.Select(c => c.Caption), captionFont, fitted, left, y);
            y += lineHeight * 1.5f;
            while (nextRow < table.Rows.Count && y + lineHeight <= bottom)
            {
                var row = table.Rows[nextRow++];
                PrintLine(e.Graphics, columns.Select(c => row[c].ToString()), font, fitted, left, y);
                y += lineHeight;
            }
            e.HasMorePages = nextRow < table.Rows.Count;
        }

        /// <summary>
        /// One line of the table, each text cut to its column.
        /// </summary>
        private static void PrintLine(Graphics graphics, IEnumerable<string> texts, Font lineFont, float[] fitted, float x, float y)
        {
            int k = 0;
            foreach (var text in texts)
            {
                var shown = text;
                if (graphics.MeasureString(shown, lineFont).Width > fitted[k] - Gap)
                {
                    while (shown.Length > 0 && graphics.MeasureString(shown + "…", lineFont).Width > fitted[k] - Gap) shown = shown.Substring(0, shown.Length - 1);
                    shown += "…";
                }
                graphics.DrawString(shown, lineFont, Brushes.Black, x, y);
                x += fitted[k++];
            }
        }

        public void Dispose()
        {
            document.Dispose();
            font.Dispose();
            captionFont.Dispose();
            headingFont.Dispose();
        }
    }
}
