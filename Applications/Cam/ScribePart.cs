/*
 * Represents one piece of a scribe: a contour of edges on the parent scribe's face plus an
 * optional text, which can be selected and moved. The face is always read from the parent scribe,
 * so a part follows its scribe when the scribe's face changes. Position is anchored on the text
 * when it has a name, and otherwise on the start of the first contour edge. Setting Position
 * translates the whole contour. ChopExtend remaps the contour's X or Y coordinates through
 * ChopExtendTool when the piece is shortened or lengthened. CreatePartsForDashedContour breaks the
 * contour into new parts, one per dash edge, under the same parent scribe.
 */
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;
using TALLENEX.StruCam;
using TALLENEX.DSTV;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Group of scribe object, such as a text, and its contour
    /// </summary>
    public class ScribePart : ISelectable
    {
        #region Fields

        /// <summary>
        /// Edges are in the profile coordinates of the parent scribe's face; Clone and
        /// CreatePartsForDashedContour replace this contour as a whole.
        /// </summary>
        private ScribeContour mContour;
        private bool mSelected;
        private ScribeText mText;
        /// <summary>
        /// Supplies the face and the piece for the constructor, Face and GetGlobalPosition, so it
        /// must be set before any of them is used.
        /// </summary>
        private Scribe mParentScribe;

        #endregion

        #region Properties

        public bool IsMovable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Don't want people to use this default constructor
        /// </summary>
        private ScribePart()
        {
        }

        /// <summary>
        /// Reads the parent's Face and ParentPiece, so both must already be set. The face is mapped
        /// to its StruCam face, and the contour is started on the piece's original piece with the
        /// Top_Left reference. Text stays null until it is assigned.
        /// </summary>
        public ScribePart(Scribe parent)
        {
            mParentScribe = parent;
            Face face = PieceView.FaceTypeToStruCamFace[mParentScribe.Face];
            mContour = new ScribeContour(parent.ParentPiece.OriginalPiece, face, DimensionReference.Top_Left);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Represents the shape of this group, such as square, irregular, etc
        /// </summary>
        public ScribeContour Contour
        {
            get { return mContour; }
            set { mContour = value; }
        }

        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        /// <summary>
        /// Represents the text associated with the contour
        /// </summary>
        public ScribeText Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public FaceType Face
        {
            get { return mParentScribe.Face; }
        }

        public Scribe ParentScribe
        {
            get { return mParentScribe; }
        }

        public Vector2 Position
        {
            get
            {
                // A text whose Name is empty counts as absent, the same rule that Scribe.Text
                // uses. If there is no such text and no edges, the part reports Vector2.Zero.
                if (mText != null && mText.Name != string.Empty)
                {
                    return mText.Position;
                }
                else if (mContour.Edges.Count > 0)
                {
                    return mContour.Edges[0].Start;
                }
                return Vector2.Zero;
            }

            set
            {
                // With no edges, only the text (if it has a name) is moved.
                if (mContour.Edges.Count > 0)
                {
                    // One offset moves the whole shape without changing its form. For example, a
                    // first edge starting at (5,5) and a value of (10,10) give a difference of
                    // (5,5), which is added to every start, end and arc centre.
                    Vector2 difference = value - mContour.Edges[0].Start;
                    for (int i = 0; i < mContour.Edges.Count; i++)
                    {
                        // add the difference to the start and end of every contour edge, then set it
                        mContour.Edges[i].Start += difference;
                        mContour.Edges[i].End += difference;

                        // check to see if the edge is an arc, so that we can also add the difference to the center
                        if (mContour.Edges[i].IsArc)
                        {
                            ContourArcEdge arc = mContour.Edges[i] as ContourArcEdge;
                            arc.Centre += difference;
                        }
                    }
                }

                // The text is placed at value itself rather than shifted by the difference, so
                // afterwards the text and the first edge start both sit at value.
                if (mText != null && mText.Name != string.Empty)
                {
                    mText.Position = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// MemberwiseClone copies the Selected flag. The parent link, the contour and the text are
        /// then replaced so the clone shares no mutable objects with this part.
        /// </summary>
        internal ScribePart Clone(Scribe newParent)
        {
            ScribePart clone = (ScribePart)this.MemberwiseClone();
            clone.mParentScribe = newParent;
            clone.mContour = (ScribeContour)this.mContour.Clone();
            if (mText != null)
            {
                // The text clone is bound to the new part, so its Face and global position resolve
                // through the clone's scribe.
                clone.Text = this.mText.Clone(clone);
            }
            return clone;
        }

        /// <summary>
        /// Converts Position from the profile coordinates of this part's face into global
        /// coordinates through the parent scribe's piece.
        /// </summary>
        public Vector2 GetGlobalPosition()
        {
            return mParentScribe.ParentPiece.ConvertProfilePointToGlobalPoint(this.Face, Position);
        }

        /// <summary>
        /// Rebuilds every contour edge and stores it back with SetEdge. Only the X coordinates are
        /// remapped for ChopExtendDirection.X, and only the Y coordinates for
        /// ChopExtendDirection.Y. Any other direction leaves the contour untouched.
        /// </summary>
        public void ChopExtend(double leftOrigin, double leftDistance, bool shiftLeftFeatures, double rightOrigin, double rightDistance, bool shiftRightFeatures, ChopExtendDirection direction)
        {

            double newCoordinate;
            bool wasChopExtended;
            if (direction == ChopExtendDirection.X)
            {
                for (int i = 0; i < Contour.Edges.Count; ++i)
                {
                    ContourEdge edge = Contour.Edges[i];
                    Vector2 startPoint = edge.Start;
                    Vector2 endPoint = edge.End;

                    if (edge is ContourArcEdge)
                    {
                        ContourArcEdge arcEdge = (ContourArcEdge)edge;

                        Vector2 centre = arcEdge.Centre;

                        double oldStartPointCoordinate = startPoint.X;
                        double oldEndPointCoordinate = endPoint.X;
                        double newStartCoordinate;
                        double newEndCoordinate;

                        ChopExtendTool.ChopExtendPosition(startPoint.X, out newStartCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        // wasChopExtended is captured right away because the call for the end
                        // point overwrites it.
                        bool startPointChopped = wasChopExtended;
                        ChopExtendTool.ChopExtendPosition(endPoint.X, out newEndCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        bool endPointChopped = wasChopExtended;

                        // An arc that has either end point chopped cannot keep its centre, so it
                        // is replaced by a straight edge between the new end points.
                        if (startPointChopped || endPointChopped)
                        {
                            startPoint.X = newStartCoordinate;
                            endPoint.X = newEndCoordinate;

                            Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                        }
                        else
                        {
                            // For an arc that was not chopped, the shift is applied by hand. The
                            // left shift applies to coordinates at or beyond leftOrigin, and the
                            // right shift to coordinates strictly beyond rightOrigin. For example,
                            // with leftOrigin 100 and leftDistance 20, an arc from 150 to 160
                            // moves to 170 to 180, and its centre moves with it. An arc from 120
                            // to 80 becomes 140 to 80 and sets onlyShiftCentre.
                            bool onlyShiftCentre = false;

                            // Left shift
                            if (leftDistance != 0)
                            {
                                if ((oldStartPointCoordinate >= leftOrigin && oldEndPointCoordinate >= leftOrigin))
                                {
                                    startPoint.X += leftDistance;
                                    centre.X += leftDistance;
                                    endPoint.X += leftDistance;
                                }
                                else if (oldStartPointCoordinate >= leftOrigin)
                                {
                                    startPoint.X += leftDistance;
                                    onlyShiftCentre = true;
                                }
                                else if (oldEndPointCoordinate >= leftOrigin)
                                {
                                    endPoint.X += leftDistance;
                                    onlyShiftCentre = true;
                                }
                            }

                            // Right shift
                            if (rightDistance != 0)
                            {
                                if (oldStartPointCoordinate > rightOrigin && oldEndPointCoordinate > rightOrigin)
                                {
                                    startPoint.X += rightDistance;
                                    centre.X += rightDistance;
                                    endPoint.X += rightDistance;
                                }
                                else if (oldStartPointCoordinate > rightOrigin)
                                {
                                    startPoint.X += rightDistance;
                                    onlyShiftCentre = true;
                                }
                                else if (oldEndPointCoordinate > rightOrigin)
                                {
                                    endPoint.X += rightDistance;
                                    onlyShiftCentre = true;
                                }
                            }

                            // When onlyShiftCentre is set, just one end moved, so the arc is
                            // stored as a straight edge. Otherwise the arc keeps its direction,
                            // with its centre shifted by the same amount as its ends.
                            if (onlyShiftCentre)
                            {
                                Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                            }
                            else
                            {
                                Contour.SetEdge(i, new ContourArcEdge(startPoint, endPoint, centre, arcEdge.Direction));
                            }
                        }
                    }
                    else
                    {
                        // For a straight edge, both end points go through ChopExtendTool, and the
                        // edge is rebuilt even when neither point changed.
                        ChopExtendTool.ChopExtendPosition(startPoint.X, out newCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        startPoint.X = newCoordinate;

                        ChopExtendTool.ChopExtendPosition(endPoint.X, out newCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        endPoint.X = newCoordinate;

                        Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                    }
                }
            }
            else if (direction == ChopExtendDirection.Y)
            {
                // Mirrors the X branch using Y coordinates, with the same chopped-arc, shifted-arc
                // and straight-edge cases.
                for (int i = 0; i < Contour.Edges.Count; ++i)
                {
                    ContourEdge edge = Contour.Edges[i];
                    Vector2 startPoint = edge.Start;
                    Vector2 endPoint = edge.End;

                    if (edge is ContourArcEdge)
                    {
                        ContourArcEdge arcEdge = (ContourArcEdge)edge;

                        Vector2 centre = arcEdge.Centre;

                        double oldStartPointCoordinate = startPoint.Y;
                        double oldEndPointCoordinate = endPoint.Y;
                        double newStartCoordinate;
                        double newEndCoordinate;

                        ChopExtendTool.ChopExtendPosition(startPoint.Y, out newStartCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        bool startPointChopped = wasChopExtended;
                        ChopExtendTool.ChopExtendPosition(endPoint.Y, out newEndCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        bool endPointChopped = wasChopExtended;

                        if (startPointChopped || endPointChopped)
                        {
                            startPoint.Y = newStartCoordinate;
                            endPoint.Y = newEndCoordinate;

                            Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                        }
                        else
                        {
                            bool onlyShiftCentre = false;

                            // Left shift
                            if (leftDistance != 0)
                            {
                                if ((oldStartPointCoordinate >= leftOrigin && oldEndPointCoordinate >= leftOrigin))
                                {
                                    startPoint.Y += leftDistance;
                                    centre.Y += leftDistance;
                                    endPoint.Y += leftDistance;
                                }
                                else if (oldStartPointCoordinate >= leftOrigin)
                                {
                                    startPoint.Y += leftDistance;
                                    onlyShiftCentre = true;
                                }
                                else if (oldEndPointCoordinate > leftOrigin)
                                {
                                    endPoint.Y += leftDistance;
                                    onlyShiftCentre = true;
                                }
                            }

                            // Right shift
                            if (rightDistance != 0)
                            {
                                if (oldStartPointCoordinate > rightOrigin && oldEndPointCoordinate > rightOrigin)
                                {
                                    startPoint.Y += rightDistance;
                                    centre.Y += rightDistance;
                                    endPoint.Y += rightDistance;
                                }
                                else if (oldStartPointCoordinate > rightOrigin)
                                {
                                    startPoint.Y += rightDistance;
                                    onlyShiftCentre = true;
                                }
                                else if (oldEndPointCoordinate > rightOrigin)
                                {
                                    endPoint.Y += rightDistance;
                                    onlyShiftCentre = true;
                                }
                            }

                            if (onlyShiftCentre)
                            {
                                Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                            }
                            else
                            {
                                Contour.SetEdge(i, new ContourArcEdge(startPoint, endPoint, centre, arcEdge.Direction));
                            }
                        }
                    }
                    else
                    {
                        ChopExtendTool.ChopExtendPosition(startPoint.Y, out newCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        startPoint.Y = newCoordinate;

                        ChopExtendTool.ChopExtendPosition(endPoint.Y, out newCoordinate, out wasChopExtended, leftOrigin,
                            leftDistance, shiftLeftFeatures, rightOrigin, rightDistance, shiftRightFeatures, true);
                        endPoint.Y = newCoordinate;

                        Contour.SetEdge(i, new ContourEdge(startPoint, endPoint));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a list of parts, one per dash edge, and does not change this part.
        /// Scribe.CreateDashesInContour then swaps these parts in for the originals.
        /// </summary>
        public List<ScribePart> CreatePartsForDashedContour(int numDashes, double minLength = 0, bool straightEdgesOnly = true)
        {
            List<ScribePart> dashedScribeParts = new List<ScribePart>();

            // With no dashes requested, the list holds this same part, not a copy.
            if (numDashes <= 0)
            {
                dashedScribeParts.Add(this);
                return dashedScribeParts;
            }

            List<ContourEdge> dashContourEdges = new List<ContourEdge>();

            // Break all the edges into dashes
            double totalRepeat = 1.0 / numDashes;
            // Each repeat is half dash and half gap, measured as a fraction of an edge. For
            // example, numDashes 4 gives totalRepeat 0.25, dashGap 0.125 and dashSize 0.125.
            double dashGap = totalRepeat / 2.0;
            double dashSize = totalRepeat - dashGap;

            // Create a contour for every dash
            foreach (ContourEdge otherEdge in this.mContour.Edges)
            {
                // When straightEdgesOnly is true, an arc is kept whole and becomes a single part
                // of its own.
                if (otherEdge.IsArc && straightEdgesOnly)
                {
                    dashContourEdges.Add(otherEdge);
                    continue;
                }

                // Every dash / dash gap pair
                double basePercent = -dashSize * 0.5;
                // The first dash starts half a dash before the edge, so the edge begins and ends
                // with half dashes. With dashSize 0.125, the starts are -0.0625, 0.1875, 0.4375,
                // 0.6875 and 0.9375. These give dashes of 0 to 0.0625, three full dashes, and
                // 0.9375 to 1.0.
                for (double dashPercent = basePercent; dashPercent < 1; dashPercent += dashSize + dashGap)
                {
                    double startDashPercent = dashPercent;
                    // endDashPercent holds the dash's length as a fraction, not where the dash
                    // ends.
                    double endDashPercent = dashSize;

                    // Don't want to start before the contour does
                    if (dashPercent < 0)
                    {
                        endDashPercent = startDashPercent + dashSize;
                        startDashPercent = 0.0;
                    }

                    // Don't want a piece of the dash to hang off the end
                    if ((startDashPercent + endDashPercent) > 1.0)
                    {
                        endDashPercent = 1.0 - startDashPercent;
                    }

                    // A dash is kept only if its share of the edge's DirectionVector length
                    // exceeds minLength. Even with the default of 0, a dash of zero length is
                    // dropped.
                    if ((endDashPercent * otherEdge.DirectionVector.Length()) > minLength)
                    {
                        Vector2 startDashPoint = otherEdge.GetPositionAlongEdge(startDashPercent);
                        Vector2 endDashPoint = otherEdge.GetPositionAlongEdge(startDashPercent + endDashPercent);
                        
                        if (otherEdge.IsArc)
                        {
                            ContourArcEdge otherArcEdge = otherEdge as ContourArcEdge;
                            // A dash cut from an arc keeps the arc's centre and direction, so it
                            // follows the same curve.
                            dashContourEdges.Add(new ContourArcEdge(startDashPoint, endDashPoint, otherArcEdge.Centre, otherArcEdge.Direction));
                        }
                        else
                        {
                            dashContourEdges.Add(new ContourEdge(startDashPoint, endDashPoint));
                        }
                    }
                }
            }

            foreach (ContourEdge unitEdge in dashContourEdges)
            {
                // Each new part gets a fresh contour on the same face with this contour's DSTV
                // reference, replacing the Top_Left contour made by the constructor. The new parts
                // carry no text.
                ScribePart part = new ScribePart(this.mParentScribe);
                part.Contour = new ScribeContour(this.mParentScribe.ParentPiece.OriginalPiece, PieceView.FaceTypeToStruCamFace[this.Face], this.Contour.DstvDimensionalReference);
                part.Contour.AddEdge(unitEdge);

                dashedScribeParts.Add(part);
            }

            return dashedScribeParts;
        }

        #endregion
    }
}
