using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls.BIMShare;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>What the document keeps for the panels: ground, annotations, measurements, similar-entity rules, BIMShare.</summary>
    public partial class StruWalkerDocument
    {
        private readonly GroundPlane _groundPlane = new GroundPlane();
        [NonSerialized]
        private BIMShareProject _bimShareProject;
        [NonSerialized]
        private List<SimilarEntityConfiguration> _savedSimilarEntityConfigurations;

        public GroundPlane GroundPlane
        {
            get { return _groundPlane; }
        }

        /// <summary>The annotations of every model.</summary>
        public IEnumerable<Annotation> Annotations
        {
            get { return _models.SelectMany(model => model.Annotations).ToList(); }
        }

        public bool HideMeasurements { get; set; }

        /// <summary>The number of measurements saved in the groups of every model.</summary>
        public int MeasurementCount
        {
            get { return _models.Sum(model => model.MeasurementGroups.Sum(group => group.Measurements.Count)); }
        }

        /// <summary>The select-similar rules chosen for the document; not written to the file (the rules are kept as files of their own).</summary>
        public List<SimilarEntityConfiguration> SavedSimilarEntityConfigurations
        {
            get { return _savedSimilarEntityConfigurations; }
            set { _savedSimilarEntityConfigurations = value; }
        }

        /// <summary>The BIMShare project the document is shared through, if any; not written to the file.</summary>
        public BIMShareProject BIMShareProject
        {
            get { return _bimShareProject; }
            set { _bimShareProject = value; }
        }

        /// <summary>Puts the ground at the bottom of the models.</summary>
        public void RegenerateTerrain()
        {
            Box box = BoundingBox;
            if (box.IsDefined)
            {
                _groundPlane.Elevation = box.MinPoint.Z;
            }
        }
    }
}
