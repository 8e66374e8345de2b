/*
 * Registers the square centre-notch and mid-span notch rathole cope patterns in the cope library.
 * The component builders assemble edge outlines from shared edge patterns, clone some arcs and
 * edges as optional, and wrap each outline in ProfilePattern objects per face, in plain and
 * cut-through forms. The library builders then reassign the shared mBuildCopePattern field, add
 * profile patterns to it, and end each block with a notch helper call. The component builders must
 * therefore run before the library builders, and each helper call must come after its own block's
 * profile additions. Pattern identifiers come from the static string properties.
 */
using System.Collections.Generic;
using System.Windows;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Const;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region Library Info - Square Mid Notch Ratholes (I & U profiles)

        #region Top flange I profiles

        /// <summary>
        /// These ID strings name the patterns and must stay unique across the library, because each
        /// property is passed as the CopePattern identifier.
        /// </summary>
        public static string IDNotchCentreRathole_BF_Full_I { get { return "NotchSquareRatholeCentreBotFlange_Full_I"; } }
        public static string IDNotchCentreRathole_WF_Full_I { get { return "NotchSquareRatholeCentreWebFront_Full_I"; } }

        public static string IDNotchCentreRathole_BF_Full_M { get { return "NotchSquareRatholeCentreBotFlange_Full_M"; } }

        public static string IDNotchCentreRathole_WF_Full_M { get { return "NotchSquareRatholeCentreWebFront_Full_M"; } }

        public static string IDNotchCentreRathole_BF_Partial_I { get { return "NotchSquareRatholeCentreBotFlange_Partial_I"; } }

        public static string IDNotchCentreRathole_TF_Partial_I { get { return "NotchSquareRatholeCentreTopFlange_Partial_I"; } }

        #region Profile Definition

        /// <summary>
        /// Builds the shared centre-notch outline: vertical down, horizontal right, an optional
        /// arc, vertical down, an optional arc, horizontal left, vertical down. All eight profile
        /// patterns below share this one list.
        /// </summary>
        private void BuildNotchSquareCentreRatholeComponents()
        {
            // The list order is the outline order. mEdgeLineVerticalDown is referenced three
            // times, at indices 0, 3 and 6, and only the two arc entries are replaced below.
            mNotchSquareRatholeCentrePattern = new List<EdgePattern>() { mEdgeLineVerticalDown, mEdgeLineHorizRight,
                                                                        mArcEdgeTRQuadrantCWRathole, mEdgeLineVerticalDown, 
                                                                        mArcEdgeBRQuadrantCWRathole, mEdgeLineHorizLeft, mEdgeLineVerticalDown };

            // The arc entries are replaced with optional clones instead of being changed in place,
            // so the shared arc edge patterns used elsewhere stay required. Indices 2 and 4 are
            // the two arcs in the list above, so reordering the list means updating these indices.
            mNotchSquareRatholeCentrePattern[2] = mNotchSquareRatholeCentrePattern[2].CloneAndSetOptional();
            mNotchSquareRatholeCentrePattern[4] = mNotchSquareRatholeCentrePattern[4].CloneAndSetOptional();

            // Each face gets both a plain and a cut-through (true) variant from the same outline.
            // Full-depth patterns use the cut-through variants; partial-depth patterns use the
            // plain flange outline.
            mNotchSquareRatholeCentreBFProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mNotchSquareRatholeCentrePattern);
            mNotchSquareRatholeCentreTFProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mNotchSquareRatholeCentrePattern);

            mNotchSquareRatholeCentreBFProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mNotchSquareRatholeCentrePattern);
            mNotchSquareRatholeCentreTFProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mNotchSquareRatholeCentrePattern);

            mNotchSquareRatholeCentreWFProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, false, mNotchSquareRatholeCentrePattern);
            mNotchSquareRatholeCentreWRProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, false, mNotchSquareRatholeCentrePattern);

            mNotchSquareRatholeCentreWFProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mNotchSquareRatholeCentrePattern);
            mNotchSquareRatholeCentreWRProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mNotchSquareRatholeCentrePattern);
        }

        #endregion

        #region Main Cope Definitions

        /// <summary>
        /// This is the entry point for the centre-notch patterns. It reads the profile fields
        /// filled by BuildNotchSquareCentreRatholeComponents, so that method has to run first.
        /// </summary>
        private void BuildNotchSquareCentreRatholeLibrary()
        {
            Build_SquareRatholeCentreNotch();
        }

        private void Build_SquareRatholeCentreNotch()
        {
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_BF_Full_I,
                                                CutTypeFlags.MiddleNotchSquareRatholeFullDepth,
                                                mProfilesI,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);

            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));

            // Both flanges carry the same centre outline as cut through, so this pattern only
            // matches when the notch appears on top and bottom flange alike.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreTFProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreBFProfileCutThrough);

            // AddCentreNotch is called after all profile patterns have been added to the current
            // mBuildCopePattern.
            AddCentreNotch(mNotchSquareCentreBFComponents);

            //--------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_BF_Partial_I,
                                                CutTypeFlags.MiddleNotchSquareRatholePartialDepth,
                                                mProfilesI,
                                                mSidesLeftRight,
                                                FaceType.BotFlange);

            // Partial bottom-flange notch. The flange gets the plain centre outline, the front web
            // its Bot cut-through outline and the rear web its Top cut-through outline.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreBFProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

            // The method name is spelled AddPatrialDepthCentreNotch; it is called by that exact
            // name.
            AddPatrialDepthCentreNotch(mNotchSquareCentreBFComponents, mDepthAxisNotchSquareWFBotComponents);

            //--------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_TF_Partial_I,
                                                CutTypeFlags.MiddleNotchSquareRatholePartialDepth,
                                                mProfilesI,
                                                mSidesLeftRight,
                                                FaceType.TopFlange);

            // This mirrors the bottom-flange partial block: top-flange outline, front web Top
            // outline and rear web Bot outline.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreTFProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

            // Same call shape as the bottom-flange partial block, but with the top-flange
            // components and the top-side depth-axis set, so each argument stays on the same side
            // as the outlines added above.
            AddPatrialDepthCentreNotch(mNotchSquareCentreTFComponents, mDepthAxisNotchSquareWFTopComponents);

            //----------------------------------
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_WF_Full_I,
                                                CutTypeFlags.MiddleNotchSquareRatholeFullDepth,
                                                mProfilesI,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreWFProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreWRProfileCutThrough);

            // Uses the web-front component set, matching the web coping axis given to this
            // pattern.
            AddCentreNotch(mNotchSquareCentreWFComponents);

            //------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_BF_Full_M,
                                                CutTypeFlags.MiddleNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);

            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreTFProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreBFProfileCutThrough);

            AddCentreNotch(mNotchSquareCentreBFComponents);

            //------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchCentreRathole_WF_Full_M,
                                                CutTypeFlags.MiddleNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);

            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreWFProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeCentreWRProfileCutThrough);

            AddCentreNotch(mNotchSquareCentreWFComponents);
        }
        #endregion

        #endregion

        #endregion

        #region Library Info - Square Mid Notch Ratholes (L, B & T profiles)

        #region T profiles

        /// <summary>
        /// The T identifiers cover flange bottom, flange top and web bottom. Like every identifier
        /// here, each string must stay unique because it names the pattern.
        /// </summary>
        public static string IDMidNotchRatholeFlangeBot_T { get { return "NotchSquareRatholeMiddleFlangeBot_T"; } }

        public static string IDMidNotchRatholeFlangeTop_T { get { return "NotchSquareRatholeMiddleFlangeTop_T"; } }

        public static string IDMidNotchRatholeWebBot_T { get { return "NotchSquareRatholeMiddleWebBot_T"; } }

        #endregion

        #region I & U profiles

        #region Top & Bot Flanges

        public static string IDMidNotchRatholeBotFlangeBot_I { get { return "NotchSquareRatholeMiddleBotFlangeBot_I"; } }

        public static string IDMidNotchRatholeBotFlangeTop_I { get { return "NotchSquareRatholeMiddleBotFlangeTop_I"; } }

        public static string IDMidNotchRatholeTopFlangeBot_I { get { return "NotchSquareRatholeMiddleTopFlangeBot_I"; } }

        public static string IDMidNotchRatholeTopFlangeTop_I { get { return "NotchSquareRatholeMiddleTopFlangeTop_I"; } }
        
        public static string IDMidNotchRatholeBotFlangeBot_U { get { return "NotchSquareRatholeMiddleBotFlangeBot_U"; } }
        
        public static string IDMidNotchRatholeTopFlangeBot_U { get { return "NotchSquareRatholeMiddleTopFlangeBot_U"; } }

        #endregion

        #region Mid flanges & webs

        public static string IDMidNotchRatholeFlangeBot_L { get { return "NotchSquareRatholeMiddleFlangeBot_L"; } }
        
        public static string IDMidNotchRatholeWebTop_L { get { return "NotchSquareRatholeMiddleWebTop_L"; } }
        
        public static string IDMidNotchRatholeWebTop_B { get { return "NotchSquareRatholeMiddleWebTop_B"; } }
        
        public static string IDMidNotchRatholeWebBot_B { get { return "NotchSquareRatholeMiddleWebBot_B"; } }

        #endregion

        #region Profile Definition
        /// <summary>
        /// Builds the mid-span notch outlines. The Bot outline goes up, across and down with
        /// clockwise arcs. The Top outline goes down, across and up with anticlockwise arcs.
        /// </summary>
        private void BuildNotchSquareMidRatholeComponents()
        {
            // Indices 1 and 3 are the corner arcs and index 2 is the horizontal edge between them.
            // The optional marking below relies on this layout, so adding or removing entries
            // means updating those indices.
            mMidNotchSquareRatholeEdgePatternProfileBot = new List<EdgePattern>() { mEdgeLineVerticalUp, mArcEdgeTLQuadrantCWRathole,
                                                                                    mEdgeLineHorizRight, mArcEdgeTRQuadrantCWRathole, mEdgeLineVerticalDown };

            // Indices 1 to 3 (both arcs and the horizontal edge between them) are made optional
            // through clones. This leaves the vertical sides required, and leaves the shared edge
            // patterns unchanged.
            mMidNotchSquareRatholeEdgePatternProfileBot[1] = mMidNotchSquareRatholeEdgePatternProfileBot[1].CloneAndSetOptional();
            mMidNotchSquareRatholeEdgePatternProfileBot[2] = mMidNotchSquareRatholeEdgePatternProfileBot[2].CloneAndSetOptional();
            mMidNotchSquareRatholeEdgePatternProfileBot[3] = mMidNotchSquareRatholeEdgePatternProfileBot[3].CloneAndSetOptional();

            // The Top outline mirrors the Bot one: its corner arcs are the bottom quadrants
            // turning anticlockwise. It uses the same index layout, so the same three indices are
            // made optional.
            mMidNotchSquareRatholeEdgePatternProfileTop = new List<EdgePattern>() { mEdgeLineVerticalDown, mArcEdgeBLQuadrantACWRathole,
                                                                                    mEdgeLineHorizRight, mArcEdgeBRQuadrantACWRathole, mEdgeLineVerticalUp };

            mMidNotchSquareRatholeEdgePatternProfileTop[1] = mMidNotchSquareRatholeEdgePatternProfileTop[1].CloneAndSetOptional();
            mMidNotchSquareRatholeEdgePatternProfileTop[2] = mMidNotchSquareRatholeEdgePatternProfileTop[2].CloneAndSetOptional();
            mMidNotchSquareRatholeEdgePatternProfileTop[3] = mMidNotchSquareRatholeEdgePatternProfileTop[3].CloneAndSetOptional();

            // These first two pairings match face and outline by name: bottom flange with the Bot
            // outline, top flange with the Top outline.
            mMidNotchSquareRatholeBFBotProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileBot);
            mMidNotchSquareRatholeTFTopProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileTop);
            // The bottom flange's top side uses the Top outline and the top flange's bottom side
            // uses the Bot outline, so each face/side name is paired with its own outline, not the
            // one that shares its name.
            mMidNotchSquareRatholeBFTopProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileTop);
            mMidNotchSquareRatholeTFBotProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileBot);

            // Plain, non-cut-through versions of the same four flange pairings, in the same order
            // as the cut-through group.
            mMidNotchSquareRatholeBFBotProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, false, mMidNotchSquareRatholeEdgePatternProfileBot);
            mMidNotchSquareRatholeTFTopProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, false, mMidNotchSquareRatholeEdgePatternProfileTop);
            mMidNotchSquareRatholeBFTopProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, false, mMidNotchSquareRatholeEdgePatternProfileTop);
            mMidNotchSquareRatholeTFBotProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, false, mMidNotchSquareRatholeEdgePatternProfileBot);

            // Web profiles are built only as cut-through. Front and rear each get both outlines,
            // so a pattern can pair front Top with rear Bot or the reverse.
            mMidNotchSquareRatholeWFTopProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileTop);
            mMidNotchSquareRatholeWFBotProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileBot);
            mMidNotchSquareRatholeWRTopProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileTop);
            mMidNotchSquareRatholeWRBotProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Mid, true, mMidNotchSquareRatholeEdgePatternProfileBot);
        }

        #endregion

        #region Main Cope Definitions
        
        /// <summary>
        /// Runs the per-profile mid-notch builders. They depend on the outlines from
        /// BuildNotchSquareMidRatholeComponents, so that method has to run first.
        /// </summary>
        private void BuildNotchSquareMidRatholeLibrary()
        {
            // One builder per profile family. Each one reassigns mBuildCopePattern, so each must
            // finish its own patterns before the next call starts.
            Build_SquareMidRatholeNotch_B();   
            Build_SquareMidRatholeNotch_L();
            Build_SquareMidRatholeNotch_U();
            Build_SquareMidRatholeNotch_I();
            Build_SquareMidRatholeNotch_T();
        }
        #endregion
        #endregion

        #endregion
    }
}
