using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Properties;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region FIELDS

        #region Private Fields
#if CAM_REPEATED_MEMBERS // repeats of the fields of CopeLibrary.cs: that copy is built
        private EdgePattern mEdgeLineVerticalDown;
        private EdgePattern mEdgeLineSkewLeft;
        private EdgePattern mEdgeLineSkewRight;
        private List<FaceType> mCopingAxisFlanges;
        private List<FaceType> mCopingAxisWeb;
        private CopePattern mBuildCopePattern;
        private List<EdgePattern> mNotchChamferedTopEdgePattern;
        private List<EdgePattern> mNotchChamferedBotEdgePattern;
        private ProfilePattern mNotchChamferedBFTopProfile;
        private ProfilePattern mNotchChamferedBFBotProfile;
        private ProfilePattern mNotchChamferedTFTopProfile;
        private ProfilePattern mNotchChamferedTFBotProfile;
        private ProfilePattern mNotchChamferedBFTopProfileCutThrough;
        private ProfilePattern mNotchChamferedBFBotProfileCutThrough;
        private ProfilePattern mNotchChamferedTFTopProfileCutThrough;
        private ProfilePattern mNotchChamferedTFBotProfileCutThrough;
        private ProfilePattern mNotchChamferedWFTopProfile;
        private ProfilePattern mNotchChamferedWFBotProfile;
        private ProfilePattern mNotchChamferedWRTopProfile;
        private ProfilePattern mNotchChamferedWRBotProfile;
        private ProfilePattern mNotchChamferedWFTopProfileCutThrough;
        private ProfilePattern mNotchChamferedWFBotProfileCutThrough;
        private ProfilePattern mNotchChamferedWRTopProfileCutThrough;
        private ProfilePattern mNotchChamferedWRBotProfileCutThrough;
        private NotchChamferedComponents mNotchChamferedBFTopComponents;
        private NotchChamferedComponents mNotchChamferedBFBotComponents;
        private NotchChamferedComponents mNotchChamferedTFTopComponents;
        private NotchChamferedComponents mNotchChamferedTFBotComponents;
        private NotchChamferedComponents mNotchChamferedWFTopComponents;
        private NotchChamferedComponents mNotchChamferedWFBotComponents;
        private NotchChamferedComponents mNotchChamferedWRTopComponents;
        private NotchChamferedComponents mNotchChamferedWRBotComponents;
        private double mDefaultNotchSize;
        private CopeSide mSidesLeftRight;
        private DSTVShapeType mProfilesB;
        private DSTVShapeType mProfilesI;
        private DSTVShapeType mProfilesU;
        private DSTVShapeType mProfilesL;
        private DSTVShapeType mProfilesUL;
#endif
        #endregion
        #endregion

        #region PROPERTIES
        #region Static Public Properties
