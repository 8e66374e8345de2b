using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Vector2 = TALLENEX.Shared.Geometry.Vector2;
using Vector3 = TALLENEX.Shared.Geometry.Vector3;
using Vector4 = TALLENEX.Shared.Geometry.Vector4;

using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;

using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Controls;


namespace TALLENEX.Applications.Cam
{
    public class HoleEditTool : UserTool
    {
        /// <summary>
        /// Set true while this tool is active and false when it is deactivated; it is static, so
        /// one flag is shared by every instance.
        /// </summary>
        public static bool Active = false;
        
        /// <summary>
        /// Kept from the last mouse move so Draw can show the snap marker for the same query.
        /// </summary>
        private SnapQuery mSnapQuery;
        private Vector2 mSnapPoint = new Vector2();
        private FaceType mSelectedFace;
        /// <summary>
        /// Drawing-space position (profile offset added) of the last created group. RelativeLast
        /// coordinate input uses it as the reference point, and HaveLastPoint reports whether it is
        /// set.
        /// </summary>
        private Vector2? mLastHolePos = null;
        //Keep track of the current placed hole group arrays
       
        private List<HoleArrayLayout> mArrayLayout = new List<HoleArrayLayout>();
      
        /// <summary>
        /// Created holes grouped per layout entry, at the same index as mArrayLayout. Gap entries
        /// hold an empty list so the indices stay in step with SelectedArrayIndex.
        /// </summary>
        private List<List<HoleView>> mCreatedHolesPerArray = new List<List<HoleView>>();

        public CamControl CamParent
        {
            get
            {
                return mParentControl;
            }
        }

        /// <summary>
        /// Retrieves the drawing bounds of the hole array group if it was to be placed at the default position 
        /// </summary>
        public RectangleF CurrentHoleGroupBounds
        {
            get
            {
                // With no layouts the result is RectangleF.Empty; otherwise each further layout's
                // four corners are merged into the first one's bounds.
                RectangleF bounds = mArrayLayout.Count == 0 ? RectangleF.Empty : mArrayLayout[0].Bounds;

                for (int i = 1; i < mArrayLayout.Count; i++)
                {
                    bounds = bounds.Expand(new PointF(mArrayLayout[i].Bounds.Left, mArrayLayout[i].Bounds.Top));
                    bounds = bounds.Expand(new PointF(mArrayLayout[i].Bounds.Right, mArrayLayout[i].Bounds.Top));
                    bounds = bounds.Expand(new PointF(mArrayLayout[i].Bounds.Left, mArrayLayout[i].Bounds.Bottom));
                    bounds = bounds.Expand(new PointF(mArrayLayout[i].Bounds.Right, mArrayLayout[i].Bounds.Bottom));
                }


                return bounds;
            }
        }

        #region Detecting Holes Arrays

        /// <summary>
        /// Returns true only when every hole shares the same properties and a regular grid was
        /// recognised. The out values keep their defaults (null, Unknown, zero) otherwise.
        /// </summary>
        public bool DetectHoleArrayGroupsFromHoleList(List<HoleView> holes, PieceView pieceView, out HoleViewGroup detectedGroups, out FaceType detectedArraysFace, out Vector2 detectedArraysOrigin)
        {
            detectedGroups = null;
            detectedArraysOrigin = Vector2.Zero;
            detectedArraysFace = FaceType.Unknown;

            // An empty list is refused here, which also protects DetectHoleArrays: it reads
            // holesSortedByX[0] without checking.
            if (holes.Count > 0 && AreAllHolePropertiesTheSame(holes))
            {
                if (DetectHoleArrays(holes, pieceView, out detectedGroups, out detectedArraysFace, out detectedArraysOrigin))
                {
                    HoleView hole = holes[0];

                    Vector2 position = hole.Position;

                }

            }

            return detectedGroups == null ? false : true;
        }

