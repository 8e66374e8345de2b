using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Tool for drawing scribe lines point by point. Each left click or Enter in the coordinate
	/// editor either starts a scribe, starts a new part of the selected scribe, or extends the
	/// current part.
	/// </summary>
	public class ScribeLineTool : UserTool
	{
		/// <summary>
		/// True until a part has been started; while true, the next point opens a new scribe or
		/// part instead of extending one.
		/// </summary>
		bool mStartNewPart = true;

		private Scribe mScribe;
		private ScribePart mScribePart;

		Vector2 mSnapPoint;
		SnapQuery mSnapQuery;

		public new CamControl CamParent
		{
			get { return mParentControl; }
		}

		private void UpdateSelectedScribe()
		{
			// The tool takes the first selected scribe as current, so a selection made elsewhere
			// decides where points go.
			this.mScribe = CamParent.PieceView.Scribes.Where(x => x.Selected).FirstOrDefault();

			if (this.mScribe != null)
			{
				// Points are always appended to the last part of the scribe, not to a selected
				// part.
				this.mScribePart = this.mScribe.Parts.LastOrDefault();
			}
		}

		private void AddScribePoint(Vector2 point)
		{
			if (this.mScribe != null && this.mScribePart != null)
			{
				ProfileView pv;
				Face2D f2d;
				CamParent.PieceView.GetContainingFace(point, out pv, out f2d);

				//--- If we have a valid face definition and the scribe
				//--- face type is the same as the selected face, then
				//--- we can add scribe points.
				if (pv != null && pv.FaceType == this.mScribe.Face)
				{
					// A point is added only when the part has no edges or its last end lies inside
					// or on the clicked face, so a line never starts from outside the face.
					if (mScribePart.Contour.Edges.Count == 0 ||
						f2d.PointInsideFace(mScribePart.Contour.Edges.Last().End) ||
						f2d.PointOnFaceEdge(mScribePart.Contour.Edges.Last().End))
					{
						//--- Transform this point to the profile space
						point -= pv.ProfileOffset;

						//--- This is the case where we have only a beginning point defined.
						//--- the second point added will also be the same point.
						if (mScribePart.Contour.Edges.Count == 1)
						{
							//--- Remove the first point of the scribe
							var originalStart = mScribePart.Contour.Edges.Last().End;
							// A new part holds one zero-length edge (start, start). On the second
							// point it is replaced by a real edge, so no degenerate edge remains;
							// the following line then adds a second edge from the new point to
							// itself.
							mScribePart.Contour.RemoveAllEdges();
							mScribePart.Contour.AddEdge(new ContourEdge(originalStart, point));
						}

						//--- Add next point
						this.mScribePart.Contour.AddEdge(new ContourEdge(mScribePart.Contour.Edges.Last().End, point));

						// Called only when a point was actually added; clicks on another face or
						// outside any face are ignored silently.
						CamParent.OnScribePointAdded();
					}
				}
			}
		}

		/// <summary>
		/// Adds a new part to the current scribe, seeded with a zero-length edge at the click so
		/// later points can chain from Edges.Last().End.
		/// </summary>
		private void CreateNewPart(Vector2 point)
		{
			if (this.mScribe != null)
			{
				ProfileView pv;
				Face2D f2d;
				CamParent.PieceView.GetContainingFace(point, out pv, out f2d);

				//--- If we have a valid face definition and the scribe
				//--- face type is the same as the selected face, then
				//--- we can add scribe points.
				if (pv != null && pv.FaceType == this.mScribe.Face)
				{
					//--- Transform this point to the profile space
					point -= pv.ProfileOffset;

					//--- Unselect the previous part
					this.mScribe.Selected = false;

					// Only the scribe is unselected. After that, UpdateSelectedScribe finds no
					// selected scribe, so following clicks will not extend this part.
					this.mScribePart = new ScribePart(this.mScribe);
					this.mScribePart.Selected = true;
					this.mScribePart.Contour.AddEdge(new ContourEdge(point, point));

					this.mScribe.Parts.Add(this.mScribePart);

					CamParent.OnScribePartAdded();

					this.mStartNewPart = false;
				}
			}
		}

		/// <summary>
		/// Starts a new scribe on whichever face contains the point. Its first part only carries
		/// the text label; the drawn edges go into the second part.
		/// </summary>
		private void CreateNewScribe(Vector2 point)
		{
			CamControl cc = this.CamParent;

			//--- We need a valid database to do any work
			if (cc.PieceView == null)
				return;

			ProfileView pv;
			Face2D f2d;
			cc.PieceView.GetContainingFace(point, out pv, out f2d);

			if (pv != null)
			{
				//--- Transform the point into the profile space
				point -= pv.ProfileOffset;

				//--- Create a new scribe definition
				this.mScribe = new Scribe(Scribe.GroupType.Unknown, cc.PieceView, pv.FaceType, null);

				//--- Create a new part with an empty text definition
				var part = new ScribePart(this.mScribe);
				part.Text = new ScribeText(part);
				// The label number is the current scribe count plus one; deleting scribes can make
				// two scribes get the same name.
				part.Text.Name = string.Format("$Scribe{0}", cc.PieceView.Scribes.Count + 1);
				this.mScribe.Parts.Add(part);

				//--- Create the actual part
				this.mScribePart = new ScribePart(this.mScribe);
				this.mScribePart.Selected = true;
				this.mScribePart.Contour.AddEdge(new ContourEdge(point, point));
				this.mScribe.Parts.Add(this.mScribePart);

				//--- Add this scribe
				cc.PieceView.Scribes.Add(this.mScribe);

				//--- Kick off the scribe received thing.
				cc.OnScribeCreated();

				// Left true when the point is on no face, so the next click tries again to create
				// a scribe.
				this.mStartNewPart = false;
			}
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				CamControl cc = this.CamParent;

				//--- We need a valid database to do any work
				if (cc.PieceView == null)
					return;

				// When the coordinate editor is waiting for a reference point, the click sets it
				// and is not used as a scribe point.
				if (SetReferencePoint(mSnapPoint))
					return ;

				UpdateSelectedScribe();

				if (mStartNewPart)
				{
					if (mScribe != null)
						CreateNewPart(mSnapPoint);
					else
						CreateNewScribe(mSnapPoint);
				}
				else
				{
					AddScribePoint(mSnapPoint);
				}

				this.CamParent.SetStatusText(CamViewerStrings.ScribeLinePrompt);
			}
		}

		/// <summary>
		/// Leaves the current scribe so the next click starts a new one instead of extending it.
		/// </summary>
		public void StartNewScribe()
		{
			mStartNewPart = true;

			if (this.mScribe != null)
			{
				this.mScribe.Selected = false;
				this.mScribe = null;
				this.mScribePart = null;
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

			// Snapping is relative to the last point only while a part is being extended. Edge
			// ends are stored in profile space, so the face offset is added back to get drawing
			// space.
			if (!mStartNewPart)
			{
				UpdateSelectedScribe();

				if (mScribe != null && mScribePart != null && mScribePart.Contour.Edges.Count > 0)
				{
					//--- We now make snaps relative to the last defined edge of the shape.
					var orgPos = mScribePart.Contour.Edges.Last().End;
					var pv = CamParent.PieceView.GetProfileView(mScribe.Face);
					orgPos = orgPos + pv.ProfileOffset;
					mSnapQuery.OriginalPosition = orgPos;
				}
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
			// The rubber-band line is drawn in client pixels, so the view transform is reset
			// first.
			graphics.ResetTransform();

			if (!mStartNewPart)
			{
				UpdateSelectedScribe();

				if (mScribe != null && mScribePart != null && mScribePart.Contour.Edges.Count > 0)
				{
					var lastPoint = this.mScribePart.Contour.Edges.Last().End;
					var pv = CamParent.PieceView.GetProfileView(mScribe.Face);
					lastPoint = lastPoint + pv.ProfileOffset;
					Point p1 = mParentControl.DrawingPointToClient((PointF)lastPoint);
					Point p2 = mParentControl.DrawingPointToClient((PointF)mSnapPoint);
					graphics.DrawLine(Pens.Black, p1, p2);
				}
			}

			//--- Draw the snap point
			if (mSnapQuery != null && mSnapQuery.SnapPosition.HasValue)
			{
				CamParent.DrawSnapQueryResult(graphics, mSnapQuery);
			}

			//--- Draw a reference line based on the original tool positon (if any)
			DrawReferenceLine(graphics, mSnapPoint);
		}

		public override void OnToolActivate()
		{
			base.OnToolActivate();

			//--- Attach a key event to the coord editor control
			mCoordsEditor.KeyDown += CoordsEditor_KeyDown;

			//--- Make sure we don't have any scribes selected
			if (CamParent.PieceView != null)
			foreach (Scribe s in CamParent.PieceView.Scribes)
			{
				if (s.Selected)
					s.Selected = false;
			}

			CamParent.SetStatusText( CamViewerStrings.ScribeLinePrompt );
		}

		public override void SetCoordInputMode(CoordInputMode mode)
		{
			base.SetCoordInputMode(mode);

			// Relative-to-last input uses the last edge end, turned back into drawing space, as
			// its reference.
			if (mode == CoordInputMode.RelativeLast)
			{
				if (this.mScribe != null && this.mScribePart != null && this.mScribePart.Contour.Edges.Count > 0)
				{
					var lastPoint = this.mScribePart.Contour.Edges.Last().End;
					var pv = CamParent.PieceView.GetProfileView(mScribe.Face);
					lastPoint = lastPoint + pv.ProfileOffset;
					SetReferencePoint(lastPoint);
				}
			}
		}

		public override bool HaveLastPoint()
		{
			if (this.mScribe != null && this.mScribePart != null && this.mScribePart.Contour.Edges.Count > 0)
				return true;

			return false;
		}

		void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				Vector2 point;
				if (AcceptTextEdit(out point))
				{
					// Typed coordinates are relative to the reference point. After this they go
					// through the same steps as a mouse click.
					mSnapPoint = mReferencePoint.Value + point;

					UpdateSelectedScribe();

					if (mStartNewPart)
					{
						if (this.mScribe != null)
							CreateNewPart(mSnapPoint);
						else
							CreateNewScribe(mSnapPoint);
					}
					else
					{
						AddScribePoint(mSnapPoint);
					}

					SetCoordInputMode(CoordInputMode.None);
					this.CamParent.SetStatusText(CamViewerStrings.ScribeLinePrompt);
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				SetCoordInputMode(CoordInputMode.None);
				this.CamParent.SetStatusText(CamViewerStrings.ScribeLinePrompt);
			}
		}
	}
}
