using System;
using Teigha.Core;
using Teigha.TG;
using Teigha.TD;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TALLENEX.Applications.DrawingViewer;
using TALLENEX.Applications.DrawingViewer.Properties;

namespace TALLENEX.Applications.DrawingViewer.Controls
{
    /// <summary>
    /// Hosts a Teigha graphics device in a WinForms control. ResetDevice creates the device and
    /// DeleteContext releases it. All zoom and pan code works on view 0 of the device.
    /// </summary>
    public class DrawingView : UserControl
    {
        /// <summary>
        /// Filled by SetViewColours only while colours are shown. Entry 0 is overwritten with the
        /// background and entry 7 colours viewport borders.
        /// </summary>
        private uint[] _currentPalette;
        private Color _backgroundColor = Settings.Default.BackgroundColour;
        // The device is used specifically for displaying vectorised files.
        private OdGsDevice _gsDevice;
        private OdDgElementId _tgVectorisedViewId;
        private OdDgElementId _tgVectorisedModelId;
        // The database is used when displaying non-vectorised db-resident DWGs.
        private OdDbDatabase _tdDatabase;
        private OdDgDatabase _tgDatabase;
        private OdDbDatabase _database;
        private bool _isDWG;
        private bool _leftMouseButtonDown;
        private Point _lastMousePosition;
        /// <summary>
        /// Only entry 0 is set (to white, in the constructor). The other 255 entries stay 0, which
        /// packs to black.
        /// </summary>
        private uint[] _monoPalette = new uint[256];
        private bool _printColor = Settings.Default.PrintColour;
        private bool _showColors = Settings.Default.ShowColours;
        private System.ComponentModel.IContainer components;

        public OdDbDatabase DataBase
        {
            get 
            {
                return _database;
            }
        }
        /// <summary>
        /// Shared by wheel zoom and the zoom commands. Zooming out uses 1/1.5 ≈ 0.667, so one step
        /// in and one step out cancel.
        /// </summary>
        internal const double ZoomFactor = 1.5;
        private const double InchToMillimeters = 25.4;
        private DrawingViewerControl.MouseToolMode _mouseMode;
        private const double scaleFactor = 2;
        public DrawingView()
        {
            InitializeComponent();

            // Monochrome mode always uses this white background, whatever BackgroundColour is.
            _monoPalette[0] = ConvertDotNetColourToAutoCAD(Color.White);

            MouseMove += new MouseEventHandler(OnMouseMove);
        }

        public bool IsDWG
        {
            get { return _isDWG; }
        }

        public OdDgElementId TGVectorisedViewId
        {
            get { return _tgVectorisedViewId; }
            set { _tgVectorisedViewId = value; }
        }

        public OdDgElementId TGVectorisedModelId
        {
            get { return _tgVectorisedModelId; }
            set { _tgVectorisedModelId = value; }
        }

        public OdDbDatabase TDDatabase
        {
            set { _tdDatabase = value; }
            get { return _tdDatabase; }
        }

        public OdDgDatabase TGDatabase
        {
            set { _tgDatabase = value; }
            get { return _tgDatabase; }
        }
        
        public bool ShowColours
        {
            set
            {
                _showColors = value;
                if (_tdDatabase != null || _tgDatabase != null)
                    ResetDevice(_isDWG);
            }
            get { return _showColors; }
        }

        public Color BackgroundColour
        {
            set 
            { 
                _backgroundColor = value;
                // Always rebuilds the device, even with no database loaded.
                ResetDevice(_isDWG); 
            }
            get { return _backgroundColor; }
        }


        public DrawingViewerControl.MouseToolMode MouseMode
        {
            set 
            { 
                _mouseMode = value;
            }
            get { return _mouseMode; }
        }

        /// <summary>
        /// Packs as 0x00BBGGRR and drops alpha. For example, R=255, G=128, B=0 gives 0x000080FF.
        /// </summary>
        private uint ConvertDotNetColourToAutoCAD(Color colour)
        {
            return (uint)(colour.R | colour.G << 8 | colour.B << 16);
        }