        //Attempt to detect hole arrays from the set of holes provided.
        //Two arrays may be detected: vertical and horizontal and these may have gap array components if gaps are detected
        private bool DetectHoleArrays(List<HoleView> holes, PieceView pieceView, out HoleViewGroup detectedArrays, out FaceType detectedArraysFace, out Vector2 detectedArraysOrigin)
        {
            detectedArrays = null;
            detectedArraysOrigin = Vector2.Zero;
            detectedArraysFace = FaceType.Unknown;

            // The 0.1 tolerance is in the same units as hole positions. It is used for grouping
            // lines, comparing gaps and checking edge alignment.
            double tolerance = 0.1d;

            HoleViewGroup verticallyAlignedColumns = null;
            HoleViewGroup horizontallyAlignedRows = null;

            Vector2 verticallyAlignedArraysOrigin = Vector2.Zero;
            Vector2 horizontallyAlignedArraysOrigin = Vector2.Zero;

            FaceType verticalColumnArraysFace = FaceType.Unknown;
            FaceType horizontalRowArraysFace = FaceType.Unknown;

            //1. First we to detect vertically aligned holes groups i.e. draw a line down the middle
            //   of the array, the holes all align along this line
            mArrayLayout.Clear();

            List<HoleView> holesSortedByX = holes.OrderBy(x => x.Position.X).ToList();

            //Group the holes into vertical lines
            List<List<HoleView>> holeColumns = new List<List<HoleView>>();
            List<HoleView> currentHoleColumn = new List<HoleView>();

            // Each hole is compared with the X of the first hole in the current column, not the
            // previous hole. For example, X values 10.0, 10.08 and 10.15 give two columns, because
            // 10.15 is 0.15 from 10.0.
            double currentX = holesSortedByX[0].PositionX;
            foreach (HoleView hole in holesSortedByX)
            {
                if (Math.Abs(hole.PositionX - currentX) <= tolerance)
                {
                    currentHoleColumn.Add(hole);//Add it to a column
                }
                else
                {
                    //We've found a new vertical line of holes
                    if (currentHoleColumn.Count > 0)
                    {
                        //First sort the column in row order before adding it
                        currentHoleColumn = currentHoleColumn.OrderBy(x => x.Position.Y).ToList();
                        holeColumns.Add(currentHoleColumn);
                    }

                    currentHoleColumn = new List<HoleView>();
                    currentX = hole.PositionX;
                    currentHoleColumn.Add(hole);
                }
            }

            // The loop only stores a column when the next one starts, so the final column is
            // always still pending here; Contains compares list references.
            if (!holeColumns.Contains(currentHoleColumn) && currentHoleColumn.Count > 0)
            {
                currentHoleColumn = currentHoleColumn.OrderBy(x => x.Position.Y).ToList();
                holeColumns.Add(currentHoleColumn);
            }


            //Let's check that facts that all the columns contain holes that vary by Y positions in the same way i.e. Y-gaps between holes are
            //the same for each column.  We do this also checking that each column has the same number of holes
            //This checking is necessary if we want to have a single vertical array for all columns.  If not, we'll have to consider multiple/individual columns
            //which may end up being grouped as horizontal rows.
            bool arrayAlignedTop = true;
            bool hasSameNumOfHolesInEachColumn = true;

            // Seed the running minimum top Y and maximum bottom Y with the first column, which is
            // already sorted by Y.
            double yBounds1 = holeColumns[0].First().PositionY;
            double yBounds2 = holeColumns[0].Last().PositionY;


            //Step 1: compare the Y bounds of each array against the first.  If they aren't bound by the same y values

            foreach (List<HoleView> holeLine in holeColumns)
            {
                yBounds1 = Math.Min(yBounds1, holeLine.First().PositionY);
                yBounds2 = Math.Max(yBounds2, holeLine.Last().PositionY);

                if (holeLine.Count > 1)
                {
                    // The first spacing in a column is the reference. Every later spacing in that
                    // column must match it within tolerance.
                    double lastY = holeLine[1].PositionY - holeLine[0].PositionY;

                    for (int i = 2; i < holeLine.Count; i++)
                    {
                        double gapY = holeLine[i].PositionY - holeLine[i - 1].PositionY;

                        if (Math.Abs(gapY - lastY) > tolerance)
                        {
                            // This flag is cleared when the spacing inside any one column is
                            // uneven; hole counts are not compared here.
                            hasSameNumOfHolesInEachColumn = false;
                            break;
                        }
                    }
                }
            }

            bool aligned = false;
            bool alignedBot = false;
            foreach (List<HoleView> holeLine in holeColumns)
            {
                // These flags become true when any column's top, or bottom, lies more than
                // tolerance away from the outermost value. False therefore means every column
                // shares that edge.
                aligned |= Math.Abs(holeLine.First().PositionY - yBounds1) > tolerance;
                alignedBot |= Math.Abs(holeLine.Last().PositionY - yBounds2) > tolerance;
            }

            //Arrays must be all aligned with eachother.  i.e. if they're not aligned at the top, they must be 
            //aligned at the bottom
            if (!aligned || !alignedBot)
            {
                //Define the alignment
                arrayAlignedTop = !aligned;
                HoleViewGroup.VerticalAlignment verticalArrayAlignment = arrayAlignedTop ? HoleViewGroup.VerticalAlignment.Top : HoleViewGroup.VerticalAlignment.Bot;


                if (hasSameNumOfHolesInEachColumn)
                {
                    //Create a new array group and exterpolate the column gaps from the holes we have
                    //The alignment is either aligned top or bottom.
                    verticallyAlignedColumns = new HoleViewGroup(pieceView, holeColumns[0][0]);
                    verticallyAlignedColumns.ArrayVerticalAlignment = verticalArrayAlignment;
                    verticallyAlignedColumns.ArrayOrderingAxis = HoleViewGroup.ArrayOrderAxis.XAxis;
                    // The origin is the first column's X and the smallest Y, which is the top of
                    // the tallest column.
                    verticallyAlignedArraysOrigin = new Vector2(holeColumns.First().First().Position.X, yBounds1);
                    verticalColumnArraysFace = holeColumns[0][0].Face;

                    //Work out what the row gaps and number of rows in a column
                    int arrayXSize = 0;
                    // Columns are merged into one HoleArray until a column's hole count differs,
                    // or until the spacing to the previous column differs from the running modal
                    // column gap.
                    int arrayYSize = holeColumns[0].Count;

                    // -1 marks that there is no previous column gap yet; for the last column it
                    // marks that there is no next column.
                    double lastArrayXGap = -1;

                    List<double> arrayGapsX = new List<double>();
                    List<double> arrayGapsY = new List<double>();

                    double modeGapX, modeGapY;
                    // Seeds the modal gaps with column 0, so the loop skips the update when i is
                    // 0.
                    UpdateModalArrayGapValuesInHoleColumns(holeColumns, 0, arrayXSize, arrayGapsX, arrayGapsY, out modeGapX, out modeGapY);

                    for (int i = 0; i < holeColumns.Count; i++)
                    {
                        List<HoleView> holeColumn = holeColumns[i];

                        double arrayXGapToNextColumn = i == holeColumns.Count - 1 ? -1 : holeColumns[i + 1][0].PositionX - holeColumn[0].PositionX;

                        bool isArrayYSizeChanged = !(holeColumn.Count == arrayYSize); //Has the column array gap changed?
                        // lastArrayXGap is the distance from the previous column to this one,
                        // compared with the modal X gap of the array being built.
                        bool isArrayXGapChanged = lastArrayXGap != -1 && Math.Abs(lastArrayXGap - modeGapX) > tolerance; //Did the column to column gap diestance change

                        bool isLastHoleColumn = i == holeColumns.Count - 1;

                        // A change closes the array built so far. The gap that caused the break is
                        // emitted as a separate HoleArrayGap after it, and the new column starts a
                        // fresh array.
                        if (isArrayYSizeChanged || isArrayXGapChanged)
                        {
                            HoleArray newHoleArray = new HoleArray();
                            // A single-column array has no X spacing, so 0 is stored instead of
                            // the modal value.
                            newHoleArray.HoleSpacingX = arrayXSize == 1 ? 0 : modeGapX;
                            newHoleArray.HoleSpacingY = modeGapY;
                            newHoleArray.NumHolesX = arrayXSize;
                            newHoleArray.NumHolesY = arrayYSize;

                            // With no parent control, values default to millimetres and a
                            // precision of 16.
                            newHoleArray.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                            newHoleArray.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;

                            verticallyAlignedColumns.ComponentsCollection.Add(newHoleArray);

                            if (lastArrayXGap != -1)
                            {
                                HoleArrayGap arrayGap = new HoleArrayGap();
                                arrayGap.Distance = lastArrayXGap;

                                arrayGap.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                                arrayGap.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;

                                verticallyAlignedColumns.ComponentsCollection.Add(arrayGap);
                            }

                            arrayXSize = 0;
                            // Restart counting with this column's hole count, and drop the gap
                            // history of the closed array.
                            arrayYSize = holeColumn.Count;
                            arrayGapsX.Clear();
                            arrayGapsY.Clear();
                        }

                        if (i != 0)
                        {
                            UpdateModalArrayGapValuesInHoleColumns(holeColumns, i, arrayXSize, arrayGapsX, arrayGapsY, out modeGapX, out modeGapY);
                        }
                        arrayXSize++;

                        // The last column always closes the array that is open, whether or not a
                        // break happened on this column.
                        if (isLastHoleColumn)
                        {
                            HoleArray newHoleArray = new HoleArray();
                            newHoleArray.HoleSpacingX = arrayXSize == 1 ? 0 : modeGapX;
                            newHoleArray.HoleSpacingY = modeGapY;
                            newHoleArray.NumHolesX = arrayXSize;
                            newHoleArray.NumHolesY = arrayYSize;

                            newHoleArray.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                            newHoleArray.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;

                            verticallyAlignedColumns.ComponentsCollection.Add(newHoleArray);
                        }


                        lastArrayXGap = arrayXGapToNextColumn;
                    }

                }
            }

            //Time to do the exact same thing but for horizontally aligned holes
            List<HoleView> holesSortedByY = holes.OrderBy(x => x.Position.Y).ToList();

            //Group the holes into horizontal lines
            List<List<HoleView>> holeRows = new List<List<HoleView>>();
            List<HoleView> currentRow = new List<HoleView>();

            // The row pass mirrors the column pass with X and Y swapped, so the same tolerance and
            // grouping rules apply.
            double currentY = holesSortedByY[0].PositionY;
            foreach (HoleView hole in holesSortedByY)
            {
                if (Math.Abs(hole.PositionY - currentY) <= tolerance)
                {
                    currentRow.Add(hole);//Add it to a row
                }
                else
                {
                    //We've found a new horizontal line of holes
                    if (currentRow.Count > 0)
                    {
                        //First sort the row in row order before adding it
                        currentRow = currentRow.OrderBy(x => x.Position.X).ToList();
                        holeRows.Add(currentRow);
                    }

                    currentRow = new List<HoleView>();
                    currentY = hole.PositionY;
                    currentRow.Add(hole);
                }
            }

            // As with columns, the final row is still pending after the loop.
            if (!holeRows.Contains(currentRow) && currentRow.Count > 0)
            {
                currentRow = currentRow.OrderBy(x => x.Position.X).ToList();
                holeRows.Add(currentRow);
            }


            //Let's check that facts that all the rows contain holes that vary by X positions in the same way i.e. X-gaps between holes are
            //the same for each row.  We do this also checking that each row has the same number of holes
            //This checking is necessary if we want to have a single horizontal array for all rows.  If not, we'll have to consider multiple/individual rows
            //which may end up being grouped as vertical rows.
            bool arrayAlignedRight = true;
            bool hasSameNumOfHolesInEachRow = true;

            double xBounds1 = holeRows[0].First().PositionX;
            double xBounds2 = holeRows[0].Last().PositionX;


            //Step 1: compare the X bounds of each array against the first.  If they aren't bound by the same X values

            foreach (List<HoleView> holeLine in holeRows)
            {
                xBounds1 = Math.Min(xBounds1, holeLine.First().PositionX);
                xBounds2 = Math.Max(xBounds2, holeLine.Last().PositionX);

                if (holeLine.Count > 1)
                {
                    double lastX = holeLine[1].PositionX - holeLine[0].PositionX;

                    for (int i = 2; i < holeLine.Count; i++)
                    {
                        double gapX = holeLine[i].PositionX - holeLine[i - 1].PositionX;

                        if (Math.Abs(gapX - lastX) > tolerance)
                        {
                            // Cleared when the spacing inside any row is uneven; the number of
                            // holes in each row is not compared here.
                            hasSameNumOfHolesInEachRow = false;
                            break;
                        }
                    }
                }
            }

            bool alignedLeft = false;
            bool alignedRight = false;
            foreach (List<HoleView> holeLine in holeRows)
            {
                // True when some row's left, or right, end lies beyond tolerance from the
                // outermost X.
                alignedLeft |= Math.Abs(holeLine.First().PositionX - xBounds1) > tolerance;
                alignedRight |= Math.Abs(holeLine.Last().PositionX - xBounds2) > tolerance;
            }

            //Arrays must be all aligned with eachother.  i.e. if they're not aligned at the Left, they must be 
            //aligned at the Right
            if (!alignedLeft || !alignedRight)
            {
                //Define the alignment
                arrayAlignedRight = alignedLeft;

                HoleViewGroup.HorizontalAlignment horizontalArrayAlignment = arrayAlignedRight ? HoleViewGroup.HorizontalAlignment.Right : HoleViewGroup.HorizontalAlignment.Left;

                if (hasSameNumOfHolesInEachRow)
                {
                    //Create a new array group and exterpolate the row gaps from the holes we have
                    //The alignment is either aligned right or Left.
                    horizontallyAlignedRows = new HoleViewGroup(pieceView, holeRows[0][0]);
                    horizontallyAlignedRows.ArrayHorizontalAlignment = horizontalArrayAlignment;
                    horizontallyAlignedRows.ArrayOrderingAxis = HoleViewGroup.ArrayOrderAxis.YAxis;
                    // The origin is the leftmost X across all rows and the first row's Y.
                    horizontallyAlignedArraysOrigin = new Vector2(xBounds1, holeRows.First().First().Position.Y);
                    horizontalRowArraysFace = holeRows[0][0].Face;

                    //Work out what the columm gaps and number of columns in a row
                    int arrayXSize = holeRows[0].Count;
                    int arrayYSize = 0;

                    double lastArrayYGap = -1;

                    List<double> arrayGapsX = new List<double>();
                    List<double> arrayGapsY = new List<double>();

                    double modeGapX, modeGapY;
                    UpdateModalArrayGapValuesInHoleRows(holeRows, 0, arrayYSize, arrayGapsX, arrayGapsY, out modeGapX, out modeGapY);

                    for (int i = 0; i < holeRows.Count; i++)
                    {
                        List<HoleView> currentHoleRow = holeRows[i];

                        double arrayYGapToNextRow = i == holeRows.Count - 1 ? -1 : holeRows[i + 1][0].PositionY - currentHoleRow[0].PositionY;

                        bool isArrayXSizeChanged = !(currentHoleRow.Count == arrayXSize); //Has the row array gap changed?
                        bool isArrayYGapChanged = lastArrayYGap != -1 && Math.Abs(lastArrayYGap - modeGapY) > tolerance; //Did the row to row gap distance change

                        bool isLastHoleRow = i == holeRows.Count - 1;

                        if (isArrayXSizeChanged || isArrayYGapChanged)
                        {
                            HoleArray newHoleArray = new HoleArray();
                            newHoleArray.HoleSpacingX = modeGapX;
                            // A single-row array stores 0 for Y spacing.
                            newHoleArray.HoleSpacingY = arrayYSize == 1 ? 0 : modeGapY;
                            newHoleArray.NumHolesX = arrayXSize;
                            newHoleArray.NumHolesY = arrayYSize;

                            newHoleArray.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                            newHoleArray.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;

                            horizontallyAlignedRows.ComponentsCollection.Add(newHoleArray);

                            if (lastArrayYGap != -1)
                            {
                                HoleArrayGap arrayGap = new HoleArrayGap();
                                arrayGap.Distance = lastArrayYGap;

                                arrayGap.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                                arrayGap.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;

                                horizontallyAlignedRows.ComponentsCollection.Add(arrayGap);


                            }

                            // Restart with this row's hole count, and drop the gap history of the
                            // closed array.
                            arrayXSize = currentHoleRow.Count;
                            arrayYSize = 0;
                            arrayGapsX.Clear();
                            arrayGapsY.Clear();
                        }

                        if (i != 0)
                        {
                            UpdateModalArrayGapValuesInHoleRows(holeRows, i, arrayYSize, arrayGapsX, arrayGapsY, out modeGapX, out modeGapY);
                        }
                        arrayYSize++;

                        if (isLastHoleRow)
                        {
                            HoleArray newHoleArray = new HoleArray();
                            newHoleArray.HoleSpacingX = modeGapX;
                            newHoleArray.HoleSpacingY = arrayYSize == 1 ? 0 : modeGapY;
                            newHoleArray.NumHolesX = arrayXSize;
                            newHoleArray.NumHolesY = arrayYSize;

                            newHoleArray.Units = CamParent == null ? UnitsOfMeasurement.mm : CamParent.Units;
                            newHoleArray.ImperialPrecision = CamParent == null ? 16 : CamParent.ImperialPrecision;


                            horizontallyAlignedRows.ComponentsCollection.Add(newHoleArray);
                        }



                        lastArrayYGap = arrayYGapToNextRow;
                    }
                }
            }

            // A column result takes precedence over a row result.
            if (verticallyAlignedColumns != null)
            {
                detectedArrays = verticallyAlignedColumns;
                detectedArraysOrigin = verticallyAlignedArraysOrigin;
                detectedArraysFace = verticalColumnArraysFace;
            }
            else if (horizontallyAlignedRows != null)
            {
                detectedArrays = horizontallyAlignedRows;
                detectedArraysOrigin = horizontallyAlignedArraysOrigin;
                detectedArraysFace = horizontalRowArraysFace;
            }

            return detectedArrays == null ? false : true;
        }


