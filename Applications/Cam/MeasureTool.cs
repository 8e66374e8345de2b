/*
 * Turns three left clicks into a measurement. The first two clicks fix the start and end points,
 * and the third places the dimension line; the piece view then builds the measurement and it is
 * added to the control. Until the end point is fixed, each mouse move snaps the cursor through the
 * piece view's snaps manager. Draw previews the measurement for the current state and shows a No
 * cursor when the piece view cannot build one. The status prompt moves on with each click and is
 * reset when the tool is activated.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Controls;

namespace TALLENEX.Applications.Cam
{
	public class MeasureTool : UserTool
	{
		private enum ClickState
		{
			NothingDefined, FirstPointDefined, SecondPointDefined
		}

		#region fields
		private Vector2 mStartPosition;
		private Vector2 mEndPosition;
		private Vector2 mMouseSnapPosition;
		SnapQuery mSnapQuery;
		ClickState mClickState;
		MeasurementType mMeasurementType;
		#endregion


		#region public properties
		public CamControl CamParent
		{
			get
			{
				return mParentControl;
			}
		}

		public MeasurementType MeasurementType
		{
			get
			{
				return mMeasurementType;
			}
			set
			{
				mMeasurementType = value;
			}
		}
		#endregion

		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				switch(mClickState)
				{
					case ClickState.NothingDefined:
						mStartPosition = mMouseSnapPosition;
						mClickState = ClickState.FirstPointDefined;
						CamParent.SetStatusText(CamViewerStrings.MeasurePrompt2);
						break;
					case ClickState.FirstPointDefined:
						mEndPosition = mMouseSnapPosition;
						mClickState = ClickState.SecondPointDefined;
						CamParent.SetStatusText(CamViewerStrings.MeasurePrompt3);
						break;
					// Third click: the current mouse position becomes the dimension line position.
					// A null result from CreateMeasurement adds nothing, but the tool still resets
					// for a new measurement.
					case ClickState.SecondPointDefined:
						CamControl camControl = base.mParentControl;

						Measurement m = camControl.PieceView.CreateMeasurement(mStartPosition, mEndPosition, mMouseSnapPosition, mMeasurementType);
						if (m != null)
							camControl.AddMeasurement(m);

						mClickState = ClickState.NothingDefined;
						CamParent.SetStatusText(CamViewerStrings.MeasurePrompt1);
						break;
				}
			}

			base.mParentControl.Invalidate();
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			mMouseSnapPosition = (Vector2)mParentControl.PointToDrawing(e.Location);
			
			// Once both points are fixed, the line position follows the raw mouse without
			// snapping. Before that, snapping is measured from the start point whenever a start
			// point exists.
			if (mClickState != ClickState.SecondPointDefined)
			{
				mSnapQuery = new SnapQuery();
				if (mClickState != ClickState.NothingDefined)
					mSnapQuery.OriginalPosition = mStartPosition;
				mSnapQuery.MousePosition = mMouseSnapPosition;
			
				if (CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery, false))
					mMouseSnapPosition = (Vector2)mSnapQuery.SnapPosition;
			}

			mParentControl.Invalidate();
		}

		public override void Draw(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
	
			if(mSnapQuery != null)
				CamParent.DrawSnapQueryResult(graphics, mSnapQuery);

			if (mClickState == ClickState.FirstPointDefined)
				DrawMeasurement(graphics, mStartPosition, mMouseSnapPosition, null);
			else if (mClickState == ClickState.SecondPointDefined)
				DrawMeasurement(graphics, mStartPosition, mEndPosition, mMouseSnapPosition);
		}

		/// <summary>
		/// Builds a measurement only to preview it. A null result is shown by switching to the No
		/// cursor rather than drawing anything.
		/// </summary>
		private void DrawMeasurement(Graphics graphics, Vector2 start, Vector2 end, Vector2? linePosition)
		{
			CamControl camControl = base.mParentControl;
			Measurement m = camControl.PieceView.CreateMeasurement(start, end, linePosition, mMeasurementType);
			if(m != null)
			{
				camControl.PieceView.DrawMeasurement(graphics, m);
				mParentControl.Cursor = null;
			}
			else
			{
				mParentControl.Cursor = Cursors.No;
			}
		}

		public override void OnToolActivate()
		{
			base.OnToolActivate();
			CamParent.SetStatusText(CamViewerStrings.MeasurePrompt1); 
		}
	}
}
