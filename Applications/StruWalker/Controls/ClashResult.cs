using System;
using System.Globalization;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    /// <summary>
    /// One clash found by a <see cref="ClashJob"/>: the two entities, where they meet, and the review
    /// state the user gives it. The *Text properties are the grid's display columns.
    /// </summary>
    [Serializable]
    public class ClashResult
    {
        public enum ResultStatus
        {
            New,
            ApprovedConflict,
            Conflict,
            Undefined,
            FalsePositive,
            Error
        }

        public enum ResultType
        {
            /// <summary>The solids intersect.</summary>
            Clash,
            /// <summary>The solids are apart but closer than the job's minimum distance.</summary>
            MinimumDistance,
            LineCentreLine,
            PointPoint
        }

        public ClashResult(ClashJob parentJob, int reference, Entity objectA, Entity objectB, ResultType type, Vector3 location)
        {
            Identifier = Guid.NewGuid().ToString();
            ParentJob = parentJob;
            Reference = reference;
            ObjectA = objectA;
            ObjectB = objectB;
            Type = type;
            Location = location;
            Status = ResultStatus.New;
            Visible = true;
        }

        public string Identifier { get; private set; }

        public int Reference { get; private set; }

        public string ReferenceText
        {
            get { return (ParentJob != null ? ParentJob.Name + " " : string.Empty) + Reference.ToString(CultureInfo.InvariantCulture); }
        }

        public Entity ObjectA { get; private set; }

        public Entity ObjectB { get; private set; }

        public string ObjectAText
        {
            get { return ObjectA == null ? string.Empty : ClashBusinessLogic.FindEntityLabelText(ObjectA); }
        }

        public string ObjectBText
        {
            get { return ObjectB == null ? string.Empty : ClashBusinessLogic.FindEntityLabelText(ObjectB); }
        }

        public ResultStatus Status { get; set; }

        /// <summary>The status as shown in the grid; setting it takes the status whose text matches.</summary>
        public string StatusText
        {
            get { return ClashBusinessLogic.FindResultStatusText(Status); }
            set
            {
                foreach (ResultStatus status in Enum.GetValues(typeof(ResultStatus)))
                {
                    if (ClashBusinessLogic.FindResultStatusText(status) == value)
                    {
                        Status = status;
                    }
                }
            }
        }

        public ResultType Type { get; private set; }

        public string TypeText
        {
            get { return SystemStringHandler.GetLocalisedEnumValue(Type); }
        }

        public string Notes { get; set; }

        public string AssignedTo { get; set; }

        public ClashJob ParentJob { get; private set; }

        public string ParentJobText
        {
            get { return ParentJob == null ? string.Empty : ParentJob.Name; }
        }

        public bool Visible { get; set; }

        public string VisibleText
        {
            get { return Visible ? StruCadSystemStrings.YesCaption : StruCadSystemStrings.NoCaption; }
            set { Visible = value == StruCadSystemStrings.YesCaption; }
        }

        public string ViewpointIdentifier { get; set; }

        public string ViewpointText
        {
            get { return string.IsNullOrEmpty(ViewpointIdentifier) ? string.Empty : StruCadSystemStrings.YesCaption; }
        }

        /// <summary>The clash point in world space.</summary>
        public Vector3 Location { get; private set; }

        /// <summary>
        /// The square around this clash's location on screen, in the client coordinates of the
        /// view's form (the camera maps with Y up).
        /// </summary>
        public System.Drawing.Rectangle GetClashResultRectangle(TALLENEX.Shared.Graphics3D.View3DControl view)
        {
            const int halfSize = 8;
            Vector2 centre = view.Camera.MapPoint(Location);
            var point = new System.Drawing.Point((int)Math.Round(centre.X), view.ClientSize.Height - (int)Math.Round(centre.Y));
            var form = view.FindForm();
            if (form != null)
                point = form.PointToClient(view.PointToScreen(point));
            return new System.Drawing.Rectangle(point.X - halfSize, point.Y - halfSize, 2 * halfSize, 2 * halfSize);
        }

        public string LocationText
        {
            get { return string.Format(CultureInfo.InvariantCulture, "{0:0.#}, {1:0.#}, {2:0.#}", Location.X, Location.Y, Location.Z); }
        }

        public bool Selected { get; set; }
    }
}
