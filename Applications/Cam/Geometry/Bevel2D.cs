/*
 * Holds one bevel's angle in degrees and its depth, with the angle's sign giving the side:
 * positive is nearside, negative is farside, and zero means no bevel. The default constructor
 * therefore yields an invalid bevel, which Edge2D returns when no bevel of the requested side
 * exists.
 */
using System;

namespace TALLENEX.Applications.Cam.Geometry
    {
    public class Bevel2D
        {
        private double mAngleDegrees;
        private double mDepth;
        private bool mIsGeneratedByInternalPlateIntersection;

        public Bevel2D()
            {
            this.mAngleDegrees = 0.0;
            this.mDepth = 0.0;
            }

        public Bevel2D(double angleDegrees, double depth, bool isGeneratedByInternalPlateIntersection = false)
            {
            this.mAngleDegrees = angleDegrees;
            this.mDepth = depth;
            this.mIsGeneratedByInternalPlateIntersection = isGeneratedByInternalPlateIntersection;
            }

        public double AngleDegrees
            {
            get { return this.mAngleDegrees; }
            set { this.mAngleDegrees = value; }
            }

        public bool IsGeneratedByInternalPlateIntersection
            {
            get { return this.mIsGeneratedByInternalPlateIntersection;}
            }

        public double AngleRadians
            {
            get { return this.mAngleDegrees * (Math.PI / 180.0); }
            // The setter stores degrees, so AngleDegrees and AngleRadians always agree.
            set { this.mAngleDegrees = value * (180.0 / Math.PI); }
            }

        public double Depth
            {
            get { return this.mDepth; }
            set { this.mDepth = value; }
            }

        public bool IsOnNearside
            {
            get { return mAngleDegrees > 0.0; }
            }

        public bool IsOnFarside
            {
            get { return mAngleDegrees < 0.0; }
            }

        public bool IsValid
            {
            get { return mAngleDegrees != 0.0; }
            }

        public Bevel2D Clone()
            {
            return new Bevel2D(this.mAngleDegrees, this.mDepth, this.mIsGeneratedByInternalPlateIntersection);
            }

        /// <summary>
        /// Moves a real bevel to the opposite face: the angle changes sign and the depth is
        /// re-measured from the other face. On a 20-deep plate, a 30-degree bevel at depth 5
        /// becomes -30 degrees at depth 15. Invalid bevels are left unchanged.
        /// </summary>
        public void FlipSides(double plateDepth)
            {
            if (this.IsValid)
                {
                this.mAngleDegrees = -this.mAngleDegrees;
                this.mDepth = plateDepth - this.mDepth;
                }
            }
        }
    }
