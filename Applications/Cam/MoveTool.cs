using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
	public class MoveTool : SelectionTool
	{
		#region fields
		List<Pair<ISelectable, Vector2>> mSelectedPositions = new List<Pair<ISelectable, Vector2>>();
		Point mMouseDownPosition;
		bool mMoving;
		ISelectable mMouseObject;
		Vector2 mMouseObjectPosition;
		Vector2? mLastMouseMove;
		SnapQuery mSnapQuery;
		#endregion

		//easier to just store this type for calling methods like PieceView.GetSelectedFeatures() etc.
		public CamControl CamParent
		{
			get
			{
				return mParentControl;
			}
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			mMouseDownPosition = e.Location;
			CamControl cam = CamParent;
			if (cam.PieceView == null)
				return;

			RectangleF pickArea = new RectangleF(cam.PointToDrawing(e.Location), SizeF.Empty);
			IEnumerable<ISelectable> pickedFeatures = cam.PieceView.PickFeatures(cam, pickArea, View2DControl.PickType.Point);

			//first sorting picks the active object in group
			mMouseObject = pickedFeatures.OrderByDescending(x => x.Selected && x.IsMovable).FirstOrDefault();

			if (mMouseObject != null)
			{
				mMouseObjectPosition = mMouseObject.GetGlobalPosition();
				mSnapQuery = null;
				mLastMouseMove = null;

				//we need to look for all features in the same group as one of the selected features.  Slightly complicated.
				List<ISelectable> givenSelections = new List<ISelectable>();
				givenSelections.AddRange(cam.PieceView.GetSelectedFeatures());
				givenSelections.Add(mMouseObject);
				List<ISelectable> scribesToMove = new List<ISelectable>();
				List<ISelectable> featuresToMove = new List<ISelectable>();

				// Each picked hole or scribe part brings in its whole group or parent scribe, so
				// groups move together.
				foreach (ISelectable selection in givenSelections)
				{
					if (selection is HoleView)
					{
						HoleView hole = selection as HoleView;

						if (hole.Group != null && !featuresToMove.Contains(hole))
							featuresToMove.AddRange(cam.PieceView.GetAllHolesInGroup(hole.Group));
					}
					else if (selection is ScribePart)
					{
						ScribePart part = selection as ScribePart;

						if (part.ParentScribe != null && !scribesToMove.Contains(part))
							scribesToMove.AddRange(part.ParentScribe.Parts);
					}
				}

				//the user has pressed on an already selected object.  make sure the user isn't inadvertently dragging a scribe part or hole out of a group.
				if (mMouseObject.Selected)
				{
					if (scribesToMove.Count() > 0)
						foreach (ISelectable scribePart in scribesToMove)
							scribePart.Selected = true;

					if (featuresToMove.Count() > 0)
					{
						//ungrouping?
						bool ungrouping = false;
						foreach (ISelectable hole in featuresToMove)
						{
							// Any group hole outside the current selection means the drag would
							// pull holes out of their group.
							if (!givenSelections.Contains(hole))
							{
								ungrouping = true;
								break;
							}
						}


						//the user is trying to move some hole features out of groups too.  double check to make sure that's the intent
						if (ungrouping && mMouseObject.Selected)
						{
							if (MessageBox.Show(CamViewerStrings.MoveToolUnGroupHolesCaption, CamViewerStrings.WarningCaption,
								MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
								return;

							foreach (ISelectable hole in featuresToMove)
							{
								HoleView hv = hole as HoleView;
								if (hv != null)
									hv.Group = null;
							}

							// Once ungrouped, the other group members are no longer dragged along.
							featuresToMove.Clear();
						}
					}
				}

				//okay to go forth and continue
				if (!mMouseObject.Selected)
				{
					//deselect everything else
					foreach (ISelectable sel in cam.PieceView.GetSelectedFeatures())
						sel.Selected = false;

					foreach (HoleView h in cam.PieceView.Holes.Where(x => x.RearSelected))
						h.RearSelected = false;

					foreach (ISelectable sel in scribesToMove)
						sel.Selected = true;

					foreach (ISelectable sel in featuresToMove)
						sel.Selected = true;

					mMouseObject.Selected = true;

					cam.OnSelectionChanged();
				}

				//set up to drag and drop the selected features
				mSelectedPositions.Clear();
				// Starting positions are captured after the selection is final; every drag offset
				// is applied to these.
				foreach (ISelectable s in cam.PieceView.GetSelectedFeatures())
					mSelectedPositions.Add(new Pair<ISelectable, Vector2>(s, s.Position));

				mMoving = true;
			}
			else
			{
				//call the selection tool mouse down
				base.OnMouseDown(e);
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			//commit the last move now that the mouse is up
			if (mLastMouseMove != null)
			{
				// Drag moves are previews; the final offset is applied for real only on release.
				CamParent.MoveSelected(mSelectedPositions, mLastMouseMove.Value, false);
				mLastMouseMove = null;
			}
			
			mMoving = false;
			mSelectedPositions.Clear();

			mParentControl.Invalidate();
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			if (mMoving)
			{
				// Holding Shift pauses the drag without committing or resetting it.
				if (e.Button == MouseButtons.Left && !ShiftDown)
				{
					Vector2 mousePosition = (Vector2)mParentControl.PointToDrawing(e.Location);
					
					mSnapQuery = new SnapQuery();			
					mSnapQuery.OriginalPosition = mMouseObjectPosition;
					mSnapQuery.MousePosition = mousePosition;
				
					if(CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery, true))
						mousePosition = (Vector2)mSnapQuery.SnapPosition;
							
					// The offset is measured from the clicked feature's global position, so the
					// snap point lands on that feature.
					Vector2 move = mousePosition - mMouseObjectPosition;

					//update last mouse move and make the move
					mLastMouseMove = move;
					CamParent.MoveSelected(mSelectedPositions, move, true);
				}
			}
			else
				base.OnMouseMove(e);
		}

		public override void Draw(Graphics graphics)
		{
			if(mMoving && mSnapQuery != null && mSnapQuery.SnapPosition != null)
				CamParent.DrawSnapQueryResult(graphics, mSnapQuery);
		}

		public override void OnToolActivate()
		{
			base.OnToolActivate();
			CamParent.SetStatusText(CamViewerStrings.MovePrompt);
		}
	}
}