        //Update the modal values for the gaps in each column
        private void UpdateModalArrayGapValuesInHoleColumns(List<List<HoleView>> holeColumns, int columnIndex, int arrayXSize, 
                                                            List<double> arrayGapsX, List<double> arrayGapsY, out double modeX, out double modeY)
        {
            // arrayXSize 0 means a new array is starting, so the gap to the next column is
            // recorded in advance. It is 0 when this is the last column.
            if (arrayXSize == 0)
            {
                //Always add the next column gap so we have something as well as the Y gaps for the first columns
                arrayGapsX.Add(holeColumns.Count > columnIndex + 1 ? holeColumns[columnIndex + 1][0].PositionX - holeColumns[columnIndex][0].PositionX : 0);
            }
            else if (arrayXSize > 1)
            {
                //We do not have a first gap for the first column build created
                arrayGapsX.Add(columnIndex > 0 && holeColumns.Count > columnIndex ?holeColumns[columnIndex][0].PositionX - holeColumns[columnIndex - 1][0].PositionX : 0);
            }

            // A single-hole column contributes a 0 Y gap, so a list of one-hole columns gives a
            // mode of 0.
            if (holeColumns[columnIndex].Count <= 1)
            {
                arrayGapsY.Add(0);
            }
            else
            {
                for (int i = 1; i < holeColumns[columnIndex].Count; i++)
                {
                    arrayGapsY.Add(holeColumns[columnIndex][i].PositionY - holeColumns[columnIndex][i - 1].PositionY);
                }
            }

            // Gaps are grouped by exact double value, not by tolerance. The most frequent value
            // wins, and a tie goes to the smaller value: gaps 50, 50, 75 give 50, and 50, 75 also
            // give 50. An empty list yields 0.
            double? gapXGroup = arrayGapsX.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenBy(x => x.Key).Select(x => x.Key).FirstOrDefault();
            double? gapYGroup = arrayGapsY.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenBy(x => x.Key).Select(x => x.Key).FirstOrDefault();

            modeX = !gapXGroup.HasValue ? 0 : gapXGroup.Value;
            modeY = !gapYGroup.HasValue ? 0 : gapYGroup.Value;

        }
        //Update the modal values for the gaps in each row
        private void UpdateModalArrayGapValuesInHoleRows(List<List<HoleView>> holeRows, int rowIndex, int arrayYSize,
                                                            List<double> arrayGapsX, List<double> arrayGapsY, out double modeX, out double modeY)
        {
            // Same rules as the column version, with rows taking the place of columns and X
            // swapped with Y.
            if (arrayYSize == 0)
            {
                //Always add the next column gap so we have something as well as the Y gaps for the first columns
                arrayGapsY.Add(holeRows.Count > rowIndex + 1 ? holeRows[rowIndex + 1][0].PositionY - holeRows[rowIndex][0].PositionY : 0);
            }
            else if (arrayYSize > 1)
            {
                //We do not have a first gap for the first column build created
                arrayGapsY.Add(rowIndex > 0 && holeRows.Count > rowIndex ? holeRows[rowIndex][0].PositionY - holeRows[rowIndex - 1][0].PositionY : 0);
            }

            if (holeRows[rowIndex].Count <= 1)
            {
                arrayGapsX.Add(0);
            }
            else
            {
                for (int i = 1; i < holeRows[rowIndex].Count; i++)
                {
                    arrayGapsX.Add(holeRows[rowIndex][i].PositionX - holeRows[rowIndex][i - 1].PositionX);
                }
            }

            double? gapXGroup = arrayGapsX.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenBy(x => x.Key).Select(x => x.Key).FirstOrDefault();
            double? gapYGroup = arrayGapsY.GroupBy(x => x).OrderByDescending(x => x.Count()).ThenBy(x => x.Key).Select(x => x.Key).FirstOrDefault();

            modeX = !gapXGroup.HasValue ? 0 : gapXGroup.Value;
            modeY = !gapYGroup.HasValue ? 0 : gapYGroup.Value;
        }

