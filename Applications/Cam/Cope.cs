/*
 * Holds the end copes of one structural piece and turns their parameters into 2D cut edges for
 * each face (top flange, web front, bottom flange, web rear). Each cope side keeps a list of cope
 * parameters whose per-face profile parameters generate edge runs, which are stitched into one
 * ordered list per face and side. An edit runs in a fixed order: PrepareToEdit regenerates all
 * edges and snapshots a clone, callers change variables or apply patterns, and ResolveEdits finds
 * the changed faces, regenerates them and either keeps the result or restores the snapshot. Haunch
 * state per face, shared with the profile views, decides which loop edges ApplyToProfileView
 * removes or splices when it writes the stitched edges back into the piece's profile loops.
 * LastError and LastWarning are static, so every Cope instance reads and writes the same pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using System.Windows.Forms;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Owns the per-side cope parameters, the per-face haunch and cut-off state, the current
    /// selection and the snapshot used to roll back an edit. Most methods index mSideParameters,
    /// mHaunch and mCutOffFaceGeometry directly, so they rely on the constructor having created an
    /// entry for every side and every face.
    /// </summary>
    public class Cope
    {
        /// <summary>
        /// Result codes stored in the static LastError and LastWarning. Every value has a message
        /// in ErrorMessageLookup, which ResolveEdits shows in a message box when popups are enabled
        /// and the edit came from the user.
        /// </summary>
        public enum Error
        {
            None,
            EdgeOutsidePieceBounds,
            EdgeIntersectsOppositeCope,
            EdgeIntersectsInnerprofile,
            RemovesInnerprofile,
            UnableToDetermineCopeOrigin,
            CornerCopesOnSameFaceIntersect
        };


        /// <summary>
        /// When false, ResolveEdits returns true whenever it processed edited faces, whatever
        /// LastError holds, and it never rolls back or shows dialogs. When true, an error restores
        /// the snapshot and the return value becomes LastError == None.
        /// </summary>
        public static bool CatchErrorsAndShowPopups = false;
        public static bool DebugTextEnabled = false;

        /// <summary>
        /// Static, so all instances share it. PrepareToEdit resets it, and edge generation can set
        /// it during ResolveEdits. StitchCopeEdgesTogether, for example, sets
        /// CornerCopesOnSameFaceIntersect when stacked left/right copes overlap.
        /// </summary>
        public static Error LastError = Error.None;
        public static Error LastWarning = Error.None;

        /// <summary>
        /// Filled once by the static constructor with a message for every Error value, so the
        /// indexer lookups in ResolveEdits find a key for any LastError or LastWarning.
        /// </summary>
        public static Dictionary<Error, string> ErrorMessageLookup = new Dictionary<Error, string>();

        /// <summary>
        /// Runs once before the type is first used. Dictionary.Add throws on a duplicate key, so
        /// each Error value may be registered only once here.
        /// </summary>
        static Cope()
        {
            ErrorMessageLookup.Add( Error.None, CamViewerStrings.CopeErrorNone );
            ErrorMessageLookup.Add( Error.EdgeOutsidePieceBounds, CamViewerStrings.CopeErrorEdgeOutsidePieceBounds );
            ErrorMessageLookup.Add( Error.EdgeIntersectsOppositeCope, CamViewerStrings.CopeErrorEdgeIntersectsOppositeCope );
            ErrorMessageLookup.Add( Error.EdgeIntersectsInnerprofile, CamViewerStrings.CopeErrorEdgeIntersectsInnerprofile );
            ErrorMessageLookup.Add( Error.RemovesInnerprofile, CamViewerStrings.CopeErrorRemovesInnerprofile );
            ErrorMessageLookup.Add( Error.UnableToDetermineCopeOrigin, CamViewerStrings.CopeErrorUnableToDetermineCopeOrigin );
            ErrorMessageLookup.Add( Error.CornerCopesOnSameFaceIntersect, CamViewerStrings.CopeErrorCornerCopesOnSameFaceIntersect );
        }

        private PieceView mPieceView;
        /// <summary>
        /// Snapshot taken by PrepareToEdit. It is null outside an edit cycle. ResolveEdits returns
        /// false at once while it is null, RestorePreEditFaceState throws, and
        /// FindFacesWithEditedEdges reads it for every side.
        /// </summary>
        private Cope mPreEditState;
        private CopeSide mSelectedSide;
        private FaceType mSelectedFace;
        private CopeSpan mSelectedSpan;
        /// <summary>
        /// A value of -1 means nothing is selected. This matches ClearSelection, and
        /// SelectedParameters then finds no matching cope parameters.
        /// </summary>
        private int mSelectedUID = -1;
        private bool mResolveInternalPlateOffsetsEnabled = true;
        /// <summary>
        /// Faces queued by ForceEditedFace. ResolveEdits processes them even when the snapshot
        /// comparison finds no change, and empties the list on each call.
        /// </summary>
        private List<Pair<CopeSide, FaceType>> mForceEditedFaces = new List<Pair<CopeSide, FaceType>>();

        /// <summary>
        /// Set from the constructor argument and switched to false by
        /// ExtractCopeEdgesAndValidateEditable when it cannot locate a cope's ends in a profile
        /// loop.
        /// </summary>
        private bool mEditable = true;
        /// <summary>
        /// Holds one entry per side in AllSides, created in the constructor. SetSideParameters
        /// replaces entries but never removes them.
        /// </summary>
        private Dictionary<CopeSide, SideParameters> mSideParameters = new Dictionary<CopeSide, SideParameters>();
        private Dictionary<FaceType, HaunchData> mHaunch = new Dictionary<FaceType, HaunchData>();
        private Dictionary<FaceType, CutOffFace> mCutOffFaceGeometry = new Dictionary<FaceType, CutOffFace>();


        // CLASSES
        internal class HaunchData
        {
            /// <summary>
            /// Set by OnDetectedHaunch and cleared by ClearDetectedHaunch. ApplyToProfileView reads
            /// it to decide whether the left/right cope edges are joined at mIntersectPos.
            /// </summary>
            internal bool mDetected = false;
            /// <summary>
            /// Becomes true once ApplyToProfileView has removed the loop edges between the left and
            /// right copes. It is reset when the haunch is no longer detected and a corner edge has
            /// been reinserted. While it is true, FindCopeEndsInProfile takes the left/right ends
            /// from mStartIndexOfLeftEdges.
            /// </summary>
            internal bool mAppliedToProfile = false;
            /// <summary>
            /// Chooses whether the haunch point replaces the start or the end vertex of the first
            /// left/right edge. It also chooses which of the top/bottom copes on the face is
            /// suppressed, and which internal plates count as cut off.
            /// </summary>
            internal bool mApexAtFaceTop = false;
            internal Vector2 mIntersectPos = Vector2.Zero;
            /// <summary>
            /// Index in the profile loop where the left cope's edges begin once the haunch has been
            /// applied. It stays -1 until ApplyToProfileView sets it.
            /// </summary>
            internal int mStartIndexOfLeftEdges = -1;
            /// <summary>
            /// Faces of internal plates that lie past the haunch intersection. IsCutOffByHaunch
            /// scans this list across all four faces, so a face listed by any haunch counts as cut
            /// off.
            /// </summary>
            internal List<FaceType> mFacesCutOff = new List<FaceType>();

            /// <summary>
            /// Builds a new mFacesCutOff list and copies the faces into it, so clearing or
            /// extending the clone's list leaves the source's list unchanged.
            /// </summary>
            internal HaunchData Clone()
            {
                HaunchData cloned = new HaunchData();
                cloned.mDetected = this.mDetected;
                cloned.mAppliedToProfile = this.mAppliedToProfile;
                cloned.mApexAtFaceTop = this.mApexAtFaceTop;
                cloned.mIntersectPos = this.mIntersectPos;
                cloned.mStartIndexOfLeftEdges = this.mStartIndexOfLeftEdges;
                foreach ( FaceType face in this.mFacesCutOff )
                {
                    cloned.mFacesCutOff.Add( face );
                }
                return cloned;
            }
        }

        /// <summary>
        /// Saved solid geometry of a face that a haunch has cut off. mActive is true while
        /// ApplyToProfileView has emptied the profile view and this solid stands in for it.
        /// FindCopeEndsInProfile swaps it in temporarily to locate cope ends on that face.
        /// </summary>
        internal class CutOffFace
        {
            internal bool mActive;
            internal Solid2D mSolid;

            internal CutOffFace Clone()
            {
                // Clones the solid when there is one, so a cloned Cope cannot alter the source's
                // saved geometry through this object.
                return new CutOffFace { mActive = mActive, mSolid = mSolid == null ? null : mSolid.Clone() };
            }
        }








        /// <summary>
        /// Maps shape types to DSTV profile codes. Indexing with a shape type that is not listed
        /// throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<ShapeType, DSTVShapeType> ShapeTypeToDSTV = new Dictionary<ShapeType, DSTVShapeType>
            {
                { ShapeType.Unknown, DSTVShapeType.Unknown },
                { ShapeType.UniversalBeam, DSTVShapeType.I },
                { ShapeType.UniversalColumn, DSTVShapeType.I },
                { ShapeType.RolledSteelJoists, DSTVShapeType.I },
                { ShapeType.AsymmetricBeamSection, DSTVShapeType.I },
                { ShapeType.RolledSteelChannels, DSTVShapeType.U },
                { ShapeType.ParallelFlangeChannels, DSTVShapeType.U },
                { ShapeType.RightSquareAngle, DSTVShapeType.L },
                { ShapeType.CircularHollowSection, DSTVShapeType.RO },
                { ShapeType.CircularSection, DSTVShapeType.RU },
                { ShapeType.SquareHollowSection, DSTVShapeType.M },
                { ShapeType.RectangularHollowSection, DSTVShapeType.M },
                { ShapeType.TeeSection, DSTVShapeType.T },
                { ShapeType.FlatSection, DSTVShapeType.B }
            };

        /// <summary>
        /// Fixed side order used by the constructor and by the regeneration loops. Edit checks and
        /// edge regeneration therefore visit Left, Right, Top, Bot in turn.
        /// </summary>
        public static CopeSide[] AllSides = { CopeSide.Left, CopeSide.Right, CopeSide.Top, CopeSide.Bot };
        /// <summary>
        /// Same sides with top and bottom first. ApplyToProfileView splices edges into the loops in
        /// this order, so left and right are inserted after top and bottom.
        /// </summary>
        public static CopeSide[] AllSidesLeftRightLast = { CopeSide.Top, CopeSide.Bot, CopeSide.Left, CopeSide.Right };
        public static CopeSide[] LeftRightSides = { CopeSide.Left, CopeSide.Right };
        public static CopeSide[] TopBotSides = { CopeSide.Top, CopeSide.Bot };

        /// <summary>
        /// Face order used to build the per-face dictionaries and to regenerate edges.
        /// FindFacesWithEditedEdges uses its own coping order (WebFront, WebRear, BotFlange,
        /// TopFlange) to sequence edits.
        /// </summary>
        public static FaceType[] AllFaces = { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };
        public static bool CopeEdgesReversed( FaceType face, CopeSide copeSide ) // If the cope is left or right, it has to be reversed against the normal,
        {                                                                   // to keep it behaving contiguous with the top and bottom copes.
            // Converts to the profile-view side first, because which cope edges are reversed
            // depends on the face. A Top cope on WebFront maps to ProfileSide.Top and is reversed.
            // On TopFlange it maps to ProfileSide.Bot and is not.
            ProfileSide profileSide = CopeSideToProfileSide( face, copeSide );
            return CopeEdgesReversed( profileSide );
        }

        public static bool CopeEdgesReversed( ProfileSide profileSide ) // If the cope is left or right, it has to be reversed against the normal,
        {                                                          // to keep it behaving contiguous with the top and bottom copes.
            // Only Right and Top give true; Left, Bot and Unknown give false. Callers flip both
            // each edge and the list order when this holds, so extracted edges and generated edges
            // share one direction.
            return profileSide == ProfileSide.Right || profileSide == ProfileSide.Top;
        }

        /// <summary>
        /// Left and Right pass straight through. Top and Bot keep their meaning on WebFront and
        /// BotFlange but swap on WebRear and TopFlange. For example, CopeSide.Top on WebRear gives
        /// ProfileSide.Bot. An unknown face or side gives ProfileSide.Unknown.
        /// </summary>
        public static ProfileSide CopeSideToProfileSide( FaceType face, CopeSide copeSide )
        {
            ProfileSide profileSide = ProfileSide.Unknown;
            switch ( copeSide )
            {
                case CopeSide.Left: profileSide = ProfileSide.Left; break;
                case CopeSide.Right: profileSide = ProfileSide.Right; break;
                case CopeSide.Top:
                    if ( face == FaceType.WebFront || face == FaceType.BotFlange ) profileSide = ProfileSide.Top;
                    else if ( face == FaceType.WebRear || face == FaceType.TopFlange ) profileSide = ProfileSide.Bot;
                    break;
                case CopeSide.Bot:
                    if ( face == FaceType.WebFront || face == FaceType.BotFlange ) profileSide = ProfileSide.Bot;
                    else if ( face == FaceType.WebRear || face == FaceType.TopFlange ) profileSide = ProfileSide.Top;
                    break;
            }

            return profileSide;
        }

        /// <summary>
        /// Inverse of CopeSideToProfileSide, using the same face rule. ProfileSide.Bot on TopFlange
        /// gives CopeSide.Top, and mapping that back gives ProfileSide.Bot again.
        /// </summary>
        public static CopeSide ProfileSideToCopeSide( FaceType face, ProfileSide profileSide )
        {
            CopeSide result = CopeSide.Unknown;
            switch ( profileSide )
            {
                case ProfileSide.Left: result = CopeSide.Left; break;
                case ProfileSide.Right: result = CopeSide.Right; break;
                case ProfileSide.Top:
                    if ( face == FaceType.WebFront || face == FaceType.BotFlange ) result = CopeSide.Top;
                    else if ( face == FaceType.WebRear || face == FaceType.TopFlange ) result = CopeSide.Bot;
                    break;
                case ProfileSide.Bot:
                    if ( face == FaceType.WebFront || face == FaceType.BotFlange ) result = CopeSide.Bot;
                    else if ( face == FaceType.WebRear || face == FaceType.TopFlange ) result = CopeSide.Top;
                    break;
            }

            return result;
        }




        // PROPERTIES
        public Cope( PieceView pieceView, bool editable )
        {
            // Every side and face gets an entry here, so later direct indexers such as
            // mSideParameters[copeSide] and mHaunch[face] do not throw for the four known sides
            // and faces. Each SideParameters receives this Cope as its owner.
            mEditable = editable;
            mPieceView = pieceView;
            foreach ( CopeSide copeSide in AllSides )
            {
                mSideParameters.Add( copeSide, new SideParameters( this, copeSide ) );
            }
            foreach(FaceType face in AllFaces )
            {
                mHaunch.Add( face, new HaunchData() );
                mCutOffFaceGeometry.Add( face, new CutOffFace() );
            }
        }

        internal bool Editable => mEditable;

        internal CopeSide SelectedSide => mSelectedSide;
        internal FaceType SelectedFace => mSelectedFace;
        internal CopeSpan SelectedSpan => mSelectedSpan;
        /// <summary>
        /// Searches every side by UID on each access. It yields null while nothing is selected or
        /// when the selected UID no longer exists after an edit or pattern replacement.
        /// </summary>
        internal CopeParameters SelectedParameters => GetParametersWithUID( mSelectedUID );
        internal CopePattern SelectedPattern
        {
            get
            {
                // Returns null when there are no selected parameters, so callers must check for
                // null before using the pattern.
                CopePattern result = null;
                CopeParameters selParams = SelectedParameters;
                if ( selParams != null ) result = SelectedParameters.Pattern;
                return result;
            }
        }

        internal PieceView PieceView => mPieceView;

        internal Dictionary<FaceType, HaunchData> Haunch
        {
            // The setter swaps in a whole dictionary. Clone and the haunch code expect it to keep
            // an entry for every face in AllFaces.
            get => mHaunch;
            set => mHaunch = value;
        }

        internal Dictionary<FaceType, CutOffFace> CutOffFaceGeometry => mCutOffFaceGeometry;

        internal bool ResolveInternalPlateOffsetsEnabled
        {
            get => mResolveInternalPlateOffsetsEnabled;
            set => mResolveInternalPlateOffsetsEnabled = value;
        }

        public Cope Clone()
        {
            // The new Cope shares the same PieceView reference. Side parameters are cloned with
            // the new Cope as owner, and haunch and cut-off data are cloned per face. Selection,
            // snapshot, forced faces and the plate-offset flag are not copied, so they start at
            // their defaults.
            Cope result = new Cope( mPieceView, mEditable );
            foreach ( CopeSide copeSide in mSideParameters.Keys )
            {
                SideParameters sideParamsClone = mSideParameters[copeSide].Clone( result, copeSide );
                result.SetSideParameters( sideParamsClone );
            }
            foreach ( FaceType face in AllFaces )
            {
                result.Haunch[face] = Haunch[face].Clone();
                result.CutOffFaceGeometry[face] = CutOffFaceGeometry[face].Clone();
            }
            return result;
        }

        internal SideParameters GetSideParameters( CopeSide copeSide )
        {
            // Returns null for a side with no entry, such as CopeSide.Unknown, instead of
            // throwing.
            return mSideParameters.ContainsKey( copeSide ) ? mSideParameters[copeSide] : null;
        }

        internal void SetSideParameters( SideParameters sideParameters )
        {
            // The key is taken from the object's own CopeSide, so passing parameters built for
            // another side replaces that other side's entry.
            mSideParameters[sideParameters.CopeSide] = sideParameters;
        }

        // [CopeSide][FaceType]
        internal Dictionary<FaceType, double> FaceOrigins( CopeSide copeSide )
        {
            // Returns the side's live dictionary, so writes through it (as SetFaceOrigin does)
            // change the stored origins directly. A side without parameters throws instead of
            // returning null.
            if ( mSideParameters.ContainsKey( copeSide ) ) return mSideParameters[copeSide].mFaceOrigins;
            else throw new Exception( "Cope.FaceOrigins - copeSide not found" );
        }

        // EDITING LOGIC
        public List<FaceType> GetAllFacesAssociatedWithVariable( string patternID, string variableName, CopeSide copeSide )
        {
            // Uses the first cope parameters on the side whose pattern ID matches. The side is
            // expected to implement the pattern. An undefined variable name yields an empty list.
            List<FaceType> result = new List<FaceType>();
            CopeParameters copeParams = GetParametersImplementingPattern( copeSide, patternID );
            if ( copeParams.Variables.ContainsKey( variableName ) )
            {
                result = copeParams.Variables[variableName].AllAssociatedFaces;
            }
            return result;
        }

        public bool SetVariable( CopeParameters copeParams, string variableName, double value )
        {
            // Returns false when the parameters are null or lack the variable. Otherwise the
            // variable is bound to these parameters, given the value, and all the parameters'
            // variables are re-applied to the piece. The result reflects only that re-application.
            bool valueSet = false;
            if ( copeParams != null && copeParams.Variables.ContainsKey( variableName ) )
            {
                CopeVariable copeVar = copeParams.Variables[variableName];
                copeVar.MapToCope( copeParams );
                copeVar.SetValue( value );
                valueSet |= copeParams.ApplyVariablesToPiece();
            }
            return valueSet;
        }

        public bool GetVariable( CopeParameters copeParams, string variableName, out CopeVariable var )
        {
            // The out value is null whenever the parameters are null. Otherwise the lookup and its
            // success flag come from the cope parameters.
            bool gotValue = false;
            var = null;
            if ( copeParams != null )
            {
                gotValue = copeParams.GetVariable( variableName, out var );
            }
            return gotValue;
        }


        public void RefreshInternalPlateIntersectionData()
        {
            // Round sections (circular hollow and circular) are skipped. For every left and right
            // cope parameters, each face's intersection data is replaced with freshly gathered
            // origin and bevel data. PrepareToEdit runs this before taking its snapshot.
            if ( this.PieceView.ShapeType != ShapeType.CircularHollowSection && this.PieceView.ShapeType != ShapeType.CircularSection )
            {
                foreach ( var side in LeftRightSides )
                {
                    foreach ( var copeParams in mSideParameters[side].CopeParameters )
                    {
                        foreach ( var face in AllFaces )
                        {
                            copeParams.IntersectionData[face] = copeParams.GatherInternalPlateIntersectionData( face, InternalPlateIntersection.TypeMask.Origins | InternalPlateIntersection.TypeMask.Bevels );
                        }
                    }
                }
            }
        }

        public bool ContainsUnknownCopes( CopeSide copeSide )
        {
            // Becomes true as soon as any cope parameters on the side have a profile on one of the
            // four faces and use an unknown cut pattern. No cope parameters means false.
            bool containsUnknownCopes = false;

            FaceType[] workableFaces = new[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };
            foreach ( CopeParameters copeParams in mSideParameters[copeSide].CopeParameters )
            {
                foreach ( FaceType face in workableFaces )
                {
                    if ( copeParams.ProfileParameters.ContainsKey( face ) && copeParams.Pattern.IsUnknownCutPattern() )
                    {
                        containsUnknownCopes = true;
                        break;
                    }
                }
            }

            return containsUnknownCopes;
        }

        public bool FaceContainsUnknownCopes( FaceType faceType, CopeSide copeSide )
        {
            // Per-face form of ContainsUnknownCopes. GenerateAndStitchEdgesForFace uses it to keep
            // the stored edges of a face whose cope came from an unknown cut rather than
            // regenerating them.
            bool faceContainsUnknownCopes = false;
            foreach ( CopeParameters copeParams in mSideParameters[copeSide].CopeParameters )
            {
                if ( copeParams.ProfileParameters.ContainsKey( faceType ) && copeParams.Pattern.IsUnknownCutPattern() )
                {
                    faceContainsUnknownCopes = true;
                    break;
                }
            }

            return faceContainsUnknownCopes;
        }

        /// <summary>
        /// Compares the current side parameters with the snapshot, matching cope parameters by UID.
        /// A face counts as edited when its edges (and, if asked, its bevels) differ, or when its
        /// cope parameters exist in only one of the two states. The resulting (side, face) pairs
        /// are de-duplicated and widened to the opposite left/right side of haunched faces. They
        /// are then ordered by the coping axes of the single changed pattern, or of the pattern
        /// being applied. Requires mPreEditState to be set.
        /// </summary>
        private bool FindFacesWithEditedEdges( out List<Pair<CopeSide, FaceType>> editedFaceList, bool checkEdgeVectors, bool checkBevels )
        {
            var editedFaces = new List<ProfileParameters>();

            foreach ( CopeSide copeSide in AllSides )
            {
                var origCopeParams = mPreEditState.GetSideParameters( copeSide ).CopeParameters;
                var editedCopeParams = mSideParameters[copeSide].CopeParameters;


                // Starts with every UID from both states. Matched UIDs are removed below, leaving
                // only those added or removed during the edit. Example: edited UIDs {1,2,3} and
                // original {1,2,4} leave {3,4}.
                var origCopeParamsByUid = new Dictionary<int, CopeParameters>();
                foreach ( CopeParameters copeParams in editedCopeParams )
                {
                    if ( !origCopeParamsByUid.ContainsKey( copeParams.UID ) )
                        origCopeParamsByUid.Add( copeParams.UID, copeParams );
                }
                foreach ( CopeParameters copeParams in origCopeParams )
                {
                    if ( !origCopeParamsByUid.ContainsKey( copeParams.UID ) )
                        origCopeParamsByUid.Add( copeParams.UID, copeParams );
                }



                // Pairs each edited cope parameters with its snapshot counterpart by UID and
                // collects only the profile parameters whose edges changed.
                foreach ( CopeParameters editedCopeParam in editedCopeParams )
                {
                    foreach ( CopeParameters origCopeParam in origCopeParams )
                    {
                        if ( origCopeParam.UID == editedCopeParam.UID )
                        {
                            origCopeParamsByUid.Remove( editedCopeParam.UID );

                            var editedProfileParams = editedCopeParam.FindParametersWithEdits( origCopeParam, checkEdgeVectors, checkBevels );
                            editedFaces.AddRange( editedProfileParams );
                        }
                    }
                }

                // For cope parameters added or removed during the edit, every face they define
                // counts as edited. A removed one's profiles come from the snapshot but carry the
                // same side and face.
                foreach ( CopeParameters copeParams in origCopeParamsByUid.Values )
                {
                    editedFaces.AddRange( copeParams.ProfileParameters.Values );
                }
            }

            var editedFacesUsed = new List<Pair<CopeSide, FaceType>>();
            // Reduces the profile parameters to unique (side, face) pairs, comparing both fields
            // by value through IsInEditedFaceList.
            foreach ( var profParams in editedFaces )
            {
                var fp = new Pair<CopeSide, FaceType>( profParams.CopeSide, profParams.FaceType );
                if ( !IsInEditedFaceList( editedFacesUsed, fp ) ) editedFacesUsed.Add( fp );
            }

            var additionalFaces = new List<Pair<CopeSide, FaceType>>();
            // New pairs go into a separate list so editedFacesUsed is not changed while it is
            // being enumerated. An edited Left/WebFront face with a haunch adds Right/WebFront.
            // Any side other than Left, including Top and Bot, adds its Left counterpart.
            foreach ( var fp in editedFacesUsed )
            {
                CopeSide side = fp.First;
                FaceType face = fp.Second;
                if ( mHaunch[face].mDetected || mHaunch[face].mAppliedToProfile )
                {
                    // Left & right haunch faces also needs to be checked for edits
                    Pair<CopeSide, FaceType> nfp = new Pair<CopeSide, FaceType>( side == CopeSide.Left ? CopeSide.Right : CopeSide.Left, face );
                    if ( !IsInEditedFaceList( editedFacesUsed, nfp ) ) additionalFaces.Add( nfp );
                }
            }
            editedFacesUsed.AddRange( additionalFaces );

            // Emsure in coping order: FaceType.WebFront, FaceType.WebRear, FaceType.BotFlange, FaceType.TopFlange
            var copingOrder = new List<FaceType>();
            // With no pattern change in progress, the order comes from the CopingAxes of the
            // patterns behind the edited profiles, in order of first appearance.
            if ( mApplyingPatternChange == null )
            {
                List<CopePattern> appliedPatterns = new List<CopePattern>();
                foreach ( var profParams in editedFaces )
                {
                    CopePattern copePattern = profParams.CopeParameters.Pattern;
                    if ( !appliedPatterns.Contains( copePattern ) )
                        appliedPatterns.Add( copePattern );
                }

                int allMidSpanCount = 0;
                foreach ( CopePattern copePattern in appliedPatterns )
                {
                    if ( copePattern.IsAllMidSpans() ) allMidSpanCount++;
                    foreach ( FaceType copingAxis in copePattern.CopingAxes )
                    {
                        if ( !copingOrder.Contains( copingAxis ) )
                            copingOrder.Add( copingAxis );
                    }
                }

                // Edits spanning two or more distinct patterns throw unless every one is all
                // mid-span. Two mid-span patterns pass, while a mid-span pattern plus a full one
                // throws. No edited profiles gives 0 == 0 and passes.
                bool allPatternsAreMidSpans = allMidSpanCount == appliedPatterns.Count;
                if ( appliedPatterns.Count > 1 && !allPatternsAreMidSpans ) throw new Exception( "FindFacesWithEditedEdges: Changes applied to more than 1 pattern, coping axis order cannot be determined." );
            }
            else
            {
                // During ApplyPatternWithDefaults the pattern being applied sets the coping order,
                // whichever patterns the edited profiles belong to.
                foreach ( FaceType copingAxis in mApplyingPatternChange.CopingAxes )
                {
                    if ( !copingOrder.Contains( copingAxis ) )
                        copingOrder.Add( copingAxis );
                }
            }

            // Faces not named by any coping axis are appended in fixed order, so every face
            // appears once in copingOrder and each pair is emitted once.
            FaceType[] allFaces = new[] { FaceType.WebFront, FaceType.WebRear, FaceType.BotFlange, FaceType.TopFlange };
            foreach ( FaceType face in allFaces )
            {
                if ( !copingOrder.Contains( face ) )
                    copingOrder.Add( face );
            }

            // Resort EditedFaces so it is in coping order
            editedFaceList = new List<Pair<CopeSide, FaceType>>();
            foreach ( FaceType faceType in copingOrder )
            {
                foreach ( var editedFaceUsed in editedFacesUsed )
                {
                    if ( editedFaceUsed.Second == faceType ) editedFaceList.Add( editedFaceUsed );
                }
            }

            return editedFaceList.Count > 0;
        }

        private bool IsInEditedFaceList( List<Pair<CopeSide, FaceType>> editedFaceList, Pair<CopeSide, FaceType> pair )
        {
            bool retVal = false;
            foreach ( Pair<CopeSide, FaceType> listedPair in editedFaceList )
            {
                if ( listedPair.First == pair.First && listedPair.Second == pair.Second )
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        private void RestorePreEditFaceState()
        {
            // Requires a snapshot. Side parameters are cloned again from the snapshot with this
            // Cope as owner, so the snapshot stays unchanged. Haunch and cut-off objects are
            // assigned as references, so afterwards they are the same objects the snapshot holds.
            if ( mPreEditState == null ) throw new Exception( "RestorePreEditFaceState - Pre edit state not set" );

            foreach ( CopeSide copeSide in AllSides )
            {
                SetSideParameters( mPreEditState.GetSideParameters( copeSide ).Clone( this, copeSide ) );
            }

            FaceType[] workableFaces = new[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };
            foreach ( FaceType faceType in workableFaces )
            {
                mHaunch[faceType] = mPreEditState.Haunch[faceType];
                mCutOffFaceGeometry[faceType] = mPreEditState.CutOffFaceGeometry[faceType];
            }
        }

        /// <summary>
        /// Must run before parameters are changed and before ResolveEdits. It regenerates every
        /// face and side so the snapshot holds stitched edges to compare against. It then refreshes
        /// plate data, clears any pending pattern change, and clones the snapshot. Errors are reset
        /// on both sides because regeneration can set LastError.
        /// </summary>
        public void PrepareToEdit()
        {
            LastError = Error.None;
            LastWarning = Error.None;

            // Generate all edges so we can check dual copes which are intersecting (top & left, bot & right, etc.) before we reject the edit which caused it
            foreach ( FaceType faceType in AllFaces )
            {
                foreach ( CopeSide copeSide in AllSides )
                {
                    UpdateGeneratedEdges( faceType, copeSide );
                }
            }

            RefreshInternalPlateIntersectionData();

            mApplyingPatternChange = null;

            mPreEditState = Clone(); // For potential rollback requests

            LastError = Error.None;
            LastWarning = Error.None;
        }

        /// <summary>
        /// Set by ApplyPatternWithDefaults and cleared by PrepareToEdit and ResolveEdits. So a
        /// pattern must be applied after PrepareToEdit for its coping axes to steer
        /// FindFacesWithEditedEdges.
        /// </summary>
        private CopePattern mApplyingPatternChange = null;
        public void ForceEditedFace( CopeSide copeSide, FaceType faceType )
        {
            // Duplicates are not filtered, so forcing a face twice processes it twice in the next
            // ResolveEdits.
            mForceEditedFaces.Add( new Pair<CopeSide, FaceType>( copeSide, faceType ) );
        }
        private void ClearForceEditedFaces()
        {
            mForceEditedFaces.Clear();
        }

        /// <summary>
        /// Returns false when there is no snapshot or nothing changed. Otherwise it returns true
        /// unless popups are enabled and an error occurred or the user cancelled a warning, and
        /// both of those cases roll back. The snapshot and pending pattern are always cleared, so
        /// each edit needs its own PrepareToEdit. A user edit also turns on the piece view's cope
        /// comment block.
        /// </summary>
        public bool ResolveEdits( bool isUserEdit = false )
        {
            bool retVal = false;
            if ( isUserEdit && !mPieceView.WriteCopeCommentBlock )
                mPieceView.WriteCopeCommentBlock = true;

            if ( mPreEditState == null ) return retVal;

            // First find all faces which have dimensions changed on cope patterns
            // so we know which ones to regen with some intelligent pre-processing done before
            // (Applying semantics, resolving internal plate offsets, etc.)
            List<Pair<CopeSide, FaceType>> editedFaceList;
            // This first pass includes bevels only to decide whether anything changed at all, and
            // only its count is used.
            FindFacesWithEditedEdges( out editedFaceList, true, true ); // Check both edge vector and beveling

            // Add any extra faces which we need to make sure we process, no matter what
            // Pivot allow arbitrary user editing of faces so we need to ensure we don't look past a face
            // we still need to reprocess
            editedFaceList.AddRange( mForceEditedFaces );

            // Nothing to process, so the edit cycle ends here with its state cleared for the next
            // PrepareToEdit.
            if ( editedFaceList.Count == 0 )
            {
                ClearForceEditedFaces();
                mPreEditState = null;
                mApplyingPatternChange = null;
                return false;
            }

            // Find all the faces with edited edges, but ignore bevels
            // (we don't want an intersecting bevel to register as an edited face)
            FindFacesWithEditedEdges( out editedFaceList, true, false );

            // Add any extra faces which we need to make sure we process, no matter what
            // Pivot allow arbitrary user editing of faces so we need to ensure we don't look past a face
            // we still need to reprocess
            editedFaceList.AddRange( mForceEditedFaces );

            // Forced faces were added to the second list above, so they are processed in this call
            // only.
            ClearForceEditedFaces();

            // Apply changes to edited faces
            foreach ( Pair<CopeSide, FaceType> editedFace in editedFaceList )
            {
                Cope tmpCope = Clone();
                tmpCope.RefreshInternalPlateIntersectionData();

                CopeSide editedSide = editedFace.First;
                FaceType editedFaceType = editedFace.Second;

                // Haunches cut off faces do not need edges resolving because we no longer store them
                // (we know their geometrical definition already).  The previously calculated and stored
                // edge collection should be representative of what we want.
                if ( !IsCutOffByHaunch( editedFaceType ) )
                {
                    // Pattern delegates adjust the edited face before its edges are regenerated
                    // and haunches are detected, so detection sees the adjusted values.
                    PreResolveEditedFace( editedFaceType, editedSide );
                    GenerateEditedEdgesDetectingHaunches( editedFaceType, editedSide );
                    LastError = Error.None; // We might get an error back from processing, but we might ignore it because we are finding haunches
                }
            }


            // Do post process procedures on edit faces
            ResolveInternalPlateBevels();

            // Regenerate all the edges with the current state edits
            foreach ( FaceType face in AllFaces )
            {
                // Every face and side is regenerated from the current state. After each face, an
                // EdgeOutsidePieceBounds error still pending is cleared when that face has a
                // detected haunch.
                foreach ( CopeSide side in AllSides )
                {
                    UpdateGeneratedEdges( face, side );
                }
                if ( LastError == Error.EdgeOutsidePieceBounds && mHaunch[face].mDetected )
                    LastError = Error.None; // Might be set if a haunch is detected and the profile is actually cut off (means we ignored as haunch)
            }


            // Without popups this stays true whatever LastError holds, and callers must then read
            // LastError themselves.
            retVal = true;
            if ( CatchErrorsAndShowPopups )
            {
                if ( LastError != Error.None )
                {
                    // The rollback happens for any error when popups are enabled; only the message
                    // box depends on isUserEdit.
                    RestorePreEditFaceState();
                    if ( isUserEdit )
                        MessageBox.Show( ErrorMessageLookup[LastError], CamViewerStrings.CopeInvalidParametersCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
                retVal = LastError == Error.None;
                // A warning matters only when there is no error. For a user edit, Cancel rolls
                // back and returns false. For other edits the warning's changes are kept without
                // prompting.
                if ( retVal && LastWarning != Error.None )
                {
                    if ( isUserEdit )
                        if ( MessageBox.Show( ErrorMessageLookup[LastWarning], CamViewerStrings.WarningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.Cancel )
                        {
                            RestorePreEditFaceState();
                            retVal = false;
                        }
                }
            }


            // Reached on every path after processing, including rollback, so the next edit must
            // start with PrepareToEdit.
            mPreEditState = null;
            mApplyingPatternChange = null;
            return retVal;
        }


        public void GenerateEditedEdgesDetectingHaunches( FaceType editedFace, CopeSide editedSide )
        {
            // The shared face is mirrored before any regeneration so that both faces rebuild from
            // matching values. It is FaceType.Unknown when nothing is shared.
            FaceType sharedFace = MirrorSharedFaceParameters( editedFace, editedSide );
            UpdateGeneratedEdges( editedFace, editedSide );
            if ( sharedFace != FaceType.Unknown ) UpdateGeneratedEdges( sharedFace, editedSide );
            // Haunch detection and internal plate offset resolution apply only to left and right
            // copes. Detection runs after regeneration so it sees the new edges.
            if ( !TopBotSides.Contains( editedSide ) ) // No left/right haunches on top or bottom copes
            {
                DetectHaunches( editedFace, editedSide );
                if ( sharedFace != FaceType.Unknown ) DetectHaunches( sharedFace, editedSide );

                if ( ResolveInternalPlateOffsetsEnabled )
                {
                    ResolveInternalPlateOffsets( editedFace, editedSide );
                }
            }
        }

        private void DetectHaunches( FaceType editedFace, CopeSide editedSide )
        {
            // Determine if any of the left/right cope params detect haunch
            foreach ( CopeParameters copeParams in mSideParameters[editedSide].CopeParameters )
            {
                copeParams.DetectHaunches( editedFace, editedSide );
            }
        }

        /// <summary>
        /// Only a non-empty result is stored. A face that yields nothing, such as one cut off by a
        /// haunch or a flange on a flangeless section, keeps its previously stitched edges. Returns
        /// whether a new list was stored.
        /// </summary>
        private bool UpdateGeneratedEdges( FaceType faceType, CopeSide copeSide )
        {
            bool retVal = false;
            List<Edge2D> copeEdges = GenerateAndStitchEdgesForFace( faceType, copeSide );
            if ( copeEdges != null && copeEdges.Count > 0 )
            {
                mSideParameters[copeSide].SetGeneratedStitchedEdges( faceType, copeEdges );
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Has three outcomes. A regular face is rebuilt from its ordered profile parameters,
        /// stitching each run onto the previous one. A face with unknown copes returns its stored
        /// list itself. A face cut off by a haunch, or a flange on a flangeless piece, returns an
        /// empty list. Top/bottom results then have their ends pinned to where the left and right
        /// copes finish.
        /// </summary>
        internal List<Edge2D> GenerateAndStitchEdgesForFace( FaceType faceType, CopeSide copeSide )
        {
            List<Edge2D> bestEdges = new List<Edge2D>();

            bool faceContainsUnknownCopes = FaceContainsUnknownCopes( faceType, copeSide );
            bool cutOffByHaunch = IsCutOffByHaunch( faceType );
            bool profileViewHasFaceType = faceType == FaceType.TopFlange || faceType == FaceType.BotFlange ? mPieceView.HasFlanges() : true;
            bool leftRightCoping = copeSide == CopeSide.Left || copeSide == CopeSide.Right;

            if ( !faceContainsUnknownCopes && !cutOffByHaunch && profileViewHasFaceType )
            {
                List<ProfileParameters> orderedProfParams = mSideParameters[copeSide].GetOrderedParametersForFace( faceType );
                // Packs depth, width and length into X, Y, Z. Web faces use length by depth and
                // flanges use length by width. Example: depth 300, width 150, length 6000 gives
                // (6000, 300) for a web and (6000, 150) for a flange.
                Vector3 pceSz = new Vector3( PieceView.OriginalPiece.Section.Depth, PieceView.OriginalPiece.Section.Width, PieceView.PieceLength );
                Vector2 faceSize = ( faceType == FaceType.WebFront || faceType == FaceType.WebRear ) ? new Vector2( pceSz.Z, pceSz.X ) : new Vector2( pceSz.Z, pceSz.Y );

                for ( int i = 0; i < orderedProfParams.Count; i++ )
                {
                    ProfileParameters profParams = orderedProfParams[i];
                    ProfileParameters prevProfParams = i == 0 ? null : orderedProfParams[i - 1];

                    // Starts from the side's corner of the face. Left/right copes add the face
                    // origin plus the profile's X offset, while top/bottom copes add the cope's
                    // mid origin. Example: a right cope on a 6000-long piece with face origin 0
                    // and offset 50 starts at (6050, 0).
                    Vector2 buildOrigin = SideOrigin( copeSide, faceType );
                    if ( leftRightCoping ) buildOrigin += new Vector2( FaceOrigin( copeSide, faceType ) + profParams.EdgesOriginOffsetX, 0.0 );
                    else buildOrigin += profParams.CopeParameters.MidOrigin;

                    // Left/right runs after the first start at face height minus their summed edge
                    // delta. With face height 300 and a delta Y of 80, that run starts at Y 220,
                    // so adding its delta brings it to 300.
                    if ( leftRightCoping )
                    {
                        if ( i != 0 )
                        {
                            Vector2 deltaSumAllEdges = profParams.DeltaSumAllEdges;
                            buildOrigin.Y = faceSize.Y - deltaSumAllEdges.Y;
                        }
                    }

                    // Top/bottom copes with a none-cut pattern generate their edges without the
                    // elbow; left/right copes always keep it.
                    bool ignoreEdgesElbow = !leftRightCoping && profParams.CopeParameters.Pattern.IsNoneCutPattern();

                    profParams.GenerateEdges( faceSize, buildOrigin, ignoreEdgesElbow );
                    var profileEdges = profParams.GeneratedPartEdges;
                    if ( profileEdges != null )
                    {
                        // The first run seeds the result and each later run is stitched onto
                        // everything accumulated so far. Runs with no generated edges are skipped.
                        if ( i == 0 ) bestEdges.AddRange( profileEdges );
                        else if ( bestEdges != null )
                        {
                            bestEdges = StitchCopeEdgesTogether( copeSide, bestEdges, prevProfParams, profileEdges, profParams, faceSize );
                        }
                    }
                }
            }
            else if ( faceContainsUnknownCopes )
            {
                bestEdges = EdgesForFace( faceType, copeSide );
            }


            // Have to correctly stitch top and bottom copes as it will do weird junk
            // when they are side by side
            // still allowing the loop to say this has geometry so the cope can
            // be rendered and manipulated
            if ( bestEdges != null && bestEdges.Count > 0 && !leftRightCoping )
            {
                // Defaults to the profile corners when no left/right cope edges exist. For
                // example, a Top profile-side cope on a 6000 by 300 face with no side copes spans
                // (0,0) to (6000,0).
                Vector2 topLeft;
                Vector2 topRight;
                Vector2 botLeft;
                Vector2 botRight;
                GetCopeStitchPositions( faceType, out topLeft, out topRight, out botLeft, out botRight );

                ProfileSide profSide = CopeSideToProfileSide( faceType, copeSide );
                // A top cope starts at the top end of the left cope and ends at the top end of the
                // right cope; a bottom cope uses the bottom ends. This keeps the outline
                // continuous where the copes meet.
                if ( profSide == ProfileSide.Top )
                {
                    bestEdges.First().StartVertex.Position = topLeft;
                    bestEdges.Last().EndVertex.Position = topRight;
                }
                else
                {
                    bestEdges.First().StartVertex.Position = botLeft;
                    bestEdges.Last().EndVertex.Position = botRight;
                }
            }

            return bestEdges;
        }

        /// <summary>
        /// Reports where the left and right copes begin and end on the face, used to pin top/bottom
        /// cope ends. Each corner starts at the profile corner and is replaced by the first or last
        /// vertex of the first or last left/right profile with generated edges. For unknown
        /// patterns the stored stitched edges are used instead.
        /// </summary>
        private void GetCopeStitchPositions( FaceType face, out Vector2 topLeft, out Vector2 topRight, out Vector2 botLeft, out Vector2 botRight )
        {
            ProfileView pView = mPieceView.GetProfileView( face );
            topLeft = Vector2.Zero;
            botLeft = new Vector2( 0.0, pView.ProfileSize.Y );
            topRight = new Vector2( pView.ProfileSize.X, 0.0 );
            botRight = pView.ProfileSize;

            var leftParams = mSideParameters[CopeSide.Left].GetOrderedParametersForFace( face );
            var rightParams = mSideParameters[CopeSide.Right].GetOrderedParametersForFace( face );

            if ( leftParams.Count > 0 )
            {
                ProfileParameters firstParams = null;
                // Scans forward for the first profile with generated edges, because leading
                // profiles may have produced none.
                for ( int i = 0; i < leftParams.Count; i++ )
                {
                    if ( leftParams[i].GeneratedPartEdges != null && leftParams[i].GeneratedPartEdges.Count > 0 )
                    {
                        firstParams = leftParams[i];
                        break;
                    }
                }
                if ( firstParams != null )
                {
                    if ( firstParams.CopeParameters.Pattern.IsUnknownCutPattern() )
                    {
                        // Converting ProfileSide.Left back gives CopeSide.Left on every face, so
                        // these are the stored stitched edges of the left cope.
                        var lEdges = EdgesForFace( face, ProfileSideToCopeSide( face, ProfileSide.Left ) );
                        if ( lEdges != null && lEdges.Count > 0 ) topLeft = lEdges.First().StartVertex.Position;
                    }
                    else topLeft = firstParams.GeneratedPartEdges.First().StartVertex.Position;
                }

                ProfileParameters lastParams = null;
                // Scans backward for the last profile with edges, whose final vertex becomes the
                // bottom-left point.
                for ( int i = leftParams.Count - 1; i >= 0; i-- )
                {
                    if ( leftParams[i].GeneratedPartEdges != null && leftParams[i].GeneratedPartEdges.Count > 0 )
                    {
                        lastParams = leftParams[i];
                        break;
                    }
                }
                if ( lastParams != null )
                {
                    if ( lastParams.CopeParameters.Pattern.IsUnknownCutPattern() )
                    {
                        var lEdges = EdgesForFace( face, ProfileSideToCopeSide( face, ProfileSide.Left ) );
                        if ( lEdges != null && lEdges.Count > 0 ) botLeft = lEdges.Last().EndVertex.Position;
                    }
                    else botLeft = lastParams.GeneratedPartEdges.Last().EndVertex.Position;
                }
            }
            if ( rightParams.Count > 0 )
            {
                // Mirrors the left-side scan for the right cope, supplying the top-right and
                // bottom-right points.
                ProfileParameters firstParams = null;
                for ( int i = 0; i < rightParams.Count; i++ )
                {
                    if ( rightParams[i].GeneratedPartEdges != null && rightParams[i].GeneratedPartEdges.Count > 0 )
                    {
                        firstParams = rightParams[i];
                        break;
                    }
                }
                if ( firstParams != null )
                {
                    if ( firstParams.CopeParameters.Pattern.IsUnknownCutPattern() )
                    {
                        var lEdges = EdgesForFace( face, ProfileSideToCopeSide( face, ProfileSide.Right ) );
                        if ( lEdges != null && lEdges.Count > 0 ) topRight = lEdges.First().StartVertex.Position;
                    }
                    else topRight = firstParams.GeneratedPartEdges.First().StartVertex.Position;
                }

                ProfileParameters lastParams = null;
                for ( int i = rightParams.Count - 1; i >= 0; i-- )
                {
                    if ( rightParams[i].GeneratedPartEdges != null && rightParams[i].GeneratedPartEdges.Count > 0 )
                    {
                        lastParams = rightParams[i];
                        break;
                    }
                }
                if ( lastParams != null )
                {
                    if ( lastParams.CopeParameters.Pattern.IsUnknownCutPattern() )
                    {
                        var lEdges = EdgesForFace( face, ProfileSideToCopeSide( face, ProfileSide.Right ) );
                        if ( lEdges != null && lEdges.Count > 0 ) botRight = lEdges.Last().EndVertex.Position;
                    }
                    else botRight = lastParams.GeneratedPartEdges.Last().EndVertex.Position;
                }
            }
        }

        /// <summary>
        /// Joins the next profile's run (addEdges) onto the accumulated run (buildEdges) and
        /// returns buildEdges with any connector edges and addEdges appended. Left/right copes
        /// advance along Y and top/bottom copes along X. None-cut runs are extended or redrawn to
        /// reach the face edge. Otherwise gaps are closed with a straight edge or a three-edge
        /// step.
        /// </summary>
        private List<Edge2D> StitchCopeEdgesTogether( CopeSide copeSide, List<Edge2D> buildEdges, ProfileParameters previousParams, List<Edge2D> addEdges, ProfileParameters addParams, Vector2 faceSize )
        {
            bool leftRightCoping = ( copeSide == CopeSide.Left || copeSide == CopeSide.Right );

            bool prevEdgesIgnored = previousParams.CopeParameters.Pattern.IsNoneCutPattern();
            bool addEdgesIgnored = addParams.CopeParameters.Pattern.IsNoneCutPattern();

            Vector2 prevEndPos = buildEdges.Last().EndVertex.Position;
            Vector2 paramEndPos = addEdges.First().StartVertex.Position;

            bool stitchingHandled = false;

            // Direct edge extension
            if ( prevEdgesIgnored )
            {
                if ( addEdgesIgnored )
                {
                    // No cope on device directly above/below another
                    if ( leftRightCoping ) buildEdges.Last().EndVertex.Position = new Vector2( prevEndPos.X, faceSize.Y );
                    else buildEdges.Last().EndVertex.Position = new Vector2( faceSize.X, prevEndPos.Y );

                    addEdges.Clear();
                    stitchingHandled = true;
                }
            }
            if ( !stitchingHandled )
            {
                if ( leftRightCoping )
                {
                    // For left/right copes whose ends differ in Y, a none-cut new run has its
                    // first edge redrawn from the previous end's Y to face height. A none-cut
                    // previous run is instead extended to the new run's start Y.
                    if ( prevEndPos.Y != paramEndPos.Y )
                    {
                        if ( addEdgesIgnored )
                        {
                            // Current device ignored, so stitch to face top
                            addEdges[0].StartVertex.Position = new Vector2( paramEndPos.X, prevEndPos.Y );
                            addEdges[0].EndVertex.Position = new Vector2( paramEndPos.X, faceSize.Y );
                            stitchingHandled = true;
                        }
                        else if ( prevEdgesIgnored )
                        {
                            // Last build device ignored, so we need to extend its edge and adjust our start position accordingly
                            buildEdges.Last().EndVertex.Position = new Vector2( prevEndPos.X, paramEndPos.Y );
                            stitchingHandled = true;
                        }
                    }
                }
                else // Top & Bot copes
                {
                    // Top/bottom version of the same rule, comparing X: a none-cut run is redrawn
                    // or extended along X to face width.
                    if ( prevEndPos.X != paramEndPos.X )
                    {
                        if ( addEdgesIgnored )
                        {
                            // Current device ignored, so stitch to face top
                            addEdges[0].StartVertex.Position = new Vector2( prevEndPos.X, paramEndPos.Y );
                            addEdges[0].EndVertex.Position = new Vector2( faceSize.X, paramEndPos.Y );
                            stitchingHandled = true;
                        }
                        else if ( prevEdgesIgnored )
                        {
                            // Last build device ignored, so we need to extend its edge and adjust our start position accordingly
                            buildEdges.Last().EndVertex.Position = new Vector2( paramEndPos.X, prevEndPos.Y );
                            stitchingHandled = true;
                        }
                    }
                }
            }

            if ( !stitchingHandled ) // Normal treatment
            {
                // Ends within 0.1 of each other are snapped together on that axis. Example: a
                // previous end at Y 120.05 and a new start at Y 120.0 use 120.05 for both when
                // deciding on connectors.
                prevEndPos = buildEdges.Last().EndVertex.Position;
                paramEndPos = addEdges[0].StartVertex.Position;

                // Extending edges so they meet in the middle a bit better
                double prevEndPosThreshold = 0.1;
                if ( Math.Abs( prevEndPos.Y - paramEndPos.Y ) < prevEndPosThreshold ) paramEndPos.Y = prevEndPos.Y;
                if ( Math.Abs( prevEndPos.X - paramEndPos.X ) < prevEndPosThreshold ) paramEndPos.X = prevEndPos.X;

                if ( leftRightCoping )
                {
                    // A new run starting further along Y is joined straight when X matches, and by
                    // a step at the half-way Y when it does not. After the step both points sit at
                    // halfY with equal X, so the equal-Y check below adds nothing more.
                    if ( prevEndPos.Y < paramEndPos.Y )
                    {

                        if ( prevEndPos.X == paramEndPos.X )
                        {
                            // Connector (fixes a gap in the cope line)
                            Vector2 connectFrom = prevEndPos;
                            Vector2 connectTo = paramEndPos;
                            Edge2D connector = new Edge2D( new Vertex2D( connectFrom ), new Vertex2D( connectTo ), new Bevel2D(), new Bevel2D() );
                            buildEdges.Add( connector );
                        }
                        else
                        {
                            // Ends offset in both axes are joined by a step at the midpoint.
                            // Example: ends at Y 10 and Y 30 with different X step at Y 20, and
                            // the horizontal piece is added between the two vertical connectors.
                            double halfY = prevEndPos.Y + ( paramEndPos.Y - prevEndPos.Y ) * 0.5;
                            Vector2 connectFrom = prevEndPos;
                            Vector2 connectFromFix = new Vector2( prevEndPos.X, halfY );
                            Vector2 connectToFix = new Vector2( paramEndPos.X, halfY );
                            Vector2 connectTo = paramEndPos;
                            Edge2D connector1 = new Edge2D( new Vertex2D( connectFrom ), new Vertex2D( connectFromFix ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            Edge2D connector2 = new Edge2D( new Vertex2D( connectToFix ), new Vertex2D( connectTo ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            buildEdges.Add( connector1 );
                            buildEdges.Add( new Edge2D( new Vertex2D( connectFromFix ), new Vertex2D( connectToFix ), new Bevel2D(), new Bevel2D() ) ); // Between 2 cope edges
                            buildEdges.Add( connector2 );
                            prevEndPos.Y = halfY;
                            paramEndPos.Y = halfY;
                            prevEndPos.X = paramEndPos.X;
                        }
                    }
                    else if ( prevEndPos.Y > paramEndPos.Y )
                    {
                        LastError = Error.CornerCopesOnSameFaceIntersect;
                    }
                    // Ends level in Y but apart in X get one joining edge.
                    if ( prevEndPos.Y == paramEndPos.Y )
                    {
                        if ( prevEndPos.X != paramEndPos.X )
                        {
                            Edge2D edge = new Edge2D( new Vertex2D( prevEndPos ), new Vertex2D( paramEndPos ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            buildEdges.Add( edge );
                        }
                    }
                }
                else
                {
                    // Top/bottom mirror of the step rule along X. Example: a previous end at (100,
                    // 40) and a new start at (300, 60) give halfX 200 and edges (100,40)-(200,40),
                    // (200,40)-(200,60), (200,60)-(300,60).
                    if ( prevEndPos.X < paramEndPos.X )
                    {
                        if ( prevEndPos.Y == paramEndPos.Y )
                        {
                            // Connector (fixes a gap in the cope line)
                            Vector2 connectFrom = prevEndPos;
                            Vector2 connectTo = paramEndPos;
                            Edge2D connector = new Edge2D( new Vertex2D( connectFrom ), new Vertex2D( connectTo ), new Bevel2D(), new Bevel2D() );
                            buildEdges.Add( connector );
                        }
                        else
                        {
                            double halfX = prevEndPos.X + ( paramEndPos.X - prevEndPos.X ) * 0.5;
                            Vector2 connectFrom = prevEndPos;
                            Vector2 connectFromFix = new Vector2( halfX, prevEndPos.Y );
                            Vector2 connectToFix = new Vector2( halfX, paramEndPos.Y );
                            Vector2 connectTo = paramEndPos;
                            Edge2D connector1 = new Edge2D( new Vertex2D( connectFrom ), new Vertex2D( connectFromFix ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            Edge2D connector2 = new Edge2D( new Vertex2D( connectToFix ), new Vertex2D( connectTo ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            buildEdges.Add( connector1 );
                            buildEdges.Add( new Edge2D( new Vertex2D( connectFromFix ), new Vertex2D( connectToFix ), new Bevel2D(), new Bevel2D() ) ); // Between 2 cope edges
                            buildEdges.Add( connector2 );
                            prevEndPos.X = halfX;
                            paramEndPos.X = halfX;
                            prevEndPos.Y = paramEndPos.Y;
                        }
                    }
                    // Ends at the same X but different Y are joined by one edge between them.
                    if ( prevEndPos.X == paramEndPos.X )
                    {
                        if ( prevEndPos.Y != paramEndPos.Y )
                        {
                            Edge2D edge = new Edge2D( new Vertex2D( prevEndPos ), new Vertex2D( paramEndPos ), new Bevel2D(), new Bevel2D() ); // Between 2 cope edges
                            buildEdges.Add( edge );
                        }
                    }
                }
            }

            // Stitch edges together
            buildEdges.AddRange( addEdges );

            return buildEdges;
        }


        private void PreResolveEditedFace( FaceType editedFace, CopeSide editedCopeSide )
        {
            // Runs each cope parameters' pattern delegate, when present, in list order before the
            // edited face is regenerated.
            for( int i = 0; i < mSideParameters[editedCopeSide].NumCopeParameters; i++ )
            {
                if ( mSideParameters[editedCopeSide].CopeParameters[i].Pattern.DelegateResolveEditedFace != null )
                {
                    mSideParameters[editedCopeSide].CopeParameters[i].Pattern.DelegateResolveEditedFace( this, editedFace, editedCopeSide );
                }
            }
        }

        private void ResolveInternalPlateOffsets( FaceType editedFace, CopeSide editedCopeSide )
        {
            // Round sections are skipped; otherwise every cope parameters on the side resolves its
            // own plate offsets for the face.
            if ( this.PieceView.ShapeType != ShapeType.CircularHollowSection && this.PieceView.ShapeType != ShapeType.CircularSection )
            {
                for( int i = 0; i < mSideParameters[editedCopeSide].NumCopeParameters; i++ )
                {
                    mSideParameters[editedCopeSide].CopeParameters[i].ResolveInternalPlateOffsets( editedFace, editedCopeSide );
                }
            }
        }

        private FaceType MirrorSharedFaceParameters( FaceType editedFace, CopeSide editedCopeSide )
        {
            // Every cope parameters on the side mirrors its shared face, and the face returned is
            // the one from the last of them. It is Unknown for round sections or when the side has
            // none.
            FaceType sharedFace = FaceType.Unknown;

            if ( this.PieceView.ShapeType != ShapeType.CircularHollowSection && this.PieceView.ShapeType != ShapeType.CircularSection )
            {
                for ( int i = 0; i < mSideParameters[editedCopeSide].NumCopeParameters; i++ )
                {
                    sharedFace = mSideParameters[editedCopeSide].CopeParameters[i].MirrorSharedFaceParameters( editedFace, editedCopeSide );
                }
            }

            return sharedFace;
        }

        private void ResolveInternalPlateBevels()
        {
            // Applies to left/right copes of non-round sections and skips unknown-cut patterns,
            // whose edges are not regenerated.
            if ( this.PieceView.ShapeType != ShapeType.CircularHollowSection && this.PieceView.ShapeType != ShapeType.CircularSection )
            {
                foreach ( var copeSide in LeftRightSides )
                {
                    for( int i = 0; i < mSideParameters[copeSide].NumCopeParameters; i++ )
                    {
                        if ( !mSideParameters[copeSide].CopeParameters[i].Pattern.IsUnknownCutPattern() )
                        {
                            mSideParameters[copeSide].CopeParameters[i].ResolveInternalPlateBevels();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Registers cope parameters matched against edges read from the profile. Conflicting
        /// parameters either throw or are removed. Each face's stitched and part edges are reset,
        /// then the full matched list is stored as the stitched edges and a slice becomes the
        /// profile's part edges. An unknown cut takes everything from the start index onward. Other
        /// patterns take as many edges as they have edge parameters. startIndicesInFinalEdges needs
        /// an entry for every face in matchedCopeEdges.
        /// </summary>
        public void AddMatchedParameters( CopeParameters newParams, Dictionary<FaceType, int> startIndicesInFinalEdges, Dictionary<FaceType, List<Edge2D>> matchedCopeEdges, bool ExceptionIfConflictingPatternExists = true )
        {
            CopeSide copeSide = newParams.CopeSide;
            SideParameters sideParams = mSideParameters[copeSide];
            CopePattern newPattern = newParams.Pattern;

            List<CopeParameters> conflictedParams = new List<CopeParameters>();
            foreach ( CopeParameters copeParams in sideParams.CopeParameters )
            {
                if ( newPattern.ConflictsWith( copeParams.Pattern ) )
                {
                    if ( !conflictedParams.Contains( copeParams ) ) conflictedParams.Add( copeParams );
                }
            }

            if ( conflictedParams.Count > 0 )
            {
                if ( ExceptionIfConflictingPatternExists )
                    throw new Exception( "Cope::AddMatchedParameters - Existing parameters conflict with new parameters" );
                else
                {
                    foreach ( CopeParameters copeParams in conflictedParams )
                    {
                        sideParams.CopeParameters.Remove( copeParams );
                    }
                }
            }
            sideParams.CopeParameters.Add( newParams );

            bool newPatIsUnknownCut = newParams.Pattern.IsUnknownCutPattern();
            foreach ( ProfileParameters profParams in newParams.ProfileParameters.Values )
            {
                FaceType faceType = profParams.FaceType;
                sideParams.SetGeneratedStitchedEdges( faceType, null );
                profParams.SetGeneratedPartEdges( null, false );
                if ( matchedCopeEdges != null && matchedCopeEdges.ContainsKey( faceType ) )
                {
                    sideParams.SetGeneratedStitchedEdges( faceType, matchedCopeEdges[faceType] );

                    int startInd = startIndicesInFinalEdges[faceType];
                    List<Edge2D> chopOutEdges = new List<Edge2D>();
                    if ( newPatIsUnknownCut )
                    {
                        // An unknown cut has no fixed edge count, so it takes every edge from the
                        // start index to the end of the list.
                        for ( int s = matchedCopeEdges[faceType].Count, j = startInd; j < s; j++ )
                            chopOutEdges.Add( matchedCopeEdges[faceType][j] );
                    }
                    else
                    {
                        // The slice length comes from the profile's edge parameter count, clamped
                        // to the list's end.
                        int se = Math.Min( matchedCopeEdges[faceType].Count, startInd + profParams.EdgeParameters.Count );
                        if ( profParams.Pattern.Span == CopeSpan.Bot )
                        {
                            // Bot spans count from the end of the list. Example: 10 edges, start 2
                            // and 3 edge parameters give end 5. For Bot the range becomes 10-5=5
                            // to 10-2=8, so edges 5, 6 and 7 are taken instead of 2, 3 and 4.
                            int tmp = startInd;
                            int tmp2 = se;

                            startInd = matchedCopeEdges[faceType].Count - tmp2;
                            se = matchedCopeEdges[faceType].Count - tmp;
                            for ( int j = startInd; j < se; j++ )
                                chopOutEdges.Add( matchedCopeEdges[faceType][j] );
                        }
                        else
                        {
                            for ( int j = startInd; j < se; j++ )
                                chopOutEdges.Add( matchedCopeEdges[faceType][j] );
                        }
                    }
                    profParams.SetGeneratedPartEdges( chopOutEdges, false );
                }
            }
        }


        /// <summary>
        /// Returns the UID of the new cope parameters, or -1 when the library has no pattern with
        /// that ID. Conflicting parameters on the side are removed, and the pattern is added.
        /// Unfilled faces get none-cut patterns, and face origins are reset. Default variable
        /// values are then scaled to the section, and edges are regenerated. The pattern is
        /// recorded so that the next ResolveEdits orders faces by its coping axes.
        /// </summary>
        public int ApplyPatternWithDefaults( string newPatternID, CopeSide side, bool ApplyDefaultPatternToUndefinedFaces = true, double midOrigin = 0 )
        {
            int copeUID = -1;
            CopePattern newPattern = CopeLibrary.Pattern( newPatternID );
            if ( newPattern != null )
            {
                List<CopeParameters> newCopeParams = new List<CopeParameters>();

                mApplyingPatternChange = newPattern;

                CopeParameters newParams = new CopeParameters( this, newPattern, side, Vector2.Zero, null );
                CopeSide copeSide = newParams.CopeSide;
                List<CopeParameters> conflictedParams = new List<CopeParameters>();
                SideParameters sideParams = mSideParameters[copeSide];
                foreach ( CopeParameters copeParams in sideParams.CopeParameters )
                {
                    if ( newPattern.ConflictsWith( copeParams.Pattern ) )
                    {
                        if ( !conflictedParams.Contains( copeParams ) ) conflictedParams.Add( copeParams );
                    }
                }

                foreach ( CopeParameters copeParams in conflictedParams )
                {
                    sideParams.CopeParameters.Remove( copeParams );
                }

                sideParams.CopeParameters.Add( newParams );

                // Tracked via a list so we can iterate over the result afterwards and make sure all faces have an assigned profile parameter
                newCopeParams.Add( newParams );

                if ( ApplyDefaultPatternToUndefinedFaces )
                {
                    foreach ( FaceType face in AllFaces )
                    {
                        // A face counts as unfilled when no Full span covers it. Left/right sides
                        // then get none-cut Top and Bot spans for each missing span, and
                        // top/bottom sides get a Mid span. A library without the matching none
                        // pattern throws.
                        bool leftRightParamsMissing = GetParametersForFace( copeSide, face, CopeSpan.Full ) == null;
                        if ( leftRightParamsMissing )
                        {
                            if ( LeftRightSides.Contains( copeSide ) )
                            {
                                bool topParamsMissing = GetParametersForFace( copeSide, face, CopeSpan.Top ) == null;
                                bool botParamsMissing = GetParametersForFace( copeSide, face, CopeSpan.Bot ) == null;

                                if ( topParamsMissing )
                                {
                                    CopeSpan span = CopeSpan.Top;
                                    CopePattern defaultNonePattern = CopeLibrary.Impl.GetNoneCutPatternFor( face, span );
                                    if ( defaultNonePattern == null )
                                    {
                                        throw new Exception( "Cope::ApplyPatternWithDefaults - Library does not contain 'none' pattern for " + face + " | " + span );
                                    }
                                    CopeParameters params1 = new CopeParameters( this, defaultNonePattern, side, Vector2.Zero, null );
                                    sideParams.CopeParameters.Add( params1 );

                                    // Tracked via a list so we can iterate over the result afterwards and make sure all faces have an assigned profile parameter
                                    newCopeParams.Add( params1 );
                                }

                                if ( botParamsMissing )
                                {
                                    CopeSpan span = CopeSpan.Bot;
                                    CopePattern defaultNonePattern = CopeLibrary.Impl.GetNoneCutPatternFor( face, span );
                                    if ( defaultNonePattern == null )
                                    {
                                        throw new Exception( "Cope::ApplyPatternWithDefaults - Library does not contain 'none' pattern for " + face + " | " + span );
                                    }
                                    CopeParameters params1 = new CopeParameters( this, defaultNonePattern, side, Vector2.Zero, null );
                                    sideParams.CopeParameters.Add( params1 );

                                    // Tracked via a list so we can iterate over the result afterwards and make sure all faces have an assigned profile parameter
                                    newCopeParams.Add( params1 );
                                }
                            }
                            else
                            {
                                bool midParamsMissing = GetParametersForFace( copeSide, face, CopeSpan.Mid ) == null;
                                if ( midParamsMissing )
                                {
                                    CopeSpan span = CopeSpan.Mid;
                                    CopePattern defaultNonePattern = CopeLibrary.Impl.GetNoneCutPatternFor( face, span );
                                    if ( defaultNonePattern == null )
                                    {
                                        throw new Exception( "Cope::ApplyPatternWithDefaults - Library does not contain 'none' pattern for " + face + " | " + span );
                                    }
                                    CopeParameters params1 = new CopeParameters( this, defaultNonePattern, side, Vector2.Zero, null );
                                    sideParams.CopeParameters.Add( params1 );

                                    // Tracked via a list so we can iterate over the result afterwards and make sure all faces have an assigned profile parameter
                                    newCopeParams.Add( params1 );
                                }

                            }
                        }
                    }
                }
                // Face origins reset to zero for every non-Bot profile of the added parameters;
                // faces covered only by Bot spans keep their current origin.
                foreach ( CopeParameters copeParams in newCopeParams )
                {
                    foreach ( ProfilePattern profPattern in copeParams.Pattern.ProfilePatterns.Values )
                    {
                        FaceType profFace = profPattern.FaceType;
                        if ( profPattern.Span != CopeSpan.Bot )
                        {
                            sideParams.mFaceOrigins[profFace] = 0f;
                        }
                    }
                }

                // Bounds checking is a static switch, so it is turned off for every variable while
                // defaults are set and restored after the loop.
                bool boundsCheckState = CopeVariable.BoundsCheckEnabled;
                CopeVariable.BoundsCheckEnabled = false;
                foreach ( CopeParameters copeParams in newCopeParams )
                {
                    var updCopePattern = copeParams.Pattern;
                    foreach ( var patVarPair in copeParams.Pattern.VariablePatterns.Values )
                    {
                        List<FaceType> affectedFaces = GetAllFacesAssociatedWithVariable( updCopePattern.ID, patVarPair.Name, copeSide );
                        CopeVariable var;


                        // Angle variables take their default as-is, while other defaults are
                        // treated as a fraction of a reference dimension chosen below.
                        if ( CopeLibrary.AngleVariableNames.Contains( patVarPair.Name ) )
                        {
                            SetVariable( copeParams, patVarPair.Name, patVarPair.DefaultValue );
                        }
                        else if ( GetVariable( copeParams, patVarPair.Name, out var ) )
                        {
                            double refParam = 0.0;
                            CopeEdgeComponent.Component copeStartComponentType = var.PrimaryEdgeComponent.ComponentType; // Don't use allassociated faces component!
                            // Mid-origin variables scale the caller's midOrigin. A default of 1
                            // with midOrigin 500 gives 500.
                            if ( copeStartComponentType == CopeEdgeComponent.Component.MidOrigin )
                            {
                                refParam = midOrigin;
                            }
                            else if ( copeStartComponentType == CopeEdgeComponent.Component.BevelDepthA || copeStartComponentType == CopeEdgeComponent.Component.BevelDepthB )
                            {
                                // Bevel depths scale plate thickness, taking web thickness for web
                                // faces and flange thickness otherwise. A variable touching both
                                // web and flange faces throws.
                                bool affectsWeb = affectedFaces.Contains( FaceType.WebFront ) || affectedFaces.Contains( FaceType.WebRear );
                                bool affectsFlanges = affectedFaces.Contains( FaceType.TopFlange ) || affectedFaces.Contains( FaceType.BotFlange );
                                if ( affectsWeb && affectsFlanges ) throw new Exception( "ApplyPatternWithDefaults - Bevel depth variable effects web and flange. Do not know which plate to pull depth from" );
                                if ( affectsWeb ) refParam = PieceView.OriginalPiece.Section.WebThickness;
                                else refParam = PieceView.OriginalPiece.Section.FlangeThickness;
                            }
                            else
                            {
                                Vector3 pieceSize = new Vector3( PieceView.OriginalPiece.Section.Depth, PieceView.OriginalPiece.Section.Width, PieceView.PieceLength );
                                Vector2 widthDepth = new Vector2( pieceSize.Z, pieceSize.X );
                                Vector2 lengthWidth = new Vector2( pieceSize.Z, pieceSize.Y );
                                bool affectsWeb = affectedFaces.Contains( FaceType.WebFront ) || affectedFaces.Contains( FaceType.WebRear );
                                bool affectsFlanges = affectedFaces.Contains( FaceType.TopFlange ) || affectedFaces.Contains( FaceType.BotFlange );
                                bool isTopBot = ( side == CopeSide.Top || side == CopeSide.Bot );

                                if ( isTopBot )
                                {
                                    refParam = pieceSize.Z;
                                }

                                // A variable touching both plate types uses the smaller of depth
                                // and width on a flanged section, and depth otherwise. Web-only
                                // uses depth and flange-only uses width.
                                if ( affectsWeb && affectsFlanges ) // left/right cope on piece affecting both plate types (flanges & web)
                                {
                                    if ( PieceView.HasFlanges() )
                                        refParam = Math.Min( widthDepth.Y, lengthWidth.Y );
                                    else refParam = widthDepth.Y;
                                }
                                else if ( affectsWeb )
                                {
                                    refParam = widthDepth.Y;
                                }
                                else // must be flanges
                                {
                                    refParam = lengthWidth.Y;
                                }

                                // The reference never exceeds half the piece length. Example:
                                // width 150, depth 300, length 6000 and both plate types give
                                // min(150, 3000) = 150, so a default of 0.5 becomes 75.
                                refParam = Math.Min( refParam, pieceSize.Z * 0.5 );
                            }

                            double value = 0.0;
                            value = patVarPair.DefaultValue * refParam;

                            SetVariable( copeParams, patVarPair.Name, value );
                        }
                    }
                }
                CopeVariable.BoundsCheckEnabled = boundsCheckState;

                // A second pass with bounds checking restored re-sets each variable to its current
                // value, so it goes through SetVariable again. Every face tied to the variable
                // then mirrors its shared face.
                foreach ( CopeParameters copeParams in newCopeParams )
                {
                    var pat = copeParams.Pattern;
                    foreach ( var var in copeParams.Pattern.VariablePatterns.Values )
                    {
                        GetVariable( copeParams, var.Name, out var var0 );
                        SetVariable( copeParams, var.Name, var0.Value );

                        var faces = GetAllFacesAssociatedWithVariable( pat.ID, var.Name, side );
                        foreach ( var face in faces )
                        {
                            MirrorSharedFaceParameters( face, side );
                        }
                    }
                }

                // Generate edges so they are available
                foreach ( FaceType face in AllFaces )
                {
                    foreach ( CopeSide cs in AllSides )
                    {
                        UpdateGeneratedEdges( face, cs );
                    }
                }

                // Only the primary parameters' UID is returned; the none-cut fillers added above
                // keep their own UIDs.
                copeUID = newParams.UID;
            }

            return copeUID;
        }

        public bool ImplementsPattern( CopeSide copeSide, string patternID )
        {
            // True when at least one cope parameters on the side uses the pattern ID.
            return GetParametersImplementingPattern( copeSide, patternID ) != null;
        }

        public CopeParameters GetParametersImplementingPattern( CopeSide copeSide, string patternID )
        {
            // Returns the first match in list order, or null. The side indexer throws
            // KeyNotFoundException for a side without an entry.
            CopeParameters retVal = null;
            SideParameters sideParams = mSideParameters[copeSide];
            foreach ( var copeParams in sideParams.CopeParameters )
            {
                if ( copeParams.Pattern.ID == patternID )
                {
                    retVal = copeParams;
                    break;
                }
            }
            return retVal;
        }



        public Vector2 SideOrigin( CopeSide copeSide, FaceType face )
        {

            // Gives the corner that a cope's edges are built from. A right profile side starts at
            // (PieceLength, 0), a bottom profile side at (0, profile height), and left and top at
            // (0, 0). A Top cope on TopFlange maps to ProfileSide.Bot, so it starts at the bottom.
            ProfileSide profileSide = CopeSideToProfileSide( face, copeSide );
            Vector2 result = new Vector2( 0.0, 0.0 );

            if ( mPieceView != null )
            {
                if ( profileSide == ProfileSide.Right )
                    result = new Vector2( mPieceView.PieceLength, 0.0 );
                else if ( profileSide == ProfileSide.Bot )
                {
                    Vector2 profSize = mPieceView.GetProfileView( face ).ProfileSize;
                    result = new Vector2( 0.0, profSize.Y );
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the side's stored origin for the face; GenerateAndStitchEdgesForFace adds it to
        /// the X of left/right build origins.
        /// </summary>
        public double FaceOrigin( CopeSide copeSide, FaceType faceType )
        {
            Dictionary<FaceType, double> faceOrigins = FaceOrigins( copeSide );
            if ( faceOrigins != null ) return faceOrigins[faceType];
            return 0.0;
        }

        public bool SetFaceOrigin( FaceType faceType, CopeSide copeSide, double origin )
        {
            // Writes into the side's live origin dictionary, so the change takes effect at the
            // next edge generation without any other step.
            bool retVal = false;
            Dictionary<FaceType, double> faceOrigins = FaceOrigins( copeSide );
            if ( faceOrigins != null )
            {
                faceOrigins[faceType] = origin;
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// The selection changes only when the UID belongs to cope parameters on that side.
        /// Otherwise it stays as it was and false is returned. Face and span are stored without
        /// being checked against the parameters.
        /// </summary>
        public bool SetSelection( CopeSide copeSide, FaceType faceType, CopeSpan span, int copeParamsUID )
        {
            bool retVal = false;

            if ( mSideParameters.ContainsKey( copeSide ) )
            {
                foreach ( CopeParameters copeParam in mSideParameters[copeSide].CopeParameters )
                {
                    if ( copeParam.UID == copeParamsUID )
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            if ( retVal )
            {
                mSelectedSide = copeSide;
                mSelectedFace = faceType;
                mSelectedSpan = span;
                mSelectedUID = copeParamsUID;
            }

            return retVal;
        }

        public void ClearSelection()
        {
            mSelectedSide = CopeSide.Unknown;
            mSelectedFace = FaceType.Unknown;
            mSelectedSpan = CopeSpan.Unknown;
            mSelectedUID = -1;
        }

        public bool IsExactSelectedFace( CopeSide copeSide, FaceType faceType, CopeSpan span, int copeParamsUID )
        {
            return mSelectedSide == copeSide
                    && mSelectedFace == faceType
                    && mSelectedSpan == span
                    && mSelectedUID == copeParamsUID;
        }

        public bool IsPartOfSelectedPattern( int copeParamsUID )
        {
            // Matches on UID alone, so every face and span of the selected cope parameters counts
            // as part of the selection.
            return mSelectedUID == copeParamsUID;
        }

        /// <summary>
        /// Returns the first cope parameters on the side that define the face with the given span,
        /// or null. ApplyPatternWithDefaults uses the null result to find faces that need none-cut
        /// fillers.
        /// </summary>
        public ProfileParameters GetParametersForFace( CopeSide copeSide, FaceType faceType, CopeSpan span )
        {
            ProfileParameters profileParams = null;
            if ( mSideParameters.ContainsKey( copeSide ) )
            {
                List<CopeParameters> copeParameters = mSideParameters[copeSide].CopeParameters;
                if ( copeParameters != null )
                {
                    foreach ( CopeParameters copeParam in copeParameters )
                    {
                        if ( copeParam.ProfileParameters.ContainsKey( faceType ) )
                        {
                            ProfilePattern profPat = copeParam.Pattern.ProfilePattern( faceType );
                            if ( profPat.Span == span )
                            {
                                profileParams = copeParam.ProfileParameters[faceType];
                                break;
                            }
                        }
                    }
                }
            }
            return profileParams;
        }

        public CopeParameters GetParametersWithUID( int uid )
        {
            // Searches every side and returns null when no cope parameters carry the UID.
            CopeParameters parameters = null;
            foreach ( SideParameters sideParameters in mSideParameters.Values )
            {
                foreach ( CopeParameters copeParams in sideParameters.CopeParameters )
                {
                    if ( copeParams.UID == uid )
                    {
                        parameters = copeParams;
                        break;
                    }
                }
            }
            return parameters;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes to its edges change the stored
        /// state. CloneEdgesForProfileInsertion copies them for that reason. Null when nothing is
        /// stored for the face.
        /// </summary>
        public List<Edge2D> EdgesForFace( FaceType faceType, CopeSide copeSide )
        {
            var generatedEdges = mSideParameters[copeSide].GeneratedStitchedEdges;
            if ( generatedEdges != null && generatedEdges.ContainsKey( faceType ) )
            {
                return generatedEdges[faceType];
            }
            return null;
        }


        // CONNECTED EDGES
        internal Dictionary<FaceType, List<Edge2D>> ExtractCopeEdgesAndValidateEditable( CopeSide copeSide )
        {
            // Reads the cope's current edges for each face out of the profile loops, cloned and
            // turned to the common direction. A face whose ends cannot be found is left out.
            // Unless it is a flange on a flangeless piece, or a top/bottom cope whose left/right
            // ends lie on different loops, that face also marks the whole Cope as not editable.
            var copeEdges = new Dictionary<FaceType, List<Edge2D>>();

            var workableFaces = new[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };

            foreach ( FaceType faceType in workableFaces )
            {
                var pview = mPieceView.GetProfileView( faceType );
                if ( pview != null )
                {
                    Loop2D firstLoop, lastLoop;
                    int first, last;
                    FindCopeEndsInProfile( copeSide, faceType, out firstLoop, out first, out lastLoop, out last );
                    var edges = new List<Edge2D>();
                    if ( first == -1 || last == -1 )
                    {
                        bool flangeOutOfScope = ( faceType == FaceType.TopFlange || faceType == FaceType.BotFlange ) && !mPieceView.HasFlanges();

                        if ( ( copeSide == CopeSide.Top || copeSide == CopeSide.Bot ) )
                        {
                            if ( firstLoop != lastLoop ) flangeOutOfScope = true;
                        }

                        if ( !flangeOutOfScope ) mEditable = false;
                    }
                    else
                    {
                        // The cope's edges must be one contiguous run inside a single loop,
                        // otherwise this throws.
                        if ( firstLoop != lastLoop ) throw new Exception( "ExtractCopeEdgesAndValidateEditable: Profile loops for start & end are not same!" );

                        var profileLoop = firstLoop;
                        // A run that passes the loop's start wraps around. In a 12-edge loop with
                        // first 10 and last 1, the edges taken are 10, 11, 0 and 1.
                        if ( first <= last )
                        {
                            for ( int i = first; i <= last; i++ )
                            {
                                edges.Add( profileLoop.Edges[i].Clone() );
                            }
                        }
                        else
                        {
                            for ( int i = first; i < profileLoop.Edges.Count; i++ )
                            {
                                edges.Add( profileLoop.Edges[i].Clone() );
                            }
                            for ( int i = 0; i <= last; i++ )
                            {
                                edges.Add( profileLoop.Edges[i].Clone() );
                            }
                        }

                        // Make edge order follow Left, Right, Top, Bot pattern.
                        // So we eliminate extra logic to handle reverse order.
                        if ( CopeEdgesReversed( faceType, copeSide ) )
                        {
                            foreach ( Edge2D edge in edges )
                            {
                                edge.Reverse();
                            }
                            edges.Reverse();
                        }

                        copeEdges.Add( faceType, edges );
                    }
                }
            }
            return copeEdges;
        }

        /// <summary>
        /// Finds the first and last loop edge indices of a cope on a face. Both are -1 when either
        /// cannot be found or they lie on different loops. Top/bottom ends come from the left and
        /// right ends. Left/right ends come from the profile view, but with an applied haunch they
        /// come from the stored index. A cut-off face is searched on its saved solid instead.
        /// </summary>
        public bool FindCopeEndsInProfile( CopeSide copeSide, FaceType faceType, out Loop2D firstLoop, out int first, out Loop2D lastLoop, out int last )
        {
            first = last = -1;
            firstLoop = lastLoop = null;

            ProfileView pview = this.PieceView.GetProfileView( faceType );
            ProfileSide profileSide = CopeSideToProfileSide( faceType, copeSide );

            if ( pview != null )
            {


                if ( copeSide == CopeSide.Top || copeSide == CopeSide.Bot )
                {
                    int leftFirst, leftLast, rightFirst, rightLast;
                    Loop2D leftFirstLoop, leftLastLoop, rightFirstLoop, rightLastLoop;
                    FindCopeEndsInProfile( CopeSide.Left, faceType, out leftFirstLoop, out leftFirst, out leftLastLoop, out leftLast );
                    FindCopeEndsInProfile( CopeSide.Right, faceType, out rightFirstLoop, out rightFirst, out rightLastLoop, out rightLast );
                    if ( leftFirst != -1 && rightFirst != -1 && leftLast != -1 && rightLast != -1 )
                    {
                        // A top cope runs from the edge after the right cope's last edge to the
                        // edge before the left cope's first edge. Example: left first 3 and right
                        // last 8 give top first 9 and last 2. A bottom cope uses the other pair.
                        if ( profileSide == ProfileSide.Top )
                        {
                            firstLoop = rightLastLoop;
                            first = firstLoop.AddToEdgeIndex( rightLast, 1 );
                            lastLoop = leftFirstLoop;
                            last = lastLoop.AddToEdgeIndex( leftFirst, -1 );
                        }
                        else
                        {
                            firstLoop = leftLastLoop;
                            first = firstLoop.AddToEdgeIndex( leftLast, 1 );
                            lastLoop = rightFirstLoop;
                            last = lastLoop.AddToEdgeIndex( rightFirst, -1 );
                        }
                        if ( firstLoop != lastLoop )
                        {
                            first = last = -1;
                        }
                    }
                }
                else
                {
                    pview.FindCopeFirstEdgeIndex( profileSide, out firstLoop, out first );
                    pview.FindCopeLastEdgeIndex( profileSide, out lastLoop, out last );
                    if ( firstLoop != lastLoop )
                    {
                        first = last = -1;
                    }



                    // if pview has haunch enabled, need to use edge indices for removed area
                    if ( mHaunch[faceType].mAppliedToProfile )
                    {
                        if ( mHaunch[faceType].mApexAtFaceTop )
                        {
                            if ( profileSide == ProfileSide.Left )
                            {
                                first = mHaunch[faceType].mStartIndexOfLeftEdges;
                            }
                            else if ( profileSide == ProfileSide.Right )
                            {
                                int internalLeft1 = mHaunch[faceType].mStartIndexOfLeftEdges;
                                Loop2D extLeft = pview.GetExternalProfileLoop( ProfileSide.Left );
                                last = extLeft.AddToEdgeIndex( internalLeft1, -1 );
                            }
                        }
                        else
                        {
                            if ( profileSide == ProfileSide.Left )
                            {
                                last = mHaunch[faceType].mStartIndexOfLeftEdges;
                            }
                            else if ( profileSide == ProfileSide.Right )
                            {
                                int internalLeft1 = mHaunch[faceType].mStartIndexOfLeftEdges;
                                Loop2D exterLeft = pview.GetExternalProfileLoop( ProfileSide.Left );
                                first = exterLeft.AddToEdgeIndex( internalLeft1, 1 );
                            }
                        }
                    }
                    else if ( IsCutOffByHaunch( faceType ) && mCutOffFaceGeometry.ContainsKey( faceType ) && mCutOffFaceGeometry[faceType].mActive && mCutOffFaceGeometry[faceType].mSolid != null )
                    {
                        // The saved solid is swapped in only while the ends are found and the real
                        // one is put back straight afterwards, so the emptied view is left as it
                        // was.
                        Solid2D pviewRealSolid = pview.SolidGeometry;
                        pview.SolidGeometry = mCutOffFaceGeometry[faceType].mSolid;
                        pview.FindCopeFirstEdgeIndex( profileSide, out firstLoop, out first );
                        pview.FindCopeLastEdgeIndex( profileSide, out lastLoop, out last );
                        pview.SolidGeometry = pviewRealSolid;
                    }
                }
            }

            return first != -1 && last != -1;
        }

        /// <summary>
        /// Only detection and the cut-off faces are cleared. mAppliedToProfile and the stored
        /// indices stay, so ApplyToProfileView can still undo a haunch that was already applied.
        /// </summary>
        public void ClearDetectedHaunch( FaceType editedFace )
        {
            mHaunch[editedFace].mDetected = false;
            mHaunch[editedFace].mFacesCutOff.Clear();
        }

        /// <summary>
        /// Records the haunch point and apex direction. On non-round sections, each internal plate
        /// past the point adds both of its faces to the cut-off list. With the apex at the top, a
        /// plate with yTop 100 counts when the point's Y is 120. Faces accumulate until
        /// ClearDetectedHaunch.
        /// </summary>
        public void OnDetectedHaunch( FaceType editedFace, Vector2 intersectionPoint, bool apexAtTop )
        {
            mHaunch[editedFace].mDetected = true;
            mHaunch[editedFace].mIntersectPos = mHaunch[editedFace].mIntersectPos = intersectionPoint;
            mHaunch[editedFace].mApexAtFaceTop = apexAtTop;

            if ( this.PieceView.ShapeType != ShapeType.CircularHollowSection && this.PieceView.ShapeType != ShapeType.CircularSection )
            {
                ProfileView profView = mPieceView.GetProfileView( editedFace );
                foreach ( InternalPlateDef internalDef in this.PieceView.GetProfileView( editedFace ).InternalPlates )
                {
                    double yTop, yBot;
                    if ( profView.GetInternalPlateYPositions( ProfileView.InternalFaceTypeToFaceType( internalDef.FaceTypes.First ), out yTop, out yBot ) )
                    {
                        bool hitInternal = mHaunch[editedFace].mApexAtFaceTop ? yTop <= mHaunch[editedFace].mIntersectPos.Y : yBot >= mHaunch[editedFace].mIntersectPos.Y;
                        if ( hitInternal )
                        {
                            var internalCutOffFaces = internalDef.FaceTypes;

                            FaceType face = ProfileView.InternalFaceTypeToFaceType( internalCutOffFaces.First );
                            if ( !mHaunch[editedFace].mFacesCutOff.Contains( face ) ) mHaunch[editedFace].mFacesCutOff.Add( face );

                            face = ProfileView.InternalFaceTypeToFaceType( internalDef.FaceTypes.Second );
                            if ( !mHaunch[editedFace].mFacesCutOff.Contains( face ) ) mHaunch[editedFace].mFacesCutOff.Add( face );
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Writes the stored cope edges into each face's profile loops. A face cut off by a haunch
        /// has its solid saved and its loops removed. Any other face gets back any saved solid, and
        /// then each side's edges are spliced in, top, bottom, left, right. The haunch is applied
        /// or undone in the loop while doing so.
        /// </summary>
        public void ApplyToProfileView()
        {
            var workableFaces = new[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };

            foreach ( FaceType faceType in workableFaces )
            {
                var pview = mPieceView.GetProfileView( faceType );
                if ( pview != null )
                {
                    if ( IsCutOffByHaunch( faceType ) )
                    {
                        if ( pview.SolidGeometry.HasAnyGeometry() )
                        {
                            mCutOffFaceGeometry[faceType].mSolid = pview.SolidGeometry.Clone();
                            mCutOffFaceGeometry[faceType].mActive = true;
                            pview.RemoveAllProfileLoops();
                        }
                    }
                    else
                    {
                        // Records whether saved cut-off geometry was active, so the refresh below
                        // knows whether the loop indices come from restored geometry.
                        bool oldFaceStatus = mCutOffFaceGeometry[faceType].mActive;
                        if ( mCutOffFaceGeometry[faceType].mActive )
                        {
                            pview.SolidGeometry = mCutOffFaceGeometry[faceType].mSolid;
                            mCutOffFaceGeometry[faceType].mActive = false;
                        }

                        // Ends for every side are found before any splice. A side whose ends lie
                        // on different loops gets a null loop entry.
                        var firsts = new Dictionary<CopeSide, int>();
                        var lasts = new Dictionary<CopeSide, int>();
                        var profLoops = new Dictionary<CopeSide, Loop2D>();
                        {
                            foreach ( CopeSide side in AllSides )
                            {
                                Loop2D profFirstLoop, profLastLoop;
                                int first, last;
                                FindCopeEndsInProfile( side, faceType, out profFirstLoop, out first, out profLastLoop, out last );
                                profLoops.Add( side, profFirstLoop == profLastLoop ? profFirstLoop : null );
                                firsts.Add( side, first );
                                lasts.Add( side, last );
                            }
                        }

                        foreach ( var copeSide in AllSidesLeftRightLast ) // Left/Right coped device edges need to be inserted first, so that top/bot copes do not get messed up
                        {
                            var profileSide = CopeSideToProfileSide( faceType, copeSide );
                            List<Edge2D> edges = CloneEdgesForProfileInsertion( faceType, copeSide );

                            if ( edges != null )
                            {
                                // Bug found out of necessity between Left/Right height-strips and Top/Bot width-only strips
                                if ( !oldFaceStatus )
                                {
                                    // Haunch was detected, so we need to refresh our profile loop catches
                                    foreach ( CopeSide side in AllSides )
                                    {
                                        Loop2D profFirstLoop, profLastLoop;
                                        int first, last;
                                        FindCopeEndsInProfile( side, faceType, out profFirstLoop, out first, out profLastLoop, out last );
                                        profLoops[side] = profFirstLoop == profLastLoop ? profFirstLoop : null;
                                        firsts[side] = first;
                                        lasts[side] = last;
                                    }
                                }

                                var firstLoop = profLoops[copeSide];
                                int first1 = firsts[copeSide];
                                int last1 = lasts[copeSide];
                                // Setup Haunch Data
                                if ( LeftRightSides.Contains( copeSide ) )
                                {
                                    // A detected haunch moves the first left/right edge's start
                                    // (apex at top) or end to the intersection point. The first
                                    // time, the loop edges between the copes are removed, between
                                    // the right cope's last and the left cope's first when the
                                    // apex is at top. The index where the left edges now begin is
                                    // stored and the haunch is marked applied.
                                    if ( Haunch[faceType].mDetected )
                                    {
                                        if ( Haunch[faceType].mApexAtFaceTop )
                                        {
                                            edges[0].StartVertex.Position = Haunch[faceType].mIntersectPos;
                                        }
                                        else
                                        {
                                            edges[0].EndVertex.Position = Haunch[faceType].mIntersectPos;
                                        }

                                        if ( !Haunch[faceType].mAppliedToProfile )
                                        {
                                            int idxFirst = Haunch[faceType].mApexAtFaceTop ? firstLoop.AddToEdgeIndex( lasts[CopeSide.Right], 1 ) : firstLoop.AddToEdgeIndex( firsts[CopeSide.Left], 1 );
                                            int idxLast = Haunch[faceType].mApexAtFaceTop ? firstLoop.AddToEdgeIndex( firsts[CopeSide.Left], -1 ) : firstLoop.AddToEdgeIndex( lasts[CopeSide.Right], -1 );

                                            // Indices are remapped before the removal, because the
                                            // mapping uses the loop's count and positions as they
                                            // are before the edges go.
                                            first1 = IndexAfterRemovingEdgesFromLoop( firstLoop, first1, idxFirst, idxLast );
                                            last1 = IndexAfterRemovingEdgesFromLoop( firstLoop, last1, idxFirst, idxLast );

                                            RemoveEdgesFromLoop( firstLoop, idxFirst, idxLast );

                                            Haunch[faceType].mStartIndexOfLeftEdges = first1;
                                            Haunch[faceType].mAppliedToProfile = true;
                                        }
                                    }
                                    else if ( Haunch[faceType].mAppliedToProfile )
                                    {
                                        if ( Haunch[faceType].mApexAtFaceTop )
                                        {
                                            var startPos = edges[0].StartVertex.Position;
                                            var cornerP1 = startPos;
                                            var cornerP2 = startPos;

                                            if ( startPos.X < this.PieceView.PieceLength * 0.5 )
                                            {
                                                cornerP1 = startPos + ( copeSide == CopeSide.Left ? Vector2.XAxis : -Vector2.XAxis );
                                            }
                                            else
                                            {
                                                cornerP2 = startPos + ( copeSide == CopeSide.Left ? -Vector2.XAxis : Vector2.XAxis );
                                            }

                                            Edge2D cornerEdge = new Edge2D( new Vertex2D( cornerP1 ), new Vertex2D( cornerP2 ), new Bevel2D(), new Bevel2D() );
                                            edges.Insert( 0, cornerEdge );
                                        }
                                        else
                                        {
                                            var endPos = edges[0].EndVertex.Position;
                                            var cornerP1 = endPos;
                                            var cornerP2 = endPos;

                                            if ( endPos.X < this.PieceView.PieceLength * 0.5 )
                                            {
                                                cornerP2 = endPos + ( copeSide == CopeSide.Left ? Vector2.XAxis : -Vector2.XAxis );
                                            }
                                            else
                                            {
                                                cornerP1 = endPos + ( copeSide == CopeSide.Left ? -Vector2.XAxis : Vector2.XAxis );
                                            }

                                            Edge2D cornerEdge = new Edge2D( new Vertex2D( cornerP1 ), new Vertex2D( cornerP2 ), new Bevel2D(), new Bevel2D() );
                                            edges.Add( cornerEdge );
                                        }

                                        // With start and end at the same stored index, the single
                                        // edge there is removed and the cope's edges are inserted
                                        // in its place.
                                        first1 = last1 = Haunch[faceType].mStartIndexOfLeftEdges;
                                        Haunch[faceType].mAppliedToProfile = false;
                                    }
                                }
                                // Left & Right outside edges should always be last, so the haunch/internal plate is detected first
                                else if ( TopBotSides.Contains( copeSide ) )
                                {
                                    // While a haunch is detected or applied, the top/bottom cope
                                    // on the apex side is not spliced. Example: with the apex at
                                    // the top, the cope on ProfileSide.Top is skipped.
                                    if ( Haunch[faceType].mDetected || Haunch[faceType].mAppliedToProfile )
                                    {
                                        if ( Haunch[faceType].mApexAtFaceTop && profileSide == ProfileSide.Top ||
                                            !Haunch[faceType].mApexAtFaceTop && profileSide == ProfileSide.Bot )
                                        {
                                            first1 = last1 = -1;
                                        }
                                    }
                                }

                                if ( first1 != -1 && last1 != -1 )
                                {
                                    // Reverses the edges back to loop orientation, the opposite of
                                    // the flip done in ExtractCopeEdgesAndValidateEditable.
                                    if ( CopeEdgesReversed( faceType, copeSide ) && edges != null )
                                    {
                                        foreach ( Edge2D edge in edges )
                                        {
                                            edge.Reverse();
                                        }
                                        edges.Reverse();
                                    }

                                    // Removes the old run and inserts the new edges where it
                                    // began. A run that wrapped past the loop start is removed
                                    // from both ends, and its replacement goes at index 0.
                                    int newStart = RemoveEdgesFromLoop( firstLoop, first1, last1 );
                                    firstLoop.Edges.InsertRange( newStart, edges );
                                }
                            }
                        }
                    }
                }
            }
        }
        private List<Edge2D> CloneEdgesForProfileInsertion( FaceType faceType, CopeSide copeSide )
        {
            // Copies the stored edges so that edges spliced into loops are separate objects from
            // the stored stitched edges. Null when nothing is stored.
            var edges = EdgesForFace( faceType, copeSide );
            List<Edge2D> edgesCpy = null;
            if ( edges != null )
            {
                edgesCpy = new List<Edge2D>();
                foreach ( Edge2D edge in edges )
                {
                    edgesCpy.Add( edge.Clone() );
                }
            }
            return edgesCpy;
        }

        public bool IsCutOffByHaunch( FaceType faceType )
        {
            // True when the haunch of any of the four faces lists this face as cut off.
            bool retVal = false;

            FaceType[] allFaces = new[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };
            foreach ( FaceType currentFace in allFaces )
            {
                if ( Haunch[currentFace].mFacesCutOff.Contains( faceType ) )
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Maps an index from before removing the edges startIndex to endIndex to its position
        /// afterwards. A removed index maps to the edge just before the gap. Example with 10 edges,
        /// removing 3 to 5: index 7 becomes 4, index 2 stays 2, and index 4 becomes 2. Removing 0
        /// to 2 sends 1 to 6, the last remaining edge.
        /// </summary>
        private int IndexAfterRemovingEdgesFromLoop( Loop2D profileLoop, int index, int startIndex, int endIndex )
        {
            int retVal;
            if ( endIndex < startIndex ) // Loop spans index 0 clockwise
            {
                // Example: 10 edges with start 8 and end 1 give a1 2, a2 2 and c 6. Index 5
                // becomes 3, and any removed index becomes 5, the last remaining edge.
                int a1 = profileLoop.Edges.Count - startIndex; // edges between startIndex and the end
                int a2 = endIndex + 1;
                int b = a1 + a2;
                int c = profileLoop.Edges.Count - b;
                if ( index > endIndex && index < startIndex )
                {
                    retVal = index - a2;
                }
                else
                {
                    retVal = c - 1;
                }
            }
            else
            {
                int startAfterRemoved = endIndex - startIndex + 1;
                int firstSectionCount = profileLoop.Edges.Count - startAfterRemoved;

                if ( index > endIndex ) retVal = index - startAfterRemoved;
                else if ( index >= startIndex )
                {
                    if ( startIndex == 0 ) retVal = firstSectionCount - 1;
                    else retVal = startIndex - 1;
                }
                else
                {
                    retVal = index;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Removes startIndex to endIndex, wrapping past the loop end when end is less than start,
        /// and returns where replacement edges should be inserted. Example: 10 edges, removing 3 to
        /// 5 leaves 7 and returns 3. Removing 8 to 1 takes 8 and 9, then 0 and 1, leaving 6 and
        /// returning 0.
        /// </summary>
        private int RemoveEdgesFromLoop( Loop2D profileLoop, int startIndex, int endIndex )
        {
            int retVal;
            if ( endIndex >= startIndex ) // Loop is counter-clockwise from end to start index
            {
                int toRemove = ( ( endIndex - startIndex ) + 1 );
                profileLoop.Edges.RemoveRange( startIndex, toRemove );
                retVal = startIndex;
            }
            else // Loop spans index 0 clockwise
            {
                int startRemove = profileLoop.Edges.Count - startIndex;
                // The tail is removed before the head so that startIndex is still valid when it is
                // used.
                profileLoop.Edges.RemoveRange( startIndex, startRemove );
                profileLoop.Edges.RemoveRange( 0, endIndex + 1 );
                retVal = 0;
            }

            return retVal;
        }
    }
}
