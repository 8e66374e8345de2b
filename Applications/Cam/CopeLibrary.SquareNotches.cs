using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        public static string IDNotchSquareTopFlangeTop_Partial_M
        {
            get { return "NotchSquareTopFlangeTop_Partial_M"; }
        }

        public static string IDNotchSquareTopFlangeBot_Partial_M
        {
            get { return "NotchSquareTopFlangeBot_Partial_M"; }
        }

        // Edge component parameter information for a notch via the coping axis (aka width axis)
        #region NotchComponentNameStrings
        public static string NotchComponentWidth
        {
            get { return "notchWidth"; }
        }

        public static string NotchComponentHeight
        {
            get { return "notchHeight"; }
        }

        public static string NotchComponentRadius
        {
            get { return "notchRadius"; }
        }

        public static string NotchComponentDepthWidth
        {
            get { return "depthNotchWidth"; }
        }

        public static string NotchComponentDepthHeight
        {
            get { return "depthNotchHeight"; }
        }

        public static string NotchComponentDepthRadius
        {
            get { return "depthNotchRadius"; }
        }
        #endregion


        #region NotchComponentDiagramStrings
        /// <summary>
        /// In each notch component, there are an array of diagram variable names. Each array
        /// must have an element for each of its corresponding diagram components. The array
        /// is always ordered with repsect to the onion skin position.
        /// </summary>
        public static string NotchComponent_DiagramWidthExpression
        {
            get { return "notchWidthDiagram"; }
        }

        public static string NotchComponent_DiagramHeightExpression
        {
            get { return "notchHeightDiagram"; }
        }

        public static string NotchComponentDepth_DiagramWidthExpression
        {
            get { return "depthNotchWidthDiagram"; }
        }

        public static string NotchComponentDepth_DiagramHeightExpression
        {
            get { return "depthNotchHeightDiagram"; }
        }
        #endregion

        private void BuildNotchSquareCornerComponents()
        {
            mDefaultNotchSize = 0.2;
            mDefaultNotchRadius = mDefaultNotchSize * 0.25;
            // The top pattern runs down, arc, then left; the bottom pattern is its mirror (right,
            // arc, down), so both keep the arc at index 1.
            mNotchSquareTopEdgePattern = new List<EdgePattern>() { mEdgeLineVerticalDown, mArcEdgeBRQuadrantCW, mEdgeLineHorizLeft };
            mNotchSquareBotEdgePattern = new List<EdgePattern>() { mEdgeLineHorizRight, mArcEdgeTRQuadrantCW, mEdgeLineVerticalDown };

            // Index 1 is the corner arc; it is replaced by an optional clone so a zero-radius
            // notch can drop the arc without touching the shared mEdgeLine* and mArcEdge*
            // instances used by other patterns.
            mNotchSquareTopEdgePattern[1] = mNotchSquareTopEdgePattern[1].CloneAndSetOptional();
            mNotchSquareBotEdgePattern[1] = mNotchSquareBotEdgePattern[1].CloneAndSetOptional();

            // Slot components via coping axis
            mNotchSquareBFTopComponents = new NotchSquareComponents("-bf2.x", "bf0.y", "bf1.radius", false);
            // Top components take width from the negated index-2 x and height from index-0 y;
            // bottom components swap which index feeds width and height, matching the reversed
            // edge order. The radius always comes from index 1, the arc.
            mNotchSquareBFBotComponents = new NotchSquareComponents("bf0.x", "bf2.y", "bf1.radius", false);

            mNotchSquareTFTopComponents = new NotchSquareComponents("-tf2.x", "tf0.y", "tf1.radius", false);
            mNotchSquareTFBotComponents = new NotchSquareComponents("tf0.x", "tf2.y", "tf1.radius", false);

            mNotchSquareWFTopComponents = new NotchSquareComponents("-wf2.x", "wf0.y", "wf1.radius", false);
            mNotchSquareWFBotComponents = new NotchSquareComponents("wf0.x", "wf2.y", "wf1.radius", false);

            mNotchSquareWRTopComponents = new NotchSquareComponents("-wr2.x", "wr0.y", "wr1.radius", false);
            mNotchSquareWRBotComponents = new NotchSquareComponents("wr0.x", "wr2.y", "wr1.radius", false);

            // Slot components via depth axis
            mDepthAxisNotchSquareBFTopComponents = new NotchSquareComponents("-bf2.x", "bf0.y", "bf1.radius", true);
            // Same expressions as the coping-axis set; only the final true flag differs, marking
            // these as depth-axis components.
            mDepthAxisNotchSquareBFBotComponents = new NotchSquareComponents("bf0.x", "bf2.y", "bf1.radius", true);

            mDepthAxisNotchSquareTFTopComponents = new NotchSquareComponents("-tf2.x", "tf0.y", "tf1.radius", true);
            mDepthAxisNotchSquareTFBotComponents = new NotchSquareComponents("tf0.x", "tf2.y", "tf1.radius", true);

            mDepthAxisNotchSquareWFTopComponents = new NotchSquareComponents("-wf2.x", "wf0.y", "wf1.radius", true);
            mDepthAxisNotchSquareWFBotComponents = new NotchSquareComponents("wf0.x", "wf2.y", "wf1.radius", true);

            mDepthAxisNotchSquareWRTopComponents = new NotchSquareComponents("-wr2.x", "wr0.y", "wr1.radius", true);
            mDepthAxisNotchSquareWRBotComponents = new NotchSquareComponents("wr0.x", "wr2.y", "wr1.radius", true);

            // All profiles share the same two edge-pattern lists, so replacing an entry in those
            // lists later changes every profile built from them.
            mNotchSquareBFTopProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, false, mNotchSquareTopEdgePattern);
            mNotchSquareBFBotProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, false, mNotchSquareBotEdgePattern);
            mNotchSquareTFTopProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, false, mNotchSquareTopEdgePattern);
            mNotchSquareTFBotProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, false, mNotchSquareBotEdgePattern);

            // The CutThrough variants differ from the profiles above only by the true flag passed
            // to ProfilePattern.
            mNotchSquareBFTopProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Top, true, mNotchSquareTopEdgePattern);
            mNotchSquareBFBotProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Bot, true, mNotchSquareBotEdgePattern);
            mNotchSquareTFTopProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Top, true, mNotchSquareTopEdgePattern);
            mNotchSquareTFBotProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Bot, true, mNotchSquareBotEdgePattern);

            mNotchSquareWFTopProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Top, false, mNotchSquareTopEdgePattern);
            mNotchSquareWFBotProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, false, mNotchSquareBotEdgePattern);
            mNotchSquareWRTopProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Top, false, mNotchSquareTopEdgePattern);
            mNotchSquareWRBotProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, false, mNotchSquareBotEdgePattern);

            mNotchSquareWFTopProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Top, true, mNotchSquareTopEdgePattern);
            mNotchSquareWFBotProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Bot, true, mNotchSquareBotEdgePattern);
            mNotchSquareWRTopProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Top, true, mNotchSquareTopEdgePattern);
            mNotchSquareWRBotProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Bot, true, mNotchSquareBotEdgePattern);
        }

        private void BuildNotchSquareCornerLibrary()
        {
            // Each Build_ call overwrites mBuildCopePattern and ends by adding it through
            // AddPattern, so these calls must run one after another and never interleave.
            Build_SquareNotch_Shared();
            Build_SquareNotch_B();
            Build_SquareNotch_I();
            Build_SquareNotch_U();
            Build_SquareNotch_L();
            Build_SquareNotch_T();
            Build_SquareNotch_M();
        }

        #region DelegateMethods
        /// <summary>
        /// In this delegate method, the alias, detail and depth bounds variables are updated.
        /// </summary>
        public bool DelegateBounds_SquareDepthNotch(CopeVariable var, string widthVarName, string heightVarName, 
                                                    string radiusVarName, ref double min, ref double max)
        {
            // Only the radius and height variables are bounded here; for any other variable min
            // and max are left as the caller set them and false is returned.
            bool handled = false;

            // xLen and r are dereferenced without a null check, so the width and radius
            // co-variables must exist; only yLen may be missing.
            CopeVariable xLen;
            var.GetCoVariable(widthVarName, out xLen);

            CopeVariable yLen;
            var.GetCoVariable(heightVarName, out yLen);

            CopeVariable r;
            var.GetCoVariable(radiusVarName, out r);

            double unitScale = 1.0;
            double xLimit = (xLen.Value * unitScale);
            // With no height co-variable the height limit is 0, so the radius max becomes
            // Math.Min(xLimit, -negXplateLimit).
            double yLimit = (yLen != null ? yLen.Value * unitScale : 0.0);

            Vector2 tThres = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

            double negXplateLimit, posXplateLimit;
            GetInternalPlateLimitsForVariableBounds(var, out negXplateLimit, out posXplateLimit);

            if (var.NameIs(radiusVarName))
            {
                min = 0.0;
                // The radius may not exceed the notch width or the height left after the plate
                // limit. Example: width 0.2, height 0.3, plate limit 0.05 gives max =
                // Math.Min(0.2, 0.25) = 0.2.
                max = Math.Min(xLimit, yLimit - negXplateLimit);

                handled = true;
            }
            else if (var.NameIs(heightVarName))
            {
                // The height must at least clear the plate limit plus the radius, and may not pass
                // the positive plate limit or the Y limit set by the other cope sides.
                min = negXplateLimit + r.Value;
                max = Math.Min(posXplateLimit, tThres.Y);
                handled = true;
            }
            return (handled);
        }

        /// <summary>
        /// With each component parameter set below, the tacit notch depth parameters are updated.
        /// If there is a depth component, it will always share the same x-param (i.e. radius) values.
        /// The depth width and height are set to the width and height variables less the radius.
        /// </summary>
        public void DelegateSet_SquareDepthNotch(CopeVariable var, string widthVarName, string heightVarName, string radiusVarName)
        {
            // r and xLen are used whenever the depth-width entry exists, and yLen whenever the
            // depth-height entry exists, so those co-variables must resolve in those cases.
            CopeVariable xLen;
            var.GetCoVariable(widthVarName, out xLen);

            CopeVariable yLen;
            var.GetCoVariable(heightVarName, out yLen);

            CopeVariable r;
            var.GetCoVariable(radiusVarName, out r);

            // Depth Width
            if (var.EdgeComponents.ContainsKey(NotchComponentDepthWidth))
            {
                // The stored depth components hold the straight lengths without the arc. Example:
                // width 0.2 with radius 0.05 stores 0.15.
                var.EdgeComponents[NotchComponentDepthWidth].SetComponentValue(xLen.Value - r.Value);
            }

            // Depth Height
            if (var.EdgeComponents.ContainsKey(NotchComponentDepthHeight))
            {
                var.EdgeComponents[NotchComponentDepthHeight].SetComponentValue(yLen.Value - r.Value);
            }

            // Depth Radius
            if (var.EdgeComponents.ContainsKey(NotchComponentDepthRadius))
            {
                // The depth radius is stored as is, so the depth profile shares the same corner
                // radius value.
                var.EdgeComponents[NotchComponentDepthRadius].SetComponentValue(r.Value);
            }
        }

        /// <summary>
        /// Recover the final resulting depth height component value from the cope variable referencing
        /// any applied depth profile edge components. In this example, recover either the radius
        /// for a depth radius variable or the depth height.
        /// </summary>
        public void DelegateGet_SquareDepthNotch(CopeVariable var, string widthVarName, string heightVarName, string radiusVarName)
        {

            // Only radius and height requests are answered, so the width branch below can never be
            // reached from this test.
            if (var.NameIs(radiusVarName) || var.NameIs(heightVarName))
            {
                double depthRadius = 0.0;

                // Without a depth-radius component the radius reads as 0, and the height is then
                // returned without the arc added.
                if (var.EdgeComponents.ContainsKey(NotchComponentDepthRadius))
                    var.EdgeComponents[NotchComponentDepthRadius].GetComponentValue(out depthRadius);

                // Determine what variable is being queried, get its edge component radius, height and set the requesting
                // variable by its widthName or heightName value.
                if (var.NameIs(radiusVarName))
                {
                    // Sets the value for any variable matching the radius name passed in, even
                    // when no depth component supplied it.
                    var.SetValue(depthRadius);
                }
                else if (var.NameIs(widthVarName))
                {
                    // Initial depth edge component parameter x-value is zero until set.
                    double depthWidth;
                    var.EdgeComponents[NotchComponentDepthWidth].GetComponentValue(out depthWidth);

                    // Return depth profile primary param (width) value.
                    var.SetValue(depthWidth + depthRadius);
                }
                else if (var.NameIs(heightVarName))
                {
                    // Initial depth edge component parameter y-value is zero until set.
                    double depthHeight;
                    // Unlike the radius, the height component is read without a ContainsKey check,
                    // so the depth-height component must be present when this name is queried.
                    var.EdgeComponents[NotchComponentDepthHeight].GetComponentValue(out depthHeight);

                    // Return depth profile secondary param (height) value.
                    var.SetValue(depthHeight + depthRadius);
                }
            }
        }

        /// <summary>
        /// Use an external, case-dependent diagram edge delegate method to adjust variable's
        /// min, max bounds based on case-dependennt constraints NOT defined within the pattern
        /// or pattern system. If the variable never "handles" the bounds adjustment,
        /// the methods should return false.
        /// </summary>
        /// <returns></returns>
        private bool DelegateBounds_SquareNotch(CopeVariable var, ref double min, ref double max)
        {
            bool handled = false;

            // xLenVar, yLenVar and xRVar are dereferenced below without null checks; only the y
            // radius may be missing.
            PieceView piece = var.Cope.PieceView;

            CopeVariable xLenVar;
            var.GetCoVariable(CopeLibrary.SpanVariableNames[0], out xLenVar);

            CopeVariable yLenVar;
            var.GetCoVariable(CopeLibrary.SpanVariableNames[1], out yLenVar);

            CopeVariable xRVar;
            var.GetCoVariable(CopeLibrary.RadiusVariableNames[0], out xRVar);

            CopeVariable yRVar;
            var.GetCoVariable(CopeLibrary.RadiusVariableNames[1], out yRVar);

            double unitScale = 1.0;
            double xLimit = (xLenVar.Value * unitScale);
            double yLimit = (yLenVar.Value * unitScale);

            Vector2 tThres = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

            // Every variable starts at 0..0; a name matched by neither this method nor the depth
            // handler keeps that range and returns false.
            min = max = 0.0;

            if (var.NameIs(CopeLibrary.SpanVariableNames[0]))
            {
                // The width must be at least as large as the greater corner radius, so the arc
                // still fits once a depth radius exists.
                min = (yRVar == null ? xRVar.Value : Math.Max(xRVar.Value, yRVar.Value));
                // The width may not exceed the piece length or the X limit imposed by the other
                // cope sides.
                max = Math.Min(piece.PieceLength, tThres.X);
                handled = true;
            }
            else
            {
                double negXplateLimit, posXplateLimit;
                GetInternalPlateLimitsForVariableBounds(var, out negXplateLimit, out posXplateLimit);

                if (var.NameIs(CopeLibrary.RadiusVariableNames[0]))
                {
                    // Only the upper bound is set here; the radius min stays 0 from the reset
                    // above.
                    max = Math.Min(xLimit, yLimit - negXplateLimit);
                    handled = true;
                }
                else if (var.NameIs(CopeLibrary.SpanVariableNames[1]))
                {
                    min = negXplateLimit + xRVar.Value;
                    max = Math.Min(posXplateLimit, tThres.Y);
                    handled = true;
                }
            }

            // This call runs for every variable and can overwrite the bounds set above when the
            // variable is also named as the depth height or depth radius; its result is OR-ed in
            // so either handler marks the case handled.
            handled |= DelegateBounds_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1], ref min, ref max);

            return (handled);
        }

        public void DelegateSet_SquareNotch(CopeVariable var)
        {
            CopeVariable xLen;
            var.GetCoVariable(CopeLibrary.SpanVariableNames[0], out xLen);

            CopeVariable yLen;
            var.GetCoVariable(CopeLibrary.SpanVariableNames[1], out yLen);

            CopeVariable r;
            var.GetCoVariable(CopeLibrary.RadiusVariableNames[0], out r);

            // Set the magnitude of all 1 to 4 edge components that are in the description of this profile.
            // Span params are derived from span variable minus its radius 
            var.EdgeComponents[CopeLibrary.NotchComponentRadius].SetComponentValue(r.Value);
            // Width and height components store the straight edge lengths with the radius taken
            // off. Example: width 0.2, radius 0.05 stores 0.15.
            var.EdgeComponents[CopeLibrary.NotchComponentWidth].SetComponentValue(xLen.Value - r.Value);
            var.EdgeComponents[CopeLibrary.NotchComponentHeight].SetComponentValue(yLen.Value - r.Value);

            // Depth components use span index 2 and radius index 1, not the coping-axis names, so
            // the depth notch keeps its own height and radius.
            DelegateSet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
        }

        /// <summary>
        /// Recover the final resulting component value from the cope variable referencing
        /// any applied edge profile edge component parmaters. In this example, recover either the radius
        /// for a radius variable, the primary width or secondary height.
        /// </summary>
        public void DelegateGet_SquareNotch(CopeVariable var)
        {
            double r;
            // The radius is read first because both the width and the height add it back to the
            // stored straight lengths.
            var.EdgeComponents[CopeLibrary.NotchComponentRadius].GetComponentValue(out r);

            // Determine what variable is being queried and need be set its value.

            if (var.NameIs(CopeLibrary.RadiusVariableNames[0]))
            {
                // Return radius profile param value.
                var.SetValue(r);
            }
            else if (var.NameIs(CopeLibrary.SpanVariableNames[0]))
            {
                // Initial edge component parameter x-value is zero until set.
                double xLen;
                var.EdgeComponents[CopeLibrary.NotchComponentWidth].GetComponentValue(out xLen);

                // Return space edge profile primary param (width) value.
                var.SetValue(xLen + r);
            }
            else if (var.NameIs(CopeLibrary.SpanVariableNames[1]))
            {
                // Initial edge component parameter y-value is zero until set.
                double yLen;
                var.EdgeComponents[CopeLibrary.NotchComponentHeight].GetComponentValue(out yLen);

                // Return space edge profile secondary param (height) value.
                var.SetValue(yLen + r);
            }

            // Runs after the coping-axis branches, so when the same variable is also a depth name
            // the depth value set here wins.
            DelegateGet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
        }
        #endregion DelegateMethods

        /// <summary>
        /// This routine takes bundles of variable name, its default value, its control bounds and the incremental changes in span-head location as defined
        /// by a specific notch span variable (aka component parameter system data.) Once built, the bundle is added to the overall build of profiles and all profile/variable information
        /// can be made available to the solution system. A special purpose bounds and set logic function is added to the pattern to extend its capabiliy.
        /// </summary>
        /// <param name="defaultSideOffsetY"></param>
        /// <param name="copingAxisComponents"></param>
        private void AddSquareNotch(double defaultSideOffsetY, NotchSquareComponents copingAxisComponents)
        {
            // Same names and values for both cope flange and web axis edge component names.
            string[] r = { CopeLibrary.NotchComponentRadius };
            // Each variable maps to a single edge component, while its diagram strings carry two
            // indexed entries, suffixed 0 and 1.
            string[] x = { CopeLibrary.NotchComponentWidth };
            string[] y = { CopeLibrary.NotchComponentHeight };
            string[] xDiagStrings = { CopeLibrary.NotchComponent_DiagramWidthExpression + 0, CopeLibrary.NotchComponent_DiagramWidthExpression + 1 };
            string[] yDiagStrings = { CopeLibrary.NotchComponent_DiagramHeightExpression + 0, CopeLibrary.NotchComponent_DiagramHeightExpression + 1 };

            // Because we call the AddVariable signature that takes both a single or arrays of component names and diagram component expresssions
            // we have to add the component variables individually right here. If we had choosen the signature that only has component references,
            // they would be added on demand right here by the CopePattern.AddSystemComponents() method. However, we usually either want to order
            // the component references in a certain way: outermost = first to apply to database. Finally, we must add all diagram strings in the same
            // order in which we will array the edge pattern it self. The order below thus mirrors the case where there is never an optional edge. The
            // optional-always-shares-pattern-edge-with strings are handled directly in CopePattern.cs's routine AddOptionalCopeSystemComponents() for
            // optional and secondary edges that have a 1-1 position correspondance with edges and edge components in a primary EdgePattern (master pattern.)
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramWidthExpressions);
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramHeightExpressions);

            // Width
            mBuildCopePattern.MapVariable(SpanVariableNames[0], mDefaultNotchSize, x, xDiagStrings, 0, false);
            // Height
            mBuildCopePattern.MapVariable(SpanVariableNames[1], mDefaultNotchSize + defaultSideOffsetY, y, yDiagStrings, 0, false);
            // Radius
            mBuildCopePattern.MapVariable(RadiusVariableNames[0], mDefaultNotchRadius, r, 0, false);

            // The delegates must be attached before AddPattern, which takes the pattern as it
            // stands at that moment.
            mBuildCopePattern.AddDelegateVariableBounds(new DelegateVariableBounds(DelegateBounds_SquareNotch));
            mBuildCopePattern.AddDelegateGetAndSet(new DelegateVariableGet(DelegateGet_SquareNotch), new DelegateVariableSet(DelegateSet_SquareNotch));
            AddPattern(mBuildCopePattern);
        }

        /// <summary>
        /// Constructs a notch pattern with its embedded depth-axis pattern. We need to be careful
        /// about how to order the component insertion to match there reference order within any diagram strings. We also
        /// want to present the edge components in their proper conventional order as part of the download output. However,
        /// since the secondary (depth-axis) edge components already share these components, we can't really assign new 
        /// primary cope axis components any longer. Instead, we have to manually order, reference and give the CopePattern
        /// all of our component references independent of their primary or system status in the actual CopePattern class.
        /// </summary>
        /// <param name="defaultSideOffsetY"></param>
        /// <param name="copingAxisComponents"></param>
        /// <param name="depthAxisComponents"></param>
        private void AddSquareNotchPartialDepth(double defaultSideOffsetY, NotchSquareComponents copingAxisComponents, NotchSquareComponents depthAxisComponents)
        {
            // Same names and values for both cope flange and web cope axis edge components.
            string[] r = { CopeLibrary.NotchComponentRadius };
            string[] rDepth = { CopeLibrary.NotchComponentDepthRadius };
            string[] x = { CopeLibrary.NotchComponentWidth };
            string[] y = { CopeLibrary.NotchComponentHeight };
            // The depth height maps to two components, the depth height and the depth radius, so a
            // depth height change also reaches the shared radius entry.
            string[] yDepth = { CopeLibrary.NotchComponentDepthHeight, CopeLibrary.NotchComponentDepthRadius };
            string[] xDiagStrings = { CopeLibrary.NotchComponent_DiagramWidthExpression + 0, CopeLibrary.NotchComponent_DiagramWidthExpression + 1 };
            string[] yDiagStrings = { CopeLibrary.NotchComponent_DiagramHeightExpression + 0, CopeLibrary.NotchComponent_DiagramHeightExpression + 1 };
            string[] yDiagStringsDepth = { CopeLibrary.NotchComponentDepth_DiagramHeightExpression + 0, CopeLibrary.NotchComponentDepth_DiagramHeightExpression + 1 };

            // Because we call the AddVariable signature that takes both a single or arrays of component names and diagram component expresssions
            // we have to add the component variables individually right here. If we had choosen the signature that only has component references,
            // they would be added on demand right here by the CopePattern.AddSystemComponents() method. However, we usually either want to order
            // the component references in a certain way: outermost = first to apply to database. Finally, we must add all diagram strings in the same
            // order in which we will array the edge pattern it self. The order below thus mirrors the case where there is never an optional edge. The
            // optional-always-shares-pattern-edge-with strings are handled directly in CopePattern.cs's routine AddOptionalCopeSystemComponents() for
            // optional and secondary edges that have a 1-1 position correspondance with edges and edge components in a primary EdgePattern (master pattern.)
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramWidthExpressions);
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramHeightExpressions);
            // The depth-axis height expressions come last, after the coping-axis width and height,
            // so any diagram reference to them has to follow those positions.
            mBuildCopePattern.AddEdgeComponents(depthAxisComponents.diagramHeightExpressions);

            // Width
            mBuildCopePattern.MapVariable(SpanVariableNames[0], mDefaultNotchSize, x, xDiagStrings, 0, false);
            // Height
            mBuildCopePattern.MapVariable(SpanVariableNames[1], mDefaultNotchSize + defaultSideOffsetY, y, yDiagStrings, 0, false);
            // Depth-Height
            mBuildCopePattern.MapVariable(SpanVariableNames[2], mDefaultNotchSize, yDepth, yDiagStringsDepth, 0, false);

            // Radius
            mBuildCopePattern.MapVariable(RadiusVariableNames[0], mDefaultNotchRadius, r, 0, false);
            // Depth-Radius
            mBuildCopePattern.MapVariable(RadiusVariableNames[1], mDefaultNotchRadius, rDepth, 0, false);

            // These are the same delegates as the plain notch; DelegateSet_SquareNotch and
            // DelegateGet_SquareNotch reach the depth variables through the depth helpers.
            mBuildCopePattern.AddDelegateVariableBounds(new DelegateVariableBounds(DelegateBounds_SquareNotch));
            mBuildCopePattern.AddDelegateGetAndSet(new DelegateVariableGet(DelegateGet_SquareNotch), new DelegateVariableSet(DelegateSet_SquareNotch));
            AddPattern(mBuildCopePattern);
        }

        private void Build_SquareNotch_Shared()
        {
            // Uses the full-depth cut type; the web faces get a straight full-span vertical
            // cut-through edge, and only the flanges get the notch profile.
            mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Full_UL, CutTypeFlags.CornerNotchSquareFullDepth, mProfilesUL, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mNotchSquareTFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareBFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));
            // Edge component names are added before AddSquareNotch adds the diagram expressions,
            // keeping the width, height, radius order first.
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius });
            // A side offset of 0 makes the default height equal the default width, 0.2.
            AddSquareNotch(0, mNotchSquareTFBotComponents);
        }

        private void Build_SquareNotch_B()
        {
            // Build WebFrontTop Shape B pattern.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontTop_B, CutTypeFlags.CornerNotchSquare, mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            // A top notch on the front web pairs with a bottom notch on the rear web, as both
            // describe the same corner seen from opposite faces.
            mBuildCopePattern.AddProfilePattern(mNotchSquareWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareWRBotProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius });
            AddSquareNotch(0, mNotchSquareWFTopComponents);

            // Build WebFrontBot Shape B pattern.
            mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_B, CutTypeFlags.CornerNotchSquare, mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
            // Mirror of the pattern above: front-web bottom pairs with rear-web top.
            mBuildCopePattern.AddProfilePattern(mNotchSquareWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mNotchSquareWRTopProfileCutThrough);
            mBuildCopePattern.AddEdgeComponents(new string[] { mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius });
            AddSquareNotch(0, mNotchSquareWFBotComponents);
        }
    }
}
