// Stand-in for the Teigha graphics system (outside code not available here): a managed device and plan views that keep the state set on them; update() paints the background with GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Teigha.TD;

namespace Teigha.Core
{
    /// <summary>A graphics module: makes devices.</summary>
    public class OdGsModule : OdRxModule
    {
        public OdGsDevice createDevice()
        {
            return new OdGsDevice();
        }
    }

    /// <summary>A device rectangle in pixels, given as left, right, bottom, top.</summary>
    public class OdGsDCRect
    {
        internal readonly int Bottom, Top;

        public OdGsDCRect(int left, int right, int bottom, int top)
        {
            Bottom = bottom;
            Top = top;
        }
    }

    /// <summary>
    /// Output device bound to a window through its "WindowHWND" property. It starts with one
    /// view; <see cref="TD_Db.setupActiveLayoutViews"/> replaces the views by those of a database.
    /// </summary>
    public class OdGsDevice : OdRxObject
    {
        private readonly OdRxDictionary _properties = new OdRxDictionary();
        private readonly List<OdGsView> _views = new List<OdGsView>();
        private OdGsDCRect _size;
        private uint _background;
        private uint[] _palette = new uint[0];

        internal OdGsDevice()
        {
            _properties.putAt("WindowHWND", new OdRxVariantValue(0));
            _views.Add(new OdGsView(this));
        }

        public OdRxDictionary properties()
        {
            return _properties;
        }

        public void setUserGiContext(OdGiContextForDbDatabase context)
        {
        }

        public int numViews()
        {
            return _views.Count;
        }

        public OdGsView viewAt(int index)
        {
            return _views[index];
        }

        internal void ResetViews()
        {
            _views.Clear();
            _views.Add(new OdGsView(this));
        }

        /// <summary>Background as 0x00BBGGRR.</summary>
        public void setBackgroundColor(uint colour)
        {
            _background = colour;
        }

        /// <summary>Keeps the first <paramref name="count"/> entries (0x00BBGGRR each).</summary>
        public void setLogicalPalette(uint[] palette, int count)
        {
            _palette = new uint[count];
            Array.Copy(palette, _palette, count);
        }

        public void onSize(OdGsDCRect rect)
        {
            _size = rect;
        }

        /// <summary>The output window, or null while the device is not bound to one.</summary>
        private Control Window
        {
            get { return Control.FromHandle(new IntPtr(_properties.getAt("WindowHWND").Value)); }
        }

        /// <summary>Device height in pixels: the last onSize, else the window's client height.</summary>
        internal int Height
        {
            get
            {
                if (_size != null)
                    return Math.Abs(_size.Bottom - _size.Top);
                Control window = Window;
                return window == null ? 0 : window.ClientSize.Height;
            }
        }

        /// <summary>Paints the window: the background colour (a drawing's entities are not read here).</summary>
        public void update()
        {
            Control window = Window;
            if (window == null || !window.IsHandleCreated)
                return;
            using (Graphics graphics = window.CreateGraphics())
            {
                graphics.Clear(Color.FromArgb((int)(_background & 0xFF), (int)((_background >> 8) & 0xFF), (int)((_background >> 16) & 0xFF)));
            }
        }

        public override void Dispose()
        {
            _views.Clear();
            _properties.putAt("WindowHWND", new OdRxVariantValue(0));
        }
    }

    /// <summary>
    /// A plan view: a target point in the middle of the device and the height of drawing shown
    /// (square pixels). Drawing units map to pixels by device height / field height.
    /// </summary>
    public class OdGsView : OdRxObject
    {
        private readonly OdGsDevice _device;
        private double _targetX;
        private double _targetY;
        private double _fieldHeight;

        internal OdGsView(OdGsDevice device)
        {
            _device = device;
            FitExtents();
        }

        /// <summary>
        /// Fits the view to its extents. Entities are not read here, so the extents are empty and
        /// the view goes back to its default: target at the origin, one unit a pixel.
        /// </summary>
        internal void FitExtents()
        {
            _targetX = 0;
            _targetY = 0;
            _fieldHeight = Math.Max(_device.Height, 1);
        }

        /// <summary>Factor above 1 shows the drawing larger.</summary>
        public void zoom(double factor)
        {
            _fieldHeight /= factor;
        }

        /// <summary>Moves the camera and target by a vector in view coordinates (x right, y up).</summary>
        public void dolly(double x, double y, double z)
        {
            _targetX += x;
            _targetY += y;
        }

        /// <summary>Camera position: above the target, looking down.</summary>
        public OdGePoint3d position()
        {
            return new OdGePoint3d { x = _targetX, y = _targetY, z = 1 };
        }

        /// <summary>Writes into <paramref name="pixelDensity"/> the pixels per drawing unit at the point (the same everywhere in a parallel view).</summary>
        public void getNumPixelsInUnitSquare(OdGePoint3d point, OdGePoint2d pixelDensity)
        {
            pixelDensity.x = pixelDensity.y = _device.Height / _fieldHeight;
        }

        public void setViewportBorderVisibility(bool visible)
        {
        }

        public void setViewportBorderProperties(uint colour, int lineweight)
        {
        }
    }
}
