/*
 * Builds and draws the dimension annotations for one face of a DSTV steel profile. The constructor
 * reads the profile shape from the data header and calls one shape-specific initialiser. That
 * initialiser creates a DSTVFaceMeasurement for each dimension (widths, heights, thicknesses, root
 * radius), taking its position, rotation, label and value from header fields. Every measurement
 * shares the camera and scale matrix stored on this object, and Draw renders them in the order
 * they were added.
 */
using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.DSTV;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// This class contains all the DSTV measurements for a single face of an element
    /// </summary>
    public class DSTVFaceMeasurements
    {
        /// <summary>
        /// Scale matrix passed to every measurement. It also transforms the fixed 20-unit offsets
        /// that push some dimension lines further from the profile outline.
        /// </summary>
        private Matrix4 mScale;
        /// <summary>
        /// Camera shared by every measurement created here; this class stores it but does not use
        /// it directly.
        /// </summary>
        private Camera mCamera;
        /// <summary>
        /// Filled only by the constructor through one initialiser. It stays empty for a shape that
        /// matches no case, so Draw then renders nothing.
        /// </summary>
        private List<DSTVFaceMeasurement> mMeasurements = new List<DSTVFaceMeasurement>();


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="camData"></param>
        /// <param name="scale"></param>
        /// <param name="camera"></param>
        public DSTVFaceMeasurements(DstvData camData, Matrix4 scale, Camera camera)
        {
            // Both fields are assigned before the switch because every initialiser reads mScale
            // and mCamera when it builds measurements; reversing the order would pass their
            // default values instead.
            this.mScale = scale;
            this.mCamera = camera;
            // At most one initialiser runs per object. Header shapes outside these eight cases add
            // no measurements.
            switch (camData.Header.Shape)
            {
                case DstvUtility.Shape.I:
                    InitialiseIBeam(camData); break;
                case DstvUtility.Shape.U:
                    InitialiseUBeam(camData); break;
                case DstvUtility.Shape.Angle:
                    InitialiseLBeam(camData); break;
                case DstvUtility.Shape.RecHollow:
                    InitialiseMBeam(camData); break;
                case DstvUtility.Shape.CircHollow:
                    InitialiseROBeam(camData); break;
                case DstvUtility.Shape.Circle:
                    InitialiseRUBeam(camData); break;
                case DstvUtility.Shape.Square:
                    InitialiseBBeam(camData); break;
                case DstvUtility.Shape.T:
                    InitialiseTBeam(camData); break;
            };
        }

        /// <summary>
        /// Draw these measurements
        /// </summary>
        public void Draw()
        {
            // Each measurement draws itself; this method applies no transform of its own.
            for (int i = 0; i < mMeasurements.Count; i++)
            {
                mMeasurements[i].Draw();
            }
        }


        /// <summary>
        /// Initialise the measurements for the specified IBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseIBeam(DstvData camData)
        {
            // Overall flange width "b" is placed on the bottom edge at y = -ProfileHeight/2 with
            // no rotation. Example used below: ProfileHeight 200, FlangeWidth 100, FlangeThickness
            // 10, WebThickness 6 and RootRadius 12 put it at (0, -100, 0).
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                              mCamera, mScale, Matrix4.Identity, "b", camData.Header.FlangeWidth, 0);
            mMeasurements.Add(meas);
            // Profile height "h" sits on the right edge at x = FlangeWidth/2 (50 in the example),
            // rotated 90° about Z so the dimension runs vertically.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(camData.Header.FlangeWidth / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)),
                                                              "h", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            // Web thickness "tw" is anchored at the origin, which is the section centre implied by
            // the ±ProfileHeight/2 and FlangeWidth/2 placements above.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(0, 0, 0),
                                                              mCamera, mScale, Matrix4.Identity,
                                                              "tw", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);
            // Flange thickness "tf" sits a quarter width left of centre and halfway through the
            // top flange, rotated 270°. In the example it lands at (-25, 100 - 5 = 95, 0).
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.FlangeWidth / 4, camData.Header.ProfileHeight / 2 - camData.Header.FlangeThickness / 2, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)), "tf", camData.Header.FlangeThickness, 0);
            mMeasurements.Add(meas);
            // Root radius "r" is placed at x = WebThickness/2 + RootRadius and y = ProfileHeight/2
            // - FlangeThickness - RootRadius, the centre of the fillet between web and top flange.
            // In the example that is (3 + 12, 100 - 10 - 12) = (15, 78). Its final argument is
            // 0.75, where the other measurements pass 0.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Radius, new Vector3(camData.Header.WebThickness / 2 + camData.Header.RootRadius,
                                                              camData.Header.ProfileHeight / 2 - camData.Header.FlangeThickness - camData.Header.RootRadius, 0),
                                                              mCamera, mScale, Matrix4.Identity, "r", camData.Header.RootRadius, 0.75);
            mMeasurements.Add(meas);
        }

        /// <summary>
        /// Initialise the measurements for the specified UBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseUBeam(DstvData camData)
        {
            // The channel uses the same "b" and "h" placements as the I-beam. Only the web, flange
            // and radius positions differ, because the web lies at the left edge rather than the
            // centre.
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "b", camData.Header.FlangeWidth, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(camData.Header.FlangeWidth / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)),
                                                              "h", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            // Web thickness is centred in the web at x = -FlangeWidth/2 + WebThickness/2. For
            // example, FlangeWidth 80 and WebThickness 8 give x = -36.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.Identity,
                                                              "tw", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);


            // Flange thickness is placed at mid-width (x = 0) in the top flange, rotated 270° like
            // the I-beam's.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(0, camData.Header.ProfileHeight / 2 - camData.Header.FlangeThickness / 2, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)), "tf", camData.Header.FlangeThickness, 0);
            mMeasurements.Add(meas);
            // Root radius sits at the inner corner between the web and the lower flange, rotated
            // 90°, with final argument 1.25. FlangeWidth 80, WebThickness 8, RootRadius 10,
            // ProfileHeight 200 and FlangeThickness 12 give (-40 + 8 + 10, -100 + 12 + 10) = (-22,
            // -78).
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Radius, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness + camData.Header.RootRadius,
                                                              -camData.Header.ProfileHeight / 2 + camData.Header.FlangeThickness + camData.Header.RootRadius, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)), "r", camData.Header.RootRadius, 1.25);
            mMeasurements.Add(meas);
        }

        /// <summary>
        /// Initialise the measurements for the specified LBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseLBeam(DstvData camData)
        {
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "b", camData.Header.FlangeWidth, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(-camData.Header.FlangeWidth / 2, 0, 0) - new Vector3(20, 0, 0)*mScale,
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)),
                                                              "h", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            // A single thickness "t" is centred in the vertical leg and rotated 180°. It reads
            // only WebThickness.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness / 2, 0, 0),
                                                             mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, Math.PI),
                                                             "t", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);
            // Root radius is inset by WebThickness + RootRadius from both the left and bottom
            // edges. For example, FlangeWidth 100, ProfileHeight 100, WebThickness 10 and
            // RootRadius 12 give (-28, -28, 0).
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Radius, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness + camData.Header.RootRadius,
                                                              -camData.Header.ProfileHeight / 2 + camData.Header.WebThickness + camData.Header.RootRadius, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)), "r", camData.Header.RootRadius, 1.25);
            mMeasurements.Add(meas);
        }


        /// <summary>
        /// Initialise the measurements for the specified MBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseMBeam(DstvData camData)
        {
            // Builds the same four measurements as InitialiseLBeam, with identical positions,
            // rotations, labels and values.
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "b", camData.Header.FlangeWidth, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(-camData.Header.FlangeWidth / 2, 0, 0) - new Vector3(20, 0, 0) * mScale,
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)),
                                                              "h", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness / 2, 0, 0),
                                                             mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, Math.PI),
                                                             "t", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Radius, new Vector3(-camData.Header.FlangeWidth / 2 + camData.Header.WebThickness + camData.Header.RootRadius,
                                                              -camData.Header.ProfileHeight / 2 + camData.Header.WebThickness + camData.Header.RootRadius, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)), "r", camData.Header.RootRadius, 1.25);
            mMeasurements.Add(meas);
        }


        /// <summary>
        /// Initialise the measurements for the specified ROBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseROBeam(DstvData camData)
        {
            // One diameter "d", equal to ProfileHeight, sits at the bottom of the section at y =
            // -ProfileHeight/2; FlangeWidth is not read for this shape.
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "d", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            // Wall thickness "t" is centred in the left wall at x = -ProfileHeight/2 +
            // WebThickness/2, rotated 180°. Diameter 100 and wall 5 give x = -47.5.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.ProfileHeight / 2 + camData.Header.WebThickness / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, Math.PI),
                                                              "t", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);
        }


        /// <summary>
        /// Initialise the measurements for the specified RUBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseRUBeam(DstvData camData)
        {
            // A solid round gets only the diameter, placed exactly like the hollow section's "d".
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.ProfileHeight / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "d", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
        }


        /// <summary>
        /// Initialise the measurements for the specified BBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseBBeam(DstvData camData)
        {
            // The ratio WebThickness / ProfileHeight picks the form of "b". Below 11.5 it is a
            // Length measurement on the bottom edge at y = -WebThickness/2; otherwise it is a
            // Thickness measurement. "b" carries ProfileHeight as its value even though its
            // position uses WebThickness. For example, WebThickness 50 and ProfileHeight 10 give
            // 5, so the Length branch runs.
            if(camData.Header.WebThickness / camData.Header.ProfileHeight < 11.5)   // b is VERY small
            {
                DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.WebThickness / 2, 0),
                                                  mCamera, mScale, Matrix4.Identity, "b", camData.Header.ProfileHeight, 0);
                mMeasurements.Add(meas);
            }
            else  // b is NOT very small
            {
                // The Thickness form is moved a further 20 units down, transformed by mScale, so
                // it is drawn below the bottom edge.
                DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(0, -camData.Header.WebThickness / 2, 0) - new Vector3(0, 20, 0) * mScale,
                                                  mCamera, mScale, Matrix4.Identity, "b", camData.Header.ProfileHeight, 0);
                mMeasurements.Add(meas); 
            }

            // The inverse ratio picks the form of "h", which is placed at x = -ProfileHeight/2,
            // rotated 270°, and carries WebThickness. The two ratios are reciprocals, so for
            // positive sizes at most one of them can reach 11.5. With the numbers above this ratio
            // is 0.2, so the Length branch runs for both.
            if(camData.Header.ProfileHeight / camData.Header.WebThickness < 11.5)   // h is VERY small
            {
                DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(-camData.Header.ProfileHeight / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)),
                                                              "h", camData.Header.WebThickness, 0);
                mMeasurements.Add(meas);  
            }
            else  // h is NOT very small
            {
                // The Thickness form is moved a further 20 scaled units left and keeps the same
                // rotation and label.
                DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.ProfileHeight / 2, 0, 0) - new Vector3(20, 0, 0) * mScale,
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)),
                                                              "h", camData.Header.WebThickness, 0);
                mMeasurements.Add(meas); 
            }
        }


        /// <summary>
        /// Initialise the measurements for the specified TBeam dstv
        /// </summary>
        /// <param name="camData"></param>
        private void InitialiseTBeam(DstvData camData)
        {
            // Lays out the same five measurements as the I-beam but with header fields exchanged.
            // FlangeWidth sets the vertical extent and ProfileHeight the horizontal one, "b"
            // carries ProfileHeight and "h" carries FlangeWidth. For example, FlangeWidth 200 puts
            // "b" at (0, -100, 0).
            DSTVFaceMeasurement meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(0, -camData.Header.FlangeWidth / 2, 0),
                                                              mCamera, mScale, Matrix4.Identity, "b", camData.Header.ProfileHeight, 0);
            mMeasurements.Add(meas);
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Length, new Vector3(camData.Header.ProfileHeight / 2, 0, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(Math.PI / 2.0)),
                                                              "h", camData.Header.FlangeWidth, 0);
            mMeasurements.Add(meas);
            // "tw" is anchored at the origin but reports FlangeThickness.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(0, 0, 0),
                                                              mCamera, mScale, Matrix4.Identity,
                                                              "tw", camData.Header.FlangeThickness, 0);
            mMeasurements.Add(meas);
            // "tf" reports WebThickness. It sits a quarter of ProfileHeight left of centre and
            // WebThickness/2 below the top edge at y = FlangeWidth/2.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Thickness, new Vector3(-camData.Header.ProfileHeight / 4, camData.Header.FlangeWidth / 2 - camData.Header.WebThickness / 2, 0),
                                                              mCamera, mScale, Matrix4.RotationAboutAxis(Vector3.Zero, Vector3.ZAxis, (double)(3 * Math.PI / 2.0)), "tf", camData.Header.WebThickness, 0);
            mMeasurements.Add(meas);
            // Root radius is offset FlangeThickness/2 + RootRadius to the right and sits
            // WebThickness + RootRadius below the top edge. It uses the same 0.75 final argument
            // as the I-beam's.
            meas = new DSTVFaceMeasurement(DSTVFaceMeasurement.MeasurementType.Radius, new Vector3(camData.Header.FlangeThickness / 2 + camData.Header.RootRadius,
                                                              camData.Header.FlangeWidth / 2 - camData.Header.WebThickness - camData.Header.RootRadius, 0),
                                                              mCamera, mScale, Matrix4.Identity, "r", camData.Header.RootRadius, 0.75);
            mMeasurements.Add(meas);
        }
    }
}
