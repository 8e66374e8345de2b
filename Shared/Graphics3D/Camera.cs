// Stand-in for the product's 3D renderer camera (outside code not available here): orthographic/perspective camera orbiting a target.
namespace TALLENEX.Shared.Graphics3D
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using TALLENEX.Shared.Geometry;

    /// <summary>What the camera looks at: a target, the camera axes, the view height in world units and the field of view (degrees, 0 = orthographic).</summary>
    public struct CameraSetup
    {
        public Vector3 Target { get; set; }

        public Quaternion Rotation { get; set; }

        public double Scale { get; set; }

        public double Fov { get; set; }
    }

    /// <summary>
    /// The camera axes are the columns of <see cref="CameraSetup.Rotation"/>: right, up and back
    /// (back points from the target towards the eye). Screen positions count pixels with Y up from
    /// the bottom of the view.
    /// </summary>
    public class Camera
    {
        public enum ControlMode { Standard, Flythrough }

        public enum StandardView
        {
            Front, Back, Behind, Left, Right, Plan, Above, Below,
            Iso, Iso2, Iso3, Iso4,
            FrontTopLeftIso, FrontTopRightIso, FrontBottomLeftIso, FrontBottomRightIso,
            RearTopLeftIso, RearTopRightIso, RearBottomLeftIso, RearBottomRightIso
        }

        private const int DragRestartMilliseconds = 500;
        private Vector3 _target;
        private Vector3 _right = Vector3.XAxis;
        private Vector3 _up = Vector3.ZAxis;
        private Vector3 _back = -Vector3.YAxis;
        private double _scale = 1000;
        private double _fov;
        private Box _modelBox = new Box();
        private Ray _lastPickRay;
        private Point _dragPoint;
        private int _dragTicks;

        public Camera()
        {
            CameraPath = new CameraPath(this);
        }

        public ControlMode CameraMode { get; internal set; }

        public CameraPath CameraPath { get; private set; }

        public CameraSetup CameraSetup
        {
            get { return new CameraSetup { Target = _target, Rotation = Quaternion.AxesRotation(_right, _up, _back), Scale = _scale, Fov = _fov }; }
            set
            {
                _target = value.Target;
                SetRotation(value.Rotation);
                _scale = value.Scale;
                _fov = value.Fov;
            }
        }

        public Vector3 Target { get { return _target; } }

        public Vector3 Forward { get { return -_back; } }

        public Vector3 Up { get { return _up; } }

        public Vector3 Right { get { return _right; } }

        public double Scale { get { return _scale; } }

        public double FieldOfView { get { return _fov; } }

        public bool IsPerspective { get { return _fov > 0; } }

        public Vector3 EyePosition { get { return _target + _back * EyeDistance; } }

        internal int ViewportWidth { get; set; } = 1;

        internal int ViewportHeight { get; set; } = 1;

        private double EyeDistance
        {
            get
            {
                return IsPerspective ? _scale / 2 / Math.Tan(_fov * Math.PI / 360)
                                     : Math.Max(_scale, _modelBox.IsDefined ? _modelBox.Size.Length() : 0) * 2;
            }
        }

        private double PixelsPerUnit { get { return ViewportHeight / _scale; } }

        public void Initialize(int width, int height, Box box)
        {
            ViewportWidth = Math.Max(1, width);
            ViewportHeight = Math.Max(1, height);
            FitBox(box, false);
        }

        public void UpdateModelSize(Box box) { _modelBox = box; }

        /// <summary>Centres the target on the box and sets the scale so the whole box is in view.</summary>
        public void FitBox(Box box, bool animate)
        {
            if (box == null || !box.IsDefined)
            {
                return;
            }
            _modelBox = box;
            _target = box.Centre;
            double diameter = Math.Max(box.Size.Length(), 1e-6);
            double aspect = (double)ViewportWidth / ViewportHeight;
            _scale = diameter * Math.Max(1, 1 / aspect) * 1.05;
        }

        /// <summary>Turns the camera to a standard direction (world Z up) and fits the model box.</summary>
        internal void SetStandardView(StandardView view)
        {
            Vector3 eye;
            switch (view)
            {
                case StandardView.Front: eye = new Vector3(0, -1, 0); break;
                case StandardView.Back:
                case StandardView.Behind: eye = new Vector3(0, 1, 0); break;
                case StandardView.Left: eye = new Vector3(-1, 0, 0); break;
                case StandardView.Right: eye = new Vector3(1, 0, 0); break;
                case StandardView.Plan:
                case StandardView.Above: eye = new Vector3(0, 0, 1); break;
                case StandardView.Below: eye = new Vector3(0, 0, -1); break;
                case StandardView.Iso2:
                case StandardView.FrontTopLeftIso: eye = new Vector3(-1, -1, 1); break;
                case StandardView.Iso3:
                case StandardView.RearTopLeftIso: eye = new Vector3(-1, 1, 1); break;
                case StandardView.Iso4:
                case StandardView.RearTopRightIso: eye = new Vector3(1, 1, 1); break;
                case StandardView.FrontBottomLeftIso: eye = new Vector3(-1, -1, -1); break;
                case StandardView.FrontBottomRightIso: eye = new Vector3(1, -1, -1); break;
                case StandardView.RearBottomLeftIso: eye = new Vector3(-1, 1, -1); break;
                case StandardView.RearBottomRightIso: eye = new Vector3(1, 1, -1); break;
                default: eye = new Vector3(1, -1, 1); break;
            }
            _back = eye.GetNormalizedCopy();
            var hint = Math.Abs(_back.Z) > 0.99 ? Vector3.YAxis : Vector3.ZAxis;
            _right = (hint * _back).GetNormalizedCopy();
            _up = _back * _right;
            FitBox(_modelBox, false);
        }

        public void SetTarget(Vector3 target, bool animate) { _target = target; }

        public void SetScale(double scale) { _scale = scale; }

        public void SetScale(double scale, bool animate) { _scale = scale; }

        public void SetFieldOfView(double fov, bool animate) { _fov = fov; }

        public void SetRotation(Quaternion q, bool animate) { SetRotation(q); }

        public void SetRotation(Quaternion q)
        {
            double w = q.W, x = q.X, y = q.Y, z = q.Z;
            _right = new Vector3(1 - 2 * (y * y + z * z), 2 * (x * y + w * z), 2 * (x * z - w * y));
            _up = new Vector3(2 * (x * y - w * z), 1 - 2 * (x * x + z * z), 2 * (y * z + w * x));
            _back = new Vector3(2 * (x * z + w * y), 2 * (y * z - w * x), 1 - 2 * (x * x + y * y));
        }

        /// <summary>No animation in the stand-in: the camera moves there at once.</summary>
        public void AnimateCameraTo(Vector3 target, Quaternion rotation, double scale, double fov)
        {
            CameraSetup = new CameraSetup { Target = target, Rotation = rotation, Scale = scale, Fov = fov };
        }

        /// <summary>Screen position (pixels, Y up) of a world point; NaN when it is behind a perspective eye.</summary>
        public Vector2 MapPoint(Vector3 world)
        {
            var v = world - _target;
            double x = v % _right, y = v % _up, factor = PixelsPerUnit;
            if (IsPerspective)
            {
                double depth = EyeDistance - v % _back;
                if (depth <= 1e-9)
                {
                    return new Vector2(double.NaN, double.NaN);
                }
                factor *= EyeDistance / depth;
            }
            return new Vector2(ViewportWidth / 2.0 + x * factor, ViewportHeight / 2.0 + y * factor);
        }

        /// <summary>World offset from the target, in the target's view plane, of a screen position (Y up).</summary>
        public Vector3 MapPoint(Point screen)
        {
            return _right * ((screen.X - ViewportWidth / 2.0) / PixelsPerUnit) + _up * ((screen.Y - ViewportHeight / 2.0) / PixelsPerUnit);
        }

        /// <summary>The ray through a screen position (Y up); kept for <see cref="GetWorldPickPosition"/>.</summary>
        internal Ray GetPickRay(Vector2 screen)
        {
            var inPlane = _target + MapPoint(new Point((int)Math.Round(screen.X), (int)Math.Round(screen.Y)));
            _lastPickRay = IsPerspective
                ? new Ray(EyePosition, (inPlane - EyePosition).GetNormalizedCopy())
                : new Ray(inPlane + _back * EyeDistance, Forward);
            return _lastPickRay;
        }

        /// <summary>The world point at a distance along the last pick ray.</summary>
        public Vector3 GetWorldPickPosition(double depth)
        {
            return _lastPickRay == null ? _target : _lastPickRay.Origin + _lastPickRay.Direction * depth;
        }

        /// <summary>Orbits about the target while the mouse drags: across turns about world Z, up/down about the camera's right axis.</summary>
        public void Rotate(Point mouse, Rectangle client)
        {
            int dx, dy;
            if (!Drag(mouse, out dx, out dy))
            {
                return;
            }
            var turn = Matrix3.RotationAboutAxis(Vector3.ZAxis, -dx * Math.PI / Math.Max(1, client.Width))
                     * Matrix3.RotationAboutAxis(_right, -dy * Math.PI / Math.Max(1, client.Height));
            _right = (turn * _right).GetNormalizedCopy();
            _up = (turn * _up).GetNormalizedCopy();
            _back = (turn * _back).GetNormalizedCopy();
        }

        /// <summary>Moves the target so the model follows the mouse.</summary>
        public void Pan(Point mouse, Rectangle client)
        {
            int dx, dy;
            if (Drag(mouse, out dx, out dy))
            {
                _target = _target - _right * (dx / PixelsPerUnit) + _up * (dy / PixelsPerUnit);
            }
        }

        /// <summary>Dragging down zooms out, up zooms in; a full view height is a factor of e².</summary>
        public void Zoom(int mouseY, int clientHeight)
        {
            int dx, dy;
            if (Drag(new Point(0, mouseY), out dx, out dy))
            {
                _scale *= Math.Exp(2.0 * dy / Math.Max(1, clientHeight));
            }
        }

        /// <summary>Mouse movement since the last call; a pause starts a new drag.</summary>
        private bool Drag(Point mouse, out int dx, out int dy)
        {
            bool continuing = Environment.TickCount - _dragTicks < DragRestartMilliseconds;
            dx = mouse.X - _dragPoint.X;
            dy = mouse.Y - _dragPoint.Y;
            _dragPoint = mouse;
            _dragTicks = Environment.TickCount;
            return continuing;
        }
    }

    public class CameraKeyFrame
    {
        public CameraKeyFrame(CameraSetup setup)
        {
            Setup = setup;
        }

        public CameraSetup Setup { get; set; }
    }

    /// <summary>Key frames one second apart (at speed 1), played by the view's timer while <see cref="Enabled"/>.</summary>
    public class CameraPath
    {
        private readonly Camera _camera;

        internal CameraPath(Camera camera)
        {
            _camera = camera;
        }

        public List<CameraKeyFrame> CameraKeyFrames { get; } = new List<CameraKeyFrame>();

        public bool Loop { get; set; }

        public bool SimpleLinearInterpolationBetweenKeyframes { get; set; }

        public bool AutoDisableAtEnd { get; set; }

        public double AnimationSpeedModifier { get; set; } = 1;

        public TimeSpan Time { get; set; }

        public bool Enabled { get; set; }

        public TimeSpan ModifiedTotalTime
        {
            get { return TimeSpan.FromSeconds(Math.Max(0, CameraKeyFrames.Count - 1) / Math.Max(1e-6, AnimationSpeedModifier)); }
        }

        public void ClearKeyFrames() { CameraKeyFrames.Clear(); }

        /// <summary>Adds the camera's current setup as the next key frame.</summary>
        public void AddKeyFrame() { CameraKeyFrames.Add(new CameraKeyFrame(_camera.CameraSetup)); }

        /// <summary>Moves the path on by <paramref name="step"/> and puts the camera where the path is then.</summary>
        internal void Advance(TimeSpan step)
        {
            if (!Enabled || CameraKeyFrames.Count == 0)
            {
                return;
            }
            Time += step;
            var total = ModifiedTotalTime;
            if (Time >= total)
            {
                Time = Loop && total > TimeSpan.Zero ? TimeSpan.FromTicks(Time.Ticks % total.Ticks) : total;
                Enabled = Loop || !AutoDisableAtEnd;
            }
            _camera.CameraSetup = SetupAt(Time);
        }

        /// <summary>Linear blend of the two key frames around a time (rotation normalised after blending).</summary>
        internal CameraSetup SetupAt(TimeSpan time)
        {
            double f = time.TotalSeconds * AnimationSpeedModifier;
            int i = Math.Min((int)Math.Floor(f), CameraKeyFrames.Count - 1);
            if (i < 0 || i >= CameraKeyFrames.Count - 1)
            {
                return CameraKeyFrames[Math.Max(0, i)].Setup;
            }
            var a = CameraKeyFrames[i].Setup;
            var b = CameraKeyFrames[i + 1].Setup;
            double t = f - i;
            var qa = a.Rotation;
            var qb = b.Rotation;
            double sign = qa.W * qb.W + qa.X * qb.X + qa.Y * qb.Y + qa.Z * qb.Z < 0 ? -1 : 1;
            var q = new Quaternion(qa.W + (sign * qb.W - qa.W) * t, qa.X + (sign * qb.X - qa.X) * t, qa.Y + (sign * qb.Y - qa.Y) * t, qa.Z + (sign * qb.Z - qa.Z) * t);
            double n = Math.Sqrt(q.W * q.W + q.X * q.X + q.Y * q.Y + q.Z * q.Z);
            return new CameraSetup
            {
                Target = a.Target + (b.Target - a.Target) * t,
                Rotation = new Quaternion(q.W / n, q.X / n, q.Y / n, q.Z / n),
                Scale = a.Scale + (b.Scale - a.Scale) * t,
                Fov = a.Fov + (b.Fov - a.Fov) * t
            };
        }
    }
}
