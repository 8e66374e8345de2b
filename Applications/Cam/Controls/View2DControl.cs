/*
 * A Windows Forms control that maps drawing coordinates to client pixels through a scale and an
 * offset, and lets the user pan and zoom that mapping. Mouse input goes to the active UserTool
 * first. When Shift is held and the tool allows view changes, a drag pans or zooms the view, and
 * Shift also makes the wheel zoom about the control centre. Switching tools deactivates the old
 * tool, activates the new one, repaints and raises UserToolChanged. The mouse handlers use
 * mActiveUserTool without a null check, so a tool must be set before input arrives.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam.Controls {
  public class View2DControl : UserControl {

    public enum PickType {
                           Cross,

                           Window,

                           Point
                         }


    public enum SelectionModifier {
                                   Replace,

                                   Add,

                                   Toggle
                                 }


    /// <summary>
    /// Zoom ignores any step that would leave this range, while CalculateViewScale clamps into it.
    /// </summary>
    private const float MinViewScale = 0.01f, MaxViewScale = 100f;

    private float mViewScale = 1f;

    /// <summary>
    /// The drawing coordinate shown at the control's top-left corner.
    /// </summary>
    private PointF mViewOffset = PointF.Empty;

    /// <summary>
    /// Holds the previous mouse position so that drag deltas can be measured.
    /// </summary>
    private Point mLastMouseLocation = new Point();

    /// <summary>
    /// Only one previous tool is kept, for RestorePreviousTool.
    /// </summary>
    protected UserTool mActiveUserTool = null, mPrevUserTool = null;

    private System.ComponentModel.IContainer components = null;


    public View2DControl() {
      InitializeComponent();
    }


    /// <summary>
    /// Each call builds a new matrix that subtracts the offset and then multiplies by the scale.
    /// For example, with scale 2 and offset (10,5), drawing point (15,10) maps to client (10,10).
    /// </summary>
    public Matrix ViewTransform
    {
      get {
        Matrix transform = new Matrix();
        transform.Scale(mViewScale, mViewScale);
        transform.Translate(-mViewOffset.X, -mViewOffset.Y);
        return transform;
      }
    }


    public float ViewScale { get { return mViewScale; } set { mViewScale = value; } }

    public PointF ViewOffset { get { return mViewOffset; } set { mViewOffset = value; } }


    public Point Centre { get { return new Point(Width / 2, Height / 2); } }


    /// <summary>
    /// GetKeyState sets the high bit while the key is down, which makes the returned value
    /// negative.
    /// </summary>
    public static bool ShiftDown
    {
      get {
        return User32_DLL.GetKeyState(User32_DLL.VK_SHIFT) < 0;
      }
    }


    public event EventHandler<UserToolChangedEventArgs> UserToolChanged;


    public void Pick(Rectangle rect, PickType pickType, SelectionModifier selectionModifier) {
      OnPick(rect, pickType, selectionModifier);
    }


    /// <summary>
    /// The base does nothing, so picking has an effect only in an overriding class.
    /// </summary>
    protected virtual void OnPick(Rectangle rect, PickType pickType, SelectionModifier selectionModifier) {
    }


    public virtual Point DrawingPointToClient(PointF point) {
      PointF[] points = new PointF[1] {
                                        point
                                      };

      Matrix transform = ViewTransform;
      transform.TransformPoints(points);
      // Rounds to the nearest pixel.
      return new Point((int)Math.Round(points[0].X), (int)Math.Round(points[0].Y));
    }


    public virtual PointF PointToDrawing(Point point) {
      PointF[] points = new PointF[1] {
                                        point
                                      };

      Matrix transform = ViewTransform;
      // The inverse maps client pixels back to drawing units.
      transform.Invert();
      transform.TransformPoints(points);
      return points[0];
    }


    /// <summary>
    /// Transforms the array in place.
    /// </summary>
    public virtual void PointsToDrawing(PointF[] points) {
      Matrix transform = ViewTransform;
      transform.Invert();
      transform.TransformPoints(points);
    }


    /// <summary>
    /// First fits the bounds into the client area less a 4-pixel pad. The loop then recomputes the
    /// scale for a box whose width is sqrt(2) times its height, shrinking the height by 2 until
    /// that box fits. For example, Width 404 and Height 204 give h 200 and w 282.8, so bounds of
    /// 1000x500 get a scale of 0.2828.
    /// </summary>
    protected void CalculateViewScale(RectangleF bounds) {
      // pad control view because of how the two scale values are calculated (only one should be
      // valid as we need to fit in whole bounds x/y) and floating point errors mean that one
      // will be _slightly_ invalid (e.g. bounds.Width may only be 999.9f when fitting a rectangle
      // 1000x1000)
      float w = Width - 4, h = Height - 4;

      // choose smaller ratio
      if (w / h < bounds.Width / bounds.Height) {
        ViewScale = w / bounds.Width;
      } else {
        ViewScale = h / bounds.Height;
      }

      // If the padded height is not positive, the loop is skipped and the first scale stands.
      while (h > 0) {
        w = h * (float)Math.Sqrt(2);

        if (w > Width - 4) {
          h -= 2;
          continue;
        }

        if (w / h < bounds.Width / bounds.Height) {
          mViewScale = w / bounds.Width;
        } else {
          mViewScale = h / bounds.Height;
        }

        break;
      }

      mViewScale = MathHelper.Clamp(mViewScale, MinViewScale, MaxViewScale);
    }


    protected void FitView(RectangleF bounds) {
      CalculateViewScale(bounds);

      // move to centre of drawing bounds
      mViewOffset = bounds.GetCentre();

      // move view offset so that it is at topleft of control
      mViewOffset.X -= Width / mViewScale / 2;
      // Subtracts half the client size in drawing units, which places the bounds centre at the
      // control centre.
      mViewOffset.Y -= Height / mViewScale / 2;

      Invalidate();
    }


    /// <summary>
    /// The two client corners can be in any order. They are converted to drawing units and the
    /// fitted rectangle is built from them.
    /// </summary>
    public void WindowIn(Point p1, Point p2) {
      PointF[] points = new PointF[2] {
                                        p1, p2
                                      };

      Matrix matrix = ViewTransform;
      matrix.Invert();
      matrix.TransformPoints(points);

      RectangleF bounds = new RectangleF(points[0], new SizeF());
      bounds = bounds.Expand(points[1]);

      FitView(bounds);
    }


    /// <summary>
    /// Pixel deltas divided by the scale give drawing units. Subtracting them makes the content
    /// follow the cursor.
    /// </summary>
    public void Pan(Point mouseMove) {
      mViewOffset.X -= (mouseMove.X / mViewScale);
      mViewOffset.Y -= (mouseMove.Y / mViewScale);
      Invalidate();
    }


    public void Zoom(float ratio, Point location) {
      // Limiting the ratio to ±0.95 keeps the factor between 0.05 and 1.95, so the scale never
      // reaches zero or turns negative.
      if (ratio > 0.95f) {
        ratio = 0.95f;
      } else if (ratio < -0.95f) {
        ratio = -0.95f;
      }

      float newViewScale = (1 + ratio) * mViewScale;

      if (MinViewScale < newViewScale && newViewScale < MaxViewScale) {
        // get point in control space
        Point locRelCentre = new Point(location.X, location.Y);

        // apply new scale to allow us to set new offset
        mViewScale = newViewScale;

        // apply new offset to maintain scale centred on original
        // point
        mViewOffset.X += locRelCentre.X * ratio / mViewScale;
        // Keeps the drawing point under the location fixed. For example, with scale 1, ratio 0.5
        // and X 100, the scale becomes 1.5 and the offset grows by 33.3, so offset + 100 still
        // lies under the cursor.
        mViewOffset.Y += locRelCentre.Y * ratio / mViewScale;

        Invalidate();
      }
    }


    /// <summary>
    /// Returns false and changes nothing when there is no previous tool. Clearing it afterwards
    /// means only one step back is possible.
    /// </summary>
    public bool RestorePreviousTool() {
      UserTool prev = mActiveUserTool;

      if (mPrevUserTool != null) {
        mActiveUserTool = mPrevUserTool;
        mPrevUserTool = null;
        OnUserToolChanged(prev, mActiveUserTool);
        return true;
      }

      return false;
    }


    /// <summary>
    /// Deactivation runs before activation, and listeners are notified only after the repaint has
    /// been requested.
    /// </summary>
    protected virtual void OnUserToolChanged(UserTool prevUserTool, UserTool newUserTool) {
      if (prevUserTool != null) {
        prevUserTool.OnToolDeactivate();
      }

      if (newUserTool != null) {
        newUserTool.OnToolActivate();
      }

      Invalidate();

      if (UserToolChanged != null) {
        UserToolChanged(this, new UserToolChangedEventArgs(prevUserTool, newUserTool));
      }
    }


    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);

      // A Shift-click is reserved for view changes, but the matching mouse-up still reaches the
      // tool.
      if (!ShiftDown) {
        mActiveUserTool.OnMouseDown(e);
      }
    }


    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      mActiveUserTool.OnMouseUp(e);
    }


    protected override void OnMouseWheel(MouseEventArgs e) {
      base.OnMouseWheel(e);

      if (mActiveUserTool.AllowViewChange()) {
        // For example, a delta of 120 on a 400-pixel-high control gives 0.3, which multiplies the
        // scale by 1.3.
        float viewScale = (float)e.Delta / Height;

        Point zeroPoint;

        if (ShiftDown) {
          zeroPoint = Centre;
        } else {
          zeroPoint = e.Location;
        }

        Zoom(viewScale, zeroPoint);
      }
    }


    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      mActiveUserTool.OnMouseMove(e);

      // The tool always sees the move, even when the move also pans or zooms.
      if (mActiveUserTool.AllowViewChange() && ShiftDown) {
        if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle ||
              e.Button == MouseButtons.Right) {
          Point mouseMove = e.Location;
          mouseMove = new Point(mouseMove.X - mLastMouseLocation.X, e.Location.Y - mLastMouseLocation.Y);

          if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
            //% Pan around view

            Pan(mouseMove);
          } else {
            //% Zoom around camera focus point

            Zoom((float)mouseMove.Y / Height, Centre);
          }
        }
      }

      // Updated on every move, so a drag that starts with Shift measures from the last position
      // rather than a stale one.
      mLastMouseLocation = e.Location;
    }


    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Double buffering avoids flicker on the frequent repaints that panning and zooming cause.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources =
        new System.ComponentModel.ComponentResourceManager(typeof(View2DControl));
      SuspendLayout();
      // 
      // View2DControl
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      DoubleBuffered = true;
      Name = "View2DControl";
      ResumeLayout(false);
    }

    #endregion
  }
}