        // This method calculates the brightness of a colour as its relative luminance:
        //     (Red value * 0.2126) + (Green value * 0.7152) + (Blue value * 0.0722)
        private double CalculateColourBrightness(Color colour)
        {
            // The weights sum to 1, so the result lies in 0–255. White gives 255 and pure green
            // gives about 182.4.
            return ((colour.R * 0.2126) + (colour.G  * 0.7152) + (colour.B * 0.0722));
        }

        /// <summary>
        /// Creates a new device, binds it to this window and applies the palette. With a DWG
        /// database it also builds the layout views and zooms to extents. If the module fails to
        /// load, a message is shown and _gsDevice is left as it was.
        /// </summary>
        public void ResetDevice(bool DWG)
        {
            _isDWG = DWG;

            Rectangle devSize = Bounds;

            OdGsModule gsModule = null;
            try
            {
                // Load .txv visualisation module
                gsModule = (OdGsModule)Globals.odrxDynamicLinker().loadModule("WinOpenGL.txv", false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // Initialise device for .txv file
            _gsDevice = gsModule.createDevice();
            OdRxDictionary pProperties = _gsDevice.properties();
            // Set the current window as the device output window
            if (pProperties.has("WindowHWND"))
            {
                // Reading Handle creates the window handle if it does not exist yet. A window
                // handle is preferred, and a device context is the fallback.
                pProperties.putAt("WindowHWND", new OdRxVariantValue(Handle.ToInt32()));
            }
            else if (pProperties.has("WindowHDC"))
            { 
                pProperties.putAt("WindowHDC", new OdRxVariantValue(CreateGraphics().GetHdc().ToInt32()));
            }

            OdGsDCRect rect = new OdGsDCRect(devSize.Left, devSize.Right, devSize.Bottom, devSize.Top);

            // Must follow createDevice, because it calls into _gsDevice. It must also precede the
            // early return, so a device without a database still gets its background.
            SetViewColours(_showColors, _backgroundColor);

            if (_tdDatabase == null)
                return;

            // for rendering active model or paper space layout we have to create special Gs context.
            // There is special content object for *.dwg files.
            OdGiContextForDbDatabase ctx = OdGiContextForDbDatabase.createObject();

            // Enable rendering model objects.
            ctx.enableGsModel(true);
            ctx.setDatabase(_tdDatabase);

            // Set context as user's data. It'll be used by tree devices.
            _gsDevice.setUserGiContext(ctx);

            // Set up active model space and layout layouts.
            // AutoCAD default color mapping is used - colors will be extracted from database.
            _gsDevice = TD_Db.setupActiveLayoutViews(_gsDevice, ctx);

            // Change viewport borders visibility depending on TILEMODE
            bool TILEMODE = _tdDatabase.getTILEMODE();
            // Must run after SetViewColours, because it reads entry 7 of the active palette. When TILEMODE is
            // off, true is passed and borders start from view 0.
            SetViewportBorderProperties(_gsDevice, !TILEMODE);

            OdGsView pView = _gsDevice.viewAt(0);
            Teigha.TD.OdAbstractViewPE viewer = OdAbstractViewPE.cast(pView);

            viewer.zoomExtents(pView);
            // Pushes the real client size to the device before FitView, so the second zoom-extents
            // fits the actual window.
            OnResize(EventArgs.Empty);

            FitView();
        }

        private void SetViewColours(bool showColours, Color backgroundColour)
        {
            // A background brighter than 127 selects getLightPalette, so white (255) takes the light
            // palette and black (0) takes the dark one.
            if (showColours)
            {
                // This colour brightness check determines whether the background colour of the
                // viewer is dark. If it is, we use the dark palette, otherwise the light palette.
                if (CalculateColourBrightness(backgroundColour) > 127)
                    _currentPalette = AllPalettes.getLightPalette();
                else
                    _currentPalette = AllPalettes.getDarkPalette();

                // The first colour in all palettes is the background colour. Allow this to be set
                // by the end user.
                _currentPalette[0] = ConvertDotNetColourToAutoCAD(backgroundColour);
                // The device background is read from entry 0, just written, so the background and
                // palette slot 0 always match.
                _gsDevice.setBackgroundColor(_currentPalette[0]);
                // The device reads 256 entries, so both palettes must hold at least that many.
                _gsDevice.setLogicalPalette(_currentPalette, 256);
            }
            else
            {
                _gsDevice.setBackgroundColor(_monoPalette[0]);
                _gsDevice.setLogicalPalette(_monoPalette, 256);
            }

            Invalidate();
        }

        /// <summary>
        /// Gives each view a visible border in palette colour 7 with lineweight 1. Nothing changes
        /// when the device has one view or fewer.
        /// </summary>
        public void SetViewportBorderProperties(OdGsDevice pDevice, bool model)
        {
            // Set the color and lineweight of viewport borders

            int cViews = pDevice.numViews();
            uint[] palette = _showColors ? _currentPalette : _monoPalette;
            if (cViews > 1)
            {
                // Starting at 1 leaves view 0's border untouched.
                int iView = model ? 0 : 1; // Skip model space for paper space
                for (; iView < cViews; iView++)
                {
                    OdGsView pView = pDevice.viewAt(iView);
                    pView.setViewportBorderVisibility(true);
                    pView.setViewportBorderProperties(palette[7], 1);
                }
            }
        }

        /// <summary>
        /// Can be called more than once. Nulling the field makes OnPaint fall back to base
        /// painting.
        /// </summary>
        public void DeleteContext()
        {
            if (_gsDevice == null)
                return;

            _gsDevice.Dispose();
            _gsDevice = null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_gsDevice != null)
            {
                // Use GDI+ to get the rect of the client area.
                Rectangle rct = Bounds;
                Point ptCtl = this.Location;
                // Bounds is in parent coordinates, and subtracting Location moves the rectangle to
                // the origin. For example, Bounds (10,20,300×200) becomes (0,0,300×200).
                rct.Offset(-ptCtl.X, -Location.Y);

                // OdGsDCRect takes left, right, bottom, top in that order.
                OdGsDCRect rect = new OdGsDCRect(rct.Left, rct.Right, rct.Bottom, rct.Top);
                _gsDevice.onSize(rect);
            }

            Invalidate();
        }

        /// <summary>
        /// Left empty so the background is never erased; the device paints the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Stop flickering when updating the controls' display.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_gsDevice != null)
            {
                _gsDevice.update();
            }
            else
            {
                // Runs only without a device, so Paint handlers are not raised while a device
                // draws.
                base.OnPaint(e);
            }
        }

