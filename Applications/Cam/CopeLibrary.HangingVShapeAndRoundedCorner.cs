/*
 * Builds and registers the hanging V shape and rounded corner cope patterns, and supplies the
 * delegates that move values between cope variables and each pattern's named edge components. Each
 * Build method reuses the shared mBuildCopePattern field: it creates a CopePattern and adds
 * profile patterns, then an Add helper declares edge components, maps variables, attaches get/set,
 * bounds or match delegates and calls AddPattern. Each pattern therefore has to be fully
 * configured before the field is reassigned. Bounds for the rounded corner radius combine two
 * helpers: one scans copes on other sides and spans for X/Y limits, and the other narrows Y by
 * internal plate thickness. A bevel get helper and the string keys for bevelled double chamfer and
 * bull nose components complete the file.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;

using Infragistics.Win.UltraWinTabControl;
#endregion

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Provides a library of copes for use in Cope.
    /// </summary>
    public partial class CopeLibrary
    {
        //double bevelled double chamfer
        #region Bevelled double chamfer
        //call this method to handle all the generic parts of setting up a delegate set for any BDC
        //related patterns
        private void DelegateGet_Bevel(CopeVariable var, int bevelIndex, int edgeIndex, string bevelAngleVariableName, string bevelDepthVariableName)
        {
            //bevel angle a is the angle between face a (s) and the bevel face
            if (var.NameIs(bevelAngleVariableName))
            {
                //any variable can be passed in, so need to check if it is either BevelAngleA or BevelDepthA
                bool isAAngle = (var.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelAngleA
                        || var.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelDepthA);

                // The key is the prefix plus both indices written as digits plus a side suffix,
                // e.g. bevelIndex 1 and edgeIndex 2 on an A component give "bevel12AngleA"; the
                // pattern's edge components must be registered under exactly this form.
                string bevelKey = "bevel" + bevelIndex + edgeIndex;
                bevelKey += isAAngle ? "AngleA" : "AngleB";

                // The stored angle is passed straight back through SetValue with no conversion, so
                // the variable shows the component's raw value.
                double bevelAngle;
                var.EdgeComponents[bevelKey].GetComponentValue(out bevelAngle);
                var.SetValue(bevelAngle);
            }

            // This is a separate check, not an else branch, so the depth lookup runs independently
            // of whether the angle branch ran.
            if (var.NameIs(bevelDepthVariableName))
            {
                //any variable can be passed in, so need to check if it is either BevelAngleA or BevelDepthA
                bool isAAngle = (var.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelAngleA
                        || var.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelDepthA);

                // Depth and angle keys share one prefix and one side, e.g. "bevel12DepthA" is
                // paired with "bevel12AngleA", because the angle decides how the depth is read
                // back.
                string depthKey = "bevel" + bevelIndex + edgeIndex;
                string bevelKey = "bevel" + bevelIndex + edgeIndex;
                bevelKey += isAAngle ? "AngleA" : "AngleB";
                depthKey += isAAngle ? "DepthA" : "DepthB";

                double bevelDepth;
                var.EdgeComponents[ depthKey ].GetComponentValue( out bevelDepth );

                double bevelAngle;
                var.EdgeComponents[ bevelKey ].GetComponentValue( out bevelAngle );
                // With a positive bevel angle the stored depth is treated as an undercut and
                // turned into the remaining thickness. For example, a thickness of 10 and a stored
                // depth of 3 give 7. A zero or negative angle returns the stored depth unchanged.
                if (bevelAngle > 0.0)
                {
                    //determine which web thickness to use
                    FaceType copingFace = var.GetCopingFace();
                    // Only the two web faces use the web thickness; every other coping face takes
                    // the flange thickness of the original piece's section.
                    double faceD = ( copingFace == FaceType.WebFront || copingFace == FaceType.WebRear ) ?
                            var.Cope.PieceView.OriginalPiece.Section.WebThickness : var.Cope.PieceView.OriginalPiece.Section.FlangeThickness;
                    bevelDepth = faceD - bevelDepth; //subtract the undercut amount
                }

                //pass into cope variable so can be returned if mapped param is selected
                var.SetValue( bevelDepth );
            }
        }

        //get limits based on internal plate thickness
        public void GetInternalPlateLimitsForVariableBounds(CopeVariable var, out double limitMinY, out double limitMaxY)
        {
            //get face, span, and size
            FaceType face = var.GetCopingFace();
            // Span, side and profile height describe the cope this variable belongs to; each plate
            // is compared against them below.
            CopeSpan span = var.Pattern.CopePattern.ProfilePatterns[face].Span;
            CopeSide side = var.CopeSide;
            ProfileView pv = var.Cope.PieceView.GetProfileView(face);
            double pvY = pv.ProfileSize.Y;

            //min and max start at bounds of full profile
            limitMinY = 0;
            // The limits start at the full profile height [0, pvY]; with no internal plates these
            // values are returned unchanged.
            limitMaxY = pvY;

            //go through each plate and calculate limits based on the way that the cope relates
            //to the side that the variable belongs to
            foreach ( InternalPlateDef plate in pv.InternalPlates )
            {
                //plate either at top, bot, or in middle
                //the cope either affects the top, bot, or both
                //so actual max are either 0 or length for top or bot or half length + half plate for mid
                //need to take these two values and plate thickness to determine limits
                Pair< double, double > positions = plate.Positions;
                // A plate whose first position is exactly 0 touches the Y = 0 edge. The comparison
                // is exact, so a plate at any other position falls into the later branches. Each
                // plate overwrites the limit rather than combining it, so a later plate replaces
                // an earlier plate's bound on the same side.
                if ( positions.First == 0 )
                {
                    if ( span == CopeSpan.Full || span == CopeSpan.Top
                            || ( span == CopeSpan.Mid && Cope.CopeSideToProfileSide( face, side ) == ProfileSide.Top ) )
                    {
                        // Full and Top spans, or a Mid span on the top profile side, move the
                        // minimum past the plate, e.g. thickness 10 gives min 10.
                        limitMinY = plate.Thickness;
                    }
                    else
                    {
                        // In the other cases the maximum stops one plate thickness short of the
                        // top, e.g. pvY 300 and thickness 10 give max 290.
                        limitMaxY = pvY - plate.Thickness;
                    }
                }
                else if ( plate.Positions.Second == pvY )
                {
                    // A plate ending exactly at pvY touches the opposite edge, and the two
                    // outcomes of the Y = 0 case are swapped.
                    if ( span == CopeSpan.Full || span == CopeSpan.Top
                        || ( span == CopeSpan.Mid && Cope.CopeSideToProfileSide( face, side ) == ProfileSide.Top ) )
                    {
                        limitMaxY = pvY - plate.Thickness;
                    }
                    else
                    {
                        limitMinY = plate.Thickness;
                    }
                }
                else
                {
                    //the top and bot gap between mid and the end of the plate is plate thickness / 2
                    //this amount can always be doubled for the mid to get the end bound
                    bool hasWeb = var.Pattern.CopePattern.ProfilePatterns.ContainsKey(FaceType.WebFront);
                    // A plate in neither edge position counts as a middle plate whose half
                    // thickness lies on each side of mid-height. For example, with pvY 300 and
                    // thickness 10 the result is min 155 when the pattern has a WebFront profile,
                    // and max 145 otherwise.
                    if ( hasWeb )
                    {
                        limitMinY = ( pvY * 0.5 ) + ( plate.Thickness * 0.5 );
                    }
                    else
                    {
                        limitMaxY = ( pvY * 0.5 ) - ( plate.Thickness * 0.5 );
                    }
                }
            }
        }

        //calculates the limits imposed on a cope variable by copes on other sides of the same face/span
        public Vector2 GetLimitsDefinedByOtherCopeSidesForVariableBounds(CopeVariable @var, bool ForceAllFaces = false)
        {
            // MaxValue stands for "no limit" on that axis; every update below takes Math.Min, so
            // an axis with no matching cope stays at MaxValue.
            Vector2 limits = new Vector2(double.MaxValue, double.MaxValue);
            PieceView pieceView = @var.Cope.PieceView;
            FaceType face = @var.GetCopingFace();

            CopeSide copeSide = @var.CopeSide;
            CopeSpan span = @var.Pattern.CopePattern.ProfilePatterns[ face ].Span;
            Vector2 profileSize = pieceView.GetProfileView( face ).ProfileSize;

            List< FaceType > faceList = new List< FaceType >();

            // By default only the coping face is searched. ForceAllFaces searches Cope.AllFaces
            // instead, and the loops below then treat whichever face comes first in that list as
            // index 0.
            if (ForceAllFaces) faceList.AddRange(Cope.AllFaces); else faceList = new List<FaceType> { face };

            // For a cut-through pattern the shared face is appended. In the default list it lands
            // at index 1, and the loops search a different span there than at index 0.
            if ( @var.Pattern.CopePattern.ProfilePattern( face ).CutsThroughToOtherSide )
            {
                //if this is a cut through pattern definition, then the cope is handled on more than one profile
                faceList.Add(FaceTypeFunctions.GetSharedFaceType(face));
            }

            //limit length on left right
            if ( Cope.LeftRightSides.Contains( copeSide ) )
            {
                // A left or right cope is limited along X by whatever the opposite end cut
                // occupies on the same faces.
                CopeSide oppositeSide = ( copeSide == CopeSide.Left ? CopeSide.Right : CopeSide.Left );
                for ( int i = 0; i < faceList.Count; i++ )
                {
                    //setup search parameters
                    FaceType search = faceList[ i ];
                    // Full is always searched. A Top or Bot span adds its own span at index 0, and
                    // at later faces adds Bot for Top and Top for anything else; a Full span adds
                    // both Top and Bot.
                    List< CopeSpan > spanSearch = new List< CopeSpan >();
                    spanSearch.Add( CopeSpan.Full );
                    if (span != CopeSpan.Full)
                        spanSearch.Add(i == 0 ? span : (span == CopeSpan.Top ? CopeSpan.Bot : CopeSpan.Top));  //search for cut on other span as well
                    else
                    {
                        //if either profile is full then there could be a bound on the full profile opposite
                        spanSearch.Add( CopeSpan.Top );
                        spanSearch.Add( CopeSpan.Bot );
                    }

                    foreach ( CopeSpan curSpan in spanSearch )
                    {
                        //get side parameters for current side
                        ProfileParameters curParameters = pieceView.Cope.GetParametersForFace( oppositeSide, search, curSpan );
                        // A missing profile or a none-cut pattern contributes no bound.
                        if ( curParameters == null || curParameters.CopeParameters.Pattern.IsNoneCutPattern() )
                            continue;

                        //get bounds for current profile
                        Vector2[] bounds;
                        // The profile is also skipped when its bounds cannot be computed, so only
                        // real cuts on the opposite end narrow the limit.
                        if ( !curParameters.GetBounds( out bounds, false ) )
                            continue;

                        //take minimum for limit on face/span
                        if ( copeSide == CopeSide.Left )
                        {
                            // For a left variable the limit is the opposite cut's bounds[0].X,
                            // e.g. 200 caps the left extent at 200.
                            limits.X = Math.Min( limits.X, bounds[ 0 ].X );
                        }
                        else
                        {
                            // For a right variable the distance is measured from the far end, e.g.
                            // profile length 1000 and bounds[1].X of 850 give 150.
                            limits.X = Math.Min( limits.X, profileSize.X - bounds[ 1 ].X );
                        }
                    }
                }
            }

            // In this second pass the top and bottom cope sides can also cap the X extent of a
            // left or right cope.
            if ( Cope.LeftRightSides.Contains( copeSide ) )
            {
                for ( int i = 0; i < faceList.Count; i++ )
                {
                    //setup search parameters
                    FaceType search = faceList[ i ];
                    List< CopeSide > sideSearch = new List< CopeSide >();
                    // A Full span checks both Top and Bot cope sides. Otherwise the searched
                    // span's profile side is converted to a cope side for the searched face. A Mid
                    // span at index 0 matches neither test, so that face adds nothing here.
                    if ( span == CopeSpan.Full )
                    {
                        //if either profile is full then there could be a bound on the full profile opposite
                        sideSearch.Add( CopeSide.Top );
                        sideSearch.Add( CopeSide.Bot );
                    }
                    else
                    {
                        CopeSpan spanSearch = i == 0 ? span : ( span == CopeSpan.Top ? CopeSpan.Bot : CopeSpan.Top );
                        if ( spanSearch == CopeSpan.Top )
                        {
                            sideSearch.Add( Cope.ProfileSideToCopeSide( search, ProfileSide.Top ) );
                        }
                        if ( spanSearch == CopeSpan.Bot )
                        {
                            sideSearch.Add( Cope.ProfileSideToCopeSide( search, ProfileSide.Bot ) );
                        }
                    }

                    foreach ( CopeSide curCopeSide in sideSearch )
                    {
                        //get side parameters for current side
                        SideParameters curParameters = pieceView.Cope.GetSideParameters( curCopeSide );

                        //get bounds for current profile
                        Vector2[] bounds;
                        // Bounds are requested for the searched face from the side's parameters,
                        // and a side without bounds on that face is skipped.
                        if ( !curParameters.GetBounds( search, out bounds, true ) )
                            continue;

                        //take minimum for limit on face/span
                        if ( copeSide == CopeSide.Left )
                        {
                            limits.X = Math.Min( limits.X, bounds[ 0 ].X );
                        }
                        else if ( copeSide == CopeSide.Right )
                        {
                            // X limits use the same left/right rule as the first pass, so the
                            // smaller of both passes survives.
                            limits.X = Math.Min( limits.X, profileSize.X - bounds[ 1 ].X );
                        }
                    }
                }

                // Y limits apply only to Top and Bot spans; Full and Mid spans leave limits.Y at
                // MaxValue. Here index 0 searches the opposite span on the same cope side, while
                // later faces search the same span.
                if ( Cope.LeftRightSides.Contains( copeSide ) )
                {
                    //if other cut is the height cut
                    if ( span == CopeSpan.Top || span == CopeSpan.Bot )
                    {
                        for ( int i = 0; i < faceList.Count; i++ )
                        {
                            //setup search parameters
                            FaceType search = faceList[ i ];
                            CopeSpan spanSearch = i == 0 ? ( span == CopeSpan.Top ? CopeSpan.Bot : CopeSpan.Top ) : span;

                            //get side parameters for current side
                            ProfileParameters curParameters = pieceView.Cope.GetParametersForFace( copeSide, search, spanSearch );
                            if ( curParameters == null || curParameters.CopeParameters.Pattern.IsNoneCutPattern() )
                                continue;

                            //get bounds for current profile
                            Vector2[] bounds;
                            if ( !curParameters.GetBounds( out bounds, false ) )
                                continue;

                            //take minimum for limit on face/span
                            if ( span == CopeSpan.Top && spanSearch == CopeSpan.Bot )
                            {
                                // A searched Bot span limits Y by its bounds[0].Y directly, e.g.
                                // 120 caps Y at 120.
                                limits.Y = Math.Min( limits.Y, bounds[ 0 ].Y );
                            }
                            else if ( span == CopeSpan.Top && spanSearch == CopeSpan.Top )
                            {
                                // A searched Top span limits Y by its distance to the profile
                                // height, e.g. height 300 and bounds[1].Y of 220 give 80.
                                limits.Y = Math.Min( limits.Y, profileSize.Y - bounds[ 1 ].Y );
                            }
                            else if ( span == CopeSpan.Bot && spanSearch == CopeSpan.Top )
                            {
                                limits.Y = Math.Min( limits.Y, profileSize.Y - bounds[ 1 ].Y );
                            }
                            else if ( span == CopeSpan.Bot && spanSearch == CopeSpan.Bot )
                            {
                                limits.Y = Math.Min( limits.Y, bounds[ 0 ].Y );
                            }
                        }
                    }
                }
            }

            // X and Y are independent; either may still be MaxValue when nothing constrained it.
            return limits;
        }

        #endregion

        #region Hanging VShape
        //hanging v shape
        public static string IDHangingVShapeWF_I
        {
            // Each ID string here is the identifier passed to the CopePattern constructor in
            // BuildHangingVShape.
            get { return "HangingVShapeWebFront_I"; }
        }

        public static string IDHangingVShapeWF_U
        {
            get { return "HangingVShapeWebFront_U"; }
        }

        public static string IDHangingVShapeWF_M
        {
            get { return "HangingVShapeWebFront_M"; }
        }

        public static string IDHangingVShapeWF_B
        {
            get { return "HangingVShapeWebFront_B"; }
        }

        // Call the methods for building each of the structure the copes use below
        private void BuildHangingVShapeLibrary()
        {
            // Only the hanging V shape builder runs here; it needs the shared edge, profile-set
            // and side fields to be ready first.
            BuildHangingVShape();
        }

        private void BuildHangingVShape()
        {
            // Both web profiles share this single two-edge list, made of the left and right skew
            // lines.
            mHangingVShapeEdgePattern = new List< EdgePattern >();
            mHangingVShapeEdgePattern.Add( mEdgeLineSkewLeft );
            mHangingVShapeEdgePattern.Add( mEdgeLineSkewRight );

            //make profile defs
            mHangingVShapeWFProfileCutThrough = new ProfilePattern( FaceType.WebFront, CopeSpan.Full, true, mHangingVShapeEdgePattern );
            // The WebFront and WebRear profiles are both full span and cut through (third argument
            // true), so one cope is described on both web faces.
            mHangingVShapeWRProfileCutThrough = new ProfilePattern( FaceType.WebRear, CopeSpan.Full, true,  mHangingVShapeEdgePattern );
            // Define the cut pattern with the parameters set in the last method
            // to base the structure on

            // Define a new read only cut pattern so that the profile patterns match the copable space for the given side,
            // a read only attribute will mean that the selection of this cut will throw up a message box if the user tries
            // to do something to the pattern, e.g. edit it or simulate it
            CopePattern.Flags defaultPatternFlags = CopePattern.Flags.ReadOnly;

            //I
            mBuildCopePattern = new CopePattern( IDHangingVShapeWF_I, CutTypeFlags.HangingVShape,
                    mProfilesI, mSidesLeftRight, mCopingAxisWeb, defaultPatternFlags );

            // The I, U and M patterns also give both flanges a full-span, non-cut-through vertical
            // edge; the B pattern below adds none.
            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.TopFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );
            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.BotFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );

            // This must follow the flange profiles for the current pattern, because the helper
            // ends with AddPattern and the next pattern replaces mBuildCopePattern.
            AddHangingVShape();

            //U
            mBuildCopePattern = new CopePattern( IDHangingVShapeWF_U, CutTypeFlags.HangingVShape,
                    mProfilesU, mSidesLeftRight, mCopingAxisWeb, defaultPatternFlags );

            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.TopFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );
            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.BotFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );

            AddHangingVShape();

            //M
            mBuildCopePattern = new CopePattern( IDHangingVShapeWF_M, CutTypeFlags.HangingVShape,
                    mProfilesM, mSidesLeftRight, mCopingAxisWeb, defaultPatternFlags );

            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.TopFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );
            mBuildCopePattern.AddProfilePattern( new ProfilePattern( FaceType.BotFlange, CopeSpan.Full,
                    false, mEdgeLineVerticalDown ) );

            AddHangingVShape();

            //B
            mBuildCopePattern = new CopePattern( IDHangingVShapeWF_B, CutTypeFlags.HangingVShape,
                    mProfilesB, mSidesLeftRight, mCopingAxisWeb, defaultPatternFlags );

            AddHangingVShape();
        }

        private void AddHangingVShape()
        {
            // The same two web profile instances are added to all four hanging V shape patterns.
            mBuildCopePattern.AddProfilePattern( mHangingVShapeWFProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mHangingVShapeWRProfileCutThrough );

            // This declares edge components w0, h0, w1 and h1, each defined by an expression
            // string; the leading minus in the w0 expression negates its source value.
            mBuildCopePattern.AddEdgeComponents( new string[]
            {
                "w0=-wf0.x",
                "h0=wf0.y",
                "w1=wf1.x",
                "h1=wf1.y"
            } );

            // The first four span variable names map in order onto w0, h0, w1 and h1. The get and
            // set delegates assume the same index-to-component pairing, so the orders must change
            // together.
            mBuildCopePattern.MapVariable( SpanVariableNames[ 0 ], 0.5, "w0", 0, false );
            mBuildCopePattern.MapVariable( SpanVariableNames[ 1 ], 0.5, "h0", 0, false );
            mBuildCopePattern.MapVariable( SpanVariableNames[ 2 ], 0.5, "w1", 0, false );
            mBuildCopePattern.MapVariable( SpanVariableNames[ 3 ], 0.5, "h1", 0, false );

            // The get and set delegates below keep the variables and the edge components in step.
            mBuildCopePattern.AddDelegateGetAndSet( new DelegateVariableGet( DelegateGet_HangingVShape ),
                    new DelegateVariableSet( DelegateSet_HangingVShape ) );
            
            // The match delegate takes a name indicating that coping axis edges must cut through;
            // null is passed as the second argument.
            mBuildCopePattern.AddDelegateMatch( new DelegateCopeMatch( DelegateMatch_CopingAxisEdgesMustCutThrough ) , null);
            AddPattern( mBuildCopePattern );
        }

        public void DelegateSet_HangingVShape( CopeVariable var )
        {
            // All four co-variables are fetched by span name so that every component can be
            // rewritten at once.
            CopeVariable w, h, length, height;

            var.GetCoVariable( SpanVariableNames[ 0 ], out w );
            var.GetCoVariable( SpanVariableNames[ 1 ], out h );
            var.GetCoVariable( SpanVariableNames[ 2 ], out length );
            var.GetCoVariable( SpanVariableNames[ 3 ], out height );

            // Each component is written from its mapped co-variable, whichever variable triggered
            // the call, so all four always reflect the current variable values.
            var.EdgeComponents["w0"].SetComponentValue( w.Value );
            var.EdgeComponents["h0"].SetComponentValue( h.Value );
            var.EdgeComponents["w1"].SetComponentValue( length.Value );
            var.EdgeComponents["h1"].SetComponentValue( height.Value );
        }

        public void DelegateGet_HangingVShape( CopeVariable var )
        {
            // Only the component that matches the requested variable is read; any other name
            // leaves the variable untouched.
            if( var.NameIs( SpanVariableNames[ 0 ] ) )
            {
                double componentValue;
                var.EdgeComponents["w0"].GetComponentValue( out componentValue );
                var.SetValue( componentValue );
            }
            else if( var.NameIs( SpanVariableNames[ 1 ] ) )
            {
                double componentValue;
                var.EdgeComponents["h0"].GetComponentValue( out componentValue );
                var.SetValue( componentValue );
            }
            else if( var.NameIs( SpanVariableNames[ 2 ] ) )
            {
                double componentValue;
                var.EdgeComponents["w1"].GetComponentValue( out componentValue );
                var.SetValue( componentValue );
            }
            else if( var.NameIs( SpanVariableNames[ 3 ] ) )
            {
                double componentValue;
                var.EdgeComponents["h1"].GetComponentValue( out componentValue );
                var.SetValue( componentValue );
            }
        }
        #endregion

        //rounded corner
        #region Rounded Corner
        public static string IDRoundedCorner_BFTop_I
        {
            // Each rounded corner ID is passed to its CopePattern constructor in
            // Build_RoundedCorners.
            get { return "RoundedCornerBotFlangeTop_I"; }
        }

        public static string IDRoundedCorner_BFBot_I
        {
            get { return "RoundedCornerBotFlangeBot_I"; }
        }

        public static string IDRoundedCorner_TFTop_I
        {
            get { return "RoundedCornerTopFlangeTop_I"; }
        }

        public static string IDRoundedCorner_TFBot_I
        {
            get { return "RoundedCornerTopFlangeBot_I"; }
        }

        public static string IDRoundedCorner_TFTop_U
        {
            get { return "RoundedCornerTopFlangeTop_U"; }
        }

        public static string IDRoundedCorner_BFBot_U
        {
            get { return "RoundedCornerBotFlangeBot_U"; }
        }

        public static string IDRoundedCorner_BFBot_L
        {
            get { return "RoundedCornerBotFlangeBot_L"; }
        }

        public static string IDRoundedCorner_WFTop_L
        {
            get { return "RoundedCornerWebFrontTop_L"; }
        }

        public static string IDRoundedCorner_BFTop_T
        {
            get { return "RoundedCornerBotFlangeTop_T"; }
        }

        public static string IDRoundedCorner_BFBot_T
        {
            get { return "RoundedCornerBotFlangeBot_T"; }
        }

        public static string IDRoundedCorner_WFBot_T
        {
            get { return "RoundedCornerWebFrontBot_T"; }
        }

        public static string IDRoundedCorner_WFTop_B
        {
            get { return "RoundedCornerWebFrontTop_B"; }
        }

        public static string IDRoundedCorner_WFBot_B
        {
            get { return "RoundedCornerWebFrontBot_B"; }
        }

        public static string RoundedCornerComponentRadius
        {
            // This name is used in the edge component expression, the variable mapping and both
            // delegates, so all four share the same key.
            get { return "cornerRadius"; }
        }

        private void BuildRoundedCornerComponents()
        {
            // Top-span profiles use the top-left quadrant arc list, and bottom-span profiles use
            // the bottom-left arc list.
            mRoundedCornerTopPattern = new List< EdgePattern >();
            mRoundedCornerTopPattern.Add( mArcEdgeTLQuadrantACW );

            mRoundedCornerBotPattern = new List< EdgePattern >();
            mRoundedCornerBotPattern.Add( mArcEdgeBLQuadrantACW );

            //make profile defs
            mRoundedCornerBFTopProfile = new ProfilePattern( FaceType.BotFlange, CopeSpan.Top, false, mRoundedCornerTopPattern );
            mRoundedCornerBFBotProfile = new ProfilePattern( FaceType.BotFlange, CopeSpan.Bot, false, mRoundedCornerBotPattern );
            mRoundedCornerTFTopProfile = new ProfilePattern( FaceType.TopFlange, CopeSpan.Top, false, mRoundedCornerTopPattern );
            mRoundedCornerTFBotProfile = new ProfilePattern( FaceType.TopFlange, CopeSpan.Bot, false, mRoundedCornerBotPattern );

            // The cut-through variants are paired across opposite faces by the L, T and B
            // patterns.
            mRoundedCornerBFTopProfileCutThrough = new ProfilePattern( FaceType.BotFlange, CopeSpan.Top, true, mRoundedCornerTopPattern );
            mRoundedCornerBFBotProfileCutThrough = new ProfilePattern( FaceType.BotFlange, CopeSpan.Bot, true, mRoundedCornerBotPattern );
            mRoundedCornerTFTopProfileCutThrough = new ProfilePattern( FaceType.TopFlange, CopeSpan.Top, true, mRoundedCornerTopPattern );
            mRoundedCornerTFBotProfileCutThrough = new ProfilePattern( FaceType.TopFlange, CopeSpan.Bot, true, mRoundedCornerBotPattern );

            mRoundedCornerWFTopProfile = new ProfilePattern( FaceType.WebFront, CopeSpan.Top, false, mRoundedCornerTopPattern );
            mRoundedCornerWFBotProfile = new ProfilePattern( FaceType.WebFront, CopeSpan.Bot, false, mRoundedCornerBotPattern );
            mRoundedCornerWRTopProfile = new ProfilePattern( FaceType.WebRear, CopeSpan.Top, false, mRoundedCornerTopPattern );
            mRoundedCornerWRBotProfile = new ProfilePattern( FaceType.WebRear, CopeSpan.Bot, false, mRoundedCornerBotPattern );

            mRoundedCornerWFTopProfileCutThrough = new ProfilePattern( FaceType.WebFront, CopeSpan.Top, true, mRoundedCornerTopPattern );
            mRoundedCornerWFBotProfileCutThrough = new ProfilePattern( FaceType.WebFront, CopeSpan.Bot, true, mRoundedCornerBotPattern );
            mRoundedCornerWRTopProfileCutThrough = new ProfilePattern( FaceType.WebRear, CopeSpan.Top, true, mRoundedCornerTopPattern );
            mRoundedCornerWRBotProfileCutThrough = new ProfilePattern( FaceType.WebRear, CopeSpan.Bot, true, mRoundedCornerBotPattern );
        }

        // Call the methods for building each of the structure the copes use below
        private void BuildRoundedCornerLibrary()
        {
            // This relies on the profile fields created by BuildRoundedCornerComponents, so that
            // method has to run first.
            Build_RoundedCorners();
        }

        private void Build_RoundedCorners()
        {
            //I
            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFTop_I, CutTypeFlags.CornerRounded,
                    mProfilesI, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFTopProfile );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFBot_I, CutTypeFlags.CornerRounded,
                    mProfilesI, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFBotProfile );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_TFTop_I, CutTypeFlags.CornerRounded,
                    mProfilesI, mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFTopProfile );
            AddRoundedCorner( "tf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_TFBot_I, CutTypeFlags.CornerRounded,
                    mProfilesI, mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFBotProfile );
            AddRoundedCorner( "tf0.radius" );

            //U
            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFBot_U, CutTypeFlags.CornerRounded,
                    mProfilesU, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFBotProfile );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_TFTop_U, CutTypeFlags.CornerRounded,
                    mProfilesU, mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFTopProfile );
            AddRoundedCorner( "tf0.radius" );

            //L
            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFBot_L, CutTypeFlags.CornerRounded,
                    mProfilesL, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None );
            // The L and T patterns pair cut-through profiles on the two flanges with opposite
            // spans, e.g. BotFlange Bot with TopFlange Top, so the arc spans both profiles.
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFBotProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFTopProfileCutThrough );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_WFTop_L, CutTypeFlags.CornerRounded,
                    mProfilesL, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None );
            // Web patterns pair WebFront and WebRear with opposite spans in the same way, and
            // their radius comes from the web component expression.
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWFTopProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWRBotProfileCutThrough );
            AddRoundedCorner( "wf0.radius" );

            //T
            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFTop_T, CutTypeFlags.CornerRounded,
                    mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFTopProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFBotProfileCutThrough );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_BFBot_T, CutTypeFlags.CornerRounded,
                    mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerBFBotProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerTFTopProfileCutThrough );
            AddRoundedCorner( "bf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_WFBot_T, CutTypeFlags.CornerRounded,
                    mProfilesT, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWFBotProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWRTopProfileCutThrough );
            AddRoundedCorner( "wf0.radius" );

            //B
            mBuildCopePattern = new CopePattern( IDRoundedCorner_WFTop_B, CutTypeFlags.CornerRounded,
                    mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWFTopProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWRBotProfileCutThrough );
            AddRoundedCorner( "wf0.radius" );

            mBuildCopePattern = new CopePattern( IDRoundedCorner_WFBot_B, CutTypeFlags.CornerRounded,
                    mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWFBotProfileCutThrough );
            mBuildCopePattern.AddProfilePattern( mRoundedCornerWRTopProfileCutThrough );
            AddRoundedCorner( "wf0.radius" );
        }

        private void AddRoundedCorner( string edgeComponent )
        {
            // The single-name array is the component list passed to MapVariable for the radius
            // variable.
            string[] componentNames = new string[] { RoundedCornerComponentRadius };

            // This yields one expression, e.g. "cornerRadius=bf0.radius", which binds the shared
            // radius component to the given edge component.
            mBuildCopePattern.AddEdgeComponents( RoundedCornerComponentRadius + "=" + edgeComponent );
            // The first radius variable is mapped onto that component, with mDefaultNotchRadius as
            // the value passed with it.
            mBuildCopePattern.MapVariable( RadiusVariableNames[ 0 ], mDefaultNotchRadius, componentNames, 0, false );
            mBuildCopePattern.AddDelegateGetAndSet( new DelegateVariableGet( DelegateGet_RoundedCorner ), new DelegateVariableSet( DelegateSet_RoundedCorner ) );
            // The bounds delegate caps the radius using the other cut sides and internal plates.
            mBuildCopePattern.AddDelegateVariableBounds( new DelegateVariableBounds( DelegateBounds_RoundedCorner ) );

            // Registration happens last, so every pattern has its component, mapping and delegates
            // in place before it is added.
            AddPattern( mBuildCopePattern );
        }

        public void DelegateSet_RoundedCorner( CopeVariable var )
        {
            //set there si zero difference between variables and components in notch pattern so no
            //need to do anything to set except map common value to component
            if( var.NameIs( RadiusVariableNames[ 0 ] ) )
            {
                // The variable value is copied to the radius component as is, with no scaling or
                // offset.
                var.EdgeComponents[ RoundedCornerComponentRadius ].SetComponentValue( var.Value );
            }
        }

        public void DelegateGet_RoundedCorner( CopeVariable var )
        {
            if( var.NameIs( RadiusVariableNames[ 0 ] ) )
            {
                double componentValue;
                var.EdgeComponents[ RoundedCornerComponentRadius ].GetComponentValue( out componentValue );
                var.SetValue( componentValue );
            }
        }
        #endregion

        private bool DelegateBounds_RoundedCorner( CopeVariable var, ref double min, ref double max )
        {
            // The method returns false, with min and max both 0, for any variable other than the
            // radius.
            bool calculated = false;

            // if inlined the stretches next to the corner would make
            // sure the corner never gets to a radius of 0 or negative
            Vector2 limits = GetLimitsDefinedByOtherCopeSidesForVariableBounds( var );

            // min is never raised from 0, so the lower bound is always zero.
            min = max = 0;
            if( var.NameIs( RadiusVariableNames[ 0 ] ) )
            {
                double internalLimitMin, internalLimitMax;
                GetInternalPlateLimitsForVariableBounds( var, out internalLimitMin, out internalLimitMax );

                if( var.NameIs( RadiusVariableNames[ 0 ] ) )
                {
                    //maximum bound for both x and y variables
                    max = Math.Min( limits.X, limits.Y );
                    max = Math.Min(internalLimitMax, max);

                    //min is zero
                    calculated = true;
                }
            }

            return calculated;
        }

        #region Double chamfer pattern
        public static string IDBevelledDoubleChamferBotFlangeTop_Full_I
        {
            // This is the identifier string for the bevelled double chamfer pattern on the bottom
            // flange, top span, full profile.
            get { return "BevelledDoubleChamferBotFlangeTop_Full_I"; }
        }
        #endregion

        #region Bull nose pattern
        #region declarations
        public static string BullNoseComponentArcAngleStart
        {
            // These strings are the edge component names for the bull nose pattern's arc, sizes,
            // bevels and inner plate values.
            get { return "bullArcS"; }
        }

        public static string BullNoseComponentArcAngleEnd
        {
            get { return "bullArcE"; }
        }

        public static string BullNoseComponentArcRadius
        {
            get { return "bullRadius"; }
        }

        public static string BullNoseComponentCentreY
        {
            get { return "bullCentreY"; }
        }

        public static string BullNoseComponentTopWidth
        {
            get { return "bullTopWidth"; }
        }

        public static string BullNoseComponentTopHeight
        {
            get { return "bullTopHeight"; }
        }

        public static string BullNoseComponentMidHeight
        {
            get { return "bullMidHeight"; }
        }

        public static string BullNoseComponentBotWidth
        {
            get { return "bullBotWidth"; }
        }

        public static string BullNoseComponentBotHeight
        {
            get { return "bullBotHeight"; }
        }

        public static string BullNoseComponentBevelAngle1
        {
            get { return "bullBevelAngle1"; }
        }

        public static string BullNoseComponentBevelAngle2
        {
            get { return "bullBevelAngle2"; }
        }

        public static string BullNoseComponentBevelAngle3
        {
            get { return "bullBevelAngle3"; }
        }

        public static string BullNoseComponentBevelDepth1
        {
            get { return "bullBevelDepth1"; }
        }

        public static string BullNoseComponentBevelDepth2
        {
            get { return "bullBevelDepth2"; }
        }

        public static string BullNoseComponentBevelDepth3
        {
            get { return "bullBevelDepth3"; }
        }

        public static string BullNoseComponentInnerPlateTopWidth
        {
            get { return "bullInnerPlayerTopWidth"; }
        }

        public static string BullNoseComponentInnerPlateTopHeight
        {
            get { return "bullInnerPlayerTopHeight"; }
        }

        public static string BullNoseComponentInnerPlateMidHeight
        {
            get { return "bullInnerPlayerMidHeight"; }
        }

        public static string BullNoseComponentInnerPlateBotWidth
        {
            get { return "bullInnerPlayerBotWidth"; }
        }

        public static string BullNoseComponentInnerPlateBotHeight
        {
            get { return "bullInnerPlayerBotHeight"; }
        }
        #endregion
        #endregion

    }
}