#if CAM_REPEATED_MEMBERS // the built copies: CopeLibrary.DoubleChamferAndCentreNotch.cs (the same IDs), CopeLibrary.SquareNotches.cs (NotchComponentWidth/Height "notchWidth"/"notchHeight", not "Notch_W"/"Notch_H" as here) and CopeLibrary.VariableNamesAndMidRatholeNotches.cs (SpanVariableNames "a" to "n", not the three standard span settings as here)
        // SHARED
        public static string[] SpanVariableNames = new[]
                                                       {
                                                           Settings.Default.NameStandardSpanV1,
                                                           Settings.Default.NameStandardSpanV2,
                                                           Settings.Default.NameStandardSpanV3
                                                       };

        // B
        public static String IDNotchChamferedWebFrontTop_B
        {
            get { return "NotchChamferedWebFrontTop_B"; }
        }

        public static String IDNotchChamferedWebFrontBot_B
        {
            get { return "NotchChamferedWebFrontBot_B"; }
        }
        // I
        public static String IDNotchChamferedWebFrontTop_I
        {
            get { return "NotchChamferedWebFrontTop_I"; }
        }

        public static String IDNotchChamferedWebFrontBot_I
        {
            get { return "NotchChamferedWebFrontBot_I"; }
        }

        public static String IDNotchChamferedBotFlangeTop_Full_I
        {
            get { return "NotchChamferedBotFlangeTop_Full_I"; }
        }

        public static String IDNotchChamferedBotFlangeBot_Full_I
        {
            get { return "NotchChamferedBotFlangeBot_Full_I"; }
        }

        public static String IDNotchChamferedBotFlangeOnlyTop_I
        {
            get { return "NotchChamferedBotFlangeOnlyTop_I"; }
        }


        public static String IDNotchChamferedBotFlangeOnlyBot_I
        {
            get { return "NotchChamferedBotFlangeOnlyBot_I"; }
        }


        public static String IDNotchChamferedTopFlangeOnlyTop_I
        {
            get { return "NotchChamferedTopFlangeOnlyTop_I"; }
        }


        public static String IDNotchChamferedTopFlangeOnlyBot_I
        {
            get { return "NotchChamferedTopFlangeOnlyBot_I"; }
        }

        // U
        public static String IDNotchChamferedWebFrontTop_U
        {
            get { return "NotchChamferedWebFrontTop_U"; }
        }

        public static String IDNotchChamferedWebFrontBot_U
        {
            get { return "NotchChamferedWebFrontBot_U"; }
        }

        public static String IDNotchChamferedBotFlangeOnlyBot_U
        {
            get { return "NotchChamferedBotFlangeOnlyBot_U"; }
        }

        public static String IDNotchChamferedTopFlangeOnlyTop_U
        {
            get { return "NotchChamferedTopFlangeOnlyTop_U"; }
        }

        // L
        public static String IDNotchChamferedWebFrontBot_L
        {
            get { return "NotchChamferedWebFrontBot_L"; }
        }

        public static String IDNotchChamferedWebFrontOnlyTop_L
        {
            get { return "NotchChamferedWebFrontOnlyTop_L"; }
        }

        public static String IDNotchChamferedTopFlangeOnlyTop_L
        {
            get { return "NotchChamferedTopFlangeOnlyTop_L"; }
        }
        // UL
        public static String IDNotchChamferedBotFlangeTop_Full_UL
        {
            get { return "NotchChamferedBotFlangeTop_Full_UL"; }
        }

        public static String NotchComponentWidth
        {
            get { return "Notch_W"; }
        }

        public static String NotchComponentHeight
        {
            get { return "Notch_H"; }
        }