        // Zoom in and out when the mouse wheel is moved.
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Zooms, then dollies toward the cursor, scaled by the pixel density measured after
            // the zoom. For example, on zoom in, a cursor 100 px right of centre at 10 px per unit
            // pans 100 × 0.5 / 10 = 5 units.
            if (_gsDevice != null)
            {
                OdGsView pView = _gsDevice.viewAt(0);

                OdGePoint3d point1 = new OdGePoint3d();
                OdGePoint2d point2 = new OdGePoint2d();
                pView.getNumPixelsInUnitSquare(point1, point2);

                // Only the sign of Delta counts, so each wheel event is one step whatever its
                // size.
                double dZoom = e.Delta > 0? ZoomFactor : (1 / ZoomFactor);
                pView.zoom(dZoom);

                OdGePoint3d point3 = new OdGePoint3d();
                OdGePoint2d point4 = new OdGePoint2d();
                pView.getNumPixelsInUnitSquare(point3, point4);

                double xPan = 0.0;
                double yPan = 0.0;
                if (e.Delta > 0)
                {
                    xPan = (e.Location.X - this.Width / 2.0) * 0.5 / point4.x;
                    // Y is negated because screen y grows downward while view y grows upward.
                    yPan = (-e.Location.Y + this.Height / 2.0) *0.5 / point4.y;
                }
                else
                {
                    xPan = (e.Location.X - this.Width / 2.0) * -0.33333 /point4.x;
                    yPan = (-e.Location.Y + this.Height / 2.0) * -0.33333 /point4.y;
                }
                pView.dolly(xPan, yPan, 0);
                PointToScreen(e.Location);
                PointToClient(e.Location);
                pView.position();
                Invalidate();
            }
            // Raises the MouseWheel event for other handlers.
            base.OnMouseWheel(e);
        }

