/*
 * Keeps one shared catalogue of cope patterns, keyed by name, and answers lookups against it. The
 * private constructor fills the catalogue by calling BuildLibrary. Outside code reaches the single
 * instance through Impl, and the static helpers AllPatterns, Pattern and IsValidCopePatternID all
 * go through Impl, so none of them needs an instance passed in. The many private fields are
 * grouped building blocks: angle limits, line and arc edge shapes, face-type orderings, and
 * per-face profile and component sets for each notch and corner style. Two static helpers stand
 * alone: variable-name checking and an end-of-piece distance tolerance test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Controls;
using System.Windows.Forms;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Applications.Cam.Properties;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region members
        #region edge limits
        #region angle edge limits
        /// <summary>
        /// Four base angle limits. Like every reference field in this class without an initializer,
        /// each is null until something assigns it, so code reading it before BuildLibrary has set
        /// it would get null.
        /// </summary>
        private EdgeLimit mEdgeAngleLimit180;
        private EdgeLimit mEdgeAngleLimitPlus90;
        private EdgeLimit mEdgeAngleLimitMinus90;
        private EdgeLimit mEdgeAngleLimitZero;

        /// <summary>
        /// Min and Max variants sit beside three of the four base angles (plus 90, minus 90 and
        /// zero); the 180 limit has no such pair here.
        /// </summary>
        private EdgeLimit mEdgeAngleLimitPlus90Min;
        private EdgeLimit mEdgeAngleLimitPlus90Max;
        private EdgeLimit mEdgeAngleLimitMinus90Min;
        private EdgeLimit mEdgeAngleLimitMinus90Max;
        private EdgeLimit mEdgeAngleLimitZeroMin;
        private EdgeLimit mEdgeAngleLimitZeroMax;
        #endregion

        #region lines
        /// <summary>
        /// Straight-line edge shapes: one matching any direction, plus vertical, horizontal and
        /// skew variants, each in two opposite senses.
        /// </summary>
        private EdgePattern mEdgeLineAny;
        private EdgePattern mEdgeLineVerticalDown;
        private EdgePattern mEdgeLineVerticalUp;
        private EdgePattern mEdgeLineHorizLeft;
        private EdgePattern mEdgeLineHorizRight;
        private EdgePattern mEdgeLineSkewLeft;
        private EdgePattern mEdgeLineSkewRight;
        #endregion

        #region arcs
        /// <summary>
        /// Arc limits come in a regular grid: four quadrants (BL, BR, TL, TR) times two senses (CW,
        /// ACW), each with a plain and a Rathole form, followed by four halves (L, R, T, B) per
        /// sense.
        /// </summary>
        private EdgeLimit mArcEdgeLimitBLQuadrantCW;
        private EdgeLimit mArcEdgeLimitBRQuadrantCW;
        private EdgeLimit mArcEdgeLimitTLQuadrantCW;
        private EdgeLimit mArcEdgeLimitTRQuadrantCW;

        /// <summary>
        /// The Rathole quadrant limits mirror the plain CW quadrant set above one for one, so
        /// adding a quadrant to one set means adding it to the other as well.
        /// </summary>
        private EdgeLimit mArcEdgeLimitBLQuadrantCWRathole;
        private EdgeLimit mArcEdgeLimitBRQuadrantCWRathole;
        private EdgeLimit mArcEdgeLimitTLQuadrantCWRathole;
        private EdgeLimit mArcEdgeLimitTRQuadrantCWRathole;

        private EdgeLimit mArcEdgeLimitBLQuadrantACW;
        private EdgeLimit mArcEdgeLimitBRQuadrantACW;
        private EdgeLimit mArcEdgeLimitTLQuadrantACW;
        private EdgeLimit mArcEdgeLimitTRQuadrantACW;

        private EdgeLimit mArcEdgeLimitBLQuadrantACWRathole;
        private EdgeLimit mArcEdgeLimitBRQuadrantACWRathole;
        private EdgeLimit mArcEdgeLimitTLQuadrantACWRathole;
        private EdgeLimit mArcEdgeLimitTRQuadrantACWRathole;

        /// <summary>
        /// Half-arc limits are named by side (L, R, T, B) rather than by quadrant.
        /// </summary>
        private EdgeLimit mArcEdgeLimitLHalfCW;
        private EdgeLimit mArcEdgeLimitRHalfCW;
        private EdgeLimit mArcEdgeLimitTHalfCW;
        private EdgeLimit mArcEdgeLimitBHalfCW;

        /// <summary>
        /// The ACW half limits repeat the four CW sides in the same order.
        /// </summary>
        private EdgeLimit mArcEdgeLimitLHalfACW;
        private EdgeLimit mArcEdgeLimitRHalfACW;
        private EdgeLimit mArcEdgeLimitTHalfACW;
        private EdgeLimit mArcEdgeLimitBHalfACW;
        #endregion
        #endregion

        #region edge patterns

        #region arcs
        /// <summary>
        /// Arc edge patterns use the same quadrant, sense and Rathole grid as the arc limits above,
        /// so each name here has a limit with a matching quadrant and sense.
        /// </summary>
        private EdgePattern mArcEdgeBLQuadrantCW;
        private EdgePattern mArcEdgeBRQuadrantCW;
        private EdgePattern mArcEdgeTLQuadrantCW;
        private EdgePattern mArcEdgeTRQuadrantCW;

        private EdgePattern mArcEdgeBLQuadrantCWRathole;
        private EdgePattern mArcEdgeBRQuadrantCWRathole;
        private EdgePattern mArcEdgeTLQuadrantCWRathole;
        private EdgePattern mArcEdgeTRQuadrantCWRathole;

        private EdgePattern mArcEdgeBLQuadrantACW;
        private EdgePattern mArcEdgeBRQuadrantACW;
        private EdgePattern mArcEdgeTLQuadrantACW;
        private EdgePattern mArcEdgeTRQuadrantACW;

        private EdgePattern mArcEdgeBLQuadrantACWRathole;
        private EdgePattern mArcEdgeBRQuadrantACWRathole;
        private EdgePattern mArcEdgeTLQuadrantACWRathole;
        private EdgePattern mArcEdgeTRQuadrantACWRathole;

        /// <summary>
        /// The half-arc patterns carry OppositeQuadrants in their names, while the matching limits
        /// are named only HalfCW or HalfACW; the side letters and senses still pair up.
        /// </summary>
        private EdgePattern mArcEdgeLHalfOppositeQuadrantsCW;
        private EdgePattern mArcEdgeRHalfOppositeQuadrantsCW;
        private EdgePattern mArcEdgeTHalfOppositeQuadrantsCW;
        private EdgePattern mArcEdgeBHalfOppositeQuadrantsCW;

        private EdgePattern mArcEdgeLHalfOppositeQuadrantsACW;
        private EdgePattern mArcEdgeRHalfOppositeQuadrantsACW;
        private EdgePattern mArcEdgeTHalfOppositeQuadrantsACW;
        private EdgePattern mArcEdgeBHalfOppositeQuadrantsACW;
        #endregion
        #endregion

        #region face types
        /// <summary>
        /// Each list is an ordering of face types; the suffixes WebFirst, FlangesFirst and TopFirst
        /// show that two lists over the same faces can differ only in order, so the order inside a
        /// list matters.
        /// </summary>
        private List<FaceType> mCopingAxisAll_WebFirst;
        private List<FaceType> mCopingAxisAll_FlangesFirst;
        private List<FaceType> mCopingAxisBotFlangeAndWebFront;
        private List<FaceType> mCopingAxisBotFlangeAndWebRear;
        private List<FaceType> mCopingAxisTopFlangeAndWebFront;
        private List<FaceType> mCopingAxisTopFlangeAndWebRear;
        private List<FaceType> mCopingAxisFlanges;
        private List<FaceType> mCopingAxisFlangesTopFirst;
        private List<FaceType> mCopingAxisWeb;
        /// <summary>
        /// A single CopePattern held alongside the face-type lists rather than in mLibrary.
        /// </summary>
        private CopePattern mBuildCopePattern;
        #endregion

        #region patterns
        /// <summary>
        /// Each pattern style pairs a list of edge patterns with ProfilePattern fields per face
        /// (BF, TF, WF, WR). Profile fields often come twice, plain and CutThrough, and for several
        /// styles also in Top and Bot forms.
        /// </summary>
        private List<EdgePattern> mHangingVShapeEdgePattern;
        private ProfilePattern mHangingVShapeWFProfileCutThrough;
        private ProfilePattern mHangingVShapeWRProfileCutThrough;
   
        /// <summary>
        /// Rounded-corner profiles cover every combination of the four faces, Top and Bot, and
        /// plain or CutThrough, which gives sixteen profile fields fed by two edge-pattern lists.
        /// </summary>
        private List<EdgePattern> mRoundedCornerTopPattern;
        private List<EdgePattern> mRoundedCornerBotPattern;
        private ProfilePattern mRoundedCornerBFTopProfile;
        private ProfilePattern mRoundedCornerBFBotProfile;
        private ProfilePattern mRoundedCornerTFTopProfile;
        private ProfilePattern mRoundedCornerTFBotProfile;
        private ProfilePattern mRoundedCornerBFTopProfileCutThrough;
        private ProfilePattern mRoundedCornerBFBotProfileCutThrough;
        private ProfilePattern mRoundedCornerTFTopProfileCutThrough;
        private ProfilePattern mRoundedCornerTFBotProfileCutThrough;
        private ProfilePattern mRoundedCornerWFTopProfile;
        private ProfilePattern mRoundedCornerWFBotProfile;
        private ProfilePattern mRoundedCornerWRTopProfile;
        private ProfilePattern mRoundedCornerWRBotProfile;
        private ProfilePattern mRoundedCornerWFTopProfileCutThrough;
        private ProfilePattern mRoundedCornerWFBotProfileCutThrough;
        private ProfilePattern mRoundedCornerWRTopProfileCutThrough;
        private ProfilePattern mRoundedCornerWRBotProfileCutThrough;

        /// <summary>
        /// The bevelled double chamfer style has two edge lists, one for the outer shape and one
        /// for the internal face. Its profiles exist only in CutThrough form, and each
        /// internal-plate profile mirrors an outer one face for face.
        /// </summary>
        private List<EdgePattern> mBevelledDoubleChamferdgePattern;
        private List<EdgePattern> mBevelledDoubleChamferInternalFaceEdgePattern;
        private ProfilePattern mBevelledDoubleChamferBFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferTFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferWFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferWRProfileCutThrough;

        private ProfilePattern mBevelledDoubleChamferInternalPlateBFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferInternalPlateTFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferInternalPlateWFProfileCutThrough;
        private ProfilePattern mBevelledDoubleChamferInternalPlateWRProfileCutThrough;

        /// <summary>
        /// The square centre notch keeps one components object per face, and has no Top or Bot
        /// split, unlike the end notch sets further down.
        /// </summary>
        private NotchSquareCentreComponents mNotchSquareCentreBFComponents;
        private NotchSquareCentreComponents mNotchSquareCentreTFComponents;
        private NotchSquareCentreComponents mNotchSquareCentreWFComponents;
        private NotchSquareCentreComponents mNotchSquareCentreWRComponents;
        private List<EdgePattern> mNotchSquareCentrePattern;
        private ProfilePattern mNotchSquareCentreBFProfile;
        private ProfilePattern mNotchSquareCentreTFProfile;
        private ProfilePattern mNotchSquareCentreBFProfileCutThrough;
        private ProfilePattern mNotchSquareCentreTFProfileCutThrough;
        private ProfilePattern mNotchSquareCentreWFProfile;
        private ProfilePattern mNotchSquareCentreWRProfile;
        private ProfilePattern mNotchSquareCentreWFProfileCutThrough;
        private ProfilePattern mNotchSquareCentreWRProfileCutThrough;
        
        /// <summary>
        /// Chamfered notch fields repeat the rounded-corner layout: two edge lists and sixteen
        /// profiles. Eight components objects then give one per face for each of Top and Bot.
        /// </summary>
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

        /// <summary>
        /// Mid-notch defaults. As double fields with no initializer they read 0 until assigned.
        /// </summary>
        private double mDefaultMidNotchSize;
        private double mDefaultMidNotchRadius;
        private double mDefaultMidNotchOrigin;

        /// <summary>
        /// Mid square notch profiles: BF and TF have plain and CutThrough forms, while WF and WR
        /// appear only as CutThrough.
        /// </summary>
        private List<EdgePattern> mMidNotchSquareEdgePatternProfileTop;
        private List<EdgePattern> mMidNotchSquareEdgePatternProfileBot;
        private ProfilePattern mMidNotchSquareBFTopProfile;
        private ProfilePattern mMidNotchSquareBFBotProfile;
        private ProfilePattern mMidNotchSquareTFTopProfile;
        private ProfilePattern mMidNotchSquareTFBotProfile;
        private ProfilePattern mMidNotchSquareBFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareBFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareTFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareTFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareWFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareWFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareWRTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareWRBotProfileCutThrough;

        /// <summary>
        /// The mid-notch components use the same eight face and Top/Bot slots as the other notch
        /// sets, though they are declared in a different order.
        /// </summary>
        private MidNotchSquareComponents mMidNotchSquareBFBotComponents;
        private MidNotchSquareComponents mMidNotchSquareBFTopComponents;
        private MidNotchSquareComponents mMidNotchSquareTFTopComponents;
        private MidNotchSquareComponents mMidNotchSquareTFBotComponents;
        private MidNotchSquareComponents mMidNotchSquareWFTopComponents;
        private MidNotchSquareComponents mMidNotchSquareWFBotComponents;
        private MidNotchSquareComponents mMidNotchSquareWRBotComponents;
        private MidNotchSquareComponents mMidNotchSquareWRTopComponents;

        /// <summary>
        /// End-notch defaults, kept separate from the mid-notch defaults above and also 0 until
        /// assigned.
        /// </summary>
        private double mDefaultNotchSize;
        private double mDefaultNotchRadius;
        private List<EdgePattern> mNotchSquareTopEdgePattern; 
        private List<EdgePattern> mNotchSquareBotEdgePattern;
        private ProfilePattern mNotchSquareBFTopProfile;
        private ProfilePattern mNotchSquareBFBotProfile;
        private ProfilePattern mNotchSquareTFTopProfile;
        private ProfilePattern mNotchSquareTFBotProfile;
        private ProfilePattern mNotchSquareBFTopProfileCutThrough;
        private ProfilePattern mNotchSquareBFBotProfileCutThrough;
        private ProfilePattern mNotchSquareTFTopProfileCutThrough;
        private ProfilePattern mNotchSquareTFBotProfileCutThrough;
        private ProfilePattern mNotchSquareWFTopProfile;
        private ProfilePattern mNotchSquareWFBotProfile;
        private ProfilePattern mNotchSquareWRTopProfile;
        private ProfilePattern mNotchSquareWRBotProfile;
        private ProfilePattern mNotchSquareWFTopProfileCutThrough;
        private ProfilePattern mNotchSquareWFBotProfileCutThrough;
        private ProfilePattern mNotchSquareWRTopProfileCutThrough;
        private ProfilePattern mNotchSquareWRBotProfileCutThrough;

        private NotchSquareComponents mNotchSquareBFTopComponents;
        private NotchSquareComponents mNotchSquareBFBotComponents;
        private NotchSquareComponents mNotchSquareTFTopComponents;
        private NotchSquareComponents mNotchSquareTFBotComponents;
        private NotchSquareComponents mNotchSquareWFTopComponents;
        private NotchSquareComponents mNotchSquareWFBotComponents;
        private NotchSquareComponents mNotchSquareWRTopComponents;
        private NotchSquareComponents mNotchSquareWRBotComponents;

        /// <summary>
        /// A second full set of eight square-notch components, prefixed DepthAxis, alongside the
        /// set above with the same face and Top/Bot slots.
        /// </summary>
        private NotchSquareComponents mDepthAxisNotchSquareBFTopComponents;
        private NotchSquareComponents mDepthAxisNotchSquareBFBotComponents;
        private NotchSquareComponents mDepthAxisNotchSquareTFTopComponents;
        private NotchSquareComponents mDepthAxisNotchSquareTFBotComponents;
        private NotchSquareComponents mDepthAxisNotchSquareWFTopComponents;
        private NotchSquareComponents mDepthAxisNotchSquareWFBotComponents;
        private NotchSquareComponents mDepthAxisNotchSquareWRTopComponents;
        private NotchSquareComponents mDepthAxisNotchSquareWRBotComponents;


        /// <summary>
        /// Rathole square notches repeat the square-notch profile layout: two edge lists and
        /// sixteen profiles.
        /// </summary>
        private List<EdgePattern> mNotchSquareRatholeTopEdgePattern;
        private List<EdgePattern> mNotchSquareRatholeBotEdgePattern;
        private ProfilePattern mNotchSquareRatholeBFTopProfile;
        private ProfilePattern mNotchSquareRatholeBFBotProfile;
        private ProfilePattern mNotchSquareRatholeTFTopProfile;
        private ProfilePattern mNotchSquareRatholeTFBotProfile;
        private ProfilePattern mNotchSquareRatholeBFTopProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeBFBotProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeTFTopProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeTFBotProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeWFTopProfile;
        private ProfilePattern mNotchSquareRatholeWFBotProfile;
        private ProfilePattern mNotchSquareRatholeWRTopProfile;
        private ProfilePattern mNotchSquareRatholeWRBotProfile;
        private ProfilePattern mNotchSquareRatholeWFTopProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeWFBotProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeWRTopProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeWRBotProfileCutThrough;
        /// <summary>
        /// The Rathole centre set matches the square centre notch: one edge list, and for each face
        /// one plain and one CutThrough profile.
        /// </summary>
        private List<EdgePattern> mNotchSquareRatholeCentrePattern;
        private ProfilePattern mNotchSquareRatholeCentreBFProfile;
        private ProfilePattern mNotchSquareRatholeCentreTFProfile;
        private ProfilePattern mNotchSquareRatholeCentreBFProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeCentreTFProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeCentreWFProfile;
        private ProfilePattern mNotchSquareRatholeCentreWRProfile;
        private ProfilePattern mNotchSquareRatholeCentreWFProfileCutThrough;
        private ProfilePattern mNotchSquareRatholeCentreWRProfileCutThrough;


        /// <summary>
        /// Mid Rathole profiles follow the mid square layout: plain and CutThrough for BF and TF,
        /// and CutThrough only for WF and WR.
        /// </summary>
        private List<EdgePattern> mMidNotchSquareRatholeEdgePatternProfileTop;
        private List<EdgePattern> mMidNotchSquareRatholeEdgePatternProfileBot;
        private ProfilePattern mMidNotchSquareRatholeBFTopProfile;
        private ProfilePattern mMidNotchSquareRatholeBFBotProfile;
        private ProfilePattern mMidNotchSquareRatholeTFTopProfile;
        private ProfilePattern mMidNotchSquareRatholeTFBotProfile;
        private ProfilePattern mMidNotchSquareRatholeBFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeBFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeTFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeTFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeWFTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeWFBotProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeWRTopProfileCutThrough;
        private ProfilePattern mMidNotchSquareRatholeWRBotProfileCutThrough;
        #endregion

        #endregion
        #region constructors and singleton
        /// <summary>
        /// Being private, this constructor can only be called from inside the class, so outside
        /// code must go through Impl for an instance.
        /// </summary>
        private CopeLibrary()
        {
            // Field initializers in this class, such as mLibrary and the side and profile masks,
            // run before this constructor body, so they are already set when BuildLibrary runs.
            BuildLibrary();
        }

        /// <summary>
        /// The shared instance every static helper works through.
        /// </summary>
        public static CopeLibrary Impl
        {
            // Reads the Value of the _impl holder on every access rather than keeping a copy in
            // this property.
            get { return _impl.Value; }
        }

        /// <summary>
        /// Calls GetAllPatterns again on every read; nothing here caches the result, so callers
        /// that loop should read it once.
        /// </summary>
        public static Dictionary<string, CopePattern> AllPatterns
        {
            get { return Impl.GetAllPatterns(); }
        }

        /// <summary>
        /// Looks up one pattern by name on the shared instance; what happens for an unknown name is
        /// decided by GetPattern.
        /// </summary>
        public static CopePattern Pattern(string name)
        {
            return Impl.GetPattern(name);
        }
        #endregion
        #region private fields
        /// <summary>
        /// Name-to-pattern catalogue. It is created by its initializer before the constructor body
        /// runs, so BuildLibrary can add to it straight away.
        /// </summary>
        private Dictionary<string, CopePattern> mLibrary = new Dictionary<string, CopePattern>();

        /// <summary>
        /// Side masks built with bitwise OR, so one value can stand for several CopeSide members;
        /// testing whether a side is included needs a bitwise AND against the mask.
        /// </summary>
        CopeSide mSidesAll = CopeSide.Left | CopeSide.Right | CopeSide.Top | CopeSide.Bot;

        CopeSide mSidesLeftRight = CopeSide.Left | CopeSide.Right;
        CopeSide mSidesTopBot = CopeSide.Top | CopeSide.Bot;

        DSTVShapeType mProfilesAll = DSTVShapeType.I | DSTVShapeType.U | DSTVShapeType.L | DSTVShapeType.M | DSTVShapeType.T | DSTVShapeType.B;
        DSTVShapeType mProfilesIULMT = DSTVShapeType.I | DSTVShapeType.U | DSTVShapeType.L | DSTVShapeType.M | DSTVShapeType.T;
        DSTVShapeType mProfilesIUT = DSTVShapeType.I | DSTVShapeType.U | DSTVShapeType.T;
        DSTVShapeType mProfilesIUL = DSTVShapeType.I | DSTVShapeType.U | DSTVShapeType.L;
        DSTVShapeType mProfilesIUB = DSTVShapeType.I | DSTVShapeType.U | DSTVShapeType.B;
        DSTVShapeType mProfilesIL = DSTVShapeType.I | DSTVShapeType.L;
        DSTVShapeType mProfilesIU = DSTVShapeType.I | DSTVShapeType.U;
        DSTVShapeType mProfilesLB = DSTVShapeType.L | DSTVShapeType.B;
        DSTVShapeType mProfilesB = DSTVShapeType.B;
        DSTVShapeType mProfilesI = DSTVShapeType.I;
        DSTVShapeType mProfilesM = DSTVShapeType.M;
        DSTVShapeType mProfilesU = DSTVShapeType.U;
        DSTVShapeType mProfilesL = DSTVShapeType.L;
        DSTVShapeType mProfilesT = DSTVShapeType.T;
        DSTVShapeType mProfilesUL = DSTVShapeType.L | DSTVShapeType.U;


        #endregion
        #region public static methods
        /// <summary>
        /// Accepts a name found in any of the three name collections, checked in order: span,
        /// angle, radius.
        /// </summary>
        public static bool IsValidVarName(string varName)
        {
            // The || operators stop at the first collection that contains the name, so a span name
            // never reaches the angle or radius checks.
            return SpanVariableNames.Contains(varName)
                || AngleVariableNames.Contains(varName)
                || RadiusVariableNames.Contains(varName);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Reports whether the catalogue has an entry under this exact key.
        /// </summary>
        public static bool IsValidCopePatternID(string patternID)
        {
            // Fetches AllPatterns afresh on each call. Dictionary.ContainsKey throws
            // ArgumentNullException for a null key, so a null ID throws here rather than returning
            // false.
            return AllPatterns.ContainsKey(patternID);
        }
        #endregion
        /// <summary>
        /// Tests whether two positions lie within a fixed end-of-piece tolerance of each other; the
        /// test is symmetric, so swapping a and b gives the same answer.
        /// </summary>
        public static bool PosWithinEndOfPieceTolerence(double a, double b)
        {
            // Fixed tolerance of 0.02, in whatever units the callers pass.
            double endPieceTol = 0.02;
            // The comparison is strict. For example, a = 10.0 and b = 10.015 differ by 0.015,
            // which is under 0.02, so the result is true, while a difference of 0.03 gives false.
            // If either value is NaN, Math.Abs returns NaN and the comparison is false.
            return Math.Abs(a - b) < endPieceTol;
        }
    }
}
