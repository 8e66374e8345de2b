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
        private readonly GroundPlane mGroundPlane = new GroundPlane();
        [NonSerialized]
        private BIMShareProject mBimShareProject;
        [NonSerialized]
        private List<SimilarEntityConfiguration> mSavedSimilarEntityConfigurations;

        public GroundPlane GroundPlane
        {
            get { return mGroundPlane; }
        }

        /// <summary>The annotations of every model.</summary>
        public IEnumerable<Annotation> Annotations
        {
            get { return mModels.SelectMany(model => model.Annotations).ToList(); }
        }

        public bool HideMeasurements { get; set; }

        /// <summary>The number of measurements saved in the groups of every model.</summary>
        public int MeasurementCount
        {
            get { return mModels.Sum(model => model.MeasurementGroups.Sum(group => group.Measurements.Count)); }
        }

        /// <summary>The select-similar rules chosen for the document; not written to the file (the rules are kept as files of their own).</summary>
        public List<SimilarEntityConfiguration> SavedSimilarEntityConfigurations
        {
            get { return mSavedSimilarEntityConfigurations; }
            set { mSavedSimilarEntityConfigurations = value; }
        }

        /// <summary>The BIMShare project the document is shared through, if any; not written to the file.</summary>
        public BIMShareProject BIMShareProject
        {
            get { return mBimShareProject; }
            set { mBimShareProject = value; }
        }

        /// <summary>Puts the ground at the bottom of the models.</summary>
        public void RegenerateTerrain()
        {
            Box box = BoundingBox;
            if (box.IsDefined)
            {
                mGroundPlane.Elevation = box.MinPoint.Z;
            }
        }
    }
}
