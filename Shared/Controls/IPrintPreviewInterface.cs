using System.Drawing.Printing;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Shell service that shows a print preview of a document.
    /// </summary>
    public interface IPrintPreviewInterface
    {
        void ShowPrintPreview(PrintDocument document);
    }
}
