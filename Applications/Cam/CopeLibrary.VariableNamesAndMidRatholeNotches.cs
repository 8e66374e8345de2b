using System;
using System.Collections.Generic;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Provides most of the CopePatterns and their components needed to create a full set of patterns for the following
    /// sections 
    /// Angle.
    /// 
    /// The delegates are all defined along with the emanuration or components of each cut.
    /// 
    /// This library is almost circular by design, due to how CopePatterns can contain other CopePatterns information, 
    /// especially point data, and how adjacent CopePatterns can edit that same information between themselves.
    /// 
    /// All reference static strings that are used by the load library are defined in the specific section, but need to 
    /// be used in the varying patterns and so static accessors are defined at the lower portion of this class.
    /// </summary>
    public partial class CopeLibrary
    {

        #region Public Static Variables - Commonly Used 

        //variables used by Expressions/Variables
        public static string[] SpanVariableNames = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n" };
        /// <summary>
        /// Radius names r and s lie outside the span letters a through n, so a radius variable can
        /// never share a name with a span variable.
        /// </summary>
        public static string[] RadiusVariableNames = new string[] { "r", "s" };
        /// <summary>
        /// Eight Greek letters name angle variables, kept apart from the Latin span and radius
        /// letters.
        /// </summary>
        public static string[] AngleVariableNames = new string[] { "α", "β", "γ", "δ", "ε", "ζ", "η", "θ" };


        /// <summary>
        /// Maps each of the four coded faces to its two-letter code; FaceType.Unknown has no entry,
        /// so indexing with it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<FaceType, string> FaceTypeToFaceCode = new Dictionary<FaceType, string>
        { { FaceType.WebFront, "wf" }, { FaceType.WebRear, "wr" }, { FaceType.TopFlange, "tf" }, { FaceType.BotFlange, "bf" } };

        /// <summary>
        /// Exact inverse of FaceTypeToFaceCode; both tables must be edited together or a round trip
        /// from face to code and back will fail.
        /// </summary>
        public static Dictionary<string, FaceType> FaceCodeToFaceType = new Dictionary<string, FaceType>
        { { "wf", FaceType.WebFront }, { "wr",FaceType.WebRear}, { "tf", FaceType.TopFlange }, { "bf", FaceType.BotFlange } };

        #endregion

        #region Private Methods - Square Mid Rathole Notch

        //Building block functions
        private void Build_SquareMidRatholeNotch_B()
        {
            // Bottom-side web pattern: the cut goes through the web, so the front face's bottom
            // profile is paired with the rear face's top profile.
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeWebBot_B, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesB, CopeSide.Bot, mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWRTopProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareWFBotComponents);

            // Top-side web pattern mirrors the bottom one, pairing the front top profile with the
            // rear bottom profile.
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeWebTop_B, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesB, CopeSide.Top, mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWRBotProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareWFTopComponents);
        }
        private void Build_SquareMidRatholeNotch_L()
        {
            // The L section's bottom pattern works on the flange coping axis and pairs the top
            // flange's top profile with the bottom flange's bottom profile; its top pattern reuses
            // the same web setup as B.
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeFlangeBot_L, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesL, CopeSide.Bot, mCopingAxisFlanges);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFBotProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchRatholeWebTop_L, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesL, CopeSide.Top, mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWRBotProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareWFTopComponents);
        }
        private void Build_SquareMidRatholeNotch_U()
        {
            // U patterns name a single face instead of a coping axis and add one profile without
            // the cut-through variant; both patterns use CopeSide.Bot, one per flange.
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeBotFlangeBot_U, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesU, CopeSide.Bot, FaceType.BotFlange);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFBotProfile);

            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchRatholeTopFlangeBot_U, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesU, CopeSide.Bot, FaceType.TopFlange);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFTopProfile);

            AddMidSquareNotch(mMidNotchSquareTFTopComponents);
        }
        private void Build_SquareMidRatholeNotch_I()
        {
            //Flange Bot
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeBotFlangeBot_I, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesI, CopeSide.Bot, FaceType.BotFlange);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFBotProfile);

            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            //Flange Top 
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeBotFlangeTop_I, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesI, CopeSide.Top, FaceType.BotFlange);

            // The top side of the bottom flange uses the bottom flange's top profile.
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFTopProfile);

            AddMidSquareNotch(mMidNotchSquareBFTopComponents);

            //Top Flange
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeTopFlangeBot_I, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesI, CopeSide.Bot, FaceType.TopFlange);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFTopProfile);

            AddMidSquareNotch(mMidNotchSquareTFTopComponents);

            //Top Flange
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeTopFlangeTop_I, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesI, CopeSide.Top, FaceType.TopFlange);

            // The top side of the top flange uses the top flange's bottom profile, with the
            // matching components.
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFBotProfile);

            AddMidSquareNotch(mMidNotchSquareTFBotComponents);
        }

        private void Build_SquareMidRatholeNotch_T()
        {
            //Web
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeWebBot_T, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesT, CopeSide.Bot, mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeWRTopProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareWFBotComponents);

            //Flange Bot
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeFlangeBot_T, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesT, CopeSide.Bot, mCopingAxisFlanges);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFBotProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            //Flange Top 
            mBuildCopePattern = new CopePattern(IDMidNotchRatholeFlangeTop_T, CutTypeFlags.MiddleNotchSquareRathole,
                                                mProfilesT, CopeSide.Top, mCopingAxisFlanges);

            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeTFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareRatholeBFTopProfileCutThrough);

            AddMidSquareNotch(mMidNotchSquareBFTopComponents);
        }

        #endregion

        #region Private Methods - Unknown

        //Building block functions
        private void BuildUnknownLibrary()
        {
            // Covers every profile and every side with FaceType.Unknown and is flagged ReadOnly;
            // it is the one pattern in this file that is explicitly passed to AddPattern.
            mBuildCopePattern = new CopePattern(IDUnknownCut, CutTypeFlags.Unknown, mProfilesAll, mSidesAll, FaceType.Unknown,
                                                CopePattern.Flags.ReadOnly);

            CopeSpan span;

            // Each face gets a full-span profile drawn with mEdgeLineVerticalDown and its own
            // DelegateMatch_Never entry, registered with a null second argument.
            foreach (FaceType fType in Cope.AllFaces)
            {
                // Assigned on every pass, so each face receives CopeSpan.Full regardless of
                // earlier iterations.
                span = CopeSpan.Full;

                mBuildCopePattern.AddProfilePattern(new ProfilePattern(fType, span, false, mEdgeLineVerticalDown));

                mBuildCopePattern.AddDelegateMatch(new DelegateCopeMatch(DelegateMatch_Never), null);
            }

            //add built cope library
            AddPattern(mBuildCopePattern);
        }
        #endregion

        #region Instance - some implemented by Base Class

        /// <summary>
        /// The CopeLibrary is constructed on the first access to Value, not when the class loads;
        /// the default Lazy mode makes that construction run once even under concurrent access.
        /// </summary>
        private static readonly Lazy<CopeLibrary> _impl = new Lazy<CopeLibrary>(() => { return new CopeLibrary(); });

        #endregion

        #region Private Methods - Test

        public static string IDTest
        {
            get
            {
                return "Test";
            }
        }

        /// <summary>
        /// Get rid of defaults
        /// </summary>
        private void BuildTestLibrary()
        {
            Build_Test();

        }

        /// <summary>
        /// Both bounds are set to zero, so the variable's allowed range collapses to the single
        /// value 0.
        /// </summary>
        private void Delegate_TestGetVariableBounds(CopeVariable var, out double min, out double max)
        {
            min = max = 0;
        }

        public void DelegateSet_Test(CopeVariable var)
        {

        }

        public void DelegateGet_Test(CopeVariable var)
        {

        }

        private void Build_Test()
        {

        }
        #endregion

        #region Mid Square Notch Component Class

        /// <summary>
        /// Class to hold complete component setup.
        /// </summary>
        internal class NotchSquareCentreComponents
        {
            /// <summary>
            /// Two entries, each "name=expression", keyed by CentreNotchComponentWidth0 and
            /// CentreNotchComponentWidth1.
            /// </summary>
            private readonly string[] mWidthExpression;

            /// <summary>
            /// Three height entries in the same "name=expression" form.
            /// </summary>
            private readonly string[] mHeightExpression;

            private readonly string[] mRadiusExpression;
            
            /// <summary>
            /// Three entries, indexed 0 to 2, built from prefixes of the first two width
            /// expressions and the first height expression.
            /// </summary>
            private readonly string[] mDiagramWidthExpressions;

            private readonly string[] mDiagramHeightExpressions;
            
            //need data
            private NotchSquareCentreComponents()
            {
                
            }

            /// <summary>
            /// All expression arguments must be non-null, since the constructor calls IndexOf and
            /// Substring on the first three and concatenates every one of them.
            /// </summary>
            public NotchSquareCentreComponents(string widthExpression0, string widthExpression1, string heightExpression0,
                                            string heightExpression1, string heightExpression2,
                                            string radiusExpression0, string radiusExpression1)
            {
                // Each stored string joins a component name constant and the caller's expression
                // with "=", so the arrays hold assignments ready to parse rather than bare
                // expressions.
                mWidthExpression = new string[] { CentreNotchComponentWidth0 + "=" + widthExpression0,
                                                  CentreNotchComponentWidth1 + "=" + widthExpression1 };

                mHeightExpression = new string[] { CentreNotchComponentHeight0 + "=" + heightExpression0,
                                                   CentreNotchComponentHeight1 + "=" + heightExpression1,
                                                   CentreNotchComponentHeight2 + "=" + heightExpression2 };

                mRadiusExpression = new string[] { CentreNotchComponentRadius0 + "=" + radiusExpression0,
                                                   CentreNotchComponentRadius1 + "=" + radiusExpression1 };


                //add diagram expressions manually
                string widthComp1 = widthExpression0.Substring(0, widthExpression0.IndexOf(".") + 1);
                // Each prefix runs up to and including the first ".": for "-x.y", IndexOf gives 2,
                // Substring(0, 3) gives "-x.". With no dot, IndexOf gives -1, the length becomes 0
                // and the prefix is empty.
                string widthComp2 = widthExpression1.Substring(0, widthExpression1.IndexOf(".") + 1);
                string heightComp1 = heightExpression0.Substring(0, heightExpression0.IndexOf(".") + 1);

                // Removes every minus sign from the prefix, so "-x." becomes "x." and a negated
                // expression yields the same diagram reference as a positive one.
                widthComp1 = widthComp1.Replace("-", ""); widthComp2 = widthComp2.Replace("-", ""); heightComp1 = heightComp1.Replace("-", "");

                // With prefix "x." the first entry reads the diagram width name followed by
                // "0=x.boundsEdge"; an empty prefix leaves just "boundsEdge" after the "=".
                mDiagramWidthExpressions = new string[] {NotchComponent_DiagramWidthExpression + "0=" + widthComp1 + "boundsEdge",
                                                         NotchComponent_DiagramWidthExpression + "1=" + widthComp2 + "boundsEdge",
                                                         NotchComponent_DiagramWidthExpression + "2=" + heightComp1 + "boundsEdge"};

                // Uses the same three prefixes as the width diagram array, so the two arrays
                // differ only in the name constant before each index.
                mDiagramHeightExpressions = new string[] {NotchComponent_DiagramHeightExpression + "0=" + widthComp1 + "boundsEdge",
                                                         NotchComponent_DiagramHeightExpression + "1=" + widthComp2 + "boundsEdge",
                                                         NotchComponent_DiagramHeightExpression + "2=" + heightComp1 + "boundsEdge"};
            }


            /// <summary>
            /// Each getter returns the stored array itself; readonly guards only the field, so an
            /// element written by any caller is seen by every other holder.
            /// </summary>
            public string[] Width
            {
                get { return mWidthExpression; }
            }

            public string[] Height
            {
                get { return mHeightExpression; }
            }

            public string[] Radius
            {
                get { return mRadiusExpression; }
            }

            public string[] diagramWidthExpressions
            {
                get { return mDiagramWidthExpressions; }
            }

            public string[] diagramHeightExpressions
            {
                get { return mDiagramHeightExpressions; } 
            }
        }

        #endregion

        #region Public Static Variables - Unknown

        /// <summary>
        /// Used as the ID of the read-only fallback pattern built in BuildUnknownLibrary.
        /// </summary>
        public static string IDUnknownCut
        {
            get
            {
                return "Unknown";
            }
        }
        #endregion
    }
}
