/*
 * Builds three galvo-lin notch patterns for L profiles and the get, set and bounds delegates
 * behind their span variables. Build_GalvoLin_L describes each pattern by per-face edge-line
 * sequences and by name=expression edge components. The names on the left are the EdgeComponents
 * keys that the delegates read and write. MapVariable links SpanVariableNames entries to those
 * names, and AddPattern registers the result. On an edit, the NL and NR set delegates gather the
 * whole variable group and rewrite every component, deriving the remaining spans from profile
 * size; the get delegates read values back by variable name, and the bounds delegates limit each
 * value against the profile and its partners.
 */
using System;
using System.Collections.Generic;
using TALLENEX.Shared;
using TALLENEX.Shared.Controls;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using System.Drawing.Drawing2D;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {

        /// <summary>
        /// Fixed ID of the NL pattern; each call returns the same literal.
        /// </summary>
        public static string IDFicepHFL_NL_01
        {
            get
            {
                return "HF_L_NL01";
            }
        }
        /// <summary>
        /// Fixed ID of the NR pattern.
        /// </summary>
        public static string IDFicepHFL_NR_01
        {
            get
            {
                return "HF_L_NR01";
            }
        }

        /// <summary>
        /// Fixed ID of the ND pattern.
        /// </summary>
        public static string IDFicepHFL_ND_01
        {
            get
            {
                return "HF_L_ND01";
            }
        }

        /// <summary>
        /// Only the L-profile set is built here.
        /// </summary>
        private void BuildGalvoLinLibrary()
        {
            Build_GalvoLin_L();
        }

        /// <summary>
        /// Registers NL, NR and ND in that order. ND reuses NL's web component and input arrays and
        /// NR's span defaults and flange input arrays, so those locals must keep their values until
        /// the ND block. ND maps eight variables: NR's four as SpanVariableNames[0..3] and NL's
        /// four as [4..7].
        /// </summary>
        private void Build_GalvoLin_L()
        {
            // Default values given to MapVariable for the four NL span variables.
            double notchSpanWf0 = 0.2;
            double notchSpanWf1 = 0.2;
            double notchSpanWf2 = 0.2;
            double notchSpanWf3 = 0.2;

            // The key left of '=' is what Set_HFNL01_L and Get_HFNL01_L look up in
            // var.EdgeComponents. The first x expression is negated.
            string[] notchEdgeComponentsWf = new string[]
            {
                "nl_wfx0=-wf0.x",
                "nl_wfx2=wf2.x"
            };

            // nl_wfy1 is not mapped to any variable; Set_HFNL01_L derives it from the other two.
            string[] notchEdgeComponentsWfY = new string[]
            {
                "nl_wfy0=wf0.y",
                "nl_wfy1=wf1.y",
                "nl_wfy2=wf2.y"
            };

            // All three bottom-flange components are derived in Set_HFNL01_L, and none of them is
            // mapped to a span variable.
            string[] notchEdgeComponentsBf = new string[]
            {
                "nl_bfx1=bf1.x"
            };

            string[] notchEdgeComponentsBfY = new string[]
            {
                "nl_bfy0=bf0.y",
                "nl_bfy2=bf2.y"
            };

            // Single-name input lists, each tying one mapped span variable to one component.
            string[] notchInputWfx0 = new string[] { "nl_wfx0" };
            string[] notchInputWfy0 = new string[] { "nl_wfy0" };
            string[] notchInputWfx2 = new string[] { "nl_wfx2" };
            string[] notchInputWfy2 = new string[] { "nl_wfy2" };

            System.Collections.Generic.List<EdgePattern> edgeLinesWF = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineSkewRight };
            System.Collections.Generic.List<EdgePattern> edgeLinesWR = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineSkewRight };
            System.Collections.Generic.List<EdgePattern> edgeLinesTF = new System.Collections.Generic.List<EdgePattern> { mEdgeLineVerticalDown, mEdgeLineHorizRight, mEdgeLineVerticalDown };
            System.Collections.Generic.List<EdgePattern> edgeLinesBF = new System.Collections.Generic.List<EdgePattern> { mEdgeLineVerticalDown, mEdgeLineHorizLeft, mEdgeLineVerticalDown };

            // Only the list slot is replaced. The shared mEdgeLine fields are not reassigned, so
            // other lists still hold the field's own reference.
            edgeLinesWR[2] = edgeLinesWR[2].CloneAndSetOptional();
            edgeLinesWF[0] = edgeLinesWF[0].CloneAndSetOptional();

            // NL copes with mCopingAxisAll_WebFirst. The top flange is given edgeLinesBF and the
            // bottom flange edgeLinesTF.
            mBuildCopePattern = new CopePattern(IDFicepHFL_NL_01, CutTypeFlags.GalvoLin_NL_01, mProfilesL, mSidesLeftRight, mCopingAxisAll_WebFirst, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, edgeLinesWF));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, edgeLinesWR));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, edgeLinesBF));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, edgeLinesTF));

            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsWf);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsWfY);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBf);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBfY);

            // The mapping order fixes the indices that the NL delegates use: 0=x0, 1=y0, 2=x2,
            // 3=y2. Every mapping passes 0 as the fourth argument.
            mBuildCopePattern.MapVariable(SpanVariableNames[0], notchSpanWf0, notchInputWfx0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[1], notchSpanWf1, notchInputWfy0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[2], notchSpanWf2, notchInputWfx2, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[3], notchSpanWf3, notchInputWfy2, 0, false);

            // Get reads one component back by variable name, set rewrites all components from the
            // four variables, and bounds limits each variable.
            mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_HFNL01_L, DelegateSet_HFNL01_L);
            mBuildCopePattern.AddDelegateVariableBounds(Delegate_HFNL01Bounds);

            AddPattern(mBuildCopePattern);


            // NR defaults, also reused for ND's first four variables.
            double notchSpanBf0 = 0.2;
            double notchSpanBf1 = 0.2;
            double notchSpanBf2 = 0.2;
            double notchSpanBf3 = 0.4;

            // Only nr_bfx3, nr_bfy3 and nr_bfx1 take a variable's value directly; nr_bfy2 and
            // nr_bfy0 hold differences computed in Set_HFNR01_L.
            string[] notchEdgeComponentsBf0 = new string[]
            {
                "nr_bfx3=bf3.x",
                "nr_bfx1=bf1.x"
            };

            string[] notchEdgeComponentsBfY0 = new string[]
            {
                "nr_bfy3=bf3.y",
                "nr_bfy2=bf2.y",
                "nr_bfy0=bf0.y"
            };

            string[] notchBoundsInputBf3x0 = new string[] { "nr_bfx3" };
            string[] notchBoundsInputBfy3 = new string[] { "nr_bfy3" };
            string[] notchBoundsInputBfx1 = new string[] { "nr_bfx1" };
            // Variable 3 lists two inputs because its value is read back as nr_bfy3 + nr_bfy2 (see
            // Get_HFNR01_L). It is the only mapping that passes 1 as the fourth argument.
            string[] notchBoundsInputBfy2 = new string[] { "nr_bfy2", "nr_bfy3" };

            // Four-edge sequences: edgeLinesWF1 goes on the top flange and edgeLinesWR1 on the
            // bottom flange, while both web faces get a single vertical-down edge.
            System.Collections.Generic.List<EdgePattern> edgeLinesWF1 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineHorizLeft,mEdgeLineVerticalDown };
            System.Collections.Generic.List<EdgePattern> edgeLinesWR1 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineVerticalDown, mEdgeLineHorizRight, mEdgeLineVerticalDown, mEdgeLineSkewRight };

            // NR copes with mCopingAxisAll_FlangesFirst, where NL and ND use
            // mCopingAxisAll_WebFirst.
            mBuildCopePattern = new CopePattern(IDFicepHFL_NR_01, CutTypeFlags.GalvoLin_NR_01, mProfilesL, mSidesLeftRight,mCopingAxisAll_FlangesFirst, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, edgeLinesWF1));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, edgeLinesWR1));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));

            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBf0);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBfY0);
            
            mBuildCopePattern.MapVariable(SpanVariableNames[0], notchSpanBf0, notchBoundsInputBf3x0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[1], notchSpanBf1, notchBoundsInputBfy3, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[2], notchSpanBf2, notchBoundsInputBfx1, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[3], notchSpanBf3, notchBoundsInputBfy2, 1, false);

            mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_HFNR01_L, DelegateSet_HFNR01_L);
            mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_HFNR01);
            
            AddPattern(mBuildCopePattern);

            // Same nr_ names as NR, but every edge index is two further along (bf3→bf5, bf1→bf3,
            // bf2→bf4, bf0→bf2), against ND's six-edge flange lists.
            string[] notchEdgeComponentsBf3 = new string[]
            {
                "nr_bfx3=bf5.x",
                "nr_bfx1=bf3.x"
            };

            string[] notchEdgeComponentsBfY3 = new string[]
            {
                "nr_bfy3=bf5.y",
                "nr_bfy2=bf4.y",
                "nr_bfy0=bf2.y"
            };

            // 1st: WF 0:chamf,  1:cutV,  2:chamf
            // 2nd: WR 0:chamf,  1:cutV,  2:chamf
            // 3rd: TF 0:chamf, 1:cutV, 2:cutH, 3:cutV, 4:cutH, 5:cutV
            // 4th: BF 0:cutV, 1:cutH, 2:cutV, 3:cutH, 4:cutV, 5:chamf

            System.Collections.Generic.List<EdgePattern> edgeLinesTF2 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineHorizLeft, mEdgeLineVerticalDown, mEdgeLineHorizLeft, mEdgeLineVerticalDown };
            System.Collections.Generic.List<EdgePattern> edgeLinesBF2 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineVerticalDown, mEdgeLineHorizRight, mEdgeLineVerticalDown, mEdgeLineHorizRight, mEdgeLineVerticalDown, mEdgeLineSkewRight };

            System.Collections.Generic.List<EdgePattern> edgeLinesWF2 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineSkewRight };
            System.Collections.Generic.List<EdgePattern> edgeLinesWR2 = new System.Collections.Generic.List<EdgePattern> { mEdgeLineSkewLeft, mEdgeLineVerticalDown, mEdgeLineSkewRight };

            // Every top-flange edge except index 3 and every bottom-flange edge except index 2
            // become optional; WR edge 2 and WF edge 0 are set optional as in NL.
            edgeLinesTF2[0] = edgeLinesTF2[0].CloneAndSetOptional();
            edgeLinesTF2[1] = edgeLinesTF2[1].CloneAndSetOptional();
            edgeLinesTF2[2] = edgeLinesTF2[2].CloneAndSetOptional();
            edgeLinesTF2[4] = edgeLinesTF2[4].CloneAndSetOptional();
            edgeLinesTF2[5] = edgeLinesTF2[5].CloneAndSetOptional();

            edgeLinesBF2[0] = edgeLinesBF2[0].CloneAndSetOptional();
            edgeLinesBF2[1] = edgeLinesBF2[1].CloneAndSetOptional();
            edgeLinesBF2[3] = edgeLinesBF2[3].CloneAndSetOptional();
            edgeLinesBF2[4] = edgeLinesBF2[4].CloneAndSetOptional();
            edgeLinesBF2[5] = edgeLinesBF2[5].CloneAndSetOptional();

            edgeLinesWR2[2] = edgeLinesWR2[2].CloneAndSetOptional();
            edgeLinesWF2[0] = edgeLinesWF2[0].CloneAndSetOptional();


            // ND puts NL's three-edge web sequences together with six-edge flange sequences, and
            // gets both the NL components and the shifted NR ones.
            mBuildCopePattern = new CopePattern(IDFicepHFL_ND_01, CutTypeFlags.GalvoLin_ND_01, mProfilesL, mSidesLeftRight, mCopingAxisAll_WebFirst, CopePattern.Flags.None);
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, edgeLinesWF2));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, edgeLinesWR2));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, edgeLinesTF2));
            mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, edgeLinesBF2));


            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsWf);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsWfY);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBf);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBfY);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBf3);
            mBuildCopePattern.AddEdgeComponents(notchEdgeComponentsBfY3);

            // NR's variables keep indices 0..3 with their NR inputs; NL's variables move to 4..7.
            mBuildCopePattern.MapVariable(SpanVariableNames[0], notchSpanBf0, notchBoundsInputBf3x0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[1], notchSpanBf1, notchBoundsInputBfy3, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[2], notchSpanBf2, notchBoundsInputBfx1, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[3], notchSpanBf3, notchBoundsInputBfy2, 1, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[4], notchSpanWf0, notchInputWfx0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[5], notchSpanWf1, notchInputWfy0, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[6], notchSpanWf2, notchInputWfx2, 0, false);
            mBuildCopePattern.MapVariable(SpanVariableNames[7], notchSpanWf3, notchInputWfy2, 0, false);

            mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_HFND01_L, DelegateSet_HFND01_L);
            mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_HFND01);

            AddPattern(mBuildCopePattern);
        }

        /// <summary>
        /// Gives the horizontal width of the flange bevel cut by a web chamfer with run sx and rise
        /// sy, counting the rise only up to the top flange PlateDepth. Returns 0 when either input
        /// is zero, which also avoids dividing by zero. Since d/(sy/sx) = sx·d/sy, w equals sx
        /// whenever sy ≤ depth. Example: sx=10, sy=20, depth=8 gives slope 2 and w=4.
        /// </summary>
        private double GetWidthOfFlangeBevelCreatedByWebChamfer(PieceView pieceView, double sx, double sy)
        {
            double w = 0;
            if (sx != 0.0 && sy != 0.0)
            {
                double topDepth = pieceView.GetProfileView(FaceType.TopFlange).PlateDepth;
                double d = sy < topDepth ? sy : topDepth;

                double cutSlope = sy / sx;               // slope of the cut.
                double m = d / cutSlope;                  // and the horizontal distance to the bottom of the bevel.
                w = m;
            }
            return w;
        }

        /// <summary>
        /// Reads all four NL variables from var's group, not only var itself, so editing one
        /// rewrites every component from the group's current values.
        /// </summary>
        public void DelegateSet_HFNL01_L(CopeVariable var)
        {
            CopeVariable notchSpanWfx0;
            var.GetCoVariable(SpanVariableNames[0], out notchSpanWfx0);

            CopeVariable notchSpanWfy0;
            var.GetCoVariable(SpanVariableNames[1], out notchSpanWfy0);

            CopeVariable notchSpanWfx2;
            var.GetCoVariable(SpanVariableNames[2], out notchSpanWfx2);

            CopeVariable notchSpanWfy2;
            var.GetCoVariable(SpanVariableNames[3], out notchSpanWfy2);

            Set_HFNL01_L(var, notchSpanWfx0.Value, notchSpanWfy0.Value, notchSpanWfx2.Value, notchSpanWfy2.Value);
        }

        /// <summary>
        /// A name outside the four leaves value at 0, and that 0 is stored.
        /// </summary>
        public void DelegateGet_HFNL01_L(CopeVariable var)
        {
            double value = 0;
            Get_HFNL01_L(var, var.Name, out value);
            var.SetValue(value);
        }

        /// <summary>
        /// Passes 0 as the width offset, so Bounds_HFNL01's x2 limit becomes min(width, vMax.X).
        /// </summary>
        public bool Delegate_HFNL01Bounds(CopeVariable var, ref double min, ref double max)
        {
            double minWebX = 0;
            CopeVariable notchSpanWfx0;
            var.GetCoVariable(SpanVariableNames[0], out notchSpanWfx0);

            CopeVariable notchSpanWfy0;
            var.GetCoVariable(SpanVariableNames[1], out notchSpanWfy0);

            CopeVariable notchSpanWfx2;
            var.GetCoVariable(SpanVariableNames[2], out notchSpanWfx2);

            CopeVariable notchSpanWfy2;
            var.GetCoVariable(SpanVariableNames[3], out notchSpanWfy2);

            bool bDone = Bounds_HFNL01(var, var.Name, minWebX, notchSpanWfx0.Value, notchSpanWfy0.Value, notchSpanWfx2.Value, notchSpanWfy2.Value, ref min, ref max);

            return bDone;
        }

        private void Set_HFNL01_L(CopeVariable var, double wfX0, double wfY0, double wfX2, double wfY2)
        {
            // The bevel width depends only on the second chamfer (x2, y2).
            double widthOfBottomFlangeBevelCreatedByWebChamfer = GetWidthOfFlangeBevelCreatedByWebChamfer(var.Cope.PieceView, wfX2, wfY2);

            var.EdgeComponents["nl_wfx0"].SetComponentValue(wfX0);
            var.EdgeComponents["nl_wfy0"].SetComponentValue(wfY0);
            var.EdgeComponents["nl_wfx2"].SetComponentValue(wfX2);
            var.EdgeComponents["nl_wfy2"].SetComponentValue(wfY2);

            PieceView pv = var.Cope.PieceView;
            ProfileView wf = pv.GetProfileView(FaceType.WebFront);
            double wfY01_total = wf.ProfileSize.Y;
            // The middle web span is what is left after both chamfers: height 100 with y0=20 and
            // y2=30 gives 50. Bounds_HFNL01 caps y0 at height−y2 and y2 at height−y0, which keeps
            // this value non-negative.
            double wfY01 = wfY01_total - (wfY0 + wfY2);
            var.EdgeComponents["nl_wfy1"].SetComponentValue(wfY01);

            double webThickness = pv.OriginalPiece.Section.WebThickness;

            // The bottom flange is split at the web thickness. With a profile Y of 80 and
            // thickness 8, nl_bfy0=8 and nl_bfy2=72, so the two always sum to the flange profile
            // Y.
            var.EdgeComponents["nl_bfx1"].SetComponentValue(widthOfBottomFlangeBevelCreatedByWebChamfer);
            var.EdgeComponents["nl_bfy0"].SetComponentValue(webThickness);

            ProfileView bf = pv.GetProfileView(FaceType.BotFlange);
            double bfY = bf.ProfileSize.Y;
            var.EdgeComponents["nl_bfy2"].SetComponentValue(bfY - webThickness);
        }

        /// <summary>
        /// Ordinal name match against the four NL variables; any other name yields 0.
        /// </summary>
        private void Get_HFNL01_L(CopeVariable var, string varNameInNL, out double value)
        {
            value = 0;

            if (string.Compare(varNameInNL, SpanVariableNames[0], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nl_wfx0"].GetComponentValue(out value);
            }
            else if (string.Compare(varNameInNL, SpanVariableNames[1], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nl_wfy0"].GetComponentValue(out value);
            }
            else if (string.Compare(varNameInNL, SpanVariableNames[2], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nl_wfx2"].GetComponentValue(out value);
            }
            else if (string.Compare(varNameInNL, SpanVariableNames[3], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nl_wfy2"].GetComponentValue(out value);
            }
        }

        /// <summary>
        /// Sets min=0 and max=web height before matching the name, so for any other name those
        /// values stay in the refs and false is returned. The width limit is 0.9 times the
        /// web-front profile X.
        /// </summary>
        private bool Bounds_HFNL01(CopeVariable var, string varNameInNR, double ndWidth, double x0, double y0, double x2, double y2, ref double min, ref double max)
        {
            bool bDone = false;

            PieceView pv = var.Cope.PieceView;
            ProfileView wf = pv.GetProfileView(FaceType.WebFront);

            double flangeThickness = pv.OriginalPiece.Section.FlangeThickness;   // Needed only if we want to update BF, TF if nested deeper inside.

            double height = wf.ProfileSize.Y;
            double width = wf.ProfileSize.X * 0.9;

            min = 0;
            max = height;

            // Only the X of this limit is used, and only for the two x variables.
            Vector2 vMax = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, true);

            if (string.Compare(varNameInNR, SpanVariableNames[0], StringComparison.Ordinal) == 0)
            {
                double maxW = System.Math.Min(width, vMax.X);
                max = maxW;
                bDone = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[1], StringComparison.Ordinal) == 0)
            {
                // Together with the y2 case, keeps y0 + y2 within the web height, e.g. height 100
                // and y2=30 allow y0 up to 70.
                max = height - y2;
                bDone = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[2], StringComparison.Ordinal) == 0)
            {
                // ndWidth lowers both x2 limits by the same amount.
                double maxW2 = width - ndWidth;
                max = System.Math.Min(maxW2, vMax.X - ndWidth);
                bDone = true;
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[3], StringComparison.Ordinal) == 0)
            {
                min = 0;
                max = height - y0;
                bDone = true;
            }

            return bDone;
        }

        public void DelegateSet_HFNR01_L(CopeVariable var)
        {
            // PreSet runs before the values are read, so any adjustment it makes to the partner y
            // variable is what Set_HFNR01_L receives.
            PreSet_HFNR01_L(var);

            CopeVariable notchSpanBfx3;
            var.GetCoVariable(SpanVariableNames[0], out notchSpanBfx3);

            CopeVariable notchSpanBfy3;
            var.GetCoVariable(SpanVariableNames[1], out notchSpanBfy3);

            CopeVariable notchSpanBfx1;
            var.GetCoVariable(SpanVariableNames[2], out notchSpanBfx1);

            CopeVariable notchSpanBfy2;
            var.GetCoVariable(SpanVariableNames[3], out notchSpanBfy2);

            // Passing 0 makes Set_HFNR01_L use the full bottom-flange profile Y.
            double notchSpanBfy0 = 0;

            Set_HFNR01_L(var, notchSpanBfy0, notchSpanBfx3.Value, notchSpanBfy3.Value, notchSpanBfx1.Value, notchSpanBfy2.Value);
        }

        public void DelegateGet_HFNR01_L(CopeVariable var)
        {
            double value = 0;
            Get_HFNR01_L(var, var.Name, out value);
            var.SetValue(value);
        }

        public bool DelegateBounds_HFNR01(CopeVariable var, ref double min, ref double max)
        {
            // This 0 is handed to Bounds_HFNR01 together with the four NR values.
            double minTfY3 = 0;

            CopeVariable notchSpanBfx3;
            var.GetCoVariable(SpanVariableNames[0], out notchSpanBfx3);

            CopeVariable notchSpanBfy3;
            var.GetCoVariable(SpanVariableNames[1], out notchSpanBfy3);

            CopeVariable notchSpanBfx1;
            var.GetCoVariable(SpanVariableNames[2], out notchSpanBfx1);

            CopeVariable notchSpanBfy2;
            var.GetCoVariable(SpanVariableNames[3], out notchSpanBfy2);

            bool bDone = Bounds_HFNR01(var, var.Name, minTfY3, notchSpanBfx3.Value, notchSpanBfy3.Value, notchSpanBfx1.Value, notchSpanBfy2.Value, ref min, ref max);

            return bDone;
        }

        /// <summary>
        /// If the edited variable is y3 (index 1), it passes y2 (index 3) to
        /// EnsureOtherVariableIsNotLessThanThis; if it is y2, it passes y3 to
        /// EnsureOtherVariableIsNotGreaterThanThis. Set_HFNR01_L stores y2 − y3 as nr_bfy2.
        /// </summary>
        private void PreSet_HFNR01_L(CopeVariable var)
        {
            CopeVariable notchSpanBfx3;
            var.GetCoVariable(SpanVariableNames[0], out notchSpanBfx3);

            CopeVariable notchSpanBfy3;
            var.GetCoVariable(SpanVariableNames[1], out notchSpanBfy3);

            CopeVariable notchSpanBfx1;
            var.GetCoVariable(SpanVariableNames[2], out notchSpanBfx1);

            CopeVariable notchSpanBfy2;
            var.GetCoVariable(SpanVariableNames[3], out notchSpanBfy2);

            if (var.NameIs(SpanVariableNames[1]))
            {
                var.EnsureOtherVariableIsNotLessThanThis(notchSpanBfy2);
            }
            else if (var.NameIs(SpanVariableNames[3]))
            {
                var.EnsureOtherVariableIsNotGreaterThanThis(notchSpanBfy3);
            }
        }

        /// <summary>
        /// y2 is a cumulative offset and is stored as differences. With a profile Y of 100, y3=20
        /// and y2=50, the components become nr_bfy3=20, nr_bfy2=30 and nr_bfy0=50, summing to the
        /// profile Y.
        /// </summary>
        private void Set_HFNR01_L(CopeVariable var, double notchSpanY, double x3, double y3, double x1, double y2)
        {
            PieceView pv = var.Cope.PieceView;
            ProfileView bf = pv.GetProfileView(FaceType.BotFlange);
            double bfY = bf.ProfileSize.Y - notchSpanY;

            var.EdgeComponents["nr_bfx3"].SetComponentValue(x3);
            var.EdgeComponents["nr_bfy3"].SetComponentValue(y3);
            var.EdgeComponents["nr_bfx1"].SetComponentValue(x1);
            var.EdgeComponents["nr_bfy2"].SetComponentValue(y2 - y3);
            var.EdgeComponents["nr_bfy0"].SetComponentValue(bfY - y2);
        }

        /// <summary>
        /// Reverses Set_HFNR01_L. Variables 0–2 read one component directly, and variable 3 is
        /// rebuilt as a sum.
        /// </summary>
        private void Get_HFNR01_L(CopeVariable var, string varNameInNR, out double value)
        {
            value = 0;

            if (string.Compare(varNameInNR, SpanVariableNames[0], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nr_bfx3"].GetComponentValue(out value);
            }

            if (string.Compare(varNameInNR, SpanVariableNames[1], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nr_bfy3"].GetComponentValue(out value);
            }
            else if (string.Compare(varNameInNR, SpanVariableNames[2], StringComparison.Ordinal) == 0)
            {
                var.EdgeComponents["nr_bfx1"].GetComponentValue(out value);
            }
            else if (var.NameIs(SpanVariableNames[3]))
            {
                // What is the value of a calculated value, contributed to by any number of values ?
                // Here we just want correct rendering, and not downstream processing.
                double y3;
                var.EdgeComponents["nr_bfy3"].GetComponentValue(out y3);

                double y2;
                var.EdgeComponents["nr_bfy2"].GetComponentValue(out y2); // up to now, the result of a calculation

                // Recovers the cumulative y2: 20 + 30 = 50 in the Set_HFNR01_L example.
                value = y3 + y2;
            }
        }
    }
}
