using System;
using System.Collections.Generic;
using BIMConnect;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>What a model keeps for the panels: annotations, measurements, Gantt charts, welding, materials, grid.</summary>
    public partial class StruWalkerModel
    {
        private readonly List<Annotation> mAnnotations = new List<Annotation>();
        private readonly List<Measurement_Group> mMeasurementGroups = new List<Measurement_Group>();
        private readonly Dictionary<AttributeDefinition, GanttChartDocument> mGanttCharts = new Dictionary<AttributeDefinition, GanttChartDocument>();
        private readonly List<Vector3> mCentresOfGravity = new List<Vector3>();
        private readonly List<ClashResult> mClashes = new List<ClashResult>();
        private readonly ModelGrid mGrid = new ModelGrid();
        [NonSerialized]
        private List<Material> mMaterials;
        [NonSerialized]
        private List<BIMConnection> mBimConnections;

        public List<Annotation> Annotations
        {
            get { return mAnnotations; }
        }

        public List<Measurement_Group> MeasurementGroups
        {
            get { return mMeasurementGroups; }
        }

        /// <summary>The model's Gantt charts, by the attribute each is built on.</summary>
        public Dictionary<AttributeDefinition, GanttChartDocument> GanttCharts
        {
            get { return mGanttCharts; }
        }

        /// <summary>The centres of gravity shown for the model, in model space.</summary>
        public List<Vector3> CentresOfGravity
        {
            get { return mCentresOfGravity; }
        }

        /// <summary>Clash results kept with the model (those of clash jobs are under the document).</summary>
        public List<ClashResult> Clashes
        {
            get { return mClashes; }
        }

        public ModelGrid Grid
        {
            get { return mGrid; }
        }

        public Weld.WeldStandard WeldStandard { get; set; }

        /// <summary>The materials of the model's entities (renderer textures: not written to the file).</summary>
        public List<Material> Materials
        {
            get { return mMaterials ?? (mMaterials = new List<Material>()); }
        }

        /// <summary>The BIMConnect connections defined on the model; not written to the file.</summary>
        public List<BIMConnection> BIMConnections
        {
            get { return mBimConnections ?? (mBimConnections = new List<BIMConnection>()); }
        }
    }

    /// <summary>The model's structural grid: its named levels with their heights in millimetres.</summary>
    [Serializable]
    public class ModelGrid
    {
        private readonly Dictionary<string, double> mGridLevels = new Dictionary<string, double>();

        public Dictionary<string, double> GridLevels
        {
            get { return mGridLevels; }
        }
    }

    public partial class Entity
    {
        [NonSerialized]
        private Material mMaterial;

        /// <summary>The entity's material; the default material when none is set.</summary>
        public Material Material
        {
            get { return mMaterial ?? Material.DefaultMaterial; }
            set { mMaterial = value; }
        }
    }
}
