/*
 * Registers the square-notch rathole cope patterns for the T and M profile families of
 * CopeLibrary. Every block follows the same sequence. First, a new CopePattern is assigned to the
 * shared mBuildCopePattern field with an ID, a CutTypeFlags value, a profile set, the left/right
 * sides and a coping axis. Next come profile patterns naming the faces involved, then the notch
 * width, height and radius as edge components, and sometimes a delegate match. Finally
 * AddSquareNotch or AddSquareNotchPartialDepth is called with those same component sets. Because
 * every Add call works through the field, a block must be complete before the next assignment
 * replaces the reference.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Const;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region Library Info - Square Notch Ratholes

        /// <summary>
        /// Builds eight patterns on mProfilesT, all with left and right sides. Two notch the front
        /// web on the web coping axis. Six notch the bottom flange on the flange coping axis, split
        /// into full-depth, partial-depth and flange-only variants. Each T full-span face pattern
        /// is created with true as its third argument.
        /// </summary>
        private void Build_SquareNotchRathole_T()
        {
            // Full-depth notch at the top of the front web. Every call down to the next assignment
            // configures this pattern through mBuildCopePattern, so moving one of them below that
            // assignment would attach it to the wrong pattern.
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontTop_T,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);                                                
                                             
            // For this full-depth web notch, both flanges get a full-span pattern with the
            // downward vertical edge line, so the two faces on either side of the web are listed
            // as well as the web itself.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));

            // The cut-through pair matches the front-web top with the rear-web bottom. The two T
            // partial-depth blocks further down reuse exactly this pair.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

            // Width, height and radius are read from the same component set that AddSquareNotch
            // receives just below. If one of the two calls is switched to another set, the edge
            // components and the notch get different dimensions.
            mBuildCopePattern.AddEdgeComponents(mNotchSquareWFTopComponents.Width,
                                                mNotchSquareWFTopComponents.Height,
                                                mNotchSquareWFTopComponents.Radius);

            // The first argument is 0 here. Only the four T bottom-flange full- and partial-depth
            // blocks pass 0.5, and those four are also the only blocks that add a delegate match.
            AddSquareNotch(0, mNotchSquareWFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_T,
                                                CutTypeFlags.CornerNotchSquareRathole,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);                                                
                                             
            // Bottom-of-front-web variant with the plain CornerNotchSquareRathole cut type and no
            // full-span face patterns. It is described only by the front-web bottom and rear-web
            // top cut-through pair.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

            // The components here are the front-web bottom set, matching the profile pair above,
            // and the same set goes to AddSquareNotch.
            mBuildCopePattern.AddEdgeComponents(mNotchSquareWFBotComponents.Width,
                                                mNotchSquareWFBotComponents.Height,
                                                mNotchSquareWFBotComponents.Radius);

            AddSquareNotch(0, mNotchSquareWFBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Full_T,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                         
            // Full-depth notch at the top of the bottom flange on the flange coping axis. It
            // mirrors the first block: both web faces get full-span patterns, where the web notch
            // listed both flanges.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));

            // The bottom-flange top is paired with the top-flange bottom, the flange counterpart
            // of the front-top/rear-bottom web pairing.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width,
                                                mNotchSquareBFTopComponents.Height,
                                                mNotchSquareBFTopComponents.Radius);

            // The delegate receives a list of boxed values: the two flange faces, then
            // PlateFlags.None cast to int. That third element is therefore a boxed int rather than
            // a PlateFlags value. All four blocks that add this match pass the same three values
            // in the same order.
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                                              new List<ValueType>() {FaceType.BotFlange, FaceType.TopFlange, (int)PlateFlags.None});

            // 0.5 here goes together with the delegate match above. The flange-only blocks further
            // down use the same profiles but pass 0 and add no match.
            AddSquareNotch(0.5, mNotchSquareBFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Full_T,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Same arrangement as the block above for the bottom face of the bottom flange. Both
            // webs are still full-span faces.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown)); ;

            // The profile pair switches to bottom-flange bottom with top-flange top, and the
            // components switch to the BFBot set.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width,
                                                mNotchSquareBFBotComponents.Height,
                                                mNotchSquareBFBotComponents.Radius);

            // Same match delegate and argument list as the bottom-flange-top full-depth block.
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                                              new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, (int)PlateFlags.None });

            AddSquareNotch(0.5, mNotchSquareBFBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Partial_T,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Partial-depth notch at the top of the bottom flange. It uses no full-span web
            // patterns. Instead it lists both the flange cut-through pair and the web cut-through
            // pair, so patterns for the flange and the web faces are both present.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);

            // The web pair is front-web top with rear-web bottom, the same pair the first
            // web-front block uses.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width,
                                                mNotchSquareBFTopComponents.Height,
                                                mNotchSquareBFTopComponents.Radius);

            // A second edge-component set is added after the flange set, taken from the depth-axis
            // front-web-top components. Both sets are later passed to AddSquareNotchPartialDepth
            // in this same order.
            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFTopComponents.Width,
                                                mDepthAxisNotchSquareWFTopComponents.Height,
                                                mDepthAxisNotchSquareWFTopComponents.Radius);

            // Same delegate match as the full-depth bottom-flange blocks.
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                                  new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, (int)PlateFlags.None });

            // The flange components come first and the depth-axis components second, matching the
            // order of the two AddEdgeComponents calls above.
            AddSquareNotchPartialDepth(0.5, mNotchSquareBFTopComponents, mDepthAxisNotchSquareWFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Partial_T,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Bottom-face partial depth: only the flange pair changes to BFBot/TFTop. The web pair
            // and the depth-axis set stay on front-web top, as in the previous block.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);

            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width,
                                                mNotchSquareBFBotComponents.Height,
                                                mNotchSquareBFBotComponents.Radius);

            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFTopComponents.Width,
                                                mDepthAxisNotchSquareWFTopComponents.Height,
                                                mDepthAxisNotchSquareWFTopComponents.Radius);

            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate,
                                  new List<ValueType>() { FaceType.BotFlange, FaceType.TopFlange, (int)PlateFlags.None });

            // The arguments are 0.5, then the BFBot flange set, then the shared front-web-top
            // depth-axis set.
            AddSquareNotchPartialDepth(0.5, mNotchSquareBFBotComponents, mDepthAxisNotchSquareWFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeOnlyTop_T,
                                                CutTypeFlags.CornerNotchSquareRathole,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Flange-only variant for the bottom-flange top, with the plain cut type. It has no
            // full-span faces, no web patterns and no delegate match, and it passes 0 to
            // AddSquareNotch.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width,
                                                mNotchSquareBFTopComponents.Height,
                                                mNotchSquareBFTopComponents.Radius);

            AddSquareNotch(0, mNotchSquareBFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeOnlyBot_T,
                                                CutTypeFlags.CornerNotchSquareRathole,
                                                mProfilesT,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Flange-only variant for the bottom-flange bottom, built exactly like the block above
            // but with the BFBot/TFTop pair and the BFBot components.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width,
                                                mNotchSquareBFBotComponents.Height,
                                                mNotchSquareBFBotComponents.Radius);

            AddSquareNotch(0, mNotchSquareBFBotComponents);

        }

        /// <summary>
        /// Builds eight patterns on mProfilesM. Four are full-depth: two on the bottom flange and
        /// two on the front web. The other four are partial-depth, each combining one flange face
        /// with one web face under a combined coping axis. Every block here passes 0 as the first
        /// notch argument, and none adds a delegate match.
        /// </summary>
        private void Build_SquareNotchRathole_M()
        {
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Full_M,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // Unlike the T full-depth blocks, an M full-depth pattern adds one full-span face,
            // created with false as its third argument. For the bottom-flange top that face is the
            // front web only.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, false, mEdgeLineVerticalDown));

            // The flange cut-through pair is the same BFTop/TFBot pair used by the T
            // bottom-flange-top blocks.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width,
                                                mNotchSquareBFTopComponents.Height,
                                                mNotchSquareBFTopComponents.Radius);

            AddSquareNotch(0, mNotchSquareBFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Full_M,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisFlanges);                                                
                                             
            // The bottom-flange bottom notch lists the rear web as its only full-span face, where
            // the top notch above used the front web.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, false, mEdgeLineVerticalDown)); ;

            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width,
                                                mNotchSquareBFBotComponents.Height,
                                                mNotchSquareBFBotComponents.Radius);

            AddSquareNotch(0, mNotchSquareBFBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontTop_Full_M,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);                                                
                                             
            // Web notches use the web coping axis. The top-of-front-web notch lists only the top
            // flange at full span.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));

            // Same front-web-top/rear-web-bottom cut-through pair and WFTop components as the
            // first T block.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareWFTopComponents.Width,
                                                mNotchSquareWFTopComponents.Height,
                                                mNotchSquareWFTopComponents.Radius);

            AddSquareNotch(0, mNotchSquareWFTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_Full_M,
                                                CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisWeb);                                                
                                             
            // The bottom-of-front-web notch lists only the bottom flange at full span.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));

            // The cut-through pair here is front-web bottom with rear-web top, with the matching
            // WFBot components.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareWFBotComponents.Width,
                                                mNotchSquareWFBotComponents.Height,
                                                mNotchSquareWFBotComponents.Radius);

            AddSquareNotch(0, mNotchSquareWFBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Partial_M,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisBotFlangeAndWebFront);                                                
                                             
            // Partial-depth M blocks use the profile patterns without the CutThrough suffix. Their
            // coping axis names the two faces involved, bottom flange and front web here, matching
            // the BFTop and WFBot profiles.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfile);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width,
                                                mNotchSquareBFTopComponents.Height,
                                                mNotchSquareBFTopComponents.Radius);

            // The depth-axis set follows the web profile added above: WFBot here, whereas both T
            // partial-depth blocks use the WFTop set.
            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFBotComponents.Width,
                                                mDepthAxisNotchSquareWFBotComponents.Height,
                                                mDepthAxisNotchSquareWFBotComponents.Radius);

            // As in the T partial-depth blocks, the flange set comes before the depth-axis set, in
            // the same order as the AddEdgeComponents calls.
            AddSquareNotchPartialDepth(0, mNotchSquareBFTopComponents, mDepthAxisNotchSquareWFBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Partial_M,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisBotFlangeAndWebRear);                                                
                                             
            // Bottom-flange bottom is paired with the rear-web top, consistent with the
            // BotFlangeAndWebRear coping axis and the WRTop depth-axis components below.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfile);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width,
                                                mNotchSquareBFBotComponents.Height,
                                                mNotchSquareBFBotComponents.Radius);

            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWRTopComponents.Width,
                                                mDepthAxisNotchSquareWRTopComponents.Height,
                                                mDepthAxisNotchSquareWRTopComponents.Radius);

            AddSquareNotchPartialDepth(0, mNotchSquareBFBotComponents, mDepthAxisNotchSquareWRTopComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeTop_Partial_M,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisTopFlangeAndWebRear);                                                
                                             
            // Top-flange top is paired with rear-web bottom under the TopFlangeAndWebRear coping
            // axis. The flange set is TFTop and the depth-axis set is WRBot.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfile);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareTFTopComponents.Width,
                                                mNotchSquareTFTopComponents.Height,
                                                mNotchSquareTFTopComponents.Radius);

            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWRBotComponents.Width,
                                                mDepthAxisNotchSquareWRBotComponents.Height,
                                                mDepthAxisNotchSquareWRBotComponents.Radius);

            AddSquareNotchPartialDepth(0, mNotchSquareTFTopComponents, mDepthAxisNotchSquareWRBotComponents);

            //------------------------------------------------------
            mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeBot_Partial_M,
                                                CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                                mProfilesM,
                                                mSidesLeftRight,
                                                mCopingAxisTopFlangeAndWebFront);                                                
                                             
            // Top-flange bottom is paired with front-web top under the TopFlangeAndWebFront coping
            // axis. It reuses the WFTop depth-axis set that the T partial-depth blocks also use.
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfile);
            mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfile);

            mBuildCopePattern.AddEdgeComponents(mNotchSquareTFBotComponents.Width,
                                                mNotchSquareTFBotComponents.Height,
                                                mNotchSquareTFBotComponents.Radius);

            mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFTopComponents.Width,
                                                mDepthAxisNotchSquareWFTopComponents.Height,
                                                mDepthAxisNotchSquareWFTopComponents.Radius);

            // The last pattern uses the same call order as every other partial-depth block: flange
            // components first, then depth-axis components.
            AddSquareNotchPartialDepth(0, mNotchSquareTFBotComponents, mDepthAxisNotchSquareWFTopComponents);
        }
        #endregion

    }
}
