// Stand-in for the control suite's Gantt view print document (outside code not available here): prints the Gantt view's
// task rows (name, start, finish, percent complete) as a table under the header texts, page by page, with the details
// text at the foot of each page ("[Page #]" and "[Total Pages]" filled in).
using System.Drawing.Printing;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinGanttView
{
    /// <summary>
    /// AutoSizeGrid and PrintColorStyle are kept but never read by this stub, which always prints
    /// in black at the view's font. In the library, both settings change the printout.
    /// </summary>
    public enum AutoSizeGrid { OnePage }

    public class PrintHeaderFooter
    {
        public string TextLeft { get; set; }
        public string TextCenter { get; set; }
        public string TextRight { get; set; }
    }

    public class GanttPrintLegendSettings
    {
        public PrintHeaderFooter DetailsAreaSettings { get; } = new PrintHeaderFooter();
    }

    public class UltraGanttViewPrintDocument : UltraPrintDocument
    {
        private int _firstRow;
        private int _page;

        public UltraGanttViewPrintDocument(IContainer container)
            : base(container)
        {
        }

        public UltraGanttView GanttView { get; set; }
        public AutoSizeGrid AutoSizeGrid { get; set; }
        public ColorRenderMode PrintColorStyle { get; set; }
        public PrintHeaderFooter Header { get; } = new PrintHeaderFooter();
        public GanttPrintLegendSettings LegendSettings { get; } = new GanttPrintLegendSettings();

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _firstRow = 0;
            _page = 0;
        }

        /// <summary>
        /// Prints only the task table, with child task names indented, and no chart bars or
        /// timeline. The library's document also prints the Gantt chart area.
        /// </summary>
        protected override void OnPrintPageBody(PrintPageEventArgs e)
        {
            Font font = GanttView?.Font ?? Control.DefaultFont;
            Rectangle area = e.MarginBounds;
            int line = font.Height + 4;
            List<KeyValuePair<Task, int>> rows = GanttView?.ShownTasks ?? new List<KeyValuePair<Task, int>>();
            int perPage = Math.Max(1, area.Height / line - 4);
            int totalPages = Math.Max(1, (rows.Count + perPage - 1) / perPage);
            _page++;

            DrawThree(e.Graphics, font, Header, new Rectangle(area.Left, area.Top, area.Width, line));
            int[] columns = { 0, area.Width / 2, area.Width * 7 / 10, area.Width * 9 / 10 };
            string[] titles = { "Task Name", "Start", "Finish", "% Complete" };
            int y = area.Top + line * 2;
            using (Font bold = new Font(font, FontStyle.Bold))
            {
                for (int c = 0; c < titles.Length; c++)
                {
                    e.Graphics.DrawString(titles[c], bold, Brushes.Black, area.Left + columns[c], y);
                }
            }
            foreach (KeyValuePair<Task, int> entry in rows.Skip(_firstRow).Take(perPage))
            {
                y += line;
                string[] cells = { new string(' ', entry.Value * 4) + entry.Key.Name, entry.Key.StartDateTime.ToShortDateString(), entry.Key.EndDateTime.ToShortDateString(), entry.Key.PercentComplete.ToString("0") + "%" };
                for (int c = 0; c < cells.Length; c++)
                {
                    e.Graphics.DrawString(cells[c], font, Brushes.Black, new RectangleF(area.Left + columns[c], y, (c + 1 < columns.Length ? columns[c + 1] : area.Width) - columns[c], line));
                }
            }
            PrintHeaderFooter details = LegendSettings.DetailsAreaSettings;
            PrintHeaderFooter footer = new PrintHeaderFooter { TextLeft = Fill(details.TextLeft, totalPages), TextCenter = Fill(details.TextCenter, totalPages), TextRight = Fill(details.TextRight, totalPages) };
            DrawThree(e.Graphics, font, footer, new Rectangle(area.Left, area.Bottom - line, area.Width, line));

            _firstRow += perPage;
            e.HasMorePages = _firstRow < rows.Count;
        }

        private string Fill(string text, int totalPages) => text?.Replace("[Page #]", _page.ToString()).Replace("[Total Pages]", totalPages.ToString());

        private static void DrawThree(Graphics graphics, Font font, PrintHeaderFooter texts, Rectangle bounds)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            TextRenderer.DrawText(graphics, texts.TextLeft, font, bounds, Color.Black, flags | TextFormatFlags.Left);
            TextRenderer.DrawText(graphics, texts.TextCenter, font, bounds, Color.Black, flags | TextFormatFlags.HorizontalCenter);
            TextRenderer.DrawText(graphics, texts.TextRight, font, bounds, Color.Black, flags | TextFormatFlags.Right);
        }
    }
}
