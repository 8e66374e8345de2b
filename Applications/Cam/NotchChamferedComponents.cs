/*
 * Three immutable holders turn caller-supplied expressions into "key=expression" strings, taking
 * each key name from CopeLibrary. Where present, a depth-axis flag switches to the depth-axis set
 * of keys. The two square-cut holders also build indexed diagram entries. Each entry takes the
 * text of an expression up to and including its first ".", removes every "-", and appends
 * "boundsEdge".
 */
using System;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam {
    /// <summary>
    /// Internal class to populate the component values to the NodeAttrib entries necessary for STRUCAM to output correct FEA for a cope notch or chamfer 
    /// after parsing the generated text data file
    /// </summary>
    internal class NotchChamferedComponents {
        private readonly string mWidthExpression;
        private readonly string mDepthExpression;

        /// <summary>
        /// Construction without expressions is private, so outside code must supply both parts.
        /// </summary>
        private NotchChamferedComponents () {
        }

        public NotchChamferedComponents ( string widthExpression, string depthExpression ) {
            // Each part is stored with its key already attached; for example, a width expression
            // "a.w" becomes the width key, then "=", then "a.w".
            mWidthExpression = CopeLibrary.NotchComponentWidth + "=" + widthExpression;
            mDepthExpression = CopeLibrary.NotchComponentHeight + "=" + depthExpression;
        }

        public string Width {
            get { return mWidthExpression; }
        }

        public string Depth {
            get { return mDepthExpression; }
        }

    }

    /// <summary>
    /// Internal class to populate the component values to the NodeAttrib entries necessary for STRUCAM to output correct FEA for a cope mid notch
    /// after parsing the generated text data file
    /// </summary>
    internal class MidNotchSquareComponents {
        private readonly string mMidOriginExpression;
        private readonly string mWidthExpression;
        private readonly string mHeightExpressionL;
        private readonly string mHeightExpressionR;
        private readonly string mRadiusExpressionL;
        private readonly string mRadiusExpressionR;

        private readonly string[] mDiagramWidthExpressions;
        private readonly string[] mDiagramHeightExpressions;

        private MidNotchSquareComponents () {
        }

        public MidNotchSquareComponents ( string widthExpression, string heightExpressionL, string heightExpressionR, 
                                            string radiusExpressionL, string radiusExpressionR, Boolean isDepthAxis = false ) {
            // Every ".x" substring is rewritten, including inside longer names. For example,
            // "cut.x+2" becomes "cut.midOrigin+2", and ".xy" would become ".midOriginy".
            string withX = string.Copy ( widthExpression );
            withX = withX.Replace(".x", ".midOrigin");
            // The origin key is the same in both branches; only the width, height and radius keys
            // switch to their depth-axis forms.
            if ( isDepthAxis ) {
                mMidOriginExpression = CopeLibrary.MidNotchComponentOrigin + "=" + withX;
                mWidthExpression = CopeLibrary.MidNotchComponentDepthWidth    + "=" + widthExpression;
                mHeightExpressionL = CopeLibrary.MidNotchComponentDepthHeightL + "=" + heightExpressionL;
                mHeightExpressionR = CopeLibrary.MidNotchComponentDepthHeightR + "=" + heightExpressionR;
                mRadiusExpressionL = CopeLibrary.MidNotchComponentDepthRadiusL + "=" + radiusExpressionL;
                mRadiusExpressionR = CopeLibrary.MidNotchComponentDepthRadiusR + "=" + radiusExpressionR;
            } else {
                mMidOriginExpression = CopeLibrary.MidNotchComponentOrigin + "=" + withX;
                mWidthExpression = CopeLibrary.MidNotchComponentWidth    + "=" + widthExpression;
                mHeightExpressionL = CopeLibrary.MidNotchComponentHeightL + "=" + heightExpressionL;
                mHeightExpressionR = CopeLibrary.MidNotchComponentHeightR + "=" + heightExpressionR;
                mRadiusExpressionL = CopeLibrary.MidNotchComponentRadiusL + "=" + radiusExpressionL;
                mRadiusExpressionR = CopeLibrary.MidNotchComponentRadiusR + "=" + radiusExpressionR;
            }

            string tempW;
            string tempHL;
            string tempHR;
            // Keeps the text through the first "." inclusive. A null expression throws here. An
            // expression with no "." yields an empty prefix, because IndexOf returns -1 and -1 + 1
            // = 0.
            tempW  = widthExpression. Substring  ( 0, widthExpression. IndexOf ( "." ) + 1 );
            tempHL = heightExpressionL.Substring ( 0, heightExpressionL.IndexOf ( "." ) + 1 );
            tempHR = heightExpressionR.Substring ( 0, heightExpressionR.IndexOf ( "." ) + 1 );
            // Removes every minus sign, not just a leading one. For example, "-plate.w" gives
            // prefix "plate." and the diagram value "plate.boundsEdge".
            tempW  = tempW.Replace ( "-", "" );
            tempHL = tempHL.Replace ( "-", "" );
            tempHR = tempHR.Replace ( "-", "" );

            // Index 0 comes from the width, 1 from the left height and 2 from the right height.
            // Both arrays use the same three prefixes and differ only in their key.
            mDiagramWidthExpressions = new string [] {
                CopeLibrary.NotchComponent_DiagramWidthExpression + "0="  + tempW  + "boundsEdge",
                CopeLibrary.NotchComponent_DiagramWidthExpression + "1="  + tempHL + "boundsEdge",
                CopeLibrary.NotchComponent_DiagramWidthExpression + "2="  + tempHR + "boundsEdge"};

            mDiagramHeightExpressions = new string [] {
                CopeLibrary.NotchComponent_DiagramHeightExpression + "0=" + tempW  + "boundsEdge",
                CopeLibrary.NotchComponent_DiagramHeightExpression + "1=" + tempHL + "boundsEdge",
                CopeLibrary.NotchComponent_DiagramHeightExpression + "2=" + tempHR + "boundsEdge"};
        }

        public string MidOrigin {
            get { return mMidOriginExpression; }
        }

        public string Width {
            get { return mWidthExpression; }
        }

        public string HeightL {
            get { return mHeightExpressionL; }
        }

        public string HeightR {
            get { return mHeightExpressionR; }
        }

        public string RadiusL {
            get { return mRadiusExpressionL; }
        }

        public string RadiusR {
            get { return mRadiusExpressionR; }
        }

        /// <summary>
        /// Returns the stored array instance, so changes made to its elements are seen by every
        /// later reader.
        /// </summary>
        public string[] diagramWidthExpressions {
            get { return mDiagramWidthExpressions; }
        }

        public string[] diagramHeightExpressions {
            get { return mDiagramHeightExpressions; }
        }
    }

    /// <summary>
    /// Internal class to populate the component values to the NodeAttrib entries necessary for STRUCAM to output correct FEA for a cope notch or chamfer
    /// after parsing the generated text data file's square cutout
    /// </summary>
    internal class NotchSquareComponents {
        private readonly string mWidthExpression;
        private readonly string mHeightExpression;
        private readonly string mRadiusExpression;

        private readonly string[] mDiagramWidthExpressions;
        private readonly string[] mDiagramHeightExpressions;

        private readonly Boolean mIsDepthAxis;

        private NotchSquareComponents () {
        }

        /// <summary>
        /// The flag selects both the main keys and the diagram keys. The diagram entries come from
        /// the width and height only, not from the radius.
        /// </summary>
        public NotchSquareComponents ( string widthExpression, string heightExpression, string radiusExpression, Boolean isDepthAxis ) {
            mIsDepthAxis = isDepthAxis;
            if ( isDepthAxis ) {
                mWidthExpression  = CopeLibrary.NotchComponentDepthWidth  + "=" + widthExpression;
                mHeightExpression = CopeLibrary.NotchComponentDepthHeight + "=" + heightExpression;
                mRadiusExpression = CopeLibrary.NotchComponentDepthRadius + "=" + radiusExpression;
            } else {
                mWidthExpression  = CopeLibrary.NotchComponentWidth  + "=" + widthExpression;
                mHeightExpression = CopeLibrary.NotchComponentHeight + "=" + heightExpression;
                mRadiusExpression = CopeLibrary.NotchComponentRadius + "=" + radiusExpression;
            }

            string tempW, tempH;
            // Same prefix rule as the mid notch: text through the first "." with every "-"
            // removed. No "." gives an empty prefix, and a null expression throws.
            tempW = widthExpression.Substring ( 0, widthExpression.IndexOf ( "." ) + 1 );
            tempH = heightExpression.Substring ( 0, heightExpression.IndexOf ( "." ) + 1 );
            tempW = tempW.Replace("-","");
            tempH = tempH.Replace("-", "");

            // Each diagram array has two entries, index 0 from the width and index 1 from the
            // height.
            if ( isDepthAxis == false ) {
                mDiagramWidthExpressions = new string [] {
                    CopeLibrary.NotchComponent_DiagramWidthExpression + "0="  + tempW + "boundsEdge",
                    CopeLibrary.NotchComponent_DiagramWidthExpression + "1="  + tempH + "boundsEdge"};

                mDiagramHeightExpressions = new string [] {
                    CopeLibrary.NotchComponent_DiagramHeightExpression + "0=" + tempW + "boundsEdge",
                    CopeLibrary.NotchComponent_DiagramHeightExpression + "1=" + tempH + "boundsEdge"};
            } else {
                mDiagramWidthExpressions = new string [] {
                    CopeLibrary.NotchComponentDepth_DiagramWidthExpression + "0="  + tempW + "boundsEdge",
                    CopeLibrary.NotchComponentDepth_DiagramWidthExpression + "1="  + tempH + "boundsEdge"};

                mDiagramHeightExpressions = new string [] {
                    CopeLibrary.NotchComponentDepth_DiagramHeightExpression + "0=" + tempW + "boundsEdge",
                    CopeLibrary.NotchComponentDepth_DiagramHeightExpression + "1=" + tempH + "boundsEdge"};
            }
        }

        public Boolean IsDepthAxis {
            get { return mIsDepthAxis; }
        }

        public string Width {
            get { return mWidthExpression; }
        }

        public string Height {
            get { return mHeightExpression; }
        }

        public string Radius {
            get { return mRadiusExpression; }
        }

        public string[] diagramWidthExpressions {
            get { return mDiagramWidthExpressions; }
        }

        public string[] diagramHeightExpressions {
            get { return mDiagramHeightExpressions; }
        }
    }
}