        // Zooms the camera back to its default position.
        internal void FitView()
        {
            if (_gsDevice != null)
            {
                OdGsView pView = _gsDevice.viewAt(0);
                OdAbstractViewPE viewer = OdAbstractViewPE.cast(_gsDevice.viewAt(0));
                viewer.zoomExtents(_gsDevice.viewAt(0));

                Invalidate();
            }
        }

        /// <summary>
        /// The offset is the cursor's distance from the control centre, converted to drawing units
        /// with the pixel density measured after the zoom, so the point under the cursor stays put.
        /// </summary>
        internal void Zoom(double zoom)
        {
            if (_gsDevice != null)
            {
                OdGsView view = _gsDevice.viewAt(0);
                _gsDevice.viewAt(0).zoom(zoom);
                OdGePoint3d point1 = new OdGePoint3d();
                OdGePoint2d point2 = new OdGePoint2d();
                OdGePoint3d position = view.position();
                Math.Round(position.x);
                Math.Round(position.y);
                view.getNumPixelsInUnitSquare(point1, point2);
                double dollyX, dollyY;
                Point cursor = PointToClient(Cursor.Position);
                dollyX = (cursor.X - this.Width / 2.0) * (1 - zoom) / point2.x;
                dollyY = (cursor.Y - this.Height / 2.0) * (1 - zoom) / point2.y;
                view.position();
                view.dolly(-dollyX, dollyY, 0);
                Invalidate();
            }
        }

        public static OdDbObjectId active_viewport_id(OdDbDatabase database)
        {
            // In model space (TILEMODE on), the viewport table's active viewport is returned.
            // Otherwise, the active layout's viewport is returned.
            if (database.getTILEMODE())
            {
                OdDbViewportTable vt = (OdDbViewportTable)database.getViewportTableId().safeOpenObject(OpenMode.kForRead);
                OdDbObjectId us = vt.getActiveViewportId();
                return us;
            }
            else
            {
                // paper space
                using (OdDbBlockTableRecord ps = (OdDbBlockTableRecord)database.getActiveLayoutBTRId().openObject(OpenMode.kForRead))
                {
                    OdDbLayout layout = (OdDbLayout)ps.getLayoutId().openObject(OpenMode.kForRead);
                    return layout.activeViewportId();
                }
            }
        }

        /// <summary>
        /// Only the left button starts a drag. Recording the position here makes the first move a
        /// delta from the press point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _leftMouseButtonDown = true;
                _lastMousePosition = e.Location;
            }

            base.OnMouseDown(e);
        }

        protected void OnMouseMove(object sender, MouseEventArgs e)
        {
            // In Zoom mode a drag still tracks the position and repaints, but does not move the
            // view.
            if (_leftMouseButtonDown)
            {
                if (_gsDevice != null)
                {
                    // If the mouse is in pan mode, pan the view appropriately
                    if (_mouseMode == DrawingViewerControl.MouseToolMode.Pan)
                    {
                        OdGsView view = _gsDevice.viewAt(0);
                        OdGePoint3d point1 = new OdGePoint3d();
                        OdGePoint2d point2 = new OdGePoint2d();
                        view.getNumPixelsInUnitSquare(point1, point2);
                        double xValue, yValue;
                        // Converts pixels to drawing units. A 50 px drag at 10 px per unit is 5
                        // units. X is negated in dolly so the content follows the cursor.
                        xValue = ((e.Location.X - this._lastMousePosition.X) / point2.x);
                        yValue = ((e.Location.Y - this._lastMousePosition.Y) / point2.y);
                        view.dolly(-xValue, yValue, 0);
                    }
                }
                // Updated on every move, so each dolly uses only the step since the last event.
                _lastMousePosition = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            _leftMouseButtonDown = false;

            base.OnMouseUp(e);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // DWGView

            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DWGView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
