using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;
using Vector2 = TALLENEX.Shared.Geometry.Vector2;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        /// <summary>
        /// Works out the range of one HFNR01 variable from the bottom-flange profile size, the web
        /// thickness and the limits set by the other cope sides. min and max are set to 0 and the
        /// profile height less the web thickness before the name is matched, so the caller gets
        /// these values back even when the method returns false. notchMaxDist leaves a margin of
        /// the smaller of 10% of the width and 10% of that reduced height. For example, a width of
        /// 200, height 100 and web 10 give 90 and min(20, 9) = 9, so notchMaxDist is 191.
        /// </summary>
        private Boolean Bounds_HFNR01(CopeVariable var, string varNameInNR, double nlWidth, double a, double b, double c, double d, ref Double min, ref Double max)
        {
            bool hndled = false;
            PieceView pv = var.Cope.PieceView;
            ProfileView prfView = pv.GetProfileView(FaceType.BotFlange);
            double webThk = pv.OriginalPiece.Section.WebThickness;
            double prfWidth = prfView.ProfileSize.X;
            double prfHeightMinusWt = prfView.ProfileSize.Y - webThk;
            double notchMaxDist = prfWidth
                - Math.Min(prfWidth * 0.1, prfHeightMinusWt * 0.1);
            Vector2 limits = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, true);

            min = 0;
            max = prfHeightMinusWt;

            // The first and third span variables lose the width already used by a neighbouring
            // dimension plus nlWidth. With c = 30 and nlWidth = 20, b1 is 50 and max is min(191 −
            // 50, limits.X − 50).
            if (string.Compare(varNameInNR, SpanVariableNames[0], StringComparison.Ordinal) == 0)
            {
                double b1 = c + nlWidth;
                max = Math.Min(notchMaxDist - b1, limits.X - b1);
                hndled = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[1], StringComparison.Ordinal) == 0)
            {
                // The second and fourth names are vertical values, capped by the profile height
                // less the web and by limits.Y.
                max = Math.Min(prfHeightMinusWt, limits.Y);
                hndled = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[2], StringComparison.Ordinal) == 0)
            {
                double d1 = a + nlWidth;
                max = Math.Min(notchMaxDist - d1, limits.X - d1);
                hndled = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[3], StringComparison.Ordinal) == 0)
            {
                max = Math.Min(prfHeightMinusWt, limits.Y);
                hndled = true;
            }

            return hndled;
        }


        /// <summary>
        /// Sets the HFND01 cope by running PreSet_HFNR01_L first. It then passes span variables 4
        /// to 7 to the HFNL01 setter, and the web thickness with span variables 0 to 3 to the
        /// HFNR01 setter, keeping that order.
        /// </summary>
        public void DelegateSet_HFND01_L(CopeVariable var)
        {
            PreSet_HFNR01_L(var);

            var pv = var.Cope.PieceView;
            CopeVariable varnotch_width, varnotch_height, varnotch_co_xl, varnotch_co_yl, varnotch_co_xr, varnotch_co_yr, varL1, varR1;
            // All eight co-variables are read before either setter runs, so both setters get the
            // values as they stood on entry.
            var.GetCoVariable(SpanVariableNames[0], out varnotch_width);
            var.GetCoVariable(SpanVariableNames[1], out varnotch_height);
            var.GetCoVariable(SpanVariableNames[2], out varnotch_co_xl);
            var.GetCoVariable(SpanVariableNames[3], out varnotch_co_yl);
            var.GetCoVariable(SpanVariableNames[4], out varnotch_co_xr);
            var.GetCoVariable(SpanVariableNames[5], out varnotch_co_yr);
            var.GetCoVariable(SpanVariableNames[6], out varL1);
            var.GetCoVariable(SpanVariableNames[7], out varR1);


            Set_HFNL01_L(var, varnotch_co_xr.Value, varnotch_co_yr.Value, varL1.Value, varR1.Value);
            double webThk = pv.OriginalPiece.Section.WebThickness;
            Set_HFNR01_L(var, webThk, varnotch_width.Value, varnotch_height.Value, varnotch_co_xl.Value, varnotch_co_yl.Value);
        }

        /// <summary>
        /// Reads one HFND01 value back into var. Names e, f, g and h belong to the HFNL01 part and
        /// are renamed to a, b, c and d before that getter is asked. Every other name goes
        /// unchanged to the HFNR01 getter. Either way, the result is written with SetValue.
        /// </summary>
        public void DelegateGet_HFND01_L(CopeVariable var)
        {
            double val = 0;
            CopeVariable varL1, varR1;
            var.GetCoVariable(SpanVariableNames[6], out varL1);
            var.GetCoVariable(SpanVariableNames[7], out varR1);

            // This rename table has the same entries as the one in DelegateBounds_HFND01, so a
            // change to one should be made to the other as well.
            var vars = new Dictionary<string, string>();
            vars.Add("e", "a");
            vars.Add("f", "b");
            vars.Add("g", "c");
            vars.Add("h", "d");

            if (vars.ContainsKey(var.Name))
            {
                Get_HFNL01_L(var, vars[var.Name], out val);
                var.SetValue(val);
            }
            else
            {
                Get_HFNR01_L(var, var.Name, out val);
                var.SetValue(val);
            }
        }

        /// <summary>
        /// Gives the range of an HFND01 variable. Names e to h are tried first with Bounds_HFNL01,
        /// using their renamed form. Any name that is not in the table, or that Bounds_HFNL01 does
        /// not handle, falls through to Bounds_HFNR01. The return value reports whether either
        /// helper handled the name.
        /// </summary>
        public bool DelegateBounds_HFND01(CopeVariable var, ref double min, ref double max)
        {
            bool hndled = false;
            var vars = new Dictionary<string, string>();
            vars.Add("e", "a");
            vars.Add("f", "b");
            vars.Add("g", "c");
            vars.Add("h", "d");

            CopeVariable notch_a, notch_b, notch_c, notch_d, L1, R1, varL1, varR1;
            var.GetCoVariable(SpanVariableNames[0], out notch_a);
            var.GetCoVariable(SpanVariableNames[1], out notch_b);
            var.GetCoVariable(SpanVariableNames[2], out notch_c);
            var.GetCoVariable(SpanVariableNames[3], out notch_d);
            var.GetCoVariable(SpanVariableNames[4], out L1);
            var.GetCoVariable(SpanVariableNames[5], out R1);
            var.GetCoVariable(SpanVariableNames[6], out varL1);
            var.GetCoVariable(SpanVariableNames[7], out varR1);

            if (vars.ContainsKey(var.Name))
            {
                // On the HFNL01 side, the notch width is the sum of span variables 0 and 2. For
                // example, 40 + 25 gives 65.
                var notchWidth = notch_a.Value + notch_c.Value;
                hndled = Bounds_HFNL01(var, vars[var.Name], notchWidth, L1.Value, R1.Value, varL1.Value, varR1.Value, ref min, ref max);
            }

            if (!hndled)
            {
                // On the HFNR01 side, span variable 6 serves as nlWidth and span variables 0 to 3
                // serve as a to d. So the range for span variable 0 subtracts the values of span
                // variables 2 and 6.
                var notchWidth = varL1.Value;
                hndled = Bounds_HFNR01(var, var.Name, notchWidth, notch_a.Value, notch_b.Value, notch_c.Value, notch_d.Value, ref min, ref max);
            }

            return hndled;
        }

        

        #region Mid Square Notch

        /// <summary>
        /// Pattern IDs for the middle square notch. The _T, _I, _U, _L and _B suffix matches the
        /// Build_SquareMidNotch_ method that creates a pattern under that ID.
        /// </summary>
        public static string IDMidNotchFlangeBot_T
        {
            get
            {
                return "NotchSquareMiddleFlangeBot_T";
            }
        }

        public static string IDMidNotchFlangeTop_T
        {
            get
            {
                return "NotchSquareMiddleFlangeTop_T";
            }
        }

        public static string IDMidNotchWebBot_T
        {
            get
            {
                return "NotchSquareMiddleWebBot_T";
            }
        }

        public static string IDMidNotchBotFlangeBot_I
        {
            get
            {
                return "NotchSquareMiddleBotFlangeBot_I";
            }
        }

        public static string IDMidNotchBotFlangeTop_I
        {
            get
            {
                return "NotchSquareMiddleBotFlangeTop_I";
            }
        }

        public static string IDMidNotchTopFlangeBot_I
        {
            get
            {
                return "NotchSquareMiddleTopFlangeBot_I";
            }
        }

        public static string IDMidNotchTopFlangeTop_I
        {
            get
            {
                return "NotchSquareMiddleTopFlangeTop_I";
            }
        }

        public static string IDMidNotchBotFlangeBot_U
        {
            get
            {
                return "NotchSquareMiddleBotFlangeBot_U";
            }
        }

        public static string IDMidNotchTopFlangeBot_U
        {
            get
            {
                return "NotchSquareMiddleTopFlangeBot_U";
            }
        }

        public static string IDMidNotchFlangeBot_L
        {
            get
            {
                return "NotchSquareMiddleFlangeBot_L";
            }
        }

        public static string IDMidNotchWebTop_L
        {
            get
            {
                return "NotchSquareMiddleWebTop_L";
            }
        }

        public static string IDMidNotchWebTop_B
        {
            get
            {
                return "NotchSquareMiddleWebTop_B";
            }
        }

        public static string IDMidNotchWebBot_B
        {
            get
            {
                return "NotchSquareMiddleWebBot_B";
            }
        }

        /// <summary>
        /// Keys for the edge components of one notch. AddMidSquareNotch ties user variables to
        /// them, and the get and set delegates look them up in var.EdgeComponents, so all of these
        /// must use the same strings.
        /// </summary>
        public static string MidNotchComponentOrigin
        {
            get
            {
                return "notchOrigin";
            }
        }

        public static string MidNotchComponentWidth
        {
            get
            {
                return "notchWidth";
            }
        }

        public static string MidNotchComponentHeightL
        {
            get
            {
                return "notchHeightL";
            }
        }

        public static string MidNotchComponentHeightR
        {
            get
            {
                return "notchHeightR";
            }
        }

        public static string MidNotchComponentRadiusL
        {
            get
            {
                return "notchRadiusL";
            }
        }

        public static string MidNotchComponentRadiusR
        {
            get
            {
                return "notchRadiusR";
            }
        }

        public static string MidNotchComponentDepthWidth
        {
            get
            {
                return "depthNotchWidth";
            }
        }

        public static string MidNotchComponentDepthHeightL
        {
            get
            {
                return "depthNotchHeightL";
            }
        }

        public static string MidNotchComponentDepthHeightR
        {
            get
            {
                return "depthNotchHeightR";
            }
        }

        public static string MidNotchComponentDepthRadiusL
        {
            get
            {
                return "depthNotchRadiusL";
            }
        }

        public static string MidNotchComponentDepthRadiusR
        {
            get
            {
                return "depthNotchRadiusR";
            }
        }

        /// <summary>
        /// Fills the shared fields that every Build_SquareMidNotch_ method reads. It sets default
        /// sizes, the two edge orders, eight component sets and twelve profile patterns.
        /// </summary>
        private void BuildNotchSquareMidComponents()
        {
            mDefaultMidNotchSize = 0.2;
            mDefaultMidNotchRadius = 0.0;
            mDefaultMidNotchOrigin = 1.0;

            // The Bot order goes up, then a top-left arc, across to the right, a top-right arc,
            // and back down. Index 2 is the horizontal edge, 1 and 3 are the arcs, and 0 and 4 are
            // the verticals; the component strings below refer to edges by these indices.
            mMidNotchSquareEdgePatternProfileBot = new List<EdgePattern> { mEdgeLineVerticalUp, mArcEdgeTLQuadrantCW, 
                                                                       mEdgeLineHorizRight, 
                                                                       mArcEdgeTRQuadrantCW, mEdgeLineVerticalDown };
            // Both arcs and the horizontal edge are replaced by what CloneAndSetOptional returns.
            // The two vertical edges stay as the shared line instances.
            mMidNotchSquareEdgePatternProfileBot[1] = mMidNotchSquareEdgePatternProfileBot[1].CloneAndSetOptional();
            mMidNotchSquareEdgePatternProfileBot[2] = mMidNotchSquareEdgePatternProfileBot[2].CloneAndSetOptional();
            mMidNotchSquareEdgePatternProfileBot[3] = mMidNotchSquareEdgePatternProfileBot[3].CloneAndSetOptional();
            
            // The Top order runs the same outline in the opposite vertical direction: down, a
            // bottom-left arc, across, a bottom-right arc, and up.
            mMidNotchSquareEdgePatternProfileTop = new List<EdgePattern> { mEdgeLineVerticalDown, mArcEdgeBLQuadrantACW,
                                                                       mEdgeLineHorizRight, 
                                                                       mArcEdgeBRQuadrantACW, mEdgeLineVerticalUp };
            mMidNotchSquareEdgePatternProfileTop[1] = mMidNotchSquareEdgePatternProfileTop[1].CloneAndSetOptional();
            mMidNotchSquareEdgePatternProfileTop[2] = mMidNotchSquareEdgePatternProfileTop[2].CloneAndSetOptional();
            mMidNotchSquareEdgePatternProfileTop[3] = mMidNotchSquareEdgePatternProfileTop[3].CloneAndSetOptional();
            
            // Each set names, for one face prefix, the horizontal edge's x, the y of vertical
            // edges 0 and 4, and the radii of arcs 1 and 3. The Bot sets negate edge 0's y and the
            // Top sets negate edge 4's y. In the Bot order edge 0 is the upward line, and in the
            // Top order edge 4 is.
            mMidNotchSquareBFBotComponents = new MidNotchSquareComponents(
                                            "bf2.x", "-bf0.y", "bf4.y",
                                            "bf1.radius", "bf3.radius");
            mMidNotchSquareTFTopComponents = new MidNotchSquareComponents(
                                            "tf2.x", "tf0.y", "-tf4.y",
                                            "tf1.radius", "tf3.radius");
            mMidNotchSquareBFTopComponents = new MidNotchSquareComponents(
                                            "bf2.x", "bf0.y", "-bf4.y",
                                            "bf1.radius", "bf3.radius");
            mMidNotchSquareTFBotComponents = new MidNotchSquareComponents(
                                            "tf2.x", "-tf0.y", "tf4.y",
                                            "tf1.radius", "tf3.radius");
            mMidNotchSquareWRBotComponents = new MidNotchSquareComponents(
                                            "wr2.x", "-wr0.y", "wr4.y",
                                            "wr1.radius", "wr3.radius");
            mMidNotchSquareWRTopComponents = new MidNotchSquareComponents(
                                            "wr2.x", "wr0.y", "-wr4.y",
                                            "wr1.radius", "wr3.radius");
            mMidNotchSquareWFTopComponents = new MidNotchSquareComponents(
                                            "wf2.x", "wf0.y", "-wf4.y",
                                            "wf1.radius", "wf3.radius");
            mMidNotchSquareWFBotComponents = new MidNotchSquareComponents(
                                            "wf2.x", "-wf0.y", "wf4.y",
                                            "wf1.radius", "wf3.radius");
            // The third argument is true for the CutThrough patterns and false for the others.
            // Flange faces get both kinds. WebFront and WebRear get only cut-through patterns. The
            // top-of-flange patterns use the Top edge order, and bottom-of-flange patterns use the
            // Bot order, whichever flange the face is.
            mMidNotchSquareBFBotProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileBot);
            mMidNotchSquareTFTopProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareBFTopProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareTFBotProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileBot);
            mMidNotchSquareBFBotProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, false, mMidNotchSquareEdgePatternProfileBot);
            mMidNotchSquareTFTopProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, false, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareBFTopProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Mid, false, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareTFBotProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Mid, false, mMidNotchSquareEdgePatternProfileBot);
            mMidNotchSquareWFTopProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareWFBotProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileBot);
            mMidNotchSquareWRTopProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileTop);
            mMidNotchSquareWRBotProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Mid, true, mMidNotchSquareEdgePatternProfileBot);
        }

        /// <summary>
        /// Relies on BuildNotchSquareMidComponents having run first, because each Build_ method
        /// below reads the profile patterns and component sets it assigns.
        /// </summary>
        private void BuildNotchSquareMidLibrary()
        {
            Build_SquareMidNotch_B();
            Build_SquareMidNotch_L();
            Build_SquareMidNotch_U();
            Build_SquareMidNotch_I();
            Build_SquareMidNotch_T();
        }

        /// <summary>
        /// Completes and registers whatever CopePattern the caller last stored in
        /// mBuildCopePattern. It must be called after that field has been assigned and its profile
        /// patterns added. It maps four user variables: span variable 0 to the origin, span
        /// variable 1 to the width and both radii, span variable 2 to both heights and both radii,
        /// and radius variable 0 to both radii.
        /// </summary>
        private void AddMidSquareNotch(MidNotchSquareComponents copingAxisComponents)
        {
            string[] connectedOrigin = new string[] { MidNotchComponentOrigin };
            string[] connectedWidth = new string[] { MidNotchComponentWidth, MidNotchComponentRadiusL, MidNotchComponentRadiusR };
            string[] connectedHeight = new string[] { MidNotchComponentHeightL, MidNotchComponentHeightR,
                                                      MidNotchComponentRadiusL, MidNotchComponentRadiusR  };
            string[] connectedRadius = new string[] { MidNotchComponentRadiusL, MidNotchComponentRadiusR };

            string[] connectedDiagramWidth = (new[] { NotchComponent_DiagramWidthExpression + "0",
                                                NotchComponent_DiagramWidthExpression + "1",
                                                NotchComponent_DiagramWidthExpression + "2" });
            string[] connectedDiagramHeight = (new[] { NotchComponent_DiagramHeightExpression + "0",
                                                NotchComponent_DiagramHeightExpression + "1",
                                                NotchComponent_DiagramHeightExpression + "2" });

            // The six edge components are added in the order origin, width, heightL, heightR,
            // radiusL, radiusR, followed by the diagram width and height expressions.
            mBuildCopePattern.AddEdgeComponents(new[] { copingAxisComponents.MidOrigin, copingAxisComponents.Width,
                copingAxisComponents.HeightL, copingAxisComponents.HeightR,
                copingAxisComponents.RadiusL ,copingAxisComponents.RadiusR });
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramWidthExpressions);
            mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramHeightExpressions);
            mBuildCopePattern.MapVariable(SpanVariableNames[0], mDefaultMidNotchOrigin, connectedOrigin);
            // Width and height each also drive the three diagram expressions built by appending 0,
            // 1 and 2 to the base expression name. Both start from mDefaultMidNotchSize, the
            // origin from mDefaultMidNotchOrigin and the radius from mDefaultMidNotchRadius.
            mBuildCopePattern.MapVariable(SpanVariableNames[1], mDefaultMidNotchSize, connectedWidth, connectedDiagramWidth);
            mBuildCopePattern.MapVariable(SpanVariableNames[2], mDefaultMidNotchSize, connectedHeight, connectedDiagramHeight);
            mBuildCopePattern.MapVariable(RadiusVariableNames[0], mDefaultMidNotchRadius, connectedRadius);

            mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_MidSquareNotch);
            mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_MidSquareNotch, DelegateSet_MidSquareNotch);

            AddPattern(mBuildCopePattern);
        }

        /// <summary>
        /// Sets the range of each middle-notch variable on the coping face. The left side's upper x
        /// bound and the right side's lower x bound are the outer limits. min and max start at 0,
        /// so a name that matches no branch gets a zero range and a false result.
        /// </summary>
        private Boolean DelegateBounds_MidSquareNotch(CopeVariable var, ref Double min, ref Double max)
        {
            bool hndled = false;
            CopeVariable displacementVar, widthVar, heightVar, radiusVar;
            PieceView pv = var.Cope.PieceView;
            var.GetCoVariable(SpanVariableNames[0], out displacementVar);
            var.GetCoVariable(SpanVariableNames[1], out widthVar);
            var.GetCoVariable(SpanVariableNames[2], out heightVar);
            var.GetCoVariable(RadiusVariableNames[0], out radiusVar);
            double displacement = displacementVar.Value;

            // calculate flange dimensions                                                                                                                                                              
            Vector2[] boundsL = new Vector2[2];
            Vector2[] boundsR = new Vector2[2];
            FaceType FaceTypeCope = var.GetCopingFace();
            // The last argument is passed as false to all GetBounds calls in this method. boundsL
            // is reused later in the width loop, but the two side values have already been copied
            // out by then.
            pv.Cope.GetSideParameters(CopeSide.Left).GetBounds(FaceTypeCope, out boundsL, false);
            pv.Cope.GetSideParameters(CopeSide.Right).GetBounds(FaceTypeCope, out boundsR, false);
            double boundsLX = boundsL[1].X;
            double boundsRX = boundsR[0].X;
            min = max = 0;
            if (var.NameIs(SpanVariableNames[0]))
            {
                // The centre must keep half the notch width inside each side. For example, with
                // side bounds of 10 and 110 and a width of 20, the centre may range from 20 to
                // 100.
                min = boundsLX + widthVar.Value * 0.5;
                max = boundsRX - widthVar.Value * 0.5;
                hndled = true;
            }
            else if (var.NameIs(SpanVariableNames[1]))
            {
                double distMin = boundsLX;
                double distMax = boundsRX;

                // Other cuts on the same side narrow the space for the width. A profile that
                // starts right of the centre lowers distMax to its left x. A profile that ends
                // left of the centre raises distMin to its right x. A profile that spans the
                // centre changes neither.
                List<CopeParameters> copeParametersList = var.Cope.GetSideParameters(var.CopeSide).CopeParameters;

                foreach (CopeParameters copeParameters in copeParametersList)
                {
                    // dont check self, or none cuts
                    if (copeParameters.UID == var.PrimaryEdgeComponent.CopeParameters.UID ||
                        copeParameters.Pattern.IsNoneCutPattern()) continue;

                    foreach (ProfileParameters profileParameters in copeParameters.ProfileParameters.Values)
                    {
                        profileParameters.GetBounds(out boundsL, false);
                        double prfBoundsLX = boundsL[0].X;
                        if (prfBoundsLX > displacement)
                            distMax = Math.Min(distMax, boundsL[0].X);
                        else if (boundsL[1].X < displacement)
                            distMin = Math.Max(distMin, boundsL[1].X);
                    }
                }
                // The width is at least twice the radius and at most twice the smaller gap around
                // the centre. For example, a centre of 60 with distMin 10 and distMax 100 gives
                // min(100, 80) = 80.
                min = radiusVar.Value * 2;
                max = (displacement - distMin) * 2;
                max = Math.Min(max, (distMax - displacement) * 2);
                hndled = true;
            }
            else if (var.NameIs(SpanVariableNames[2]))
            {
                double boundMin, boundMax;
                GetInternalPlateLimitsForVariableBounds(var, out boundMin, out boundMax); 
                // The height's lower limit from the internal plate limits is raised by the radius.
                min = boundMin + radiusVar.Value;                
                max = boundMax;
                hndled = true;
            }
            else if (var.NameIs(RadiusVariableNames[0]))
            {
                min = 0;
                // The radius may not exceed the height or half the width. For example, a height of
                // 50 and a width of 40 cap it at 20.
                max = Math.Min(heightVar.Value, widthVar.Value * 0.5);
            }

            return hndled;
        }

        /// <summary>
        /// Converts the user's centre, overall width, height and radius into stored edge
        /// components, and writes all six components whichever variable triggered the call. The
        /// origin is the notch's left end, and the straight width and heights leave out the corner
        /// arcs. For example, a centre of 100, width 40, height 30 and radius 5 store origin 80,
        /// width 30, radii 5 and heights 25.
        /// </summary>
        public void DelegateSet_MidSquareNotch(CopeVariable var)
        {
            CopeVariable displacementVar, widthVar, heightVar, radiusVar;
            var.GetCoVariable(SpanVariableNames[0], out displacementVar);
            var.GetCoVariable(SpanVariableNames[1], out widthVar);
            var.GetCoVariable(SpanVariableNames[2], out heightVar);
            var.GetCoVariable(RadiusVariableNames[0], out radiusVar);
            double width = widthVar.Value;
            double newOrigin = displacementVar.Value - width * 0.5;
            var.EdgeComponents[MidNotchComponentOrigin].SetComponentValue(newOrigin);
            var.EdgeComponents[MidNotchComponentRadiusL].SetComponentValue(radiusVar.Value);
            var.EdgeComponents[MidNotchComponentRadiusR].SetComponentValue(radiusVar.Value);
            var.EdgeComponents[MidNotchComponentWidth].SetComponentValue(widthVar.Value - radiusVar.Value * 2);
            var.EdgeComponents[MidNotchComponentHeightL].SetComponentValue(heightVar.Value - radiusVar.Value);
            var.EdgeComponents[MidNotchComponentHeightR].SetComponentValue(heightVar.Value - radiusVar.Value);
        }

        /// <summary>
        /// Reverses DelegateSet_MidSquareNotch using the stored components. The radius comes only
        /// from the left radius, and the height only from the left height. A name that matches none
        /// of the four branches leaves var unchanged.
        /// </summary>
        public void DelegateGet_MidSquareNotch(CopeVariable var)
        {
            double radiusValue;
            var.EdgeComponents[MidNotchComponentRadiusL].GetComponentValue(out radiusValue);
            if (var.NameIs(RadiusVariableNames[0]))
            {
                var.SetValue(radiusValue);
                return;
            }

            if (var.NameIs(SpanVariableNames[0]))
            {
                double coordinateU;
                var.EdgeComponents[MidNotchComponentWidth].GetComponentValue(out coordinateU);
                // The full width adds both radii back to the straight part, and the centre is the
                // origin plus half of that. For example, origin 80, straight width 30 and radius 5
                // give a width of 40 and a centre of 100.
                double width = coordinateU + radiusValue * 2;
                double origin;
                var.EdgeComponents[MidNotchComponentOrigin].GetComponentValue(out origin);
                var.SetValue(origin + width * 0.5);
                return;
            }
            
            if (var.NameIs(SpanVariableNames[1]))
            {
                double width;
                var.EdgeComponents[MidNotchComponentWidth].GetComponentValue(out width);
                var.SetValue(width + (radiusValue * 2));
                return;
            }

            if (var.NameIs(SpanVariableNames[2]))
            {
                double coordinateV;
                var.EdgeComponents[MidNotchComponentHeightL].GetComponentValue(out coordinateV);
                var.SetValue(coordinateV + radiusValue);
                return;
            }
        }

        /// <summary>
        /// Adds two web notches for the B profiles: one on the bottom side and one on the top side.
        /// Each pairs a WebFront pattern with a WebRear pattern in the opposite edge order, and
        /// each uses the WebFront component set for its own order.
        /// </summary>
        private void Build_SquareMidNotch_B()
        {
            mBuildCopePattern = new CopePattern(IDMidNotchWebBot_B, CutTypeFlags.MiddleNotchSquare, mProfilesB, 
                CopeSide.Bot, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWRTopProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareWFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchWebTop_B, CutTypeFlags.MiddleNotchSquare, mProfilesB, 
                CopeSide.Top, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWRBotProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareWFTopComponents);
        }

        /// <summary>
        /// The L bottom notch uses the flange coping axis and cuts through both flanges, with the
        /// top-flange Top-order pattern and the bottom-flange Bot-order pattern. The top notch is a
        /// web notch built like the B top notch.
        /// </summary>
        private void Build_SquareMidNotch_L()
        {
            mBuildCopePattern = new CopePattern(IDMidNotchFlangeBot_L, CutTypeFlags.MiddleNotchSquare, mProfilesL, 
                CopeSide.Bot, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFBotProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchWebTop_L, CutTypeFlags.MiddleNotchSquare, mProfilesL, 
                CopeSide.Top, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWRBotProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareWFTopComponents);
        }

        /// <summary>
        /// Both U notches are on the bottom side and use a single non-cut-through profile. The
        /// coping face is given directly as the bottom or top flange.
        /// </summary>
        private void Build_SquareMidNotch_U()
        {
            mBuildCopePattern = new CopePattern(IDMidNotchBotFlangeBot_U, CutTypeFlags.MiddleNotchSquare, mProfilesU, 
                CopeSide.Bot, FaceType.BotFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFBotProfile);
            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchTopFlangeBot_U, CutTypeFlags.MiddleNotchSquare, mProfilesU, 
                CopeSide.Bot, FaceType.TopFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFTopProfile);
            AddMidSquareNotch(mMidNotchSquareTFTopComponents);
        }

        private void Build_SquareMidNotch_I()
        {
            //I Profie is exceptional as there are 4 profiles
            mBuildCopePattern = new CopePattern(IDMidNotchBotFlangeBot_I, CutTypeFlags.MiddleNotchSquare, mProfilesI, 
                CopeSide.Bot, FaceType.BotFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFBotProfile);
            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchBotFlangeTop_I, CutTypeFlags.MiddleNotchSquare, mProfilesI, 
                CopeSide.Top, FaceType.BotFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFTopProfile);
            AddMidSquareNotch(mMidNotchSquareBFTopComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchTopFlangeBot_I, CutTypeFlags.MiddleNotchSquare, mProfilesI, 
                CopeSide.Bot, FaceType.TopFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFTopProfile);
            AddMidSquareNotch(mMidNotchSquareTFTopComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchTopFlangeTop_I, CutTypeFlags.MiddleNotchSquare, mProfilesI, 
                CopeSide.Top, FaceType.TopFlange, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFBotProfile);
            AddMidSquareNotch(mMidNotchSquareTFBotComponents);
        }

        /// <summary>
        /// T gets a bottom web notch like B. It also gets bottom and top flange notches that cut
        /// through both flanges, and these use the bottom-flange component sets.
        /// </summary>
        private void Build_SquareMidNotch_T()
        {
            mBuildCopePattern = new CopePattern(IDMidNotchWebBot_T, CutTypeFlags.MiddleNotchSquare, mProfilesT, 
                CopeSide.Bot, mCopingAxisWeb, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareWRTopProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareWFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchFlangeBot_T, CutTypeFlags.MiddleNotchSquare, mProfilesT, 
                CopeSide.Bot, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFTopProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFBotProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareBFBotComponents);

            mBuildCopePattern = new CopePattern(IDMidNotchFlangeTop_T, CutTypeFlags.MiddleNotchSquare, mProfilesT, 
                CopeSide.Top, mCopingAxisFlanges, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareTFBotProfileCutThrough);
            mBuildCopePattern.AddProfilePattern(mMidNotchSquareBFTopProfileCutThrough);
            AddMidSquareNotch(mMidNotchSquareBFTopComponents);
        }

        #endregion
    }
}