#endif
        // T
        public static String IDNotchChamferedWebFrontTop_T
        {
            get { return "NotchChamferedWebFrontTop_T"; }
        }

        public static String IDNotchChamferedWebFrontBot_T
        {
            get { return "NotchChamferedWebFrontBot_T"; }
        }
       
        public static String IDNotchChamferedBotFlangeTop_Full_T
        {
            get { return "NotchChamferedBotFlangeTop_Full_T"; }
        }

        public static String IDNotchChamferedBotFlangeBot_Full_T
        {
            get { return "NotchChamferedBotFlangeBot_Full_T"; }        
        }

        public static String IDNotchChamferedBotFlangeTop_Partial_T
        {
            get { return "NotchChamferedBotFlangeTop_Partial_T"; }
        }

        public static String IDNotchChamferedBotFlangeBot_Partial_T
        {
            get { return "NotchChamferedBotFlangeBot_Partial_T"; }
        }

        public static String IDNotchChamferedBotFlangeOnlyTop_T
        {
            get { return "NotchChamferedBotFlangeOnlyTop_T"; }
        }

        public static String IDNotchChamferedBotFlangeOnlyBot_T
        {
            get {return "NotchChamferedBotFlangeOnlyBot_T";}
        }
    
        // M
        public static String IDNotchChamferedBotFlangeTop_Full_M
        {
            get { return "NotchChamferedBotFlangeTop_Full_M"; }
        }

        public static String IDNotchChamferedBotFlangeBot_Full_M
        {
            get { return "NotchChamferedBotFlangeBot_Full_M"; }
        }

        public static String IDNotchChamferedWebFrontTop_Full_M
        {
            get { return "NotchChamferedWebFrontTop_Full_M"; }
        }

        public static String IDNotchChamferedWebFrontBot_Full_M
        {
            get { return "NotchChamferedWebFrontBot_Full_M"; }
        }

        public static String IDNotchChamferedBotFlangeTop_Partial_M
        {
            get { return "NotchChamferedBotFlangeTop_Partial_M"; }
        }

        public static String IDNotchChamferedBotFlangeBot_Partial_M
        {
            get { return "NotchChamferedBotFlangeBot_Partial_M"; }
        }

        public static String IDNotchChamferedTopFlangeTop_Partial_M 
        {
            get { return "NotchChamferedTopFlangeTop_Partial_M"; }
        }

        public static String IDNotchChamferedTopFlangeBot_Partial_M
        {
            get { return "NotchChamferedTopFlangeBot_Partial_M"; }
        }

        #endregion
        #endregion

        #region METHODS

        #region Private Methods
        /// <summary>
        /// Builds the shared edge lists, component expressions and profile patterns that every
        /// Build_ChamferedNotch_* method reads. It must run before
        /// BuildNotchChamferedCornerLibrary, or those methods would pass null profiles and
        /// components. It also needs mEdgeLineSkewLeft and mEdgeLineSkewRight set first, because
        /// their current values are captured into the lists here.
        /// </summary>
        private void BuildNotchChamferedCornerComponents()
        {
            // Every Top-span profile below shares this one list instance, and every Bot-span
            // profile shares the list on the next line. A change to either list reaches all the
            // profiles that use it. Top spans always take the left skew and Bot spans the right
            // skew.
            this.mNotchChamferedTopEdgePattern = new List<EdgePattern>() { this.mEdgeLineSkewLeft };
            this.mNotchChamferedBotEdgePattern = new List<EdgePattern>() { this.mEdgeLineSkewRight };

            // Top variants negate the x expression and Bot variants keep it positive, so the two
            // chamfers of a face mirror each other. The y expression is the same for both spans of
            // a face.
            this.mNotchChamferedBFTopComponents = new NotchChamferedComponents("-bf0.x", "bf0.y");
            this.mNotchChamferedBFBotComponents = new NotchChamferedComponents("bf0.x", "bf0.y");
            this.mNotchChamferedTFTopComponents = new NotchChamferedComponents("-tf0.x", "tf0.y");
            this.mNotchChamferedTFBotComponents = new NotchChamferedComponents("tf0.x", "tf0.y");
            this.mNotchChamferedWFTopComponents = new NotchChamferedComponents("-wf0.x", "wf0.y");
            this.mNotchChamferedWFBotComponents = new NotchChamferedComponents("wf0.x", "wf0.y");
            this.mNotchChamferedWRTopComponents = new NotchChamferedComponents("-wr0.x", "wr0.y");
            this.mNotchChamferedWRBotComponents = new NotchChamferedComponents("wr0.x", "wr0.y");

            // B, I, T, L
            this.mNotchChamferedBFTopProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, false, this.mNotchChamferedTopEdgePattern);
            // These non-cut-through flange profiles serve the single-flange patterns, which cope
            // only one face.
            this.mNotchChamferedBFBotProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, false, this.mNotchChamferedBotEdgePattern);
            this.mNotchChamferedTFTopProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, false, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedTFBotProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, false, this.mNotchChamferedBotEdgePattern);
                         
            // I, U, M, T
            this.mNotchChamferedBFTopProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, true, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedBFBotProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, true, this.mNotchChamferedBotEdgePattern);
            this.mNotchChamferedTFTopProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, true, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedTFBotProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, true, this.mNotchChamferedBotEdgePattern);            

            // B, I, M, L
            this.mNotchChamferedWFTopProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Top, false, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedWFBotProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, false, this.mNotchChamferedBotEdgePattern);
            this.mNotchChamferedWRTopProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Top, false, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedWRBotProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, false, this.mNotchChamferedBotEdgePattern);
            
            // I, U, M            
            this.mNotchChamferedWFTopProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Top, true, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedWFBotProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, true, this.mNotchChamferedBotEdgePattern);
            this.mNotchChamferedWRTopProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Top, true, this.mNotchChamferedTopEdgePattern);
            this.mNotchChamferedWRBotProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, true, this.mNotchChamferedBotEdgePattern);
        }

        /// <summary>
        /// Registers all chamfered-notch patterns through AddChamferedNotch.
        /// Build_ChamferedNotch_Shared runs first, and the patterns are registered in the order
        /// these calls are made.
        /// </summary>
        private void BuildNotchChamferedCornerLibrary()
        {
            this.Build_ChamferedNotch_Shared();

            this.Build_ChamferedNotch_B();

            this.Build_ChamferedNotch_U();

            this.Build_ChamferedNotch_L();

            this.Build_ChamferedNotch_I();

            this.Build_ChamferedNotch_T();

            this.Build_ChamferedNotch_M();
        }

        #region DELEGATES

        // Required Delegates

        private Boolean Delegate_ChamferedNotchVariableBounds(CopeVariable var, ref Double min, ref Double max)
        {
            Boolean setMinMax = false;

            CopeVariable standardSpanV1, standardSpanV2, standardSpanV3;
            var pieceView = var.Cope.PieceView;

            var.GetCoVariable(SpanVariableNames[0], out standardSpanV1);
            var.GetCoVariable(SpanVariableNames[1], out standardSpanV2);
            var.GetCoVariable(SpanVariableNames[2], out standardSpanV3);

            // X limits span V1 and Y limits span V2. Span V3 is not limited by the other cope
            // sides.
            Vector2 npLimit = this.GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

            if (var.NameIs(SpanVariableNames[0]))
            {
                setMinMax = true;
                // The notch width can never exceed the piece length. For example, a length of 300
                // with npLimit.X of 120 gives a max of 120.
                max = Math.Min(pieceView.PieceLength, npLimit.X);
            }
            else
            {
                Double min2, max2;
                // Spans V2 and V3 both take their min from the internal plate limits. Span V1 does
                // not call this method.
                this.GetInternalPlateLimitsForVariableBounds(var, out min2, out max2);
                if (var.NameIs(SpanVariableNames[1]))
                {
                    setMinMax = true;
                    min = min2;
                    // For example, max2 of 200 with npLimit.Y of 150 gives a max of 150.
                    max = Math.Min(max2, npLimit.Y);
                }
                else if (var.NameIs(SpanVariableNames[2]))
                {
                    setMinMax = true;
                    min = min2;
                    max = max2;
                }
            }
            return setMinMax;
        }

        /// <summary>
        /// Copies span V1 into the Notch_W component and span V2 into Notch_H. Span V3 is not
        /// written to any component. Both component names must already exist in var.EdgeComponents
        /// for the indexer to find them.
        /// </summary>
        public void DelegateSet_ChamferedNotch(CopeVariable var)
        {
            CopeVariable standardSpanV1, standardSpanV2, standardSpanV3;

            var.GetCoVariable(SpanVariableNames[0], out standardSpanV1);
            var.GetCoVariable(SpanVariableNames[1], out standardSpanV2);
            var.GetCoVariable(SpanVariableNames[2], out standardSpanV3);

            var.EdgeComponents[NotchComponentWidth].SetComponentValue(standardSpanV1.Value);
            var.EdgeComponents[NotchComponentHeight].SetComponentValue(standardSpanV2.Value);
        }

        /// <summary>
        /// The reverse of DelegateSet_ChamferedNotch: it reads Notch_W back into span V1 and
        /// Notch_H into span V2. For any other variable name it does nothing.
        /// </summary>
        public void DelegateGet_ChamferedNotch(CopeVariable var)
        {
            if (var.NameIs(SpanVariableNames[0]))
            {
                Double notchW;
                var.EdgeComponents[NotchComponentWidth].GetComponentValue(out notchW);
                var.SetValue(notchW);
            }
            else if (var.NameIs(SpanVariableNames[1]))
            {
                Double notchH;
                var.EdgeComponents[NotchComponentHeight].GetComponentValue(out notchH);
                var.SetValue(notchH);
            }
        }

        /// <summary>
        /// Finishes and registers whatever pattern mBuildCopePattern currently holds. Each caller
        /// must assign a new CopePattern first. Otherwise the variables, delegates and matches are
        /// added again to the pattern already registered.
        /// </summary>
        private void AddChamferedNotch(Double defaultSideOffsetY)
        {
            // The component names mapped here must stay the same as the keys used by the get and
            // set delegates, or the lookups will fail.
            string[] componentsSpanV1 = { NotchComponentWidth };
            string[] componentsSpanV2 = { NotchComponentHeight };

            this.mBuildCopePattern.MapVariable(SpanVariableNames[0], this.mDefaultNotchSize, componentsSpanV1, 0, false);
            // The height default is the default notch size plus the offset. For example, a size of
            // 10 with an offset of 0.5 gives a height of 10.5 and a width of 10.
            this.mBuildCopePattern.MapVariable(SpanVariableNames[1], this.mDefaultNotchSize + defaultSideOffsetY, componentsSpanV2, 0, false);

            this.mBuildCopePattern.AddDelegateVariableBounds(this.Delegate_ChamferedNotchVariableBounds);
            this.mBuildCopePattern.AddDelegateGetAndSet(this.DelegateGet_ChamferedNotch, this.DelegateSet_ChamferedNotch);

            // Every chamfered-notch pattern gets both of these match checks, in addition to any
            // face-specific check its builder added before this call.
            this.mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_ChamferedNotch);
            this.mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_AnyVertexMustSitOnLeftOrRightSideOfPiece);

            this.AddPattern(this.mBuildCopePattern);
        }

        /// <summary>
        /// Matches only when edges were extracted on at least one face. Zero faces fail this
        /// check.
        /// </summary>
        public Boolean DelegateMatch_ChamferedNotch(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            Boolean validPattern = extractedCopeEdges.Count > 0;

            return validPattern;
        }


        #endregion


        /// <summary>
        /// Pattern for the UL profile set, coped along the flange axis. Both web faces get
        /// full-depth vertical cuts, with a cut-through chamfer on the top flange Bot span and the
        /// bottom flange Top span.
        /// </summary>
        private void Build_ChamferedNotch_Shared()
        {
            // I, U
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeTop_Full_UL,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesUL,
                this.mSidesLeftRight,
                this.mCopingAxisFlanges);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));

            // I, U, M, T
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFTopProfileCutThrough);
            
            // The pattern takes its width and depth from the top flange Bot components, to match
            // the first chamfer profile added above.
            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedTFBotComponents.Width, this.mNotchChamferedTFBotComponents.Depth);
            // The parameters are two faces followed by an integer 0, the same shape every match
            // delegate in this file receives.
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, 
                new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, 0 });

            // Offset 0, so the default height equals the default width.
            this.AddChamferedNotch(0);
        }

        /// <summary>
        /// Two web-axis patterns for B profiles with no full-depth face cut. Each pairs a front
        /// chamfer with the opposite span on the rear.
        /// </summary>
        private void Build_ChamferedNotch_B()
        {
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontTop_B,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesB,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRBotProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFTopComponents.Width, this.mNotchChamferedWFTopComponents.Depth);
            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontBot_B,
                 CutTypeFlags.CornerNotchChamfered,
                 this.mProfilesB,
                 this.mSidesLeftRight,
                 this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRTopProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFBotComponents.Width, this.mNotchChamferedWFBotComponents.Depth);
            this.AddChamferedNotch(0);
        }

        private void Build_ChamferedNotch_I()
        {
            // I
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontTop_I,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesI,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRBotProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFTopComponents.Width, this.mNotchChamferedWFTopComponents.Depth);
            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontBot_I,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesI,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRTopProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFBotComponents.Width, this.mNotchChamferedWFBotComponents.Depth);
            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeTop_Full_I,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesI,
                this.mSidesLeftRight,
                this.mCopingAxisFlanges);

            // Full-depth flange patterns cut both web faces completely before the two flange
            // chamfers.
            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFBotProfileCutThrough);

            // Width and depth follow the bottom flange profile, which is listed first here, unlike
            // the Shared pattern.
            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedBFTopComponents.Width, this.mNotchChamferedBFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0.5);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeBot_Full_I,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesI,
                this.mSidesLeftRight,
                this.mCopingAxisFlanges);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFTopProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedBFBotComponents.Width, this.mNotchChamferedBFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0.5);

            // COPE SINGLE FLANGE SCENARIOS

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeOnlyTop_I,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesI,
                this.mSidesLeftRight,
                FaceType.BotFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFTopProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedBFTopComponents.Width, this.mNotchChamferedBFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeOnlyBot_I,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesI,
                this.mSidesLeftRight,
                FaceType.BotFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFBotProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedBFBotComponents.Width, this.mNotchChamferedBFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedTopFlangeOnlyTop_I,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesI,
                this.mSidesLeftRight,
                FaceType.TopFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFTopProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedTFTopComponents.Width, this.mNotchChamferedTFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedTopFlangeOnlyBot_I,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesI,
                this.mSidesLeftRight,
                FaceType.TopFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFBotProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedTFBotComponents.Width, this.mNotchChamferedTFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);
        }

        private void Build_ChamferedNotch_U()
        {
            // U
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontTop_U,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesU,
                this.mSidesLeftRight,
                mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRBotProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFTopComponents.Width, this.mNotchChamferedWFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontBot_U,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesU,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRTopProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFBotComponents.Width, this.mNotchChamferedWFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, 0 });

            this.AddChamferedNotch(0);

            // COPE SINGLE FLANGE SCENARIOS

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedTopFlangeOnlyTop_U,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesU,
                this.mSidesLeftRight,
                FaceType.TopFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFTopProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedTFTopComponents.Width, this.mNotchChamferedTFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedBotFlangeOnlyBot_U,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesU,
                this.mSidesLeftRight,
                FaceType.BotFlange);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFBotProfile);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedBFBotComponents.Width, this.mNotchChamferedBFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);
        }

        /// <summary>
        /// The first L pattern cuts both flanges through at full depth. The second has no
        /// full-depth cut and requires that the edge meets no inner plate face.
        /// </summary>
        private void Build_ChamferedNotch_L()
        {
            // L
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontBot_L,
                CutTypeFlags.CornerNotchChamferedFullDepth,
                this.mProfilesL,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));
            this.mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFBotProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRTopProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFBotComponents.Width, this.mNotchChamferedWFBotComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, 0 });

            this.AddChamferedNotch(0);

            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedWebFrontOnlyTop_L,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesL,
                this.mSidesLeftRight,
                this.mCopingAxisWeb);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedWRBotProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedWFTopComponents.Width, this.mNotchChamferedWFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, 0 });

            this.AddChamferedNotch(0);


            // SINGLE FLANGE SCENARIOS
            this.mBuildCopePattern = new CopePattern(
                IDNotchChamferedTopFlangeOnlyTop_L,
                CutTypeFlags.CornerNotchChamfered,
                this.mProfilesL,
                this.mSidesLeftRight,
                this.mCopingAxisFlanges);

            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedTFTopProfileCutThrough);
            this.mBuildCopePattern.AddProfilePattern(this.mNotchChamferedBFBotProfileCutThrough);

            this.mBuildCopePattern.AddEdgeComponents(this.mNotchChamferedTFTopComponents.Width, this.mNotchChamferedTFTopComponents.Depth);
            this.mBuildCopePattern.AddDelegateMatch(
                this.DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate,
                new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, 0 });

            this.AddChamferedNotch(0);
        }
        #endregion

        #endregion
    }
}
