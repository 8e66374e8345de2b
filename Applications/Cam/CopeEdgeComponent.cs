using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// CopeEdgeComponent is a mapping to a profile component on a cope, E.g. E1x (input component expression)
    /// The application of the mapping is:
    /// 1) Parsed using ParseExpression - Which validates the expression is valid (expression must map to an edge parameter), facetype, edgeIndex + (line/arc) component
    /// 2) Be associated with a copeParameters using MapToCope - Mapping the component using the expression (with expected edge types) using the edge index and face type
    /// 
    /// Once mapped the component value on the edge can be read/written to using the property
    /// </summary>
    public class CopeEdgeComponent
    {
        /// <summary>
        /// Names of the sub components of an edge (these are what are after the dot in the E1.<component> expression)
        /// </summary>
        public enum Component
        {
            /// <summary>
            /// An expression with no ".name" suffix keeps Unknown. Getting or setting such a
            /// component throws.
            /// </summary>
            Unknown = 0,

            // These are edge component names
            LineAngle,
            LineXVector,
            LineYVector,
            ArcRadius,
            ArcAngleStart,
            ArcAngleEnd,
            BevelAngleA,
            BevelDepthA,
            BevelAngleB,
            BevelDepthB,
            MidOrigin,

            // These are side components
            Bounds_Edge,
            Bounds_StartX,
            Bounds_StartY,
            Bounds_EndX,
            Bounds_EndY,
            Bounds_ArcCentreX,
            Bounds_ArcCentreY,
            Bounds_SideOrigin,

        }

        /// <summary>
        /// map of the CopeEdgeComponents to cope edgecomponent names
        /// </summary>
        static private Dictionary<string, Component> mComponentNameLookup;

        /// <summary>
        /// Build lookup table on first static read/write lookup map
        /// </summary>
        static CopeEdgeComponent()
        {
            // Keys are matched without regard to case. Two keys that differ only in case would
            // make the match depend on dictionary order.
            mComponentNameLookup = new Dictionary<string, Component>();
            mComponentNameLookup.Add("angle", Component.LineAngle);
            mComponentNameLookup.Add("x", Component.LineXVector);
            mComponentNameLookup.Add("y", Component.LineYVector);

            mComponentNameLookup.Add("radius", Component.ArcRadius);
            mComponentNameLookup.Add("arcAngleS", Component.ArcAngleStart);
            mComponentNameLookup.Add("arcAngleE", Component.ArcAngleEnd);

            mComponentNameLookup.Add("bevelAngleA", Component.BevelAngleA);
            mComponentNameLookup.Add("bevelDepthA", Component.BevelDepthA);
            mComponentNameLookup.Add("bevelAngleB", Component.BevelAngleB);
            mComponentNameLookup.Add("bevelDepthB", Component.BevelDepthB);

            mComponentNameLookup.Add("midOrigin", Component.MidOrigin);

            // The Bounds_ components can be parsed, but SetComponentValue and GetComponentValue
            // have no case for them and throw.
            mComponentNameLookup.Add("boundsEdge", Component.Bounds_Edge);
            mComponentNameLookup.Add("boundsEdgeStartX", Component.Bounds_StartX);
            mComponentNameLookup.Add("boundsEdgeStartY", Component.Bounds_StartY);
            mComponentNameLookup.Add("boundsEdgeEndX", Component.Bounds_EndX);
            mComponentNameLookup.Add("boundsEdgeEndY", Component.Bounds_EndY);
            mComponentNameLookup.Add("boundsArcCentreX", Component.Bounds_ArcCentreX);
            mComponentNameLookup.Add("boundsArcCentreY", Component.Bounds_ArcCentreY);
            mComponentNameLookup.Add("BoundsSideOrigin", Component.Bounds_SideOrigin);
        }

        private string mName = "";
        private int mEdgeIndex = -1;

        private bool mGotMapping = false;
        private bool mNegateValue = false;
        private FaceType mFaceType;
        private Cope mCope;
        private CopeSide mCopeSide;
        private CopeSpan mSpan;
        private CopeParameters mCopeParameters;
        private ProfileParameters mProfileParameters;
        private EdgeParameters mEdgeParameters;
        private Component mComponentType;

        /// <summary>
        /// Constructor parses cope/profile/edge positional component
        /// Creating the component just parses the expresion, calling MapToCope actually maps 
        /// the edge component to the passed parameters using the expression
        /// </summary>
        /// <param name="edgeExpression"></param>
        public CopeEdgeComponent(string name, string expression, CopePattern pattern)
        {
            ParseExpression(name, expression, pattern);
        }

        public string Name
        {
            get { return mName; }
        }

        public FaceType FaceType
        {
            get { return mFaceType; }
        }

        public Component ComponentType
        {
            get { return mComponentType; }
        }

        // Access to the parameters is probably for debugging or validation, (not use at the time of creation)
        public CopeParameters CopeParameters
        {
            get { return mCopeParameters; }
        }

        public EdgeParameters EdgeParameters
        {
            get { return mEdgeParameters; }
        }

        /// <summary>
        /// 2D edges need to be associated with Edges3D - which are used to recalculate cope transitions from profile cutting contours
        /// </summary>
        /// <returns></returns>
        public Edge2D FindAssociatedEdge(bool onOppositeFace)
        {
            Edge2D foundEdge = null;
            FaceType faceType = mFaceType;
            // Swaps web front with web rear. Every other face swaps between top and bottom flange,
            // so a non-flange, non-web face becomes the bottom flange.
            if (onOppositeFace)
            {
                if (faceType == FaceType.WebFront || faceType == FaceType.WebRear)
                {
                    faceType = (faceType == FaceType.WebFront) ? FaceType.WebRear : FaceType.WebFront;
                }
                else
                {
                    faceType = (faceType == FaceType.BotFlange) ? FaceType.TopFlange : FaceType.BotFlange;
                }
            }
            // Needs MapToCope to have run first. Until then mCope is null.
            List<Edge2D> faceEdges = mCope.EdgesForFace(faceType, mCopeSide);
            if (faceEdges != null)
            {
                int edgeIndex = mEdgeIndex;
                // No concept of top/bot for left/right
                if (Cope.LeftRightSides.Contains(mCopeSide))
                {
                    // We want the bottom edge on the opposite face to "we want" (the component is on the face for "top" on both)
                    if (onOppositeFace ? (mSpan != CopeSpan.Bot) : (mSpan == CopeSpan.Bot))
                    {
                        // For a bottom span the profile's edges are the last ones in the face
                        // list. With 10 face edges, 4 profile edges and index 1, this gives edge
                        // 7. The test is reversed on the opposite face.
                        edgeIndex = (faceEdges.Count - mProfileParameters.EdgeParameters.Count) + mEdgeIndex;
                    }
                }
                else
                {
                    int startingEdgeIndex;
                    // A mid cope's profile edges start part way into the face list, so the index
                    // is offset by that start.
                    if (mCopeParameters.GetStartingEdgeIndexForMidCope(faceType, out startingEdgeIndex))
                    {
                        edgeIndex += startingEdgeIndex;
                    }
                }
                // Indexes into the list without a bounds check, so a mismatched count throws.
                foundEdge = faceEdges[edgeIndex];
            }
            return foundEdge;
        }




        /// <summary>
        /// Throws instead of returning false. A pattern with a bad expression fails when the
        /// component is built.
        /// </summary>
        private bool ParseExpression(string name, string edgeExpression, CopePattern pattern)
        {
            mGotMapping = false;
            mComponentType = Component.Unknown;
            mName = name;

            // Expressions of two characters or fewer fail to map and reach the throw below.
            if (edgeExpression.Length > 2)
            {
                int exprIndex = 0;
                // The sign is optional. It sets negation, which SetComponentValue and
                // GetComponentValue both apply.
                bool isPositive = (edgeExpression[exprIndex] == '+');
                bool isNegative = (edgeExpression[exprIndex] == '-');
                if (isPositive || isNegative)
                {
                    mNegateValue = isNegative;
                    exprIndex++;
                }
                string faceTypeCodeString = edgeExpression.Substring(exprIndex, 2);
                // The two characters after the sign must be a face code in the library table.
                mFaceType = CopeLibrary.FaceCodeToFaceType[faceTypeCodeString];
                bool gotValidFaceType = (mFaceType != FaceType.Unknown);
                exprIndex += 2;
                string edgeIndex = "";
                while (exprIndex < edgeExpression.Length && Char.IsDigit(edgeExpression[exprIndex]))
                {
                    edgeIndex += edgeExpression[exprIndex];
                    exprIndex++;
                }
                // At least one digit is required.
                bool gotValidEdgeIndex = (edgeIndex.Length > 0);
                if (gotValidEdgeIndex)
                {
                    gotValidEdgeIndex &= Int32.TryParse(edgeIndex, out mEdgeIndex);
                }
                bool gotEdgeComponent = true;
                if (exprIndex < edgeExpression.Length)
                {
                    // If there are chars after the face type/index, we need to read the .<propname> (or have compond face/edge index code)
                    if (edgeExpression[exprIndex++] == '.')
                    {
                        gotEdgeComponent = false;
                        // The whole remainder must equal a key. Partial matches are not accepted,
                        // so exprIndex lands exactly at the end when a key matches.
                        string subName = edgeExpression.Substring(exprIndex, edgeExpression.Length-exprIndex);
                        foreach(KeyValuePair<string, Component> lookupPair in mComponentNameLookup)
                        {
                            if (String.Compare(lookupPair.Key, subName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                exprIndex += lookupPair.Key.Length;
                                mComponentType = lookupPair.Value;
                                gotEdgeComponent = true;
                                break;
                            }
                        }
                    }
                }
                // If we didn't get to the end of the expression or all other fields, that's not good
                bool gotMatch = (exprIndex == edgeExpression.Length);
                gotMatch &= (gotValidFaceType && gotValidEdgeIndex && gotEdgeComponent);
                // Try to map to the profile just to let us know now if the cope pattern face type and span are valid
                if (gotMatch)
                {
                    // The face must exist in the pattern. Its span is stored now because MapToCope
                    // and FindAssociatedEdge both depend on it.
                    gotMatch = pattern.ProfilePatterns.ContainsKey(mFaceType);
                    if (gotMatch)
                    {
                        mSpan = pattern.ProfilePatterns[mFaceType].Span;
                    }
                }
                mGotMapping = gotMatch;
            }
            if (!mGotMapping)
            {
                throw new Exception("CopeEdgeComponent::ParseExpression Failed - " + name + "=" + edgeExpression);
            }
            return mGotMapping;
        }

        /// <summary>
        /// Call this after ParseExpression to map the component from the named edge component to an actual profile component
        /// from a given cope
        /// </summary>
        /// <param name="copeParameters"></param>
        /// <returns></returns>
        public bool MapToCope(CopeParameters copeParameters)
        {
            // We've already sucessfully done the component lookup via ParseExpression
            // Now we need to associate a correct reference to the cope and then to the componets we want to retrieve from it
            // There is no ambiguity between the components named by expressions - Component type indicates exactly which property. (be it line x,y,angle radius arcangle, etc)
            bool gotMapping = false;
            // Needs a successful ParseExpression. Otherwise, or with null parameters, this throws.
            if (mGotMapping && copeParameters != null)
            {
                mCope = copeParameters.Cope;
                mCopeSide = copeParameters.CopeSide;
                mCopeParameters = copeParameters;
                mProfileParameters = copeParameters.GetProfileParametersFor(mFaceType, mCopeSide, mSpan);
                // The edge index must be within the profile's edge list for this face, side and
                // span.
                if (mProfileParameters != null && mProfileParameters.EdgeParameters != null && mProfileParameters.EdgeParameters.Count > mEdgeIndex)
                {
                    mEdgeParameters = mProfileParameters.EdgeParameters[mEdgeIndex];
                    gotMapping = true;
                }
            }
            if (!gotMapping)
            {
                throw new Exception("CopeEdgeComponent::MapToCope: Failed");
            }
            return gotMapping;
        }

        /// <summary>
        /// Modifies the component for a linked edge
        /// It's up to the side of the control to write the value back to the cope itself
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetComponentValue(double value)
        {
            bool gotValue = true;
            // Negating before storing matches GetComponentValue negating after reading, so a set
            // followed by a get returns the same number.
            if (mNegateValue)
            {
                value = -value;
            }
            switch (mComponentType)
            {
                case Component.LineAngle:
                    {
                        if (mEdgeParameters is LineEdgeParameters)
                        {
                            LineEdgeParameters lineEdgeAngle = mEdgeParameters as LineEdgeParameters;
                            // The Y component is kept and X is recomputed from the angle. At 45°
                            // with Y = 10, X = 10·tan 45° = 10. At 90° the tangent grows without
                            // bound.
                            double vectorY = lineEdgeAngle.VectorY;
                            double tharad = value * Math.PI / 180;
                            double vectorX = vectorY * Math.Tan(tharad);
                            lineEdgeAngle.Vector = new Vector2(vectorX, vectorY);
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::SetComponentValue - Angle passed and edge is not a line");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.LineXVector:
                case CopeEdgeComponent.Component.LineYVector:
                    {
                        if (mEdgeParameters is LineEdgeParameters)
                        {
                            LineEdgeParameters lineEdgeAxis = mEdgeParameters as LineEdgeParameters;
                            if (mComponentType == CopeEdgeComponent.Component.LineXVector)
                            {
                                // Negate x value from cope if side is right (Y puts left hand axis on the correct "outside") - extended line story
                                double negateX = (mCopeSide == CopeSide.Right) ? -value : value;
                                lineEdgeAxis.VectorX = negateX;
                            }
                            if (mComponentType == CopeEdgeComponent.Component.LineYVector)
                            {
                                lineEdgeAxis.VectorY = value;
                            }
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::SetComponentValue - Axis passed and edge is not a line");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcRadius:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            arcEdge.Radius = value;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::SetComponentValue - Radius passed and edge is not an arc");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcAngleStart:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            arcEdge.StartAngle = value;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::SetComponentValue - ArcAngleS passed and edge is not an arc");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcAngleEnd:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            arcEdge.EndAngle = value;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::SetComponentValue - ArcAngleE passed and edge is not an arc");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.BevelAngleA:
                    {
                        // Bevel cases apply to either edge type and do not check the edge's type.
                        mEdgeParameters.FirstBevel.AngleDegrees = value;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelDepthA:
                    {
                        mEdgeParameters.FirstBevel.Depth = value;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelAngleB:
                    {
                        mEdgeParameters.SecondBevel.AngleDegrees = value;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelDepthB:
                    {
                        mEdgeParameters.SecondBevel.Depth = value;
                    }
                    break;
                case CopeEdgeComponent.Component.MidOrigin:
                    {
                        // The value is the mid placement. GetComponentValue reads it back from
                        // MidOrigin.X.
                        mCopeParameters.SetMidPlacement(value, true);
                    }
                    break;
                default:
                    {
                        // Never returned, because the throw follows.
                        gotValue = false;
                        throw new Exception("CopeEdgeComponent::SetComponentValue - unknown type");
                    }
            }

            return gotValue;
        }

        /// <summary>
        /// Obtains the associated component value from a linked cope, 
        /// Used by control side for updating controls.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetComponentValue(out double value)
        {
            bool gotValue = true;
            value = 0;
            switch (mComponentType)
            {
                case Component.LineAngle:
                    {
                        if (mEdgeParameters is LineEdgeParameters)
                        {
                            LineEdgeParameters lineEdgeAngle = mEdgeParameters as LineEdgeParameters;
                            value = lineEdgeAngle.AngleDegrees;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::GetComponentValue - Angle passed and edge is not a line");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.LineXVector:
                case CopeEdgeComponent.Component.LineYVector:
                    {
                        if (mEdgeParameters is LineEdgeParameters)
                        {
                            LineEdgeParameters lineEdgeAxis = mEdgeParameters as LineEdgeParameters;
                            if (mComponentType == CopeEdgeComponent.Component.LineXVector)
                            {
                                value = lineEdgeAxis.VectorX;
                                // Undoes the right-side reversal in SetComponentValue.
                                value = (mCopeSide == CopeSide.Right) ? -value : value;
                            }
                            else if (mComponentType == CopeEdgeComponent.Component.LineYVector)
                            {
                                value = lineEdgeAxis.VectorY;
                            }
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::GetComponentValue - Axis passed and edge is not a line");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcRadius:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            value = arcEdge.Radius;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::GetComponentValue - Radius passed and edge is not a arc");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcAngleStart:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            value = arcEdge.StartAngle;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::GetComponentValue - ArcAngleS passed and edge is not a arc");
                        }
                    }
                    break;
                case CopeEdgeComponent.Component.ArcAngleEnd:
                    {
                        if (mEdgeParameters is ArcEdgeParameters)
                        {
                            ArcEdgeParameters arcEdge = mEdgeParameters as ArcEdgeParameters;
                            value = arcEdge.EndAngle;
                        }
                        else
                        {
                            throw new Exception("CopeEdgeComponent::GetComponentValue - ArcAngleE passed and edge is not a arc");
                        }
                    }
                    break;

                case CopeEdgeComponent.Component.BevelAngleA:
                    {
                        value = mEdgeParameters.FirstBevel.AngleDegrees;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelDepthA:
                    {
                        value = mEdgeParameters.FirstBevel.Depth;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelAngleB:
                    {
                        value = mEdgeParameters.SecondBevel.AngleDegrees;
                    }
                    break;
                case CopeEdgeComponent.Component.BevelDepthB:
                    {
                        value = mEdgeParameters.SecondBevel.Depth;
                    }
                    break;
                case CopeEdgeComponent.Component.MidOrigin:
                    {
                        // Only the X of the mid origin is exposed.
                        value = mCopeParameters.MidOrigin.X;
                    }
                    break;
                default:
                    {
                        gotValue = false;
                        throw new Exception("CopeEdgeComponent::GetComponentValue - unknown type");
                    }
            }

            // Applied after reading so that it reverses the negation done in SetComponentValue.
            if (mNegateValue)
            {
                value = -value;
            }
            return gotValue;
        }

    }
}
