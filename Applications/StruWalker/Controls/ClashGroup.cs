using System;
using System.Collections.Generic;
using System.Drawing;

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    /// <summary>
    /// One side of a clash job: the entities of a model chosen by <see cref="GroupType"/>. Entities of
    /// different groups are checked against each other; with <see cref="SelfClash"/> the entities of
    /// the group are also checked among themselves.
    /// </summary>
    [Serializable]
    public class ClashGroup
    {
        public enum SelectionGroupType
        {
            All,
            Visible,
            Attribute,
            AttributeValue,
            SelectionSet
        }

        public string Identifier { get; set; }

        public string ModelIdentifier { get; set; }

        public SelectionGroupType GroupType { get; set; }

        /// <summary>Attribute name (AttributeValue, Attribute) or selection set name (SelectionSet).</summary>
        public string SelectionKey { get; set; }

        public string SelectionValue { get; set; }

        public bool SelfClash { get; set; }
    }

    /// <summary>A named set of entities of one model, kept as indexes into the model's entity list.</summary>
    public partial class ClashSelection
    {
        private readonly List<int> mEntityIndexes = new List<int>();

        public string ModelIdentifier { get; set; }

        public List<int> EntityIndexes
        {
            get { return mEntityIndexes; }
        }

        /// <summary>Thumbnail of the view when entities were last added.</summary>
        public Image SelectionImage { get; set; }
    }
}
