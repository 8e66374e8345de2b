using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TALLENEX.Applications.Cam.Controls
{
    public partial class SectionViewer : UserControl
    {
        #region Private Fields
        private View3DControl                      CAM3DView;                   // Create 3D View                                                               
        private bool                               m3DInitialised;              // 3D Initialised?
        private bool                               mDstvInitialised;            // CAM Initialised?
        private bool                               mCamerasInitialised;         // Cameras Initialised?
        private Background                         mBackground;                 // The Background
        private DSTVFaceMeasurements               mFaceMeasurements;           // The 2D Face Measurements
        private RenderableSolid                    mRenderableSolid;            // The Renderable Section Solid
        private Face                               mFace;                       // The Section Face
        private bool                               mView3D;                     // Is the Control Displaying in 3D?
        private bool                               mRotate2DView;               // Is the Control Rotating the 2D View?
        private Camera                             m2DCamera;                   // 2D Camera
        private Matrix4                            mTransMatrix;                // Transformation matrix for the view
        private Camera                             m3DCamera;                   // 3D Camera
        private Point                              mLastMouseLocation;          // The last mouse location
        private DstvData                           mCamData;                    // CAM Data
        private List<Light>                        mLightingRig = new List<Light>();
        #endregion

        #region Constructors
        /// <summary>
        /// C'tor.
        /// </summary>
        public SectionViewer()
        {
            InitializeComponent();
            // The 3D view is created only outside design mode, so a designer-hosted instance has
            // no CAM3DView.
            if (!DesignMode)
            {
                CreateView3DControl();
            }
            mLastMouseLocation = new Point(0, 0);
        }
        #endregion

        #region Private Methods
        //---------------------------------------------------------------------
        /// <summary>
        /// Create the 3D view.
        /// </summary>
        /// <returns>True if successful, else false.</returns>
        private bool CreateView3DControl()
        {
            bool okay = true;
            // Set on the type before the first View3DControl is constructed below.
            View3DControl.SingleTabMode = true;
            if (CAM3DView == null)
            {
                try
                {
                    CAM3DView = new View3DControl(Properties.Settings.Default.RenderAPI);
                }
                catch (Exception exce)
                {
                    string errorMessage = string.Empty;
                    MessageBox.Show(exce.Message + errorMessage, "Failed to create 3D view.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CAM3DView = null;
                    okay = false;
                }

                // A failed creation leaves CAM3DView null and skips all wiring, so the method
                // returns false with no draw or mouse handlers attached.
                if (CAM3DView != null)
                {
                    // Add it to the window
                    Controls.Add(CAM3DView);

                    // Set the render mode
                    Render.CurrentDrawMode = View3DControl.DrawMode;

                    // Set name
                    CAM3DView.Name = "CAM3DView";

                     // Additional config
                    CAM3DView.DrawEvent += new DrawEventHandler(CAM3DView_DrawEvent);
                    // The mouse handler records every position, which gives the per-move delta
                    // used for 2D rotation.
                    CAM3DView.MouseMove += new MouseEventHandler(CAM3DView_MouseMove);

                    CAM3DView.BackColor              = Color.DarkBlue;
                    CAM3DView.DrawFullDetailAfterDelay = true;
                    CAM3DView.DrawLogo               = false;
                    CAM3DView.MouseHoverEnabled      = false;
                    CAM3DView.MouseHoverTime         = 400;

                    // Set property values
                    CAM3DView.Dock = DockStyle.Fill;
                    // The designer adds mCamControl first, so this moves the 3D view above it in
                    // z-order as well as filling the control.
                    CAM3DView.BringToFront();

                    // Create a solid background
                    Background   = new SolidBackground(Color.CornflowerBlue);
                }
            }

            return okay;
        }
        /// <summary>
        /// Initialise the 3D
        /// </summary>
        /// <param name="view3DControl"></param>
        private void Initialise3D(View3DControl view3DControl)
        {
            // Order matters: InitDSTV builds mRenderableSolid, and InitCameras needs it for the 3D
            // bounding box. On this first pass m2DCamera is still null, so InitDSTV skips the
            // measurements and InitCameras builds them instead.
            InitDSTV();
            InitCameras();
            InitLightingRig();
            // Set last, so an exception above leaves the flag false and the next draw retries the
            // whole set-up.
            m3DInitialised = true;
        }
        /// <summary>
        /// Initial the DSTV object, creates the renderable solid for the
        /// section.
        /// </summary>
        private void InitDSTV()
        {
            // mCamData must have been set with LoadDSTV before the first draw reaches this.
            DstvHeader header = mCamData.Header;

            BrepSolid solid = new BrepSolid();
            // An unrecognised shape has no face, so the solid stays empty and nothing is shown.
            switch (header.Shape)
            {
                case DstvUtility.Shape.I:
                    Construct.MakeIShapeFace(header.ProfileHeight, header.FlangeWidth, header.FlangeThickness, header.WebThickness, header.RootRadius, 0, 0, out mFace);
                    break;
                case DstvUtility.Shape.Square:
                    Construct.MakeRectangleFace(header.ProfileHeight, header.WebThickness, out mFace);
                    break;
                case DstvUtility.Shape.Channel:
                    Construct.MakeCShapeFace(header.ProfileHeight, header.FlangeWidth, header.WebThickness, header.FlangeThickness, header.RootRadius, out mFace);
                    break;
                case DstvUtility.Shape.Angle:
                    Construct.MakeLShapeFace(header.ProfileHeight, header.FlangeWidth, header.WebThickness, header.RootRadius, 0, 0, out mFace);
                    break;
                case DstvUtility.Shape.RecHollow:
                    // Width comes before height here, unlike the other shapes, and RootRadius is
                    // passed for both radius arguments.
                    Construct.MakeRectangleHollowFace(header.FlangeWidth, header.ProfileHeight, header.WebThickness, header.RootRadius, header.RootRadius, out mFace);
                    break;
                case DstvUtility.Shape.CircHollow:
                    // The circle's radius is half of ProfileHeight, e.g. 168.3 gives 84.15.
                    Construct.MakeCircleHollowFace(header.ProfileHeight / 2, header.WebThickness, out mFace);                         // Thickness is WebThickness
                    break;
                case DstvUtility.Shape.Circle:
                    Construct.MakeCircleFace(header.ProfileHeight / 2, out mFace);
                    break;
                case DstvUtility.Shape.T:
                    Construct.MakeTShapeFace(header.FlangeWidth, header.ProfileHeight, header.FlangeThickness, header.WebThickness, header.RootRadius, 0, 0, 0, 0, out mFace);
                    break;
                case DstvUtility.Shape.U:
                    Construct.MakeUShapeFace(header.ProfileHeight, header.FlangeWidth, header.WebThickness, header.FlangeThickness, header.RootRadius, 0, 0, out mFace);
                    break;
                default:
                    mFace = null;
                    break;
            }

            // The face lies in the XY plane and is extruded along +Z by the profile length.
            if (mFace != null)
            {
                Sweep.SweepFace(mFace, new Vector3(0, 0, header.Length), out solid);
            }

            mRenderableSolid = RenderableSolid.FromBrepSolid(solid);

            // This is null only before the first InitCameras. On a reload that keeps the cameras,
            // this block refits the 2D scale and rebuilds the measurements for the new header.
            if (m2DCamera != null)
            {
                // The scale is the larger half-dimension over 0.75. For example, height 300 and
                // flange 150 give max(150, 75) / 0.75 = 200.
                m2DCamera.SetScale(Math.Max(header.ProfileHeight / 2, header.FlangeWidth / 2) / 0.75);
                // X is scaled by Scale/Height and Y by Scale/Width, and Z is zeroed. For example,
                // Scale 200 on a 298x268 control gives 0.746 and 0.671.
                mFaceMeasurements = new DSTVFaceMeasurements(mCamData, Matrix4.ScaleMatrix(new Vector3(m2DCamera.Scale / this.Height, m2DCamera.Scale / this.Width, 0)), m2DCamera);
                Render.Impl.SetFontAndSize("Tahoma", 11.0f);
            }
            mDstvInitialised = true;
        }
        /// <summary>
        /// Set up the cameras to display the cross section.
        /// </summary>
        private void InitCameras()
        {
            DstvHeader header = mCamData.Header;

            // Set-up the 2D camera
            m2DCamera = Render.Factory.CreateCamera();
            // A square box centred on the origin in the z = 0 plane, with its side set by the
            // larger of height and flange width. For example, 300 and 150 give -150..150 on both
            // axes.
            m2DCamera.Initialize(CAM3DView.Width, CAM3DView.Height, new Box(new Vector3(-Math.Max(header.ProfileHeight, header.FlangeWidth) / 2.0, -Math.Max(header.ProfileHeight, header.FlangeWidth) / 2.0, 0), new Vector3(Math.Max(header.ProfileHeight, header.FlangeWidth) / 2.0, Math.Max(header.ProfileHeight, header.FlangeWidth) / 2.0, 0)));
            m2DCamera.SetRotation(Quaternion.AxesRotation(Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            m2DCamera.SetScale(Math.Max(header.ProfileHeight / 2, header.FlangeWidth / 2) / 0.75);

            // Set-up the 3D camera
            m3DCamera = Render.Factory.CreateCamera();
            // Framed with the same StandardPieceRotation that the draw event applies to the solid
            // in 3D.
            m3DCamera.Initialize(CAM3DView.Width, CAM3DView.Height, mRenderableSolid.GetBoundingBox(PieceTransformations.StandardPieceRotation));

            // Set up the actual camera
            if (mView3D)
            {
                CAM3DView.Camera = m3DCamera;
                mTransMatrix = PieceTransformations.StandardPieceRotation;
            }
            else
            {
                CAM3DView.Camera = m2DCamera;
                mTransMatrix = Matrix4.Identity;
            }

            // Built with the 2D camera, since the measurements are drawn only in 2D.
            mFaceMeasurements = new DSTVFaceMeasurements(mCamData, Matrix4.ScaleMatrix(new Vector3(m2DCamera.Scale / this.Height, m2DCamera.Scale / this.Width, 0)), m2DCamera);
            Render.Impl.SetFontAndSize("Tahoma", 11.0f);
            mCamerasInitialised = true;
        }
        /// <summary>
        /// Initialise the lighting rig for the viewer.
        /// </summary>
        private void InitLightingRig()
        {
            // Cleared so that repeated initialisation does not stack duplicate lights.
            mLightingRig.Clear();

            DirectionalLight keyLight = Render.Factory.CreateDirectionalLight();
            // Any light the factory does not create is left out of the rig rather than failing.
            if (keyLight != null)
            {
                keyLight.Pitch = 25.0;
                keyLight.Yaw = -120.0;
                keyLight.DiffuseColor = Color.AntiqueWhite;
                keyLight.SpecularColor = Color.AntiqueWhite;
                // Only the key light casts shadows.
                keyLight.CastShadows = true;
                keyLight.LensFlare = false;
                mLightingRig.Add(keyLight);
            }

            DirectionalLight fillLight = Render.Factory.CreateDirectionalLight();
            if (fillLight != null)
            {
                fillLight.Pitch = 0.0;
                fillLight.Yaw = -30.0;
                fillLight.DiffuseColor = Color.FromArgb(140, 140, 120);
                fillLight.SpecularColor = Color.FromArgb(180, 180, 140);
                mLightingRig.Add(fillLight);
            }

            // This light and the next are dim lights from below (pitch -25), mirrored at yaw 60
            // and 120. Their black specular keeps them from adding highlights.
            DirectionalLight light1 = Render.Factory.CreateDirectionalLight();
            if (light1 != null)
            {
                light1.Pitch = -25.0;
                light1.Yaw = 60.0;
                light1.DiffuseColor = Color.FromArgb(60, 60, 80);
                light1.SpecularColor = Color.Black;
                mLightingRig.Add(light1);
            }

            DirectionalLight light2 = Render.Factory.CreateDirectionalLight();
            if (light2 != null)
            {
                light2.Pitch = -25.0;
                light2.Yaw = 120.0;
                light2.DiffuseColor = Color.FromArgb(60, 60, 80);
                light2.SpecularColor = Color.Black;
                mLightingRig.Add(light2);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Load a DSTV file and also reset the camera for the view3DControl. Used for NC files.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="resetCamera">True to reset the camera.</param>
        public void LoadDSTV(string fileName, bool resetCamera)
        {
            DstvReader.Reader reader = new DstvReader.Reader();
            reader.Read(fileName);
            // The file is parsed here, and the reload logic lives in the overload.
            this.LoadDSTV(reader.ProcessAsDstvFile(), resetCamera);
        }
        /// <summary>
        /// Load the DSTV file.  Will automatically re-initialise.
        /// </summary>
        /// <param name="data">The camData object.</param>
        /// <param name="resetCamera">True to reset the camera.</param>
        public void LoadDSTV(DstvData data, bool resetCamera)
        {
            mCamData = data;
            // Before the first draw, storing the data is enough, because the draw event runs the
            // full initialisation.
            if (m3DInitialised)
            {
                mDstvInitialised = false;
                // A camera reset forces InitCameras on the next draw. Without one, the current
                // cameras are kept, although InitDSTV still refits the 2D scale.
                mCamerasInitialised = (!resetCamera) && mCamerasInitialised;
                // Re-initialisation happens inside the draw event triggered by this invalidate.
                CAM3DView.Invalidate();
            }
        }
        #endregion

        #region Protected Methods
        //---------------------------------------------------------------------
        /// <summary>
        /// Rotate the section view when the mouse is draggged.
        /// </summary>
        /// <param name="sender">The object calling this event.</param>
        /// <param name="e">The mouse event arguments.</param>
        protected void CAM3DView_MouseMove(object sender, MouseEventArgs e)
        {
            // Manual rotation applies only in Rotate2DView mode with the left button. It is
            // skipped while a RotateTool is active, because that tool handles dragging itself.
            if (Rotate2DView && e.Button == MouseButtons.Left)
            {
                if (CAM3DView.CurrentUserTool == null || CAM3DView.CurrentUserTool.GetType() != typeof(TALLENEX.Shared.Graphics3D.RotateTool))
                {
                    // Only horizontal movement turns the view; the vertical delta is forced to
                    // zero.
                    Point pt = new Point(e.Location.X - mLastMouseLocation.X, 0);
                    CAM3DView.Camera.Rotate(pt, this.ClientRectangle);
                    CAM3DView.Invalidate();
                }
            }
            // Updated on every move, including non-dragging ones, so the first drag delta is
            // measured from the pointer's last position.
            mLastMouseLocation = e.Location;
        }

        //---------------------------------------------------------------------
        // Draw the section view.
        //---------------------------------------------------------------------
        private View3DControl.DrawResult CAM3DView_DrawEvent(View3DControl view3DControl)
        {
            // We just want to ensure that the mesh doesnt use the transform while rendering the plate,
            // as the transform will already be there due to world rotation. So now we just stop the effects
            // manager because we dont care any longer, otherwise drawing the 2d plate picture gets too complex
            try
            {
                Render.EffectsManager.Stop();

                // Check if we need to initialise the 3D view
                if (!m3DInitialised)
                    Initialise3D(view3DControl);

                // Check if we need to create a plate
                if (!mDstvInitialised)
                    InitDSTV();

                // Check if we need to set up the cameras
                if (!mCamerasInitialised)
                    InitCameras();

                // Draw the background.
                Background.Draw(view3DControl);
                // The view cube is shown only in 3D mode.
                view3DControl.EnableViewCube = View3D;
                view3DControl.ViewCubePosition = Render.AxisPosition.SouthWest;

                // Switch on the standard shader.
                bool weSetTheProgram = (Render.EffectsManager.PushActiveProgram(EffectsManager.ProgramId.Standard) != null);

                // Tool, camera and transform are reselected on every draw, so toggling View3D
                // takes effect on the next redraw without re-initialising.
                if (View3D)
                {
                    // The tool is replaced only when a different one is active, so an existing
                    // RotateTool is not recreated each frame.
                    if (view3DControl.CurrentUserTool == null || view3DControl.CurrentUserTool.GetType() != typeof(TALLENEX.Shared.Graphics3D.RotateTool))
                        CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.RotateTool(CAM3DView));
                    view3DControl.Camera = m3DCamera;
                    mTransMatrix = PieceTransformations.StandardPieceRotation;

                    // Light up the scene
                    Render.Impl.SetLightingEnabled(true);
                    Render.Impl.ApplyMaterial(null, 1.0f, null, Color.FromArgb(255, 60, 60, 60), 96);
                    Render.Impl.ApplyLightingRig(mLightingRig, Color.FromArgb(32, 32, 32));

                    // Finally draw the solid!
                    mRenderableSolid.Draw(mTransMatrix, Color.Gray, Color.Gray);

                    // Reset the Effect to the one that was on the stack when we entered this method.
                    if (weSetTheProgram)
                    {
                        // The program is popped only if this method pushed it, keeping the effects
                        // stack balanced.
                        Render.EffectsManager.PopActiveProgram();
                    }
                }
                else
                {
                    if (view3DControl.CurrentUserTool == null || view3DControl.CurrentUserTool.GetType() != typeof(ZoomTool))
                        CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.ZoomTool(CAM3DView));
                    view3DControl.Camera = m2DCamera;
                    mTransMatrix = Matrix4.Identity;

                    // Light up the scene
                    Render.Impl.SetLightingEnabled(true);
                    Render.Impl.ApplyMaterial(null, 1.0f, null, Color.FromArgb(255, 60, 60, 60), 96);
                    Render.Impl.ApplyLightingRig(mLightingRig, Color.FromArgb(32, 32, 32));

                    // Finally draw the solid!
                    mRenderableSolid.Draw(mTransMatrix, Color.Gray, Color.Gray);
                    // Dimensions are drawn after the solid, and only in 2D.
                    mFaceMeasurements.Draw();

                    // Reset the Effect to the one that was on the stack when we entered this method.
                    if (weSetTheProgram)
                    {
                        Render.EffectsManager.PopActiveProgram();
                    }
                }

                return View3DControl.DrawResult.WillRedraw;
            }
            catch
            {
                // Any exception during set-up or drawing is reported as a failed draw instead of
                // propagating out of the render callback.
                return View3DControl.DrawResult.Failed;
            }
        }
        /// <summary>
        /// Called when printing.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrint(PaintEventArgs e)
        {
            // The window's current image is captured into a 24-bit bitmap the size of the control,
            // then drawn unscaled at the origin of the print surface.
            using (Bitmap bmp = new Bitmap(Width, Height, PixelFormat.Format24bppRgb))
            using (System.Drawing.Graphics memoryGraphics = System.Drawing.Graphics.FromImage(bmp))
            {
                IntPtr dc = memoryGraphics.GetHdc();
                FileOpener.PrintWindow(this.Handle, dc, 0);
                // The HDC must be released before the Graphics or its bitmap is used again.
                memoryGraphics.ReleaseHdc(dc);
                memoryGraphics.Flush();

                e.Graphics.DrawImageUnscaled(bmp, Point.Empty);
            }
        }
        #endregion

        #region Properties
        //---------------------------------------------------------------------
        /// <summary>
        /// Get/set whether the viewer is in 3D or 2D.
        /// </summary>
        public bool View3D
        {
            get { return mView3D; }
            // Invalidating lets the draw event switch camera, tool and view cube.
            set { mView3D = value; CAM3DView.Invalidate(); }
        }
        /// <summary>
        /// Gets/sets The Background.
        /// </summary>
        public Background Background
        {
            get { return mBackground; }
            // Nothing is redrawn here; the new background appears on the next draw.
            set { mBackground = value; }
        }
        /// <summary>
        /// Gets/sets the 2D rotation.
        /// </summary>
        public bool Rotate2DView
        {
            get { return mRotate2DView; }
            // Read only by the mouse-move handler.
            set { mRotate2DView = value; }
        }
        #endregion
    }
}
