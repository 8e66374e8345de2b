using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using System;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// A measurment to be drawn on a face. This is either a length or thickness dimension.
    /// </summary>
    public class DSTVFaceMeasurement
    {
        /// <summary>
        /// The type of measuremnet, either a length or thickness.
        /// </summary>
        public enum MeasurementType
        {
            /// <summary>
            /// A length measurement.
            /// </summary>
            Length,
            /// <summary>
            /// A thickness measurement.
            /// </summary>
            Thickness,
            /// <summary>
            /// A radius measurement.
            /// </summary>
            Radius
        }

        private Vector3 mDrawLineStartPos;
        private Vector3 mDrawLineEndPos;
        private Vector3 mDrawTextPos;
        private string mText;
        private Matrix4 mScale;
        private MeasurementType mType;
        private double mThicknessBreak;     // The size of the break in the line used for thickness measurements.
        private Camera mCamera;

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="type">The type of measurement.</param>
        /// <param name="origin">The origin of the measurement.</param>
        /// <param name="camera">The camera.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="rotation">The rotation to apply to the measurement or the shape to measure.</param>
        /// <param name="text">The text to display.</param>
        /// <param name="value">The falue to measurement.</param>
        /// <param name="circleRotation">The rotation to measure a radius from.</param>
        public DSTVFaceMeasurement(MeasurementType type, Vector3 origin, Camera camera, Matrix4 scale, Matrix4 rotation, string text, double value, double circleRotation = 0)
        {
            mType = type;
            mText = text;
            mScale = scale;
            mCamera = camera;             

            switch (mType)
            {
                case MeasurementType.Thickness:
                    InitThickness(origin, scale, rotation, value);
                    break;
                case MeasurementType.Length:
                    InitLength(origin, scale, rotation, value);
                    break;
                case MeasurementType.Radius:
                    InitRadius(origin, scale, rotation, value, circleRotation);
                    break;
            }
        }
     
        /// <summary>
        /// Initilaise the owning thickness.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="scale"></param>
        /// <param name="rotation"></param>
        /// <param name="thickness"></param>
        private void InitThickness(Vector3 origin, Matrix4 scale, Matrix4 rotation, double thickness)
        {
            // Half-span is 30 scaled units plus half the thickness, rotated into place. For
            // example, thickness 10 with an X scale of 0.75 gives 22.5 + 5 = 27.5 each side.
            Vector3 vecTranslate = ((new Vector3(30, 0, 0) * scale) + new Vector3(thickness / 2, 0, 0)) * rotation;
            mDrawLineStartPos = origin - vecTranslate;
            mDrawLineEndPos = origin + vecTranslate;
            // The gap left in the middle of the line equals the material thickness.
            mThicknessBreak = thickness;
            // The text offset shifts by 16 units per character, e.g. two characters give 24 - 32 =
            // -8 in Y.
            mDrawTextPos = origin - vecTranslate - new Vector3(24, 24 - 16 * mText.Length, 0) * rotation * scale;
        }
        /// <summary>
        /// Initilise the owning length
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="scale"></param>
        /// <param name="rotation"></param>
        /// <param name="length"></param>
        private void InitLength(Vector3 origin, Matrix4 scale, Matrix4 rotation, double length)
        {
            // The dimension line has the measured length and is centred on origin, e.g. 300 runs
            // from -150 to +150 along the rotated X axis.
            Vector3 dirVector = new Vector3(length, 0, 0) * rotation;
            // The line is pushed 20 scaled units off the measured edge.
            Vector3 totalTranslate = new Vector3(0, 20, 0) * scale * rotation;

            mDrawLineStartPos = origin - (dirVector / 2) - totalTranslate;
            mDrawLineEndPos = origin + (dirVector / 2) - totalTranslate;

            mDrawTextPos = origin - totalTranslate - new Vector3(-4, +24, 0) * scale * rotation;
        }
        /// <summary>
        /// Initialise the owning radius.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="scale"></param>
        /// <param name="rotation"></param>
        /// <param name="length"></param>
        private void InitRadius(Vector3 origin, Matrix4 scale, Matrix4 rotation, double length, double circleRotation)
        {
            // circleRotation is in multiples of π, so 0.5 is a quarter turn. Length 10 at 0.25
            // gives an offset of about (7.07, 7.07) from origin.
            mDrawLineStartPos = new Vector3(origin.X + length * Math.Cos(Math.PI * circleRotation), origin.Y + length * Math.Sin(Math.PI * circleRotation), 0);
            // The leader runs 25 scaled units right and down from the point on the circle.
            mDrawLineEndPos = mDrawLineStartPos + new Vector3(25, -25, 0) * scale * rotation;
            mDrawTextPos = mDrawLineEndPos + new Vector3(20, -15, 0) * scale * rotation;
        }

        /// <summary>
        /// Called to draw the measurement.
        /// </summary>
        public void Draw()
        {
            // Depth testing is off so the dimensions draw over the solid.
            Render.Impl.DisableDepthStencilState(RenderConst.DepthStencilState.ZDisable);
            DrawLine();
            DrawText();
        }
        /// <summary>
        /// Draw the line associated with this measurement
        /// </summary>
        private void DrawLine()
        {
            switch (mType)
            {
                case MeasurementType.Length:
                    DrawLineForLength();
                    break;
                case MeasurementType.Thickness:
                    DrawLineForThickness();
                    break;
                case MeasurementType.Radius:
                    DrawLineForRadius();
                    break;
            }
        }
        /// <summary>
        /// Draw a line for a length measurement.
        /// </summary>
        private void DrawLineForLength()
        {
            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawLineWithArrowHead(mDrawLineStartPos, mDrawLineEndPos, Render.ArrowHeadStyle.Solid, Render.ArrowHeadStyle.Solid, System.Drawing.Color.Black, 1, 10);
        }
        /// <summary>
        /// Draw a line for a thickness measurement.
        /// </summary>
        private void DrawLineForThickness()
        {
            // Move current pos and extend it
            Vector3 unit = mDrawLineEndPos - mDrawLineStartPos;
            // unit points from start to end and is used to place both arrow segments.
            unit.Normalize();

            double length = (mDrawLineEndPos - mDrawLineStartPos).Length();
            // The larger diagonal scale entry sizes the arrowheads the same on both axes.
            double scale = Math.Max(mScale.Column1[0], mScale.Column2[1]);
            // The arrow tip sits where the gap begins. For example, a 55-unit line with a 10-unit
            // break puts it 22.5 from the start.
            Vector3 pos = mDrawLineStartPos + unit * ((length - mThicknessBreak) / 2);

            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawLine3d(mDrawLineStartPos, pos);
            Render.Impl.SetColor(System.Drawing.Color.Black);
            // The arrowhead points inward toward the material from 15 scaled units outside the
            // tip.
            Render.Impl.DrawArrowHead(pos - unit * 15 * scale, pos, 12 * scale);

            // Move end pos out and extend it
            Vector3 pos2 = mDrawLineEndPos - unit * ((length - mThicknessBreak) / 2);
            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawLine3d(pos2, mDrawLineEndPos);
            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawArrowHead(pos2 + unit * 15 * scale, pos2, 12 * scale);
        }
        /// <summary>
        /// Draw a line for a radius measurement.
        /// </summary>
        private void DrawLineForRadius()
        {
            double scale = Math.Max(mScale.Column1[0], mScale.Column2[1]);

            // Points from the leader end toward the circle, so the arrow tip lands on the circle.
            Vector3 unit = mDrawLineStartPos - mDrawLineEndPos;
            unit.Normalize();

            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawLine3d(mDrawLineStartPos, mDrawLineEndPos);

            Render.Impl.SetColor(System.Drawing.Color.Black);
            Render.Impl.DrawArrowHead(mDrawLineStartPos - unit * 15 * scale, mDrawLineStartPos, 12 * scale);
        }
        /// <summary>
        /// Draw the measurement text.
        /// </summary>
        private void DrawText()
        {
            Render.Impl.SetColor(System.Drawing.Color.Black);

            // Text size is 30 units on each axis, scaled like the offsets.
            Vector3 vecTranslate = new Vector3(30, 30, 0) * mScale;
            Render.Impl.DrawVectorTextUsingScale(mText, System.Drawing.Color.Black, new Vector2(vecTranslate.X, vecTranslate.Y), mDrawTextPos, new Vector3(1, 0, 0), new Vector3(0, 1, 0));
        }
    }
}
