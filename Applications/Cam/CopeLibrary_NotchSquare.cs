/*
 * Defines the square corner-notch cope patterns for I, U, L and T profiles, with one method per
 * profile family, each building a fixed sequence of CopePattern objects. Every block follows the
 * same steps in the same order: assign a new CopePattern to the shared mBuildCopePattern field,
 * add its profile patterns, add one or two Width/Height/Radius edge-component triples, optionally
 * add an inner-plate delegate match, then call AddSquareNotch or AddSquareNotchPartialDepth. The
 * profile patterns and component objects are read from fields of the partial class when each call
 * runs, so those fields must hold their intended values before these methods run. Blocks with a
 * partial-depth cut type end with AddSquareNotchPartialDepth and a second, depth-axis component
 * set; every other block ends with AddSquareNotch.
 */
using System.Collections.Generic;
using System;

using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region I-Profile

        /// <summary>
        /// Builds twelve I-profile patterns: two full-depth web notches, two full-depth
        /// bottom-flange notches, four partial-depth flange notches and four flange-only notches.
        /// Nothing is returned. The method's only effect comes from the calls it makes on
        /// mBuildCopePattern, AddSquareNotch and AddSquareNotchPartialDepth. When it ends,
        /// mBuildCopePattern still refers to the last pattern built, the one with
        /// IDNotchSquareTopFlangeOnlyBot_I.
        /// </summary>
        void Build_SquareNotch_I()
        {
            // Each new assignment replaces the reference that the following Add calls act on.
            // Every configuration call for a pattern must therefore sit between its own assignment
            // and the next one. A line moved across a block boundary would attach to the wrong
            // pattern.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontTop_I
                , CutTypeFlags.CornerNotchSquareFullDepth, this.mProfilesI, this.mSidesLeftRight, this.mCopingAxisWeb,
                CopePattern.Flags.None);
            // A full-span top-flange pattern is built inline with the shared vertical-down edge
            // line and false as its third argument. The full-depth flange blocks further down pass
            // true instead, for both web faces.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));											//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            // The string array is built fresh from the component object's current Width, Height
            // and Radius, always in that order in this file. The same component object then goes
            // to AddSquareNotch, so the edge components and the notch call stay in step only if
            // both lines are changed together.
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFTopComponents.Width, this.mNotchSquareWFTopComponents.Height, this.mNotchSquareWFTopComponents.Radius });
            // In this file, 0.5 is passed only on the blocks that also register the inner-plate
            // delegate match, and 0.0 on all others; this web notch has no match and passes 0.0.
            this.AddSquareNotch(0.0, this.mNotchSquareWFTopComponents);


            // This block mirrors the one above for the bottom corner. The bottom flange replaces
            // the top flange, and the front-bottom and rear-top cut-throughs replace front-top and
            // rear-bottom.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_I
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesI, mSidesLeftRight, mCopingAxisWeb,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));												//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFBotComponents.Width, this.mNotchSquareWFBotComponents.Height, this.mNotchSquareWFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFBotComponents);

            // A full-depth flange notch: the coping axis switches to mCopingAxisFlanges, and both
            // web faces are added as full-span patterns ahead of the two flange cut-throughs.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Full_I
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesI, mSidesLeftRight, mCopingAxisFlanges,
                CopePattern.Flags.None);
            // The two web faces are separate ProfilePattern instances, each with true as the third
            // argument, unlike the single flange pattern of the web-notch blocks.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));																//F - W
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfileCutThrough);													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfileCutThrough);													//F - W
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            // The list is typed List<ValueType> so that FaceType values and an int can share it,
            // and each element is boxed when added. Every delegate match in this file uses this
            // same three-element argument list.
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            // This block passes 0.5 where the web notches above pass 0.0; the difference goes
            // together with the delegate match added just before.
            this.AddSquareNotch(0.5, this.mNotchSquareBFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Full_I
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesI, mSidesLeftRight, mCopingAxisFlanges,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfileCutThrough);													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfileCutThrough);													//F - W
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotch(0.5, this.mNotchSquareBFBotComponents);

            // A partial-depth bottom-flange notch. The coping argument is the single face
            // FaceType.BotFlange rather than a coping-axis field, and the pattern carries two
            // edge-component triples.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Partial_I
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.BotFlange,
                CopePattern.Flags.None);
            // The plain flange profile is used here, not the cut-through variant the full-depth
            // flange blocks use.
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfile);																				//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            // The depth-axis triple is added after the flange triple. AddSquareNotchPartialDepth
            // below receives the same two objects in the same order, flange first, then depth
            // axis.
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFBotComponents.Width, this.mDepthAxisNotchSquareWFBotComponents.Height, this.mDepthAxisNotchSquareWFBotComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            // The first component argument is the flange set and the second the web-front bottom
            // depth-axis set, matching the two AddEdgeComponents calls above.
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareBFTopComponents, this.mDepthAxisNotchSquareWFBotComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Partial_I
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.BotFlange,
                CopePattern.Flags.None);
            // The bottom variant shares the web cut-throughs and depth-axis components with the
            // block above; only the flange profile and the flange triple change.
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfile);																				//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFBotComponents.Width, this.mDepthAxisNotchSquareWFBotComponents.Height, this.mDepthAxisNotchSquareWFBotComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareBFBotComponents, this.mDepthAxisNotchSquareWFBotComponents);

            // For top-flange partial notches, the coping face, the web cut-throughs and the
            // depth-axis set all switch to their top counterparts, with
            // mDepthAxisNotchSquareWFTopComponents as the second triple.
            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeTop_Partial_I
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.TopFlange,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfile);																				//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFTopComponents.Width, this.mNotchSquareTFTopComponents.Height, this.mNotchSquareTFTopComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFTopComponents.Width, this.mDepthAxisNotchSquareWFTopComponents.Height, this.mDepthAxisNotchSquareWFTopComponents.Radius });
            // The match arguments stay BotFlange, TopFlange, 0 here, the same list as on the
            // bottom-flange blocks, even though this pattern's coping face is the top flange.
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareTFTopComponents, this.mDepthAxisNotchSquareWFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeBot_Partial_I
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.TopFlange,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfile);																				//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFBotComponents.Width, this.mNotchSquareTFBotComponents.Height, this.mNotchSquareTFBotComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFTopComponents.Width, this.mDepthAxisNotchSquareWFTopComponents.Height, this.mDepthAxisNotchSquareWFTopComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareTFBotComponents, this.mDepthAxisNotchSquareWFTopComponents);

            // Each of the four flange-only notches uses the plain CornerNotchSquare cut type, one
            // profile pattern and one component triple, registers no delegate match, and passes
            // 0.0.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeOnlyTop_I
                , CutTypeFlags.CornerNotchSquare, mProfilesI, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            // The same mNotchSquareBFTopComponents object also drives the full-depth and
            // partial-depth bottom-flange-top notches above, so any change to it reaches all
            // three.
            this.AddSquareNotch(0.0, this.mNotchSquareBFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeOnlyBot_I
                , CutTypeFlags.CornerNotchSquare, mProfilesI, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeOnlyTop_I
                , CutTypeFlags.CornerNotchSquare, mProfilesI, mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFTopComponents.Width, this.mNotchSquareTFTopComponents.Height, this.mNotchSquareTFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareTFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeOnlyBot_I, CutTypeFlags.CornerNotchSquare, mProfilesI,
                mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFBotComponents.Width, this.mNotchSquareTFBotComponents.Height, this.mNotchSquareTFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareTFBotComponents);
        }
        #endregion

        #region U-Profile

        /// <summary>
        /// Builds six U-profile patterns: two full-depth web notches, two partial-depth flange
        /// notches and two flange-only notches. No U pattern registers a delegate match, and every
        /// notch call passes 0.0.
        /// </summary>
        void Build_SquareNotch_U()
        {
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontTop_U
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesU, mSidesLeftRight, mCopingAxisWeb,
                CopePattern.Flags.None);
            // The flange paired with each web corner is the reverse of the I-profile blocks. The
            // top web notch here requires the bottom flange at full span, and the bottom web notch
            // requires the top flange.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));												//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFTopComponents.Width, this.mNotchSquareWFTopComponents.Height, this.mNotchSquareWFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_U
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesU, mSidesLeftRight, this.mCopingAxisWeb,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, this.mEdgeLineVerticalDown));												//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFBotComponents.Width, this.mNotchSquareWFBotComponents.Height, this.mNotchSquareWFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFBotComponents);

            // U partial-depth notches use mCopingAxisAll_FlangesFirst instead of a single flange
            // face. They take their depth-axis triple from the web-rear components (rear-bottom
            // here, rear-top for the top-flange block) rather than from web-front.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Partial_U
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesU, mSidesLeftRight, this.mCopingAxisAll_FlangesFirst,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfile);																				//F - F
            // The rear cut-through is added before the front one here, the reverse of the order in
            // the I-profile partial blocks.
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWRBotComponents.Width, this.mDepthAxisNotchSquareWRBotComponents.Height, this.mDepthAxisNotchSquareWRBotComponents.Radius });
            this.AddSquareNotchPartialDepth(0.0, this.mNotchSquareBFTopComponents, this.mDepthAxisNotchSquareWRBotComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeBot_Partial_U
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesU, mSidesLeftRight, this.mCopingAxisAll_FlangesFirst,
                CopePattern.Flags.None);
            // This block mirrors the one above: top-flange bottom profile, rear-top then
            // front-bottom cut-throughs, and the web-rear top depth-axis set.
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfile);																				//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFBotComponents.Width, this.mNotchSquareTFBotComponents.Height, this.mNotchSquareTFBotComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWRTopComponents.Width, this.mDepthAxisNotchSquareWRTopComponents.Height, this.mDepthAxisNotchSquareWRTopComponents.Radius });
            this.AddSquareNotchPartialDepth(0.0, this.mNotchSquareTFBotComponents, this.mDepthAxisNotchSquareWRTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeOnlyTop_U
                , CutTypeFlags.CornerNotchSquare, mProfilesU, mSidesLeftRight, FaceType.TopFlange, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFTopComponents.Width, this.mNotchSquareTFTopComponents.Height, this.mNotchSquareTFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareTFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeOnlyBot_U
                , CutTypeFlags.CornerNotchSquare, mProfilesU, mSidesLeftRight, FaceType.BotFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfile);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareBFBotComponents);
        }
        #endregion

        #region L-Profile

        /// <summary>
        /// Builds four L-profile patterns: a full-depth bottom web notch, a plain top web notch, a
        /// partial-depth bottom-flange notch and a plain top-flange notch. None registers a
        /// delegate match, and every notch call passes 0.0.
        /// </summary>
        void Build_SquareNotch_L()
        {
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_L
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesL, mSidesLeftRight, mCopingAxisWeb,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));                     //W - F
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));                     //W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFBotComponents.Width, this.mNotchSquareWFBotComponents.Height, this.mNotchSquareWFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFBotComponents);


            // The top web notch uses the plain CornerNotchSquare type with only the two web
            // cut-throughs and no flange requirement, unlike the full-depth bottom web notch
            // above.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontOnlyTop_L
                , CutTypeFlags.CornerNotchSquare, mProfilesL, mSidesLeftRight, this.mCopingAxisWeb, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFTopComponents.Width, this.mNotchSquareWFTopComponents.Height, this.mNotchSquareWFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Partial_L
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesL, mSidesLeftRight, this.mCopingAxisAll_FlangesFirst,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);													//W - R
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);													//W - F
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            // The depth-axis triple comes from the web-rear top components, the same set the U
            // top-flange partial notch uses.
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWRTopComponents.Width, this.mDepthAxisNotchSquareWRTopComponents.Height, this.mDepthAxisNotchSquareWRTopComponents.Radius });
            this.AddSquareNotchPartialDepth(0.0, this.mNotchSquareBFTopComponents, this.mDepthAxisNotchSquareWRTopComponents);

            // The coping axis is mCopingAxisFlanges. The top-flange top cut-through is paired with
            // the opposite bottom-flange bottom cut-through under a single component triple.
            mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeOnlyTop_L
                , CutTypeFlags.CornerNotchSquare, mProfilesL, mSidesLeftRight, this.mCopingAxisFlanges, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareTFTopComponents.Width, this.mNotchSquareTFTopComponents.Height, this.mNotchSquareTFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareTFTopComponents);
        }
        #endregion

        #region T-Profile

        /// <summary>
        /// Builds eight T-profile patterns: two web notches (one full-depth, one plain), two
        /// full-depth bottom-flange notches, two partial-depth bottom-flange notches and two
        /// bottom-flange-only notches. Only the full-depth and partial-depth flange notches
        /// register the delegate match and pass 0.5; the rest pass 0.0.
        /// </summary>
        void Build_SquareNotch_T()
        {
            // The full-depth top web notch requires both flanges at full span with true, as the
            // L-profile web notch does.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontTop_T
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisWeb,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));                     //W - F
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, this.mEdgeLineVerticalDown));                     //W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFTopComponents.Width, this.mNotchSquareWFTopComponents.Height, this.mNotchSquareWFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFTopComponents);


            // The bottom web notch uses the plain CornerNotchSquare type with just the two web
            // cut-throughs, so it carries no flange requirement.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_T
                , CutTypeFlags.CornerNotchSquare, mProfilesT, mSidesLeftRight, this.mCopingAxisWeb, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareWFBotComponents.Width, this.mNotchSquareWFBotComponents.Height, this.mNotchSquareWFBotComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareWFBotComponents);

            // The two full-depth flange notches repeat the I-profile full-depth flange blocks,
            // only with mProfilesT and the T-specific IDs.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Full_T
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));																//F - W
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfileCutThrough);													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfileCutThrough);													//F - W
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotch(0.5, this.mNotchSquareBFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Full_T
                , CutTypeFlags.CornerNotchSquareFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, this.mEdgeLineVerticalDown));													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfileCutThrough);													//F - W
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfileCutThrough);													//F - W
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotch(0.5, this.mNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Partial_T
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            // Both T partial notches, top and bottom, take their depth-axis triple from the
            // web-front top components.
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFTopComponents.Width, this.mDepthAxisNotchSquareWFTopComponents.Height, this.mDepthAxisNotchSquareWFTopComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareBFTopComponents, this.mDepthAxisNotchSquareWFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Partial_T
                , CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges,
                CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfileCutThrough);													//F - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWFTopProfileCutThrough);													//W - F
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareWRBotProfileCutThrough);													//W - R
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mDepthAxisNotchSquareWFTopComponents.Width, this.mDepthAxisNotchSquareWFTopComponents.Height, this.mDepthAxisNotchSquareWFTopComponents.Radius });
            mBuildCopePattern.AddDelegateMatch(this.DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });
            // The 0.5 argument and the delegate match above again go together, as on every other
            // block in this file that passes 0.5.
            this.AddSquareNotchPartialDepth(0.5, this.mNotchSquareBFBotComponents, this.mDepthAxisNotchSquareWFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeOnlyTop_T
                , CutTypeFlags.CornerNotchSquare, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);						
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFTopComponents.Width, this.mNotchSquareBFTopComponents.Height, this.mNotchSquareBFTopComponents.Radius });
            this.AddSquareNotch(0.0, this.mNotchSquareBFTopComponents);

            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeOnlyBot_T
                , CutTypeFlags.CornerNotchSquare, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);							
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(this.mNotchSquareTFTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { this.mNotchSquareBFBotComponents.Width, this.mNotchSquareBFBotComponents.Height, this.mNotchSquareBFBotComponents.Radius });
            // This is the last T pattern; it registers no delegate match and passes 0.0, like the
            // other flange-only block above.
            this.AddSquareNotch(0.0, this.mNotchSquareBFBotComponents);
        }
        #endregion
    }
}
