// Stand-in for the control suite's print document and preview dialog (outside code not available here): prints through System.Drawing.Printing, one body per page.
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
    public class PagePrintingEventArgs : PrintPageEventArgs
    {
        public PagePrintingEventArgs(PrintPageEventArgs e)
            : base(e.Graphics, e.MarginBounds, e.PageBounds, e.PageSettings)
        {
        }
    }

    public class PagePrintedEventArgs : PrintPageEventArgs
    {
        public PagePrintedEventArgs(PrintPageEventArgs e)
            : base(e.Graphics, e.MarginBounds, e.PageBounds, e.PageSettings)
        {
            HasMorePages = e.HasMorePages;
        }
    }

    /// <summary>Each page: OnPagePrinting, then OnPrintPageBody (which sets HasMorePages), then OnPagePrinted.</summary>
    public class UltraPrintDocument : PrintDocument
    {
        public UltraPrintDocument()
        {
        }

        public UltraPrintDocument(System.ComponentModel.IContainer container)
        {
            container?.Add(this);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            PagePrintingEventArgs printing = new PagePrintingEventArgs(e);
            OnPagePrinting(printing);
            if (printing.Cancel)
            {
                e.Cancel = true;
                return;
            }
            OnPrintPageBody(e);
            OnPagePrinted(new PagePrintedEventArgs(e));
        }

        protected virtual void OnPagePrinting(PagePrintingEventArgs e)
        {
        }

        protected virtual void OnPrintPageBody(PrintPageEventArgs e)
        {
        }

        protected virtual void OnPagePrinted(PagePrintedEventArgs e)
        {
        }
    }

    public class UltraPrintPreviewDialog : PrintPreviewDialog
    {
    }
}
