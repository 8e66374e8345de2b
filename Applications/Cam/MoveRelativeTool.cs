/*
 * Moves the selected features by an offset taken from two snapped clicks. The first click fixes a
 * reference point, and the second moves the selection by the snapped point minus that reference.
 * While the second point is being chosen, each mouse move previews the move through MoveSelected
 * with its last argument true, starting from positions recorded at the first click. Enter in the
 * coordinates editor commits the offset it accepts and Escape puts the features back; either way
 * the tool switches to a new SelectionTool.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
	public class MoveRelativeTool : UserTool
	{
		#region Nested Types
		enum ToolState
		{
			SelectingFirstPoint,
			SelectingSecondPoint
		}
		#endregion

		#region Fields
		ToolState mToolState;
		/// <summary>
		/// Pairs each selected feature with its position at the time it was recorded. Preview
		/// moves, the committed move and cancelling are all applied against these stored positions,
		/// not the features' current ones.
		/// </summary>
		List<Pair<ISelectable, Vector2>> mSelectedPositions = new List<Pair<ISelectable, Vector2>>();
		Vector2 mSnapPoint;
		SnapQuery mSnapQuery;
		#endregion

		public MoveRelativeTool()
		{
		}

		#region Public Properties
		public CamControl CamParent
		{
			get
			{
				return mParentControl;
			}
		}
		#endregion

		#region Events
		public override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				CamControl cam = CamParent;
				if(cam.PieceView == null)
					return;

				if (mToolState == ToolState.SelectingFirstPoint)
				{
					//before setting the first reference point, verify that the user hasn't selected a hole.  If so,
					//we need to give him the chance to cancel before the holes are ungrouped.
					int numSelectedHoles, numUniqueGroups, numHolesInGroupNotSelected;
					List<HoleView> unGroupedHoles;
					cam.PieceView.GetSelectedHolesIdentifyingPartialGroupSelection(out numSelectedHoles, out numUniqueGroups,
					out numHolesInGroupNotSelected, out unGroupedHoles);
					// Selected holes make the user confirm first. Cancelling ends the tool without
					// setting a reference point, and OK clears the group of each hole returned in
					// unGroupedHoles.
					if (numSelectedHoles != 0)
					{
						if (MessageBox.Show(CamViewerStrings.MoveToolUnGroupHolesCaption, CamViewerStrings.WarningCaption,
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
						{
							// Cancel . restore back to selection tool
							RestorePreviousTool();
							return;
						}

						//we're clear to ungroup the holes
						foreach (HoleView hv in unGroupedHoles)
							hv.Group = null;
					}

					//okay to go forth and set this as the reference point
					SetReferencePoint(mSnapPoint);

					mToolState = ToolState.SelectingSecondPoint;
				}
				else
				{
					//second click sets the final move
					DoMove(mSnapPoint - ((Vector2)mReferencePoint));
				}

				// The positions are recorded after any ungrouping and before any preview move, so
				// they hold where the features stood at the first click.
				mSelectedPositions.Clear();
				foreach (ISelectable s in cam.PieceView.GetSelectedFeatures())
					mSelectedPositions.Add(new Pair<ISelectable, Vector2>(s, s.Position));
			}
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			Vector2 mousePosition = (Vector2)mParentControl.PointToDrawing(e.Location);
				
			mSnapQuery = new SnapQuery();
			
			if(mToolState == ToolState.SelectingSecondPoint)
				mSnapQuery.OriginalPosition = (Vector2)mReferencePoint;
			
			mSnapQuery.MousePosition = mousePosition;
			
			// Snapping uses the reference point as its origin only in the second state, and the
			// flag passed to DoSnapQuery is true only in that state.
			if(CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery, mToolState == ToolState.SelectingSecondPoint))
				mSnapPoint = (Vector2)mSnapQuery.SnapPosition;
			else
				mSnapPoint = mousePosition;

			if (mToolState == ToolState.SelectingSecondPoint)
			{
				Vector2 move = mSnapPoint - ((Vector2)mReferencePoint);
				CamParent.MoveSelected(mSelectedPositions, move, true);
			}
			else
				mParentControl.Invalidate();

			UpdateEditorControl(mSnapPoint);
		}

		public override void Draw(Graphics graphics)
		{
			if(mSnapQuery != null && mSnapQuery.SnapPosition != null)
				mParentControl.DrawSnapQueryResult(graphics, mSnapQuery);

			DrawReferenceLine(graphics, mSnapPoint);
		}
		#endregion

		#region Protected Methods
		public override void OnToolActivate()
		{
			base.OnToolActivate();

			mCoordsEditor.KeyDown += new KeyEventHandler(CoordsEditor_KeyDown);

			SetCoordInputMode(CoordInputMode.RelativeSnap);
		}
		#endregion

		#region Private Methods
		private void CancelMove()
		{
			// Committing a zero offset from the recorded positions returns the features to where
			// they stood at the first click.
			CamParent.MoveSelected(mSelectedPositions, Vector2.Zero, false);
			RestorePreviousTool();
		}

		private void FinalizeMove()
		{
			if(mSelectedPositions.Count() > 0)
				mParentControl.PieceView.RefreshLayout();
			RestorePreviousTool();
		}

		private void DoMove(Vector2 mouseMove)
		{
			CamParent.MoveSelected(mSelectedPositions, mouseMove, false);
			FinalizeMove();
		}

		private void RestorePreviousTool()
		{
			mToolState = ToolState.SelectingFirstPoint;
			SetCoordInputMode(CoordInputMode.None);
			mParentControl.SelectUserTool(new SelectionTool());
		}
		#endregion

		#region Event Handlers
		private void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				Vector2 newPos;
				if (AcceptTextEdit(out newPos))
				{
					// The accepted editor value is used directly as the move offset, not as a
					// target point.
					DoMove(newPos);
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				CancelMove();
			}
		}
		#endregion
	}
}
