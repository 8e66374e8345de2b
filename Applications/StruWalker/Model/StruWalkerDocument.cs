using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// What StruWalker shows and saves: the models and what the user adds to them (viewpoints,
    /// mark-ups, clash jobs, clip planes, lights, logo).
    /// </summary>
    /// <remarks>
    /// The native file (.bswx, and the older .bsw read the same way) is the text "BSWX", the file
    /// format as an int, then the document and the additional data, each written by a
    /// BinaryFormatter. Clip planes, lights and the logo belong to the renderer and are not
    /// written; a document read from a file starts with the default clip planes and no lights.
    /// </remarks>
    [Serializable]
    public partial class StruWalkerDocument
    {
        public enum FileFormat
        {
            CurrentBinary = 1
        }

        private const string FileSignature = "BSWX";

        private readonly List<StruWalkerModel> mModels = new List<StruWalkerModel>();
        private readonly List<ViewPoint> mViewPoints = new List<ViewPoint>();
        private readonly List<MarkUp> mMarkUps = new List<MarkUp>();
        private readonly List<ClashJob> mClashJobs = new List<ClashJob>();
        private readonly List<ClashSelection> mClashSelectionSets = new List<ClashSelection>();
        private List<string> mInvalidDuplicateAttributeNames = new List<string>();

        [NonSerialized]
        private List<ClipPlane> mClipPlanes;
        [NonSerialized]
        private List<Light> mLights;
        [NonSerialized]
        private Texture mLogo;
        [NonSerialized]
        private string mDocumentPath;

        public StruWalkerDocument()
        {
            InitialiseRendererState();
        }

        public List<StruWalkerModel> Models
        {
            get { return mModels; }
        }

        public List<ViewPoint> ViewPoints
        {
            get { return mViewPoints; }
        }

        public List<MarkUp> MarkUps
        {
            get { return mMarkUps; }
        }

        public List<ClashJob> ClashJobs
        {
            get { return mClashJobs; }
        }

        public List<ClashSelection> ClashSelectionSets
        {
            get { return mClashSelectionSets; }
        }

        /// <summary>Six planes, in the order +X, -X, +Y, -Y, +Z, -Z (see <see cref="SetupDefaultClipPlanes"/>).</summary>
        public List<ClipPlane> ClipPlanes
        {
            get { return mClipPlanes; }
        }

        /// <summary>A copy of the clip planes with their enabled states, index for index.</summary>
        public List<ClipPlane> EnabledClipPlanes
        {
            get { return mClipPlanes.Select(plane => new ClipPlane { Enabled = plane.Enabled, Origin = plane.Origin, Normal = plane.Normal }).ToList(); }
        }

        public List<Light> Lights
        {
            get { return mLights; }
        }

        public Texture Logo
        {
            get { return mLogo; }
            set { mLogo = value; }
        }

        /// <summary>The file the document was last read from or written to.</summary>
        public string DocumentPath
        {
            get { return mDocumentPath; }
        }

        public string LastLoadedGridLayout { get; set; }

        public List<string> InvalidDuplicateAttributeNames
        {
            get { return mInvalidDuplicateAttributeNames; }
            set { mInvalidDuplicateAttributeNames = value; }
        }

        public Box SectioningBox { get; set; }

        public bool SectioningInverted { get; set; }

        /// <summary>The box round every entity of every model, in document space.</summary>
        public Box BoundingBox
        {
            get
            {
                var box = new Box();
                foreach (Entity entity in AllEntities)
                {
                    Box entityBox = entity.WorldBoundingBox;
                    if (entityBox.IsDefined)
                    {
                        box.Expand(entityBox);
                    }
                }
                return box;
            }
        }

        public List<Entity> HiddenEntities
        {
            get { return AllEntities.Where(entity => entity.Hidden).ToList(); }
        }

        public IEnumerable<Entity> SelectedEntities
        {
            get { return AllEntities.Where(entity => entity.Selected).ToList(); }
        }

        private IEnumerable<Entity> AllEntities
        {
            get { return mModels.SelectMany(model => model.Entities); }
        }

        public void AddModel(StruWalkerModel model)
        {
            model.ParentDocument = this;
            mModels.Add(model);
        }

        public void DeselectAllEntities()
        {
            foreach (Entity entity in AllEntities)
            {
                entity.Selected = false;
            }
        }

        /// <summary>The attribute definitions of all models, one per attribute.</summary>
        public IEnumerable<AttributeDefinition> GetAllUniqueAttributes()
        {
            return mModels.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer());
        }

        /// <summary>
        /// Replaces the clip planes by six disabled planes on the faces of the document's box:
        /// each cuts away the side its normal points to, so none cuts anything until moved in.
        /// </summary>
        public void SetupDefaultClipPlanes()
        {
            Box box = BoundingBox;
            Vector3 min = box.IsDefined ? box.MinPoint : Vector3.Zero;
            Vector3 max = box.IsDefined ? box.MaxPoint : Vector3.Zero;
            mClipPlanes = new List<ClipPlane>
            {
                new ClipPlane { Origin = max, Normal = Vector3.XAxis },
                new ClipPlane { Origin = min, Normal = -Vector3.XAxis },
                new ClipPlane { Origin = max, Normal = Vector3.YAxis },
                new ClipPlane { Origin = min, Normal = -Vector3.YAxis },
                new ClipPlane { Origin = max, Normal = Vector3.ZAxis },
                new ClipPlane { Origin = min, Normal = -Vector3.ZAxis }
            };
        }

        /// <summary>
        /// Colours every entity holding a numeric value of the attribute along a blue (minimum)
        /// to red (maximum) scale and puts the others back to their initial colour. Returns the
        /// minimum and maximum; throws when a value is not numeric or no entity has one.
        /// </summary>
        public Pair<double, double> SetGradientColorFromAttribute(AttributeDefinition attribute)
        {
            var values = new Dictionary<Entity, double>();
            foreach (Entity entity in AllEntities)
            {
                object value;
                if (entity.GetAttributeRecursive(attribute, out value) && value != null && value != DBNull.Value)
                {
                    values[entity] = ToDouble(value);
                }
            }
            if (values.Count == 0)
            {
                throw new InvalidOperationException("No entity has a value for " + attribute.Name + ".");
            }
            double min = values.Values.Min();
            double max = values.Values.Max();
            foreach (Entity entity in AllEntities)
            {
                double value;
                if (values.TryGetValue(entity, out value))
                {
                    double fraction = max > min ? (value - min) / (max - min) : 0.0;
                    entity.DisplayColor = FromHue(240.0 * (1.0 - fraction));
                }
                else
                {
                    entity.DisplayColor = entity.InitialColor;
                }
            }
            return new Pair<double, double>(min, max);
        }

        /// <summary>
        /// Gives each distinct value of the attribute among the entities a colour of its own and
        /// colours the entities by it; entities without a value get their initial colour. Returns
        /// the values, in order, with their colours.
        /// </summary>
        public List<Pair<object, Color>> SetKeyedColorFromAttribute(AttributeDefinition attribute, IEnumerable<Entity> entities)
        {
            var entityValues = new List<KeyValuePair<Entity, object>>();
            foreach (Entity entity in entities)
            {
                object value;
                if (entity.GetAttributeRecursive(attribute, out value) && value != null && value != DBNull.Value)
                {
                    entityValues.Add(new KeyValuePair<Entity, object>(entity, value));
                }
                else
                {
                    entity.DisplayColor = entity.InitialColor;
                }
            }

            List<object> keys = entityValues.Select(pair => pair.Value).Distinct().ToList();
            try
            {
                keys.Sort();
            }
            catch (InvalidOperationException)
            {
                keys = keys.OrderBy(key => key.ToString(), StringComparer.CurrentCulture).ToList();
            }

            var colours = new Dictionary<object, Color>();
            for (int i = 0; i < keys.Count; i++)
            {
                colours[keys[i]] = FromHue((i * 137.508) % 360.0);
            }
            foreach (KeyValuePair<Entity, object> pair in entityValues)
            {
                pair.Key.DisplayColor = colours[pair.Value];
            }
            return keys.Select(key => new Pair<object, Color>(key, colours[key])).ToList();
        }

        /// <summary>Writes the document to a native file.</summary>
        public void SerializeToFile(string fileName, FileFormat format, AdditionalSerialisedData additionalData)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                stream.Write(Encoding.ASCII.GetBytes(FileSignature), 0, FileSignature.Length);
                stream.Write(BitConverter.GetBytes((int)format), 0, sizeof(int));
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                formatter.Serialize(stream, additionalData ?? new AdditionalSerialisedData());
            }
            mDocumentPath = fileName;
        }

        /// <summary>
        /// Reads a native file. A file that is not a StruWalker document throws
        /// <see cref="InvalidDataException"/>.
        /// </summary>
        public static StruWalkerDocument DeserializeFromFile(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var header = new byte[FileSignature.Length + sizeof(int)];
                int read = stream.Read(header, 0, header.Length);
                if (read != header.Length || Encoding.ASCII.GetString(header, 0, FileSignature.Length) != FileSignature)
                {
                    throw new InvalidDataException(fileName + " is not a StruWalker document.");
                }
                int format = BitConverter.ToInt32(header, FileSignature.Length);
                if (format != (int)FileFormat.CurrentBinary)
                {
                    throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture, "{0} has an unknown file format ({1}).", fileName, format));
                }

                var formatter = new BinaryFormatter();
                var document = (StruWalkerDocument)formatter.Deserialize(stream);
                formatter.Deserialize(stream);
                document.mDocumentPath = fileName;
                document.InitialiseRendererState();
                return document;
            }
        }

        private void InitialiseRendererState()
        {
            mLights = new List<Light>();
            SetupDefaultClipPlanes();
        }

        private static double ToDouble(object value)
        {
            if (value is Length)
            {
                return ((Length)value).Millimeters;
            }
            if (value is Area)
            {
                return ((Area)value).MillimetersSquared;
            }
            if (value is Volume)
            {
                return ((Volume)value).MillimetersCubed;
            }
            if (value is Mass)
            {
                return ((Mass)value).Kilograms;
            }
            if (value is string || value is bool || value is DateTime)
            {
                throw new InvalidCastException("Values of type " + value.GetType().Name + " have no gradient.");
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Full colour at the hue (0 red, 120 green, 240 blue).</summary>
        private static Color FromHue(double hue)
        {
            double h = hue / 60.0;
            double x = 1.0 - Math.Abs(h % 2.0 - 1.0);
            double r = 0, g = 0, b = 0;
            switch ((int)h % 6)
            {
                case 0: r = 1; g = x; break;
                case 1: r = x; g = 1; break;
                case 2: g = 1; b = x; break;
                case 3: g = x; b = 1; break;
                case 4: r = x; b = 1; break;
                default: r = 1; b = x; break;
            }
            return Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
        }
    }
}
