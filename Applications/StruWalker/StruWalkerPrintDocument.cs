using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Printing;
using TALLENEX.Applications.StruWalker.Controls;


namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// UltraPrintDocument wrapper for StruWalker printing
    /// </summary>
    public class StruWalkerPrintDocument : UltraPrintDocument
    {

        // StruWalkerControl to get the information from
        private StruWalkerControl mStruWalkerControl;

        // Image if control is not set
        private Bitmap mStruWalkerImage;



        /// <summary>
        /// Base constructor
        /// </summary>
        public StruWalkerPrintDocument()
        {
        }

        /// <summary>
        /// Constructor with the control to print
        /// </summary>
        /// <param name="container"></param>
        /// <param name="struwalkerControl"></param>
        public StruWalkerPrintDocument(System.ComponentModel.IContainer container, StruWalkerControl struwalkerControl)
            : base(container)
        {
            // No fallback image here, so a failed capture prints an empty page.
            this.mStruWalkerControl = struwalkerControl;
        }

        /// <summary>
        /// Constructor with the control to print and a fallback image
        /// </summary>
        /// <param name="container"></param>
        /// <param name="struwalkerControl"></param>
        /// <param name="struwalkerImage"></param>
        public StruWalkerPrintDocument(System.ComponentModel.IContainer container, StruWalkerControl struwalkerControl, Bitmap struwalkerImage)
            : base(container)
        {
            this.mStruWalkerControl = struwalkerControl;
            this.mStruWalkerImage = struwalkerImage;
        }

        /// <summary>
        /// Overridden, checks if everything is available to do the printing
        /// In this case the StruWalkerControl or the image
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            // Printing is cancelled only when neither source exists. The base handler has already
            // run at this point.
            if (mStruWalkerControl == null && mStruWalkerImage == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Overridden, End Printing Notification
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        /// <summary>
        /// Overridden, Contains the main printing logic
        /// The actual printing of the StruWalker view is called here
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPageBody(PrintPageEventArgs e)
        {
            // The view is drawn first, so anything the base draws lands on top of it.
            PrintStruWalkerPage(e);

            base.OnPrintPageBody(e);
        }

        /// <summary>
        /// Overridden, event is fired for every page that is about to print
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPagePrinting(PagePrintingEventArgs e)
        {
            base.OnPagePrinting(e);
        }

        /// <summary>
        /// Overridden, Event is fired when a page is finished printing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPagePrinted(PagePrintedEventArgs e)
        {
            base.OnPagePrinted(e);
        }

        /// <summary>
        /// overridden Disposed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Print the StruWalker page
        /// </summary>
        /// <param name="e"></param>
        private void PrintStruWalkerPage(PrintPageEventArgs e)
        {

            if (mStruWalkerControl != null)
            {
                Bitmap printBitmap;
                try
                {
                    // Captured at twice the margin size and then scaled down to fit it. For
                    // example, 650x900 margins give a 1300x1800 capture.
                    printBitmap = mStruWalkerControl.View3DControl.GetScreenshot(e.MarginBounds.Width * 2, e.MarginBounds.Height*2);
                    // Rotate180FlipX comes down to a vertical flip only; left and right stay in
                    // place.
                    printBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                catch 
                {
                    // Any failure while capturing or flipping falls back to the stored image,
                    // which may itself be null.
                    printBitmap = mStruWalkerImage;
                }
                
                // This is null when the capture failed and no fallback image was given, which
                // leaves the page blank.
                if (printBitmap != null)
                {
                    // The bitmap is stretched to the margin rectangle, so a fallback image with
                    // other proportions is distorted.
                    e.Graphics.DrawImage(printBitmap, e.MarginBounds);
                }

            }
            else if (mStruWalkerImage != null)
            {
                e.Graphics.DrawImage(mStruWalkerImage, e.MarginBounds);
            }

        }

    }

}