        /// <summary>
        /// Returns true for one hole, false for an empty list, and otherwise true only when every
        /// hole matches the first.
        /// </summary>
        private bool AreAllHolePropertiesTheSame(List<HoleView> holes)
        {
            //If only one hole, set it to the hole properties
            bool result = holes.Count == 1;

            //Otherwise...
            if (holes.Count > 1)
            {
                result = true;
                for (int i = 1; i < holes.Count; i++)
                {
                    bool isSame = holes[0].HoleType == holes[i].HoleType;
                    // Diameters and other sizes are compared with exact equality, with no
                    // tolerance.
                    isSame &= holes[0].Diameter == holes[i].Diameter;
                    isSame &= holes[0].Face == holes[i].Face;

                    // Depth only counts for countersunk and blind holes; head, angle and bore only
                    // for countersunk holes; angle and length only for slots.
                    if (holes[0].HoleType == HoleType.CounterSunk ||
                        holes[0].HoleType == HoleType.BlindHole)
                    {
                        isSame &= holes[0].Depth == holes[i].Depth;
                    }

                    if (holes[0].HoleType == HoleType.CounterSunk)
                    {
                        isSame &= holes[0].HeadDiameter == holes[i].HeadDiameter;
                        isSame &= holes[0].CounterSunkAngle == holes[i].CounterSunkAngle;
                        isSame &= holes[0].CountersunkBored == holes[i].CountersunkBored;
                    }
                    else if (holes[0].HoleType == HoleType.Slot ||
                             holes[0].HoleType == HoleType.SquareSlot)
                    {
                        isSame &= holes[0].SlotAngleRadians == holes[i].SlotAngleRadians;
                        isSame &= holes[0].SlotLength == holes[i].SlotLength;
                    }

                    if (!isSame)
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }


       
        //Create holes from a predetermined set of hole properties.  
        //Allow the user to position the holes on the profile
        //set the face we're placing them
        public bool CreateDetectedHoleGroups(HoleViewGroup detectedGroups, FaceType detectedFace, Vector2 detectedOrigin)
        {
            bool result = false;

            if (detectedGroups != null)
            {
                // Coordinate input is turned off before the group is placed.
                SetCoordInputMode(CoordInputMode.None);

                mSelectedFace = detectedFace;

                CamParent.HoleEditControl.HoleGroupProperties = detectedGroups;

                CreateHolesFromHoleEditControlGroupProperties(detectedOrigin);
            }

            return result;
        }

        #endregion
        /// <summary>
        /// The snap point is in drawing space. Subtracting the profile offset gives a position
        /// local to the face that contains it.
        /// </summary>
        public bool CreateHolesAtSnapPositionFromProperties()
        {
            bool result = false;

            ProfileView profileView;
            Face2D containingFace;

            // Nothing is created when the snap point is not inside any face.
            if (CamParent.PieceView.GetContainingFace(mSnapPoint, out profileView, out containingFace))
            {
                mSelectedFace = profileView.FaceType;
                Vector2 localPoint = mSnapPoint - profileView.ProfileOffset;

                CreateHolesFromHoleEditControlGroupProperties(localPoint);

                result = true;
            }


            return result;
        }
        /// <summary>
        /// Position is local to mSelectedFace. An Unknown face, as set on tool activation, makes
        /// this a no-op.
        /// </summary>
        public void CreateHolesFromHoleEditControlGroupProperties(Vector2 position)
        {
            if (mSelectedFace != FaceType.Unknown)
            {
                //Get rid of all currently selected holes in the this piece
                CamParent.PieceView.Holes.RemoveAll(x => x.Selected);

                mCreatedHolesPerArray.Clear();
                CamParent.HoleEditControl.HoleGroupProperties.Position = position;
                CamParent.HoleEditControl.HoleGroupProperties.Face = mSelectedFace;
                // The holes keep a clone, so later edits to the control's properties do not change
                // the group already stored on created holes.
                HoleViewGroup groupClone = CamParent.HoleEditControl.HoleGroupProperties.Clone();

                HoleType holeType = groupClone.HoleType;
                double diameter = groupClone.Diameter;
                double depth = groupClone.Depth;
                double headDiameter = groupClone.HeadDiameter;
                bool boreThrough = groupClone.CountersunkBored;

                // The slot end is stored relative to the group position. Adding this offset to
                // each hole moves every slot end with its hole.
                Vector2 slotEndOffset = new Vector2(groupClone.SlotEndPosition.X - groupClone.PositionX, 
                                                    groupClone.SlotEndPosition.Y - groupClone.PositionY);

                // Rebuilds mArrayLayout from the properties just updated, so Position and Face
                // must be set before this call.
                CalculateAllArrayPositions();

                int totalHoles = 0;
                for (int i = 0; i < mArrayLayout.Count; i++)
                {
                    totalHoles += mArrayLayout[i].HolePositions.Count;
                }

                //Now we have all the points, lets create the array of holes
                for (int x = 0; x < mArrayLayout.Count; x++)
                {
                    List<HoleView> arrayHoles = new List<HoleView>();
                 
                    if (mArrayLayout[x].ArrayType == typeof(HoleArray))
                    {
                        List<Vector2> positions = mArrayLayout[x].HolePositions;
                        for (int y = 0; y < positions.Count; y++)
                        {
                            Vector2 localSnapPoint = positions[y] + slotEndOffset;
                            
                            HoleView hole = new HoleView(CamParent.PieceView, mSelectedFace, holeType, diameter,  positions[y], localSnapPoint, depth, headDiameter, boreThrough);

                            //Check if we are creating multiple holes (i.e. arrays)
                            hole.Group = totalHoles <= 1 ? null : groupClone; //save selected hole properties in this created hole

                            hole.Selected = true;
                            // Marks the holes of the array currently highlighted in the edit
                            // control.
                            hole.SelectedArray = CamParent.HoleEditControl.SelectedArrayIndex == x;

                            CamParent.PieceView.Holes.Add(hole);
                            arrayHoles.Add(hole);
                        }
                    }

                    // Added even for gap entries, which keeps the index equal to the component
                    // index.
                    mCreatedHolesPerArray.Add(arrayHoles);
                }

                CamParent.HoleEditControl.RefreshPropertyGrid();

                CamParent.OnHoleCreated(false);

                ProfileView profileView = CamParent.PieceView.GetProfileView(mSelectedFace);
                    
                // Stored in drawing space, so the profile offset is added back.
                mLastHolePos = position + profileView.ProfileOffset;

            }
        }

        //Based on the properties of the group, work out the array gaps to create
        private void CalculateAllArrayPositions()
        {
            mArrayLayout.Clear();

            HoleViewGroup group = CamParent.HoleEditControl.HoleGroupProperties;

            Vector2 pos = group.Position;

            double positionX = 0;
            double positionY = 0;

            double arrayMaxWidth = 0;
            double arrayMaxHeight = 0;

            for (int i = 0; i < group.ComponentsCollection.Count; i++)
            {
                // The cross-axis coordinate restarts at 0 for every component, so arrays line up
                // on that axis before alignment is applied.
                if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                {
                    positionY = 0;
                }

                if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                {
                    positionX = 0;
                }

                HoleArrayComponent holeArrayComponent = group.ComponentsCollection[i];
                HoleArrayComponent lastHoleArrayComponent = i > 0 ? group.ComponentsCollection[i - 1] : null;
                bool isLastComponentAGap = lastHoleArrayComponent != null && lastHoleArrayComponent is HoleArrayGap ? true : false;

                if (holeArrayComponent is HoleArray)
                {
                    //This componenet of the array is a hole type

                    //First we need to check if the last hole array was a gap component
                    //If so we don't need to advance the X or Y anymore as the component has alreay done it so 
                    //we don't want to double the position up.

                    HoleArray arrayComponent = holeArrayComponent as HoleArray;

                    // After one array ends on its last hole, the next array starts one spacing
                    // further on. A gap has already advanced the position, so nothing is added
                    // then. For example, holes at 0, 50 and 100 with spacing 50 put the next
                    // array's first hole at 150.
                    if (i != 0 && !isLastComponentAGap)
                    {

                        if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                        {
                            positionX += arrayComponent.HoleSpacingX;
                        }

                        if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                        {
                            positionY += arrayComponent.HoleSpacingY;
                        }
                    }

                    List<double> arrayPointsY = new List<double>();
                    List<double> arrayPointsX = new List<double>();

                    //For each Y disance, we work out the X position to add hole position points too
                    for (int yIndex = 0; yIndex < arrayComponent.NumHolesY; yIndex++)
                    {
                        arrayPointsY.Add(positionY);

                        // The running position stops on the last hole rather than one spacing past
                        // it, so the next component measures from that hole's centre.
                        if (yIndex != arrayComponent.NumHolesY - 1)
                            positionY = positionY + arrayComponent.HoleSpacingY;
                    }

                    for (int xIndex = 0; xIndex < arrayComponent.NumHolesX; xIndex++)
                    {
                        arrayPointsX.Add(positionX);

                        if (xIndex != arrayComponent.NumHolesX - 1)
                            positionX = positionX + arrayComponent.HoleSpacingX;
                    }


                    List<Vector2> arrayPositions = new List<Vector2>();
                    for (int yIndex = 0; yIndex < arrayPointsY.Count; yIndex++)
                    {
                        for (int xIndex = 0; xIndex < arrayPointsX.Count; xIndex++)
                        {
                            Vector2 arrayArrayPos = new Vector2(arrayPointsX[xIndex], arrayPointsY[yIndex]);
                            arrayPositions.Add(arrayArrayPos);
                        }
                    }
                
                    HoleArrayLayout layout = new HoleArrayLayout();
                    layout.HolePositions = arrayPositions;
                    layout.ArrayType = typeof(HoleArray);

                    mArrayLayout.Add(layout);

                    //Store the maximum width and height for the array for the purposes of taking account the alignemnat of say a horizontal row 
                    //when vertically aligned at the top or bottom
                    if (positionX > arrayMaxWidth)
                        arrayMaxWidth = positionX;

                    if (positionY > arrayMaxHeight)
                        arrayMaxHeight = positionY;
                }
                else if (holeArrayComponent is HoleArrayGap)
                {
                    //This componenet of the array is gap type 
                    HoleArrayGap arrayGap = holeArrayComponent as HoleArrayGap;

                    //We need to create a temporary HoleArrayLayout that holds the positions for the gap so that we can vertical/horizontal align the gaps properly
                    //later on
                    HoleArrayLayout layout = new HoleArrayLayout();

                    // A gap starts at the last hole of the previous array, so its distance runs
                    // centre to centre. For example, a last hole at 100 and a gap of 200 put the
                    // next array's first hole at 300.
                    Vector2 gapPosition = new Vector2(positionX, positionY);
                    List<Vector2> gapPositions = new List<Vector2>() { gapPosition };
                    layout.HolePositions = gapPositions;
                    layout.ArrayType = typeof(HoleArrayGap);

                    mArrayLayout.Add(layout);


                    if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                    {
                        positionX += arrayGap.Distance;
                    }
                    else
                    {
                        positionY += arrayGap.Distance;
                    }

                    
                }

            }


            //Now we must position the holes based on horizontal/vertical alignment. 
            //Order axis has no bareing on positioning
            for (int l = 0; l < mArrayLayout.Count; l++)
            {
                // Relies on mArrayLayout holding exactly one entry per component, in the same
                // order.
                HoleArrayComponent holeArrayComponent = group.ComponentsCollection[l];

                if (holeArrayComponent is HoleArray)
                {
                    List<Vector2> positions = mArrayLayout[l].HolePositions;
                    for (int i = 0; i < positions.Count; i++)
                    {
                        Vector2 newPositon = positions[i];

                        //Alignment here refers to where we should base our drawing from in terms of X and Y, i.e. this 
                        //is normal maths notation where X is left+ to right- and Y is up+ to down-
                        if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                        {
                            //If we're aligned bottom, we work out the bottom row Y (maximum value), and work
                            //upwards to position the array
                            if (group.ArrayVerticalAlignment == HoleViewGroup.VerticalAlignment.Bot)
                            {
                                //ex. Max value is 10, positions[i].Y = 3, therefore the top row
                                //in the array is at position 7 from the bottom
                                newPositon.Y = arrayMaxHeight - positions[i].Y;
                            }
                        }
                        else if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                        {
                            //If we're aligned right, we work out the right most column (max value), and mirror
                            //the array from this position towards the right 
                            if (group.ArrayHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Right)
                            {
                                //ex. max value is 10, positions[i].X = 8, therefore the left hand column
                                //in the array is position at 2 from the right
                                newPositon.X = arrayMaxWidth - newPositon.X;
                            }
                        }

                        //And finally, positions the array relative to where we're snapping.
                        //i.e. near the snapping point, we position the first hole of the array there.  
                        //Starting point above then is 0,0 so Array(0) = snap point.  Otherwise we add based 
                        //on the positions calculated from the gaps
                        newPositon += pos;
                        positions[i] = newPositon;
                    }

                    // Bounds must be rebuilt after the positions are moved, because the drawing
                    // and the group bounds read them.
                    mArrayLayout[l].RecalculateBounds();
                }
                else if (holeArrayComponent is HoleArrayGap)
                {
                    HoleArrayGap arrayGap = holeArrayComponent as HoleArrayGap;
                    Vector2 basePosition = mArrayLayout[l].HolePositions[0];

                    Vector2 arrayGapPosition = Vector2.Zero;
                    Vector2 arrayGapSize = Vector2.Zero;

                    if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                    {
                        // The gap rectangle spans from its start to the far edge of the layout
                        // across the ordering axis.
                        double heightToBot = arrayMaxHeight - basePosition.Y;

                        if (group.ArrayVerticalAlignment == HoleViewGroup.VerticalAlignment.Top)
                        {
                            arrayGapPosition = basePosition;
                        }
                        else
                        {
                            arrayGapPosition = new Vector2(basePosition.X, arrayMaxHeight - heightToBot);
                        }

                        arrayGapSize = new Vector2(arrayGap.Distance, heightToBot);
                    }
                    else if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                    {

                        double widthToRight = arrayMaxWidth - basePosition.X;

                        if (group.ArrayHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Left)
                        {
                            arrayGapPosition = basePosition;
                        }
                        else
                        {
                            arrayGapPosition = new Vector2(arrayMaxWidth - widthToRight, basePosition.Y);
                        }

                        arrayGapSize = new Vector2(widthToRight, arrayGap.Distance);
                    }


                    // The gap rectangle is stored in face-local coordinates, like the hole
                    // positions.
                    mArrayLayout[l].SetGapBounds(arrayGapPosition + pos, arrayGapSize);
                }
            }

        }

        #region Mouse and keyboard event handling

        private void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                Vector2 val;
                if (AcceptTextEdit(out val))
                {
                    if (CamParent.HoleEditControl.Mode == HoleEditControl.HoleEditMode.UPDATINGREFERENCEPOINT)
                    {
                        // Typed coordinates are relative to the reference point, so the result is
                        // a drawing-space snap point.
                        mSnapPoint = mReferencePoint.Value + val;

                        SetCoordInputMode(CoordInputMode.None);

                        CamParent.HoleEditControl.ResetArrayDefaults();
                        CamParent.HoleEditControl.EditPlacedHoleMode();
                        
                        CreateHolesAtSnapPositionFromProperties();
                    }
                    
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                SetCoordInputMode(CoordInputMode.None);

                // Escape returns the control to choosing a location without creating any holes.
                CamParent.HoleEditControl.SelectHoleLocatioMode();

            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            CamControl camControl = CamParent;
            if (camControl != null && camControl.PieceView != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A click that sets a reference point only switches to reference-point mode;
                    // holes are created on a later click.
                    if (SetReferencePoint(mSnapPoint))
                    {
                        CamParent.HoleEditControl.SelectUpdatingReferencePointMode();
                    }
                    else if (CamParent.HoleEditControl.Mode == HoleEditControl.HoleEditMode.SELECTLOCATION ||
                            CamParent.HoleEditControl.Mode == HoleEditControl.HoleEditMode.UPDATINGREFERENCEPOINT)
                    {
                        ProfileView profileView;
                        Face2D containingFace;
                        if (CamParent.PieceView.GetContainingFace(mSnapPoint, out profileView, out containingFace))
                        {
                            CamParent.HoleEditControl.ResetArrayDefaults();

                            CamParent.HoleEditControl.EditPlacedHoleMode();
                            
                            CreateHolesAtSnapPositionFromProperties();

                            // Focus moves to the X position so the user can adjust the placed
                            // group straight away.
                            CamParent.HoleEditControl.SelectPropertyGridItemByLabel(StruCadSystemStrings.PositionXCaption);
                        }
                    }

                    

                    
                }
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (CamParent.PieceView == null)
            {
                return;
            }

            var mousePoint = (Vector2)CamParent.PointToDrawing(e.Location);
            mSnapQuery = new SnapQuery { MousePosition = mousePoint };
            // Without a snap, the raw mouse position is used.
            bool hasSnapped = CamParent.PieceView.SnapsManager.DoSnapQuery(mSnapQuery, false);
            if (hasSnapped)
            {
                mSnapPoint = mSnapQuery.SnapPosition.Value;
            }
            else
            {
                mSnapPoint = mousePoint;
            }


            CamParent.Invalidate();

            // Keeps the coordinate editor in step with the cursor.
            UpdateEditorControl(mSnapPoint);
        }

        #endregion

        public override void Draw (Graphics graphics)
        {
            // The preview is only drawn while a placed group or selected holes are being edited.
            if (CamParent.HoleEditControl.Mode == HoleEditControl.HoleEditMode.EDITPLACEDHOLE
                    || CamParent.HoleEditControl.Mode == HoleEditControl.HoleEditMode.EDITSELECTEDHOLEPROPERTIES)
            {
                if (mSnapQuery != null && mSnapQuery.SnapPosition.HasValue)
                {
                    CamParent.DrawSnapQueryResult(graphics, mSnapQuery);
                }

                DrawReferenceLine(graphics, mSnapPoint);

                DrawArrays(graphics);
            }
        }


        //Draw the holes if they are created otherwise we want to draw the array points and holes that will be placed
        private void DrawArrays(Graphics graphics)
        {
            // The transform is cleared because every point below is converted to client pixels
            // with DrawingPointToClient.
            graphics.ResetTransform();

            HoleViewGroup group = CamParent.HoleEditControl.HoleGroupProperties;

            ProfileView profileView = CamParent.PieceView.GetProfileView(group.Face);
            HoleType holeType = group.HoleType;
            double diameter = group.Diameter;

            Vector2 slotEndOffset = new Vector2(group.SlotEndPosition.X - group.PositionX,
                                                    group.SlotEndPosition.Y - group.PositionY);

            Vector2 profileOffset = profileView.ProfileOffset;

            Vector2 boundsOffset;
            
            // The hole's own bounding size is used to grow the outline of each array from hole
            // centres to hole edges.
            RectangleF diameterRectangle = group.GetBoundingRectangleNew(out boundsOffset);
            RectangleF lastArrayBounds = RectangleF.Empty;
            
            //Draw the array points
            for (int i = 0, l = mArrayLayout.Count; i < l; i++)
            {
                // Disposed per component; the selected array uses a thicker highlight pen.
                using (Pen arrayOutlinePen = i == CamParent.HoleEditControl.SelectedArrayIndex ? new Pen(Palette.HiLighted, 2) : new Pen(Palette.PartialSelected, 1))
                {
                    int selectedIndex = CamParent.HoleEditControl.SelectedArrayIndex;

                    // Reads components by layout index, which assumes the layout was built from
                    // this same group.
                    HoleArrayComponent arrayComponent = group.ComponentsCollection[i];
                    HoleArrayComponent lastArrayComponent = i > 0 ? group.ComponentsCollection[i - 1] : null; 

                    bool isArrayComponentGap = arrayComponent != null && arrayComponent is HoleArrayGap ? true : false;

                    RectangleF arrayBounds = new RectangleF();

                    if (isArrayComponentGap)
                    {
                        HoleArrayGap arrayGap = arrayComponent as HoleArrayGap;
                        float arrayGapDistance = (float)arrayGap.Distance;
                        // The arrowhead size is half the hole diameter, in drawing units.
                        float arrowLength = (float)diameter * 0.5f;

                        //Get the bonding rectangle of the gap and sort out the position relative to the left, top
                        arrayBounds = mArrayLayout[i].Bounds;
                        PointF pos = arrayBounds.Location;
                        arrayBounds.Location = new PointF(pos.X + (float)profileOffset.X, arrayBounds.Location.Y + (float)profileOffset.Y);

                        if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis)
                        {
                            float arrowStartX = arrayBounds.Left;
                            // The arrow runs along the edge shared with the previous array's
                            // outline: the lower of the two tops, or the higher of the two
                            // bottoms. For the first component, lastArrayBounds is empty.
                            float arrowStartY = group.ArrayVerticalAlignment == HoleViewGroup.VerticalAlignment.Top ? 
                                                                Math.Max(arrayBounds.Top, lastArrayBounds.Top) : 
                                                                Math.Min(arrayBounds.Bottom, lastArrayBounds.Bottom);

                            PointF arrowStart = new PointF(arrowStartX, arrowStartY);
                            PointF arrowEnd = new PointF(arrowStartX + arrayGapDistance, arrowStartY);

                            //Draw an arrow from right to left or left to right
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart), mParentControl.DrawingPointToClient(arrowEnd));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowStart.X + arrowLength, arrowStart.Y - arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowStart.X + arrowLength, arrowStart.Y + arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowEnd),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowEnd.X - arrowLength, arrowEnd.Y - arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowEnd),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowEnd.X - arrowLength, arrowEnd.Y + arrowLength)));

                            
                        }
                        else if (group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.YAxis)
                        {
                            float arrowStartX = group.ArrayHorizontalAlignment == HoleViewGroup.HorizontalAlignment.Left ?
                                                                Math.Max(arrayBounds.Left, lastArrayBounds.Left) :
                                                                Math.Min(arrayBounds.Right, lastArrayBounds.Right);
                            float arrowStartY = arrayBounds.Top;


                            PointF arrowStart = new PointF(arrowStartX, arrowStartY);
                            PointF arrowEnd = new PointF(arrowStartX, arrowStartY + arrayGapDistance);

                            //Draw an arrow from right to left or left to right
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart), mParentControl.DrawingPointToClient(arrowEnd));

                            
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowStart.X + arrowLength, arrowStart.Y + arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowStart),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowStart.X - arrowLength, arrowStart.Y + arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowEnd),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowEnd.X + arrowLength, arrowEnd.Y - arrowLength)));
                            graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(arrowEnd),
                                                               mParentControl.DrawingPointToClient(new PointF(arrowEnd.X - arrowLength, arrowEnd.Y - arrowLength)));
                        }
                    }
                    else
                    {
                        arrayBounds = mArrayLayout[i].Bounds;
                        // Growing by the hole rectangle and shifting by boundsOffset makes the
                        // outline enclose whole holes rather than their centres.
                        arrayBounds.Width += diameterRectangle.Width;
                        arrayBounds.Height += diameterRectangle.Height;

                        PointF pos = arrayBounds.Location;
                        arrayBounds.Location = new PointF(pos.X + (float)profileOffset.X - (float)boundsOffset.X, arrayBounds.Location.Y + (float)profileOffset.Y - (float)boundsOffset.Y);

                        graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(new PointF(arrayBounds.Left, arrayBounds.Top)),
                                                            mParentControl.DrawingPointToClient(new PointF(arrayBounds.Right, arrayBounds.Top)));
                        graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(new PointF(arrayBounds.Left, arrayBounds.Bottom)),
                                                            mParentControl.DrawingPointToClient(new PointF(arrayBounds.Right, arrayBounds.Bottom)));
                        graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(new PointF(arrayBounds.Left, arrayBounds.Top)),
                                                            mParentControl.DrawingPointToClient(new PointF(arrayBounds.Left, arrayBounds.Bottom)));
                        graphics.DrawLine(arrayOutlinePen, mParentControl.DrawingPointToClient(new PointF(arrayBounds.Right, arrayBounds.Top)),
                                                            mParentControl.DrawingPointToClient(new PointF(arrayBounds.Right, arrayBounds.Bottom)));
                    }

                    // Remembered so the next gap arrow can line up with this outline.
                    lastArrayBounds = arrayBounds;    
                }

                    
            }
        }

        #region Overriden User Tool Methods

        /// <summary>
        /// Uses the per-array hole lists, so this only affects holes created by the latest
        /// placement.
        /// </summary>
        public void OnSelectedHoleArrayChanged()
        {
            for (int i = 0; i < mCreatedHolesPerArray.Count; i++)
            {
                List<HoleView> arrayItemHoles = mCreatedHolesPerArray[i];
                bool isArraySelected = CamParent.HoleEditControl.SelectedArrayIndex == i;

                foreach (HoleView hole in arrayItemHoles)
                {
                    hole.SelectedArray = isArraySelected;
                }

            }
        }

        

        public override void OnToolActivate()
        {
            base.OnToolActivate();

            Active = true;

            if (CamParent != null)
            {
                PieceView pieceView = CamParent.PieceView;
                if (pieceView != null)
                {
                    mCoordsEditor.KeyDown += CoordsEditor_KeyDown;

                    CamParent.DeselectEverything();

                    // No face is chosen until the user places a group, so creation is blocked
                    // until then.
                    mSelectedFace = FaceType.Unknown;



                    //Automatically open the HoleEditControl for the user, this wil bring it into focus
                    if (CamParent.HolesViewControl != null)
                    {
                        CamParent.HolesViewControl.SetSelectAllToolEnabled(false);
                    }

                    CamParent.ShowHoleEditControl();
                    
                    CamParent.CloseHolesViewControl();
                    
                    CamParent.HoleEditControl.SelectHoleLocatioMode();
                }
            }
        }

        public override void OnToolDeactivate()
        {
            base.OnToolDeactivate();

            Active = false;

            // Clears selection so the created holes are no longer shown as an editable group after
            // the tool closes.
            CamParent.DeselectEverything();
            CamParent.CloseHoleEditControl();

            CamParent.ShowHolesViewControl();

            if (CamParent.HolesViewControl != null)
            {
                CamParent.HolesViewControl.SetSelectAllToolEnabled(true);
            }
            // Holes may have changed, so the 2D view is redrawn and the solids are rebuilt.
            CamParent.Invalidate2DAndFlagSolidsForRegeneration();
        }

        public override void SetCoordInputMode(CoordInputMode mode)
        {
            base.SetCoordInputMode(mode);


            //Automatically snap to the reference point for updating hole position by X, Y, Z if last hole exists
            if (mode == CoordInputMode.RelativeLast && mLastHolePos.HasValue)
            {
                SetReferencePoint(mLastHolePos.Value);

                CamParent.HoleEditControl.SelectUpdatingReferencePointMode();
            }

        }

        public override bool HaveLastPoint()
        {
            return mLastHolePos != null;
        }

        #endregion
    }
}
