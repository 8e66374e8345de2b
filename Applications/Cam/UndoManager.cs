using System.Collections.Generic;
using TALLENEX.Applications.Cam.Controls;

namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// A deep snapshot of one piece: the profile geometry per face, holes, measurements, scribes,
	/// length and plate width. Everything is cloned both on save and on restore, so later edits
	/// never change a stored state.
	/// </summary>
	public class PieceState
	{
		#region " Private Variables "

		// Piece attributes.
		private double mLength;
		private double mWidth;

		// Solid profiles.
		private Dictionary<FaceType, Geometry.Solid2D> mSolidGeometry = new Dictionary<FaceType, Geometry.Solid2D>();

		// Holes.
		private List<HoleView> mHoles = new List<HoleView>();

		// Dimensions.
		private List<Measurement> mMeasurements = new List<Measurement>();

		// Scribes.
		private List<Scribe> mScribes = new List<Scribe>();
		#endregion

		#region " Constructor "

		public PieceState()
		{
		}

		#endregion


		/// <summary>
		/// Restores the state.
		/// </summary>
		/// <param name="pieceView">The piece.</param>
		public void RestorePieceState(PieceView pieceView)
		{
			// Clears the live lists first, so restoring replaces the current features rather than
			// merging with them.
			pieceView.Holes.Clear();
			pieceView.Scribes.Clear();
			pieceView.Measurements.Clear();

			foreach (KeyValuePair<FaceType, Geometry.Solid2D> pair in mSolidGeometry)
			{
				FaceType faceType = pair.Key;
				Geometry.Solid2D geom = pair.Value;

				ProfileView profileView = pieceView.GetProfileView(faceType);
				// Faces stored in the snapshot but missing from the view are skipped.
				if (profileView != null)
				{
					profileView.SolidGeometry = geom.Clone();
				}
			}

			// Add holes -- make sure we keep hole groups intact.
			// Hashtable of cloned group items keyed by old group items.
			Dictionary<HoleViewGroup, HoleViewGroup> clonedGroups = new Dictionary<HoleViewGroup, HoleViewGroup>();
			// Clones each group once, in a first pass, so that holes sharing a group still share
			// one cloned group afterwards instead of each getting its own.
			foreach (HoleView hole1 in mHoles)
			{
				if (hole1.Group != null && !clonedGroups.ContainsKey(hole1.Group))
				{
					clonedGroups.Add(hole1.Group, hole1.Group.Clone());
				}
			}
			foreach (HoleView hole2 in mHoles)
			{
				HoleView newHole = hole2.Clone();

				if (newHole.Group != null && clonedGroups.ContainsKey(newHole.Group))
				{
					newHole.Group = clonedGroups[newHole.Group];
				}
				pieceView.Holes.Add(newHole);
			}

			// Add measurements.
			foreach (Measurement measurement in mMeasurements)
			{
				pieceView.Measurements.Add(measurement.Clone());
			}

			// Add scribes.
			foreach (Scribe scribe in mScribes)
			{
				pieceView.Scribes.Add(scribe.Clone());
			}

			// Restore attributes.
			if (mLength != pieceView.PieceLength)
			{
				pieceView.SetPieceLength(mLength, true);
			}

			// Restore the width (used in the Mirror command)
			if (pieceView.OriginalPiece.IsAPlate())
			{
				if (mWidth != pieceView.OriginalPiece.Section.Depth)
				{
					pieceView.SetPieceWidth(mWidth, true);
				}
			}

			// Find the cope detections and add them.
			pieceView.ReDetectCopes();
		}

		/// <summary>
		/// Stores the piece state.
		/// </summary>
		/// <param name="pieceView">The piece.</param>
		public static PieceState SavePieceState(PieceView pieceView)
		{
			PieceState pieceState = new PieceState();

			foreach (ProfileView profileView in pieceView.ProfileViews)
			{
				// This Add throws if two profile views share a FaceType.
				pieceState.mSolidGeometry.Add(profileView.FaceType, profileView.SolidGeometry.Clone());
			}

			// Add holes -- make sure we keep hole groups intact.
			// Hashtable of cloned group items keyed by old group items.
			Dictionary<HoleViewGroup, HoleViewGroup> clonedGroups = new Dictionary<HoleViewGroup, HoleViewGroup>();
			foreach (HoleView hole1 in pieceView.Holes)
			{
				if (hole1.Group != null && !clonedGroups.ContainsKey(hole1.Group))
				{
					clonedGroups.Add(hole1.Group, hole1.Group.Clone());
				}
			}
			foreach (HoleView hole2 in pieceView.Holes)
			{
				HoleView newHole = hole2.Clone();

				if (newHole.Group != null && clonedGroups.ContainsKey(newHole.Group))
				{
					newHole.Group = clonedGroups[newHole.Group];
				}
				pieceState.mHoles.Add(newHole);
			}

			// Add measurements.
			foreach (Measurement measurement in pieceView.Measurements)
			{
				pieceState.mMeasurements.Add(measurement.Clone());
			}

			// Add scribes.
			foreach (Scribe scribe in pieceView.Scribes)
			{
				pieceState.mScribes.Add(scribe.Clone());
			}

			// Store attributes.
			pieceState.mLength = pieceView.PieceLength;

			// Store the width (used in the Mirror command)
			if (pieceView.OriginalPiece.IsAPlate())
			{
				// For non-plates mWidth stays 0, but the restore only reads it for plates.
				pieceState.mWidth = pieceView.OriginalPiece.Section.Depth;
			}

			return pieceState;
		}
	}


	/// <summary>
	/// A linear undo history. mCurrentState always matches the piece. Undo and redo swap it through
	/// the two stacks, and any new save clears the redo stack.
	/// </summary>
	public class UndoManager
	{
		#region " Private Variables "
		// The undo stack.
		private Stack<PieceState> mUndoStack = new Stack<PieceState>();

		// The redo stack.
		private Stack<PieceState> mRedoStack = new Stack<PieceState>();

		// The current state.
		private PieceState mCurrentState;
		
		// The piece view that this undo manager is monitoring.
		private PieceView mPieceView;

		// When one state gets restored, we should try and leave things as they were just before.
		private FaceType  mPreStateChangeSelectedFace;
		private CopeSide  mPreStateChangeSelectedSide;
		private CopeSpan  mPreStateChangeSelectedSpan;
		private int       mPreStateChangeSelectedUID;
		#endregion


		public UndoManager(PieceView pieceView)
		{
			mPieceView = pieceView;
			// Takes the starting snapshot, so the first Undo returns to the piece as it was when
			// the manager was created.
			SaveState();
		}


		public bool CanUndo
		{
			get { return mUndoStack.Count > 0; }
		}

		public bool CanRedo
		{
			get { return mRedoStack.Count > 0; }
		}


		/// <summary>
		/// The order matters. The cope selection must be captured before the restore replaces
		/// features, and reapplied after the layout refresh.
		/// </summary>
		private void RestorePieceState(PieceState pieceState)
		{
			PreStateRestore();
			pieceState.RestorePieceState(mPieceView);
			mCurrentState = pieceState;
			mPieceView.RefreshLayout();
			PostStateRestore();
		}

		private void PreStateRestore()
		{
			// If possible, select the same cope as we had before.
			mPreStateChangeSelectedFace = mPieceView.Cope.SelectedFace;
			mPreStateChangeSelectedSide = mPieceView.Cope.SelectedSide;
			mPreStateChangeSelectedSpan = mPieceView.Cope.SelectedSpan;
			// -1 stands for no selected parameters.
			mPreStateChangeSelectedUID  = mPieceView.Cope.SelectedParameters == null ? -1 : mPieceView.Cope.SelectedParameters.UID;
		}

		private void PostStateRestore()
		{
			// Retore prev. cope selection:
			mPieceView.Cope.ClearSelection();
			// Tries the exact UID first. If that fails, it falls back to the first cope on the
			// same side whose pattern covers the old face and span. If nothing matches, the
			// selection stays cleared.
			if (!mPieceView.Cope.SetSelection(mPreStateChangeSelectedSide, mPreStateChangeSelectedFace, mPreStateChangeSelectedSpan, mPreStateChangeSelectedUID))
			{
				// If that failed, try find something like the original selection.
				SideParameters sideParams = mPieceView.Cope.GetSideParameters(mPreStateChangeSelectedSide);
				if (sideParams != null)
				{
					foreach (CopeParameters copeParams in sideParams.CopeParameters)
					{
						if (copeParams.Pattern.ImplementsFaceAndSpan(mPreStateChangeSelectedFace, mPreStateChangeSelectedSpan, false))
						{
							mPieceView.Cope.SetSelection(mPreStateChangeSelectedSide, mPreStateChangeSelectedFace, mPreStateChangeSelectedSpan, copeParams.UID);
							break;
						}
					}
				}
			}
		}


		public bool Undo()
		{
			if (mUndoStack.Count == 0)
			{
				return false;
			}

			// The current state moves to the other stack before the popped state is restored, so
			// Redo can return to it.
			mRedoStack.Push(mCurrentState);
			PieceState newState = mUndoStack.Pop();
			RestorePieceState(newState);

			return true;
		}


		public bool Redo()
		{
			if (mRedoStack.Count == 0)
			{
				return false;
			}

			mUndoStack.Push(mCurrentState);
			PieceState newState = mRedoStack.Pop();
			RestorePieceState(newState);

			return true;
		}


		/// <summary>
		/// Stores the current state, and creates a new state.
		/// </summary>
		public void SaveState()
		{
			// Store the current state.
			if (mCurrentState != null)
			{
				// Call this after each edit. Each call pushes one undo step, so calling it without
				// a change adds a step that does nothing.
				mUndoStack.Push(mCurrentState);
			}

			// Create the new state.
			mCurrentState = PieceState.SavePieceState(mPieceView);

			// Clear the redo stack.
			mRedoStack.Clear();
		}

	}
}
