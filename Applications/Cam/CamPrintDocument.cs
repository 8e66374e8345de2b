using TALLENEX.Applications.Cam.Controls;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Win.Printing;

namespace TALLENEX.Applications.Cam
{
	public class CamPrintDocument : UltraPrintDocument
	{
		private PieceView mPieceView = null;

		public CamPrintDocument(PieceView pieceView)
		{
			mPieceView = pieceView;
		}

		protected override void OnPrintPageBody(PrintPageEventArgs e)
		{
			if (mPieceView != null)
			{
				// Calculate the scale to draw the piece in the printable area. This is equal to the paper aspect ratio.
				float printScreenAspectRatio = (float)e.MarginBounds.Width / e.MarginBounds.Height;
				// Calculate the scale to draw the part in the printable area. This is equal to the part aspect ratio.
				float partAspectRatio = mPieceView.DrawingBounds.Width / mPieceView.DrawingBounds.Height;
				// If the paper aspect ratio is less than the part ratio, the largest dimension of the part is it's width.
				float printScale;
				// A part wider in proportion than the margins is fitted to the width, otherwise to
				// the height, so it always fits both ways.
				if (printScreenAspectRatio < partAspectRatio)
				{
					// Calculate the largest possible scale using the width.
					printScale = (float)e.MarginBounds.Width / mPieceView.DrawingBounds.Width;
				}
				else
				{
					// Calculate the largest possible scale using the height.
					printScale = (float)e.MarginBounds.Height / mPieceView.DrawingBounds.Height;
				}

				// Calculate the offset to the top / left of the centred printable area.
				PointF viewOffset = mPieceView.DrawingBounds.GetCentre();
				// Moves the drawing centre onto the margin centre in drawing units, taking the
				// margin origin into account.
				viewOffset.X = viewOffset.X - (((float)e.MarginBounds.Width / 2) + e.MarginBounds.X) / printScale;
				viewOffset.Y = viewOffset.Y - (((float)e.MarginBounds.Height / 2) + e.MarginBounds.Y) / printScale;


				mPieceView.ViewOffset = viewOffset;
				mPieceView.ViewScale = printScale;

				// Draw the border.
				PointF printAreaOffset = mPieceView.DrawingBounds.GetCentre();
				// The border is the margin area mapped back into drawing units and centred on the
				// part.
				printAreaOffset.X = printAreaOffset.X - (float)e.MarginBounds.Width / printScale / 2;
				printAreaOffset.Y = printAreaOffset.Y - (float)e.MarginBounds.Height / printScale / 2;
				mPieceView.BorderRect = new RectangleF(printAreaOffset, new SizeF((float)e.MarginBounds.Width / printScale, (float)e.MarginBounds.Height / printScale));

				// Every component is drawn except the UCS marker, which the exclusive or removes
				// from All.
				mPieceView.DrawPiece(e.Graphics, DrawComponentParts.All ^ DrawComponentParts.UCS, e.MarginBounds.Width, e.MarginBounds.Height);
			}

			base.OnPrintPageBody(e);
		}
	}
}
