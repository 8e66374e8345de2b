using Teigha.TD;
using Teigha.TG;
using Teigha.Core;
using TALLENEX.Shared.Controls.BaseControls;
using Infragistics.Win.UltraWinToolbars;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using TALLENEX.Applications.DrawingViewer;

namespace TALLENEX.Applications.DrawingViewer.Controls
{
    /// <summary>
    /// Shows one DrawingView at a time. _viewers holds the views created since the last
    /// DeleteViews.
    /// </summary>
    public class DrawingViewerControl : BaseControl
    {
        public enum ZoomType
        {
            ZoomIn = 1,
            ZoomOut = -1,
            ZoomExtents = 0
        }

        public enum MouseToolMode
        {
            Pan,
            Zoom,
        }

        #region Private Variables

        private MouseToolMode _mouseMode;

        private DrawingView _viewer;
        /// <summary>
        /// White by default. CreateViews copies this value onto each new view, replacing the view's
        /// settings-based default.
        /// </summary>
        private Color _backgroundColor = Color.White;
        private OdDbDatabase _tdDatabase;
        private OdDgDatabase _tgDatabase;
        private PrinterSettings _printerSettings;
        private bool _printColor = Properties.Settings.Default.PrintColour;
        private bool _showColors = Properties.Settings.Default.ShowColours;

        List<DrawingView> _viewers = new List<DrawingView>();

        #endregion Private Variables

        #region Constructors

        public DrawingViewerControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the BackColor value.  Used to set the default BackColor of the 
        /// drawing viewer, and to change the color for all viewers should there be more than one. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color BackgroundColor
        {
            set 
            {
                _backgroundColor = value;
                // Before any drawing is loaded, the value is only stored, and CreateViews applies
                // it later.
                if (_viewer != null)
                {
                    _viewer.BackgroundColour = _backgroundColor;
                    foreach (DrawingView dv in _viewers)
                    {
                        dv.BackgroundColour = _backgroundColor;
                    }
                }
            }
            
            get { return _backgroundColor; }
        }

        /// <summary>
        /// Shows whether the control is intended to perform pan operations, or zoom operations.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public MouseToolMode MouseMode
        {
            set 
            {
                _mouseMode = value;
                if (_viewer != null)
                {
                    // Only the current viewer gets the mode. Views created later take the stored
                    // mode in CreateViews.
                    _viewer.MouseMode = _mouseMode;
                }
            }

            get { return _mouseMode; }
        }

        /// <summary>
        /// Sets or gets whether colour should be printed or not. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PrintColor
        {
            set { _printColor = value; }
            get { return _printColor; }
        }

        /// <summary>
        /// Sets or gets whether colour should be shown or not on screen.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowColors
        {
            set 
            { 
                _showColors = value;
                // With no viewer, the value is only stored.
                if (_viewer != null)
                {
                    _viewer.ShowColours = _showColors;
                    foreach (DrawingView dv in _viewers)
                    {
                        dv.ShowColours = _showColors;
                    }
                }
            }
            get { return _showColors; }
        }

        #endregion
        #region Public Methods
        public void LoadDrawing(string fileName)
        {
            DeleteViews();
 
            // The comparison ignores case, so ".DWG" is treated as DWG.
            string strExtension = Path.GetExtension(fileName);
            CreateViews(string.Equals(strExtension, ".dwg", System.StringComparison.OrdinalIgnoreCase), fileName);
        }
        
        private void CreateViews(bool DWG, string fName)
        {
            _viewer = new DrawingView();
            // The setter already rebuilds the device with the view's default _isDWG of false, and
            // the next call rebuilds it with the real flag.
            _viewer.BackgroundColour = _backgroundColor;
            // A new view has no database, so ResetDevice stops after applying the palette.
            _viewer.ResetDevice(DWG);
            _viewer.MouseMode = _mouseMode;
            _viewers.Add(_viewer);

            // DeleteViews emptied the list, so First() is the view just added.
            _viewer = _viewers.First();
            _viewer.Dock = DockStyle.Fill;
            // To get colour tabbing, the _viewer.Margin has to be 1 rather than 0,
            // otherwise the colour will be cut off from the control.
            _viewer.Margin = new Padding(1);
            Controls.Add(_viewer);
            _viewer.Focus();
            _viewer.FitView();
        }
        
        /// <summary>
        /// Devices are released before the views leave the list. Controls.Clear removes the views
        /// from the control without disposing them.
        /// </summary>
        private void DeleteViews()
        {
            foreach (DrawingView dv in _viewers)
            {
                dv.DeleteContext();
            }
            _viewers.Clear();
            Controls.Clear();
        }

        // Zoom the camera by the ZoomType passed to the method.
        public void Zoom(ZoomType zoomType)
        {
            // Does nothing until a drawing has been loaded.
            if (_viewer != null)
            {
                switch (zoomType)
                {
                    case ZoomType.ZoomExtents:
                        _viewer.FitView();
                        break;
                    case ZoomType.ZoomIn:
                        _viewer.Zoom(DrawingView.ZoomFactor);
                        break;
                    case ZoomType.ZoomOut:
                        _viewer.Zoom(1.0 / DrawingView.ZoomFactor);
                        break;
                }
            }
        }
 
        public void Print(string fileName)
        {
        }

        public void QuickPrint(string fileName)
        {
        }

        #endregion
        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
