/*
 * Registers chamfered corner-notch cope patterns for the T and M profile sets. Each block replaces
 * the shared mBuildCopePattern with a new CopePattern and attaches the prebuilt cut-through notch
 * patterns for one face pair. Full-depth variants also get full-span vertical-down patterns on the
 * other pair of faces. Each block then names one notch's Width and Depth edge components, adds a
 * match delegate over the notched face pair, and calls AddChamferedNotch. Every configuration call
 * goes through the shared field, so a block's steps must stay together ahead of its
 * AddChamferedNotch call; a line moved past the next constructor configures a different pattern.
 */
using System;
using System.Collections.Generic;

using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam 
{
    public partial class CopeLibrary
    {
        /// <summary>
        /// Builds six patterns for mProfilesT: two on the web faces (mCopingAxisWeb) and four on
        /// the flanges (mCopingAxisFlanges). The CornerNotchChamferedFullDepth variants add
        /// full-span patterns on both faces of the other pair and match through
        /// DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate. The CornerNotchChamfered variants
        /// add no such patterns and match through
        /// DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate. The web-front top notch has
        /// only the full-depth form here and the web-front bottom notch only the plain form; the
        /// flange notches have both forms.
        /// </summary>
        private void Build_ChamferedNotch_T()
        {
            mBuildCopePattern = new CopePattern(IDNotchChamferedWebFrontTop_T, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            // Both flanges get a full-span vertical-down pattern, with true as the third
            // ProfilePattern argument, as all T patterns use.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
            // The web-front-top cut-through is paired with the web-rear-bottom one; the bottom
            // notch below uses the opposite pairing.
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWRBotProfileCutThrough);
            // The edge component names are taken from the web-front-top component set, the face
            // this pattern's ID refers to.
            mBuildCopePattern.AddEdgeComponents(new string[]{ mNotchChamferedWFTopComponents.Width, mNotchChamferedWFTopComponents.Depth});
            // FaceType and CopeSpan values share one List<ValueType>, so the enum values are
            // boxed. CopeSpan.Unknown follows the two web faces being matched.
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, CopeSpan.Unknown });
            AddChamferedNotch(0);

            // Plain web-front bottom notch: only the two cut-through patterns, without full-span
            // flange patterns.
            mBuildCopePattern = new CopePattern(IDNotchChamferedWebFrontBot_T, CutTypeFlags.CornerNotchChamfered, mProfilesT, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWRTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[]{ mNotchChamferedWFBotComponents.Width, mNotchChamferedWFBotComponents.Depth});
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate, new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, CopeSpan.Unknown });
            AddChamferedNotch(0);

            // Full-depth bottom-flange top notch about the flanges axis; both web faces get
            // full-span vertical-down patterns.
            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeTop_Full_T, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFTopComponents.Width, mNotchChamferedBFTopComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });

            // This call and the next full-depth flange pattern's call pass 0.5 to
            // AddChamferedNotch, where every other call in the file passes 0.
            AddChamferedNotch(0.5);

            // Same as the pattern above, but with the bottom-notch pairing of bottom-flange-bottom
            // and top-flange-top cut-throughs.
            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeBot_Full_T, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFBotComponents.Width, mNotchChamferedBFBotComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });

            AddChamferedNotch(0.5);


            // Plain bottom-flange top notch: same cut-through patterns and components as the
            // full-depth version, but no web patterns and the does-not-intersect match.
            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeOnlyTop_T, CutTypeFlags.CornerNotchChamfered, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFTopComponents.Width, mNotchChamferedBFTopComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });
            AddChamferedNotch(0);

            // Plain counterpart of the full-depth bottom-flange bottom notch.
            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeOnlyBot_T, CutTypeFlags.CornerNotchChamfered, mProfilesT, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFBotComponents.Width, mNotchChamferedBFBotComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });
            AddChamferedNotch(0);
        }

        /// <summary>
        /// Registers four patterns for mProfilesM, all CornerNotchChamferedFullDepth and all
        /// matched through DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate. Unlike the T
        /// builds, each adds a full-span pattern on only one face and passes false as the third
        /// ProfilePattern argument. Plain variants are not built here for M, and every
        /// AddChamferedNotch call passes 0.
        /// </summary>
        private void Build_ChamferedNotch_M()
        {
            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeTop_Full_M, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            // Only the web front gets the full-span pattern for the top notch; the bottom notch
            // below uses the web rear instead.
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, false, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFTopComponents.Width, mNotchChamferedBFTopComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });
            AddChamferedNotch(0);

            mBuildCopePattern = new CopePattern(IDNotchChamferedBotFlangeBot_Full_M, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, false, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedBFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedTFTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchChamferedBFBotComponents.Width, mNotchChamferedBFBotComponents.Depth });
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.TopFlange, FaceType.BotFlange, CopeSpan.Unknown });
            AddChamferedNotch(0);

            // The web notches carry only the top flange (top notch) or the bottom flange (bottom
            // notch) as their full-span face.
            mBuildCopePattern = new CopePattern(IDNotchChamferedWebFrontTop_Full_M, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWRBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[]{ mNotchChamferedWFTopComponents.Width, mNotchChamferedWFTopComponents.Depth});
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, CopeSpan.Unknown });
            AddChamferedNotch(0);

            mBuildCopePattern = new CopePattern(IDNotchChamferedWebFrontBot_Full_M, CutTypeFlags.CornerNotchChamferedFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchChamferedWRTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[]{ mNotchChamferedWFBotComponents.Width, mNotchChamferedWFBotComponents.Depth});
            mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType>() { FaceType.WebFront, FaceType.WebRear, CopeSpan.Unknown });
            AddChamferedNotch(0);

        }
    }
}
