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
        private readonly List<Annotation> _annotations = new List<Annotation>();
        private readonly List<Measurement_Group> _measurementGroups = new List<Measurement_Group>();
        private readonly Dictionary<AttributeDefinition, GanttChartDocument> _ganttCharts = new Dictionary<AttributeDefinition, GanttChartDocument>();
        private readonly List<Vector3> _centresOfGravity = new List<Vector3>();
        private readonly List<ClashResult> _clashes = new List<ClashResult>();
        private readonly ModelGrid _grid = new ModelGrid();
        [NonSerialized]
        private List<Material> _materials;
        [NonSerialized]
        private List<BIMConnection> _bimConnections;

        public List<Annotation> Annotations
        {
            get { return _annotations; }
        }

        public List<Measurement_Group> MeasurementGroups
        {
            get { return _measurementGroups; }
        }

        /// <summary>The model's Gantt charts, by the attribute each is built on.</summary>
        public Dictionary<AttributeDefinition, GanttChartDocument> GanttCharts
        {
            get { return _ganttCharts; }
        }

        /// <summary>The centres of gravity shown for the model, in model space.</summary>
        public List<Vector3> CentresOfGravity
        {
            get { return _centresOfGravity; }
        }

        /// <summary>Clash results kept with the model (those of clash jobs are under the document).</summary>
        public List<ClashResult> Clashes
        {
            get { return _clashes; }
        }

        public ModelGrid Grid
        {
            get { return _grid; }
        }

        public Weld.WeldStandard WeldStandard { get; set; }

        /// <summary>The materials of the model's entities (renderer textures: not written to the file).</summary>
        public List<Material> Materials
        {
            get { return _materials ?? (_materials = new List<Material>()); }
        }

        /// <summary>The BIMConnect connections defined on the model; not written to the file.</summary>
        public List<BIMConnection> BIMConnections
        {
            get { return _bimConnections ?? (_bimConnections = new List<BIMConnection>()); }
        }
    }

    /// <summary>The model's structural grid: its named levels with their heights in millimetres.</summary>
    [Serializable]
    public class ModelGrid
    {
        private readonly Dictionary<string, double> _gridLevels = new Dictionary<string, double>();

        public Dictionary<string, double> GridLevels
        {
            get { return _gridLevels; }
        }
    }

    public partial class Entity
    {
        [NonSerialized]
        private Material _material;

        /// <summary>The entity's material; the default material when none is set.</summary>
        public Material Material
        {
            get { return _material ?? Material.DefaultMaterial; }
            set { _material = value; }
        }
    }
}
