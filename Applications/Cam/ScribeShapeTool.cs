using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;

using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Tool that places preset scribe shapes from two points: the first click sets the anchor and
	/// the second creates the shape.
	/// </summary>
	public class ScribeShapeTool : UserTool
	{
		public enum ToolState
		{
			NothingDefined,
			FirstPointDefined
		}

		/// <summary>
		/// Longest leg, in drawing units, of a corner mark. Larger spans are drawn as separate
		/// corner L shapes instead of a full rectangle.
		/// </summary>
		int mMaxLength = 30;

		private ScribeShape mScribeShape;
		Vector2 mFirstPoint;

		Vector2 mSnapPoint;
		SnapQuery mSnapQuery;

		ToolState mToolState;

		public new CamControl CamParent
		{
			get { return mParentControl; }
		}

		public ScribeShapeTool(ScribeShape shape)
		{
			this.mScribeShape = shape;
		}
		
		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				if (SetReferencePoint(mSnapPoint))
					return ;

				if (mToolState == ToolState.NothingDefined)
				{
					mFirstPoint = mSnapPoint;
					mToolState = ToolState.FirstPointDefined;
				}
				else
				{
					// The shape is built even if the second point falls off the face;
					// CreateNewScribe then drops it without a message and the state still resets.
					CreateNewScribe(mFirstPoint, mSnapPoint);
					mToolState = ToolState.NothingDefined;
				}

				UpdatePrompt();
			}
		}

		private void CreateNewScribe(Vector2 p1, Vector2 p2)
		{
			CamControl cc = this.CamParent;

			//--- We need a valid database to do any work
			if (cc.PieceView == null)
				return;

			ProfileView pv;
			Face2D f2d;
			cc.PieceView.GetContainingFace(p1, out pv, out f2d);

			if (pv != null)
			{
				//--- Transform the point into the profile space
				p1 -= pv.ProfileOffset;
				// Both points use the offset of the face that holds p1, so p2 must lie on that
				// same face.
				p2 -= pv.ProfileOffset;

				//--- Create the scribes if we have a valid face definition
				if (f2d.PointInsideFace(p2) || f2d.PointOnFaceEdge(p2))
				{
					//--- Create a new scribe definition
					var scribe = new Scribe(Scribe.GroupType.Unknown, cc.PieceView, pv.FaceType, null);

					//--- Create a new part with an empty text definition
					var part = new ScribePart(scribe);
					part.Text = new ScribeText(part);
					part.Text.Name = string.Format("$Scribe{0}", cc.PieceView.Scribes.Count + 1);
					scribe.Parts.Add(part);

					//--- Create the points p1 through p2 for the required shape
					var points = GetShape(p1, p2);

					ScribePart scribePart;
					// Each vertex list becomes its own part with edges between neighbouring
					// vertices; a rectangle list repeats p1 to close the loop.
					foreach (var vertices in points)
					{
						scribePart = new ScribePart(scribe);

						//--- Add the edges from the vertex list contained within the points list
						for (int i = 1; i < vertices.Count; ++i)
						{
							scribePart.Contour.AddEdge(new ContourEdge(vertices[i - 1], vertices[i]));
						}

						//--- Add the scribe part
						scribe.Parts.Add(scribePart);
					}

					//--- Add this scribe
					cc.PieceView.Scribes.Add(scribe);

					//--- Kick off the scribe received thing.
					cc.OnScribeCreated();
				}
			}
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			CamControl cc = this.CamParent;

			//--- We need a valid database to do any work
			if (cc.PieceView == null)
				return;

			Vector2 mousePoint = (Vector2)cc.PointToDrawing(e.Location);

			//--- Create a snap query.
			mSnapQuery = new SnapQuery();

			if (mToolState == ToolState.FirstPointDefined)
			{
				mSnapQuery.OriginalPosition = mFirstPoint;
			}

			mSnapQuery.MousePosition = mousePoint;

			//--- Create the snap query result
			if (CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery))
			{
				mSnapPoint = mSnapQuery.SnapPosition.Value;
			}
			else
			{
				mSnapPoint = mousePoint;
			}

			cc.Invalidate();

			//--- Feed this info to the editors
			UpdateEditorControl(mSnapPoint);
		}

		public override void Draw(Graphics graphics)
		{
			if (mToolState == ToolState.FirstPointDefined)
				DrawShape(graphics);

			//--- Draw the snap point
			if (mSnapQuery != null && mSnapQuery.SnapPosition.HasValue)
			{
				CamParent.DrawSnapQueryResult(graphics, mSnapQuery);
			}

			//--- Draw a reference line based on the original tool positon (if any)
			DrawReferenceLine(graphics, mSnapPoint);
		}

		private void DrawShape(Graphics graphics)
		{
			graphics.ResetTransform();

			Point p1 = mParentControl.DrawingPointToClient((PointF)mFirstPoint);
			Point p2 = mParentControl.DrawingPointToClient((PointF)mSnapPoint);

			// The preview uses the same GetShape on client pixels, so mMaxLength counts as pixels
			// here and the preview split can differ from the created shape at other zoom levels.
			var orgPos = new Vector2(p1.X, p1.Y);
			var snapPos = new Vector2(p2.X, p2.Y);

			var points = GetShape(orgPos, snapPos);

			foreach (var pt in points)
			{
				graphics.DrawLines(Pens.Black, pt.Select(x => (PointF)x).ToArray());
			}
		}

		/// <summary>
		/// Returns open polylines from p1 to the opposite corner p2; p3 and p4 are the other two
		/// corners. Corner legs are clamped, e.g. delta (100,-10) gives deltaX (30,0) and deltaY
		/// (0,-10).
		/// </summary>
		private List<List<Vector2>> GetShape(Vector2 p1, Vector2 p2)
		{
			var delta = p2 - p1;
			var deltaX = Vector2.XAxis * delta.X.Clamp(-mMaxLength, mMaxLength);
			var deltaY = Vector2.YAxis * delta.Y.Clamp(-mMaxLength, mMaxLength);

			var p3 = p1;
			var p4 = p1;
			p3.X += delta.X;
			p4.Y += delta.Y;

			List<List<Vector2>> retVal = new List<List<Vector2>>();

			switch (mScribeShape)
			{
				case ScribeShape.Rectangle:
				{
					//--- Simple rectangle
					retVal.Add(new List<Vector2>() {p1, p3, p2, p4, p1});
				}
				break;

				case ScribeShape.SingleCorner:
				{
					//--- Create an L shape with p1 as the top-left corner
					retVal.Add(new List<Vector2>() {p1 + deltaY, p1, p1 + deltaX});
				}
				break;

				case ScribeShape.DiagonalCorners:
				{
					//--- if the delta is smaller than the max, just produce a simple rectangle.
					if (Math.Abs(delta.X) < mMaxLength && Math.Abs(delta.Y) < mMaxLength)
					{
						retVal.Add(new List<Vector2>() {p1, p3, p2, p4, p1});
					}
					else
					{
						//--- We are going to create two separate shapes that
						//--- have corners adjacent to their delta.

						retVal.Add(new List<Vector2>() {p1 + deltaY, p1, p1 + deltaX});
						retVal.Add(new List<Vector2>() {p2 - deltaY, p2, p2 - deltaX});
					}

				}
				break;

				case ScribeShape.FourCorners:
				{
					//--- if the delta is smaller than the max, just produce a simple rectangle.
					if (Math.Abs(delta.X) < mMaxLength * 2 && Math.Abs(delta.Y) < mMaxLength * 2)
					{
						retVal.Add(new List<Vector2>() {p1, p3, p2, p4, p1});
					}
					else if (Math.Abs(delta.X) < mMaxLength * 2)
					{
						retVal.Add(new List<Vector2>() {p1 + deltaY, p1, p3, p3 + deltaY});
						retVal.Add(new List<Vector2>() {p4 - deltaY, p4, p2, p2 - deltaY});
					}
					else if (Math.Abs(delta.Y) < mMaxLength * 2)
					{
						retVal.Add(new List<Vector2>() {p1 + deltaX, p1, p4, p4 + deltaX});
						retVal.Add(new List<Vector2>() {p3 - deltaX, p3, p2, p2 - deltaX});
					}
					else
					{
						//--- We are going to create two separate shapes that
						//--- have corners adjacent to their delta.
						retVal.Add(new List<Vector2>() {p1 + deltaY, p1, p1 + deltaX});
						retVal.Add(new List<Vector2>() {p2 - deltaY, p2, p2 - deltaX});
						// For p3 and p4 the signs are mixed so each leg points back inward along
						// the rectangle side.
						retVal.Add(new List<Vector2>() {p3 + deltaY, p3,     p3 - deltaX});
						retVal.Add(new List<Vector2>() {p4 - deltaY, p4, p4 + deltaX});
					}

				}
				break;
			}

			return retVal;
		}

		public override void OnToolActivate()
		{
			base.OnToolActivate();

			//--- Attach a key event to the coord editor control
			mCoordsEditor.KeyDown += CoordsEditor_KeyDown;

			UpdatePrompt();
		}
		
		public override void SetCoordInputMode(CoordInputMode mode)
		{
			base.SetCoordInputMode(mode);

			if (mode == CoordInputMode.RelativeLast)
			{
				// The first point is the only point that can serve as "last" before the shape is
				// created.
				if (this.mToolState == ToolState.FirstPointDefined)
				{
					SetReferencePoint(mFirstPoint);
				}
			}
		}

		public override bool HaveLastPoint()
		{
			return this.mToolState == ToolState.FirstPointDefined;
		}

		private void UpdatePrompt()
		{
			if (mToolState == ToolState.NothingDefined)
				CamParent.SetStatusText(CamViewerStrings.ScribeShapePrompt1);
			else
				CamParent.SetStatusText(CamViewerStrings.ScribeShapePrompt2);
		}

		void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				Vector2 point;
				if (AcceptTextEdit(out point))
				{
					mSnapPoint = mReferencePoint.Value + point;

					if (mToolState == ToolState.NothingDefined)
					{
						mFirstPoint = mSnapPoint;
						mToolState = ToolState.FirstPointDefined;
					}
					else
					{
						CreateNewScribe(mFirstPoint, mSnapPoint);
						mToolState = ToolState.NothingDefined;
					}

					SetCoordInputMode(CoordInputMode.None);
					UpdatePrompt();
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				SetCoordInputMode(CoordInputMode.None);
				UpdatePrompt();
			}
		}
	}
}
