/*
 * Builds the square-notch rathole cope patterns, with one private method per profile set
 * (mProfilesUL, mProfilesB, mProfilesI, mProfilesU, mProfilesL) in the partial CopeLibrary class.
 * Every pattern is made the same way. A new CopePattern is stored in the shared field
 * mBuildCopePattern with an ID, cut-type flags, the profile set, the left/right sides and a coping
 * axis or single face. Profile patterns, edge-component name sets and sometimes a delegate match
 * are then added, and AddSquareNotch or AddSquareNotchPartialDepth is called with a number and the
 * same component sets. Because each new CopePattern overwrites mBuildCopePattern, all
 * configuration calls for a pattern must sit between its construction and the next one, with the
 * closing Add call last.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
  public partial class CopeLibrary
  {
    //
    // pattern specific creators
    private void Build_SquareNotchRathole_Shared()
    {
      // Only one pattern is built here, for the mProfilesUL set about the flange coping axis; it
      // is the one constructor in this file that passes CopePattern.Flags.None explicitly.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Full_UL, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesUL, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);

      // Both web faces get a full-span profile with the flag set to true and the downward vertical
      // edge line; the same pair of lines recurs in the full-depth flange patterns of
      // Build_SquareNotchRathole_I.
      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));

      // The two flange cut-through profiles are added top-flange-bottom first, then
      // bottom-flange-top; the I-set full-depth pattern adds the same two in the reverse order.
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);

      // Edge components are passed as the string names of a component set, always in Width,
      // Height, Radius order throughout this file; here they come from
      // mNotchSquareTFBotComponents, the same set handed to AddSquareNotch below, so the two must
      // be changed together.
      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius });

      // AddSquareNotch runs while mBuildCopePattern still holds the pattern configured above; its
      // first argument is 0 here, as in every pattern of this file except the six full- and
      // partial-depth flange patterns of Build_SquareNotchRathole_I, which pass 0.5.
      AddSquareNotch(0, mNotchSquareTFBotComponents);
    }

    /// <summary>
    /// Builds two patterns for the mProfilesB set, both with the plain CornerNotchSquareRathole cut
    /// type about the web axis and with no whole-face profile pattern, only a pair of web
    /// cut-through profiles each.
    /// </summary>
    private void Build_SquareNotchRathole_B()
    {
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontTop_B, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesB, mSidesLeftRight, mCopingAxisWeb);

      // Each web pattern pairs a web-front cut-through with the web-rear cut-through of the
      // opposite end: front top with rear bottom here, front bottom with rear top below; the same
      // pairings recur in the I, U and L web patterns.
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFTopComponents);

      // Reassigning mBuildCopePattern starts the second, independent pattern; the first pattern's
      // AddSquareNotch call has already run, so nothing after this line reaches it through the
      // field.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_B, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesB, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFBotComponents);
    }

    /// <summary>
    /// Builds twelve patterns for the mProfilesI set in four groups: two full-depth web patterns,
    /// two full-depth flange patterns, four partial-depth flange patterns and four single-flange
    /// patterns.
    /// </summary>
    private void Build_SquareNotchRathole_I()
    {
      // Each full-depth web pattern starts with a whole-span profile on one flange with the flag
      // set to false: the top flange for the top notch here, the bottom flange for the bottom
      // notch below.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontTop_I, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesI, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_I, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesI, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFBotComponents);

      // The full-depth flange patterns are coped about mCopingAxisFlanges and carry both web faces
      // as full-span profiles with the flag true, plus a pair of flange cut-through profiles with
      // the bottom flange listed first.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Full_I, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesI, mSidesLeftRight, mCopingAxisFlanges);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius });
      // The delegate match takes a List<ValueType>, so the two FaceType values and the integer 0
      // are boxed into one mixed list; every delegate match in this file passes the same
      // BotFlange, TopFlange, 0 arguments, including those of the top-flange partial patterns.
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      // These flange patterns pass 0.5 instead of 0; in this file 0.5 appears exactly in the six
      // patterns that also add the DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate match.
      AddSquareNotch(0.5, mNotchSquareBFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Full_I, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesI, mSidesLeftRight, mCopingAxisFlanges);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));


      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius });
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      AddSquareNotch(0.5, mNotchSquareBFBotComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Partial_I, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesI, mSidesLeftRight, FaceType.BotFlange);

      // The flange profile here is the non-cut-through variant, joined by the web cut-through pair
      // whose web-front end matches the flange: front bottom with rear top for bottom-flange
      // patterns, front top with rear bottom for top-flange ones.
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius });
      // A second edge-component set comes from the depth-axis components, and
      // AddSquareNotchPartialDepth receives the same two sets in the same order, notch set first
      // and depth set second.
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWFBotComponents.Width, mDepthAxisNotchSquareWFBotComponents.Height, mDepthAxisNotchSquareWFBotComponents.Radius });
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      AddSquareNotchPartialDepth(0.5, mNotchSquareBFTopComponents, mDepthAxisNotchSquareWFBotComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeBot_Partial_I, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesI, mSidesLeftRight, FaceType.BotFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius });
      // Both bottom-flange partial patterns share mDepthAxisNotchSquareWFBotComponents, and both
      // top-flange ones share mDepthAxisNotchSquareWFTopComponents; only the flange notch set
      // differs between each pair.
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWFBotComponents.Width, mDepthAxisNotchSquareWFBotComponents.Height, mDepthAxisNotchSquareWFBotComponents.Radius });
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      AddSquareNotchPartialDepth(0.5, mNotchSquareBFBotComponents, mDepthAxisNotchSquareWFBotComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeTop_Partial_I, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesI, mSidesLeftRight, FaceType.TopFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFTopComponents.Width, mNotchSquareTFTopComponents.Height, mNotchSquareTFTopComponents.Radius });
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWFTopComponents.Width, mDepthAxisNotchSquareWFTopComponents.Height, mDepthAxisNotchSquareWFTopComponents.Radius });
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      AddSquareNotchPartialDepth(0.5, mNotchSquareTFTopComponents, mDepthAxisNotchSquareWFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeBot_Partial_I, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesI, mSidesLeftRight, FaceType.TopFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius });
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWFTopComponents.Width, mDepthAxisNotchSquareWFTopComponents.Height, mDepthAxisNotchSquareWFTopComponents.Radius });
      mBuildCopePattern.AddDelegateMatch(DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate, new List<ValueType> { FaceType.BotFlange, FaceType.TopFlange, 0 });

      AddSquareNotchPartialDepth(0.5, mNotchSquareTFBotComponents, mDepthAxisNotchSquareWFTopComponents);

      // The four single-flange patterns use the plain CornerNotchSquareRathole cut type, one
      // non-cut-through flange profile, one edge set and AddSquareNotch with 0, with no web
      // profiles and no delegate match.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeOnlyTop_I, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesI, mSidesLeftRight, FaceType.BotFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareBFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeOnlyBot_I, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesI, mSidesLeftRight, FaceType.BotFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareBFBotComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeOnlyTop_I, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesI, mSidesLeftRight, FaceType.TopFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFTopComponents.Width, mNotchSquareTFTopComponents.Height, mNotchSquareTFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareTFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeOnlyBot_I, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesI, mSidesLeftRight, FaceType.TopFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareTFBotComponents);
    }

    /// <summary>
    /// Builds six patterns for the mProfilesU set: two full-depth web patterns, two partial-depth
    /// flange patterns and two single-flange patterns.
    /// </summary>
    private void Build_SquareNotchRathole_U()
    {
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontTop_U, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesU, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_U, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesU, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFBotComponents);

      // The U partial-depth patterns are coped about mCopingAxisAll_FlangesFirst, list the
      // web-rear cut-through before the web-front one, add no delegate match and pass 0 to
      // AddSquareNotchPartialDepth.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Partial_U, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesU, mSidesLeftRight, mCopingAxisAll_FlangesFirst);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius });
      // The depth-axis set is the web-rear one whose end matches the first web cut-through listed:
      // WRBot for this bottom-flange-top pattern, WRTop for the top-flange-bottom pattern below.
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWRBotComponents.Width, mDepthAxisNotchSquareWRBotComponents.Height, mDepthAxisNotchSquareWRBotComponents.Radius });

      AddSquareNotchPartialDepth(0, mNotchSquareBFTopComponents, mDepthAxisNotchSquareWRBotComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeBot_Partial_U, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesU, mSidesLeftRight, mCopingAxisAll_FlangesFirst);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfile);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius });
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWRTopComponents.Width, mDepthAxisNotchSquareWRTopComponents.Height, mDepthAxisNotchSquareWRTopComponents.Radius });

      AddSquareNotchPartialDepth(0, mNotchSquareTFBotComponents, mDepthAxisNotchSquareWRTopComponents);

      // Only two single-flange patterns exist for this set, top flange top and bottom flange
      // bottom, each with one non-cut-through profile about a single face.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeOnlyTop_U, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesU, mSidesLeftRight, FaceType.TopFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFTopComponents.Width, mNotchSquareTFTopComponents.Height, mNotchSquareTFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareTFTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeOnlyBot_U, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesU, mSidesLeftRight, FaceType.BotFlange);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfile);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareBFBotComponents);
    }

    /// <summary>
    /// Builds four patterns for the mProfilesL set: a full-depth bottom web pattern, a plain top
    /// web pattern, a partial-depth flange pattern and a top-flange pattern.
    /// </summary>
    private void Build_SquareNotchRathole_L()
    {
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontBot_L, CutTypeFlags.CornerNotchSquareRatholeFullDepth,
                                          mProfilesL, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFBotComponents);

      // This top web pattern has the plain cut type and only the web cut-through pair, the same
      // shape as the B-set web patterns.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeWebFrontOnlyTop_L, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesL, mSidesLeftRight, mCopingAxisWeb);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareWFTopComponents);

      // This partial-depth pattern lists four cut-through profiles, two flange and two web, and no
      // non-cut-through flange profile; its depth-axis set is
      // mDepthAxisNotchSquareWRTopComponents, matching the web-rear profile listed first.
      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeBotFlangeTop_Partial_L, CutTypeFlags.CornerNotchSquareRatholePartialDepth,
                                          mProfilesL, mSidesLeftRight, mCopingAxisAll_FlangesFirst);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFBotProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWRTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeWFBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius });
      mBuildCopePattern.AddEdgeComponents(new string[] { mDepthAxisNotchSquareWRTopComponents.Width, mDepthAxisNotchSquareWRTopComponents.Height, mDepthAxisNotchSquareWRTopComponents.Radius });

      AddSquareNotchPartialDepth(0, mNotchSquareBFTopComponents, mDepthAxisNotchSquareWRTopComponents);

      mBuildCopePattern = new CopePattern(IDNotchSquareRatholeTopFlangeOnlyTop_L, CutTypeFlags.CornerNotchSquareRathole,
                                          mProfilesL, mSidesLeftRight, mCopingAxisFlanges);

      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeTFTopProfileCutThrough);
      mBuildCopePattern.AddProfilePattern(mNotchSquareRatholeBFBotProfileCutThrough);

      mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFTopComponents.Width, mNotchSquareTFTopComponents.Height, mNotchSquareTFTopComponents.Radius });

      AddSquareNotch(0, mNotchSquareTFTopComponents);
    }

  }
}
