/*
 * Defines the identifier strings for square-corner rathole notch patterns, builds the edge lists
 * and profile patterns they share, and supplies the bounds, set and get delegates for their
 * variables. BuildNotchSquareCornerRatholeComponents fills the edge and profile fields.
 * BuildNotchSquareCornerRatholeLibrary then runs the shared builder first and the per-shape
 * builders after it. The set delegate stores the notch width and height with the corner radius
 * subtracted, and the get delegate adds the radius back, so a value survives a set followed by a
 * get. The bounds delegate limits the width, height and radius variables against the piece length,
 * other copes and internal plate limits. It then always passes the result on to the depth-notch
 * bounds helper.
 */
using System;
using System.Collections.Generic;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        //******************************************************************DefinitionComponents

        #region NotchSquareCornerRathole

        //name - de112
        public static string IDNotchSquareRatholeWebFrontTop_B
        { get { return "NotchSquareRatholeWebFrontTop_B"; } }
        //name - de114
        public static string IDNotchSquareRatholeWebFrontBot_B
        { get { return "NotchSquareRatholeWebFrontBot_B"; } }
        //name - de146
        public static string IDNotchSquareRatholeWebFrontTop_I
        { get { return "NotchSquareRatholeWebFrontTop_I"; } }
        //name - de124
        public static string IDNotchSquareRatholeWebFrontBot_I
        { get { return "NotchSquareRatholeWebFrontBot_I"; } }
        //name - de148
        public static string IDNotchSquareRatholeBotFlangeTop_Full_I
        { get { return "NotchSquareRatholeBotFlangeTop_Full_I"; } }
        //name - de149 **
        public static string IDNotchSquareRatholeBotFlangeBot_Full_I
        { get { return "NotchSquareRatholeBotFlangeBot_Full_I"; } }
        //name - de149
        public static string IDNotchSquareRatholeBotFlangeTop_Partial_I
        { get { return "NotchSquareRatholeBotFlangeTop_Partial_I"; } }
        //name - de150
        public static string IDNotchSquareRatholeBotFlangeBot_Partial_I
        { get { return "NotchSquareRatholeBotFlangeBot_Partial_I"; } }
        //name - de158
        public static string IDNotchSquareRatholeTopFlangeTop_Partial_I
        { get { return "NotchSquareRatholeTopFlangeTop_Partial_I"; } }
        //name - de161
        public static string IDNotchSquareRatholeTopFlangeBot_Partial_I
        { get { return "NotchSquareRatholeTopFlangeBot_Partial_I"; } }
        //name - de153
        public static string IDNotchSquareRatholeBotFlangeOnlyTop_I
        { get { return "NotchSquareRatholeBotFlangeOnlyTop_I"; } }
        //name - de156
        public static string IDNotchSquareRatholeBotFlangeOnlyBot_I
        { get { return "NotchSquareRatholeBotFlangeOnlyBot_I"; } }
        //name - de163
        public static string IDNotchSquareRatholeTopFlangeOnlyTop_I
        { get { return "NotchSquareRatholeTopFlangeOnlyTop_I"; } }
        //name - de165
        public static string IDNotchSquareRatholeTopFlangeOnlyBot_I
        { get { return "NotchSquareRatholeTopFlangeOnlyBot_I"; } }

        //name - de122
        public static string IDNotchSquareRatholeWebFrontTop_U
        { get { return "NotchSquareRatholeWebFrontTop_U"; } }
        //name - de123
        public static string IDNotchSquareRatholeWebFrontBot_U
        { get { return "NotchSquareRatholeWebFrontBot_U"; } }

        //name - de156
        public static string IDNotchSquareRatholeBotFlangeOnlyBot_U
        { get { return "NotchSquareRatholeBotFlangeOnlyBot_U"; } }

        //name - de163
        public static string IDNotchSquareRatholeTopFlangeOnlyTop_U
        { get { return "NotchSquareRatholeTopFlangeOnlyTop_U"; } }

        //name - de149
        public static string IDNotchSquareRatholeBotFlangeTop_Partial_U
        { get { return "NotchSquareRatholeBotFlangeTop_Partial_U"; } }
        //name - de161
        public static string IDNotchSquareRatholeTopFlangeBot_Partial_U
        { get { return "NotchSquareRatholeTopFlangeBot_Partial_U"; } }

        //name - de124
        public static string IDNotchSquareRatholeWebFrontBot_L
        { get { return "NotchSquareRatholeWebFrontBot_L"; } }
        //name - de123
        public static string IDNotchSquareRatholeWebFrontOnlyTop_L
        { get { return "NotchSquareRatholeWebFrontOnlyTop_L"; } }

        //name - de149
        public static string IDNotchSquareRatholeBotFlangeTop_Partial_L
        { get { return "NotchSquareRatholeBotFlangeTop_Partial_L"; } }

        //name - de163
        public static string IDNotchSquareRatholeTopFlangeOnlyTop_L
        { get { return "NotchSquareRatholeTopFlangeOnlyTop_L"; } }

        //name - de148
        public static string IDNotchSquareRatholeBotFlangeTop_Full_UL
        {
            // Like every ID in this region, the getter returns the property name without its
            // leading ID; _UL is the only two-letter suffix among them.
            get { return "NotchSquareRatholeBotFlangeTop_Full_UL"; }
        }

        //name - de112
        public static string IDNotchSquareRatholeWebFrontTop_T
        { get { return "NotchSquareRatholeWebFrontTop_T"; } }
        //name - de114
        public static string IDNotchSquareRatholeWebFrontBot_T
        { get { return "NotchSquareRatholeWebFrontBot_T"; } }
        //name - de148
        public static string IDNotchSquareRatholeBotFlangeTop_Full_T
        { get { return "NotchSquareRatholeBotFlangeTop_Full_T"; } }
        //name - de149 **
        public static string IDNotchSquareRatholeBotFlangeBot_Full_T
        { get { return "NotchSquareRatholeBotFlangeBot_Full_T"; } }
        //name - de149
        public static string IDNotchSquareRatholeBotFlangeTop_Partial_T
        { get { return "NotchSquareRatholeBotFlangeTop_Partial_T"; } }
        //name - de150
        public static string IDNotchSquareRatholeBotFlangeBot_Partial_T
        { get { return "NotchSquareRatholeBotFlangeBot_Partial_T"; } }
        //name - de153
        public static string IDNotchSquareRatholeBotFlangeOnlyTop_T
        { get { return "NotchSquareRatholeBotFlangeOnlyTop_T"; } }
        //name - de156
        public static string IDNotchSquareRatholeBotFlangeOnlyBot_T
        { get { return "NotchSquareRatholeBotFlangeOnlyBot_T"; } }

        //name - de148 **
        public static string IDNotchSquareRatholeBotFlangeTop_Full_M
        { get { return "NotchSquareRatholeBotFlangeTop_Full_M"; } }
        //name - de149 **
        public static string IDNotchSquareRatholeBotFlangeBot_Full_M
        { get { return "NotchSquareRatholeBotFlangeBot_Full_M"; } }
        //name - de112 **
        public static string IDNotchSquareRatholeWebFrontTop_Full_M
        { get { return "NotchSquareRatholeWebFrontTop_Full_M"; } }
        //name - de114 **
        public static string IDNotchSquareRatholeWebFrontBot_Full_M
        { get { return "NotchSquareRatholeWebFrontBot_Full_M"; } }
        //name - de149
        public static string IDNotchSquareRatholeBotFlangeTop_Partial_M
        { get { return "NotchSquareRatholeBotFlangeTop_Partial_M"; } }
        //name - de150
        public static string IDNotchSquareRatholeBotFlangeBot_Partial_M
        { get { return "NotchSquareRatholeBotFlangeBot_Partial_M"; } }
        //name - de161
        public static string IDNotchSquareRatholeTopFlangeTop_Partial_M
        { get { return "NotchSquareRatholeTopFlangeTop_Partial_M"; } }
        //name - de164
        public static string IDNotchSquareRatholeTopFlangeBot_Partial_M
        { get { return "NotchSquareRatholeTopFlangeBot_Partial_M"; } }

        /// <summary>
        /// Builds two edge lists and sixteen profile patterns: four faces (both flanges, web front,
        /// web rear), each with a Top and Bot span, each both normal and cut-through. Every
        /// Top-span profile receives the same top edge list object, and every Bot-span profile
        /// receives the same bottom list.
        /// </summary>
        private void BuildNotchSquareCornerRatholeComponents()
        {
            // Edge order for the top-span notch: a vertical edge going down, a clockwise
            // bottom-right quadrant arc for the rathole, then a horizontal edge going left.
            mNotchSquareRatholeTopEdgePattern =
                new List<EdgePattern>()
                        {   mEdgeLineVerticalDown,
                            mArcEdgeBRQuadrantCWRathole,
                            mEdgeLineHorizLeft
                        };

            // Mirror order for the bottom-span notch: a horizontal edge going right, a clockwise
            // top-right quadrant arc, then a vertical edge going down.
            mNotchSquareRatholeBotEdgePattern =
                new List<EdgePattern>()
                        {   mEdgeLineHorizRight,
                            mArcEdgeTRQuadrantCWRathole,
                            mEdgeLineVerticalDown
                        };

            // Index 1 is the arc in both lists. It is replaced with the result of
            // CloneAndSetOptional, so the shared mArc fields are not changed, and this happens
            // before any ProfilePattern receives the lists.
            mNotchSquareRatholeTopEdgePattern[1] = mNotchSquareRatholeTopEdgePattern[1].CloneAndSetOptional();
            mNotchSquareRatholeBotEdgePattern[1] = mNotchSquareRatholeBotEdgePattern[1].CloneAndSetOptional();

            // Flange profiles without cut-through (third argument false), one per flange and span.
            mNotchSquareRatholeBFTopProfile =
                new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, false, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeBFBotProfile =
                new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, false, mNotchSquareRatholeBotEdgePattern);
            mNotchSquareRatholeTFTopProfile =
                new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, false, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeTFBotProfile =
                new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, false, mNotchSquareRatholeBotEdgePattern);

            // Same flange and span combinations as above, with cut-through set to true.
            mNotchSquareRatholeBFTopProfileCutThrough =
                new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, true, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeBFBotProfileCutThrough =
                new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, true, mNotchSquareRatholeBotEdgePattern);
            mNotchSquareRatholeTFTopProfileCutThrough =
                new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, true, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeTFBotProfileCutThrough =
                new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, true, mNotchSquareRatholeBotEdgePattern);

            // Web front and web rear profiles without cut-through, built from the same two edge
            // lists as the flanges.
            mNotchSquareRatholeWFTopProfile =
                new ProfilePattern(FaceType.WebFront, CopeSpan.Top, false, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeWFBotProfile =
                new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, false, mNotchSquareRatholeBotEdgePattern);
            mNotchSquareRatholeWRTopProfile =
                new ProfilePattern(FaceType.WebRear, CopeSpan.Top, false, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeWRBotProfile =
                new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, false, mNotchSquareRatholeBotEdgePattern);

            // Cut-through versions of the four web profiles.
            mNotchSquareRatholeWFTopProfileCutThrough =
                new ProfilePattern(FaceType.WebFront, CopeSpan.Top, true, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeWFBotProfileCutThrough =
                new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, true, mNotchSquareRatholeBotEdgePattern);
            mNotchSquareRatholeWRTopProfileCutThrough =
                new ProfilePattern(FaceType.WebRear, CopeSpan.Top, true, mNotchSquareRatholeTopEdgePattern);
            mNotchSquareRatholeWRBotProfileCutThrough =
                new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, true, mNotchSquareRatholeBotEdgePattern);
        }

        /// <summary>
        /// The shared builder runs before the shape builders B, I, U, L, T and M, in that fixed
        /// order.
        /// </summary>
        private void BuildNotchSquareCornerRatholeLibrary()
        {
            Build_SquareNotchRathole_Shared();
            Build_SquareNotchRathole_B();
            Build_SquareNotchRathole_I();
            Build_SquareNotchRathole_U();
            Build_SquareNotchRathole_L();
            Build_SquareNotchRathole_T();
            Build_SquareNotchRathole_M();
        }
        #endregion

        #region Shared Functions
        /// <summary>
        /// Returns true when min and max were set for this variable. Width, height and depth come
        /// from span names 0 to 2, and the two radii come from radius names 0 and 1. A variable
        /// that matches no branch is left at 0..0 unless the depth-notch helper handles it.
        /// </summary>
        private bool DelegateBounds_SquareNotchRathole(
                            CopeVariable var,
                            ref double min,
                            ref double max)
        {
            //Fail by default
            bool handled = false;

            //Get the base variables from the var to find values for Width and Height vars.
            CopeVariable width, height, depth, radius, radius2;
            PieceView pv = var.Cope.PieceView;
            var.GetCoVariable(SpanVariableNames[0], out width);
            var.GetCoVariable(SpanVariableNames[1], out height);
            var.GetCoVariable(SpanVariableNames[2], out depth);
            var.GetCoVariable(RadiusVariableNames[0], out radius);
            var.GetCoVariable(RadiusVariableNames[1], out radius2);

            // With spacing fixed at 1, the two products below equal the raw width and height.
            double spacing = 1;

            double ulrengthIncludingSpacing = width.Value * spacing;
            double lengthIncludingSpacing = height.Value * spacing;

            //Get the limits defined by other copes
            Vector2 othCopesMaxPos = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

            //Default bounds
            min = max = 0;

            // Width: the lower limit is the first radius, or the larger radius when a second
            // radius exists. For example, radii 10 and 15 give min 15. The upper limit is the
            // smaller of the piece length and the X limit from other copes. For example, 3000 and
            // 500 give max 500.
            if (var.NameIs(SpanVariableNames[0]))
            {
                min = radius2 == null ? radius.Value : Math.Max( radius.Value, radius2.Value );
                max = Math.Min(pv.PieceLength, othCopesMaxPos.X);
                handled = true;
            }
            else
            {
                // The radius and height limits both depend on the internal plate leg and the span
                // to the notch, so these are looked up only for variables other than width.
                double calculatedUniformLeg;
                double calculatedSpanToNotch;
                GetInternalPlateLimitsForVariableBounds(
                    var, out calculatedUniformLeg, out calculatedSpanToNotch);

                if (var.NameIs(RadiusVariableNames[0]))
                {
                    // Radius: min stays 0, and max is the smaller of width and height minus the
                    // plate leg. For example, width 50, height 40 and leg 10 give max 30.
                    max = Math.Min(ulrengthIncludingSpacing, lengthIncludingSpacing - calculatedUniformLeg);
                    handled = true;
                }
                else if (var.NameIs(SpanVariableNames[1]))
                {
                    // Height must clear the plate leg plus the corner radius. For example, leg 10
                    // and radius 8 give min 18. The upper limit is the smaller of the span to the
                    // notch and the Y limit from other copes.
                    min = calculatedUniformLeg + radius.Value;
                    max = Math.Min(calculatedSpanToNotch, othCopesMaxPos.Y);
                    handled = true;
                }
            }

            //Does Var NTFlags handle the bounds already (depth of notch must be greater than height of notch)
            handled |= DelegateBounds_SquareDepthNotch(
                                    var,
                                    SpanVariableNames[0],
                                    SpanVariableNames[2],
                                    RadiusVariableNames[1],
                                    ref min,
                                    ref max);

            // Because of the |= above, the depth-notch helper runs for every variable and receives
            // min and max by ref. The result is true if either this method or that helper handled
            // the variable.
            return handled;
        }

        /// <summary>
        /// Writes the radius component directly and stores width and height with the radius taken
        /// off. For example, width 60 and radius 10 store a width component of 50. The depth notch
        /// is then set through its own helper.
        /// </summary>
        public void DelegateSet_SquareNotchRathole(
                            CopeVariable var)
        {
            CopeVariable width;
            var.GetCoVariable(SpanVariableNames[0], out width);
            CopeVariable height;
            var.GetCoVariable(SpanVariableNames[1], out height);
            CopeVariable radius;
            var.GetCoVariable(RadiusVariableNames[0], out radius);
            var.EdgeComponents[NotchComponentRadius].SetComponentValue(radius.Value);
            var.EdgeComponents[NotchComponentWidth].SetComponentValue(width.Value - radius.Value);
            var.EdgeComponents[NotchComponentHeight].SetComponentValue(height.Value - radius.Value);
            DelegateSet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
        }

        /// <summary>
        /// Reverse of DelegateSet_SquareNotchRathole: the radius component is read first because
        /// the width and height results both add it back. For example, a width component of 50 with
        /// radius 10 gives 60. The depth-notch getter runs after every branch.
        /// </summary>
        public void DelegateGet_SquareNotchRathole(
                            CopeVariable var)
        {
            double radius;
            var.EdgeComponents[NotchComponentRadius].GetComponentValue(out radius);

            if (var.NameIs(RadiusVariableNames[0]))
            {
                var.SetValue(radius);
            }
            else if (var.NameIs(SpanVariableNames[0]))
            {
                double width;
                var.EdgeComponents[NotchComponentWidth].GetComponentValue(out width);
                var.SetValue(width + radius);
            }
            else if (var.NameIs(SpanVariableNames[1]))
            {
                double height;
                var.EdgeComponents[NotchComponentHeight].GetComponentValue(out height);
                var.SetValue(height + radius);
            }
            DelegateGet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
        }
        #endregion
    }
}
