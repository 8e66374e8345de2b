using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// One model of a document: its entities, assemblies and attribute definitions, where it came
    /// from and where it is placed.
    /// </summary>
    [Serializable]
    public partial class StruWalkerModel
    {
        /// <summary>Where a model came from; the description names the model's folder of similar-entity settings.</summary>
        public enum ModelSource
        {
            [Description("Geometry")] Geometry,
            [Description("Connectivity")] Connectivity,
            [Description("INI Object")] INI_Object,
            [Description("PXX")] PXX,
            [Description("Markup Tool")] MarkupTool,
            [Description("Navisworks")] NavisworksViewis,
            [Description("Advance Steel")] AdvanceSteel,
            [Description("BSW")] BswModel,
            [Description("BSWX")] BswxModel,
            [Description("CIS2 XML")] CisTwoXmlModel,
            [Description("FabTrol")] FabTrol,
            [Description("MBS")] MbsModel,
            [Description("Project")] Project,
            [Description("Revit IFC")] RevitIfcModel
        }

        /// <summary>
        /// The shape an entity is an instance of, with the attributes every instance shares
        /// (e.g. "BodyType", "IsDummy").
        /// </summary>
        [Serializable]
        public class Body
        {
            public enum BodyType
            {
                Undefined,
                Member,
                Plate,
                Cleat,
                Bolt,
                Weld
            }

            private readonly AttributeValueCollection mAttributes = new AttributeValueCollection();

            public BrepSolid Solid { get; set; }

            public AttributeValueCollection Attributes
            {
                get { return mAttributes; }
            }

            public bool GetAttribute<T>(string key, out T value)
            {
                return mAttributes.TryGet(key, out value);
            }
        }

        private readonly List<Entity> mEntities = new List<Entity>();
        private readonly List<Assembly> mAssemblies = new List<Assembly>();
        private readonly List<AttributeDefinition> mAttributeDefinitions = new List<AttributeDefinition>();

        public StruWalkerModel(ModelSource source)
        {
            Source = source;
            Identifier = Guid.NewGuid().ToString();
            Name = string.Empty;
            Visible = true;
            ModelTransform = Matrix4.Identity;
            AttributeAnnotationsLength = 1000;
        }

        public string Identifier { get; private set; }

        public string Name { get; set; }

        public ModelSource Source { get; private set; }

        public bool Visible { get; set; }

        /// <summary>True when the model's attribute values may no longer match its source.</summary>
        public bool DataValidityUncertain { get; set; }

        /// <summary>Places the model in the document.</summary>
        public Matrix4 ModelTransform { get; set; }

        public StruWalkerDocument ParentDocument { get; internal set; }

        public List<Entity> Entities
        {
            get { return mEntities; }
        }

        public List<Assembly> Assemblies
        {
            get { return mAssemblies; }
        }

        public List<AttributeDefinition> AttributeDefinitions
        {
            get { return mAttributeDefinitions; }
        }

        /// <summary>True while the model's entities are labelled with attribute values.</summary>
        public bool LabelByAttribute { get; private set; }

        /// <summary>Length of the leader of attribute labels.</summary>
        public int AttributeAnnotationsLength { get; private set; }

        public void AddAssembly(Assembly assembly)
        {
            mAssemblies.Add(assembly);
        }

        public IEnumerable<Entity> GetSelectedEntities()
        {
            return mEntities.Where(entity => entity.Selected).ToList();
        }

        /// <summary>Declares an attribute; a key already declared returns its definition.</summary>
        public AttributeDefinition AddAttributeDefinition(string key, Type dataType, bool propagateToChildren = false)
        {
            return Add(new AttributeDefinition { Key = key, Name = key, DataType = dataType, PropagateToChildren = propagateToChildren });
        }

        /// <summary>Declares a user attribute, keyed "EUA" + name; a key already declared returns its definition.</summary>
        public AttributeDefinition AddUserAttributeDefinition(string name, Type dataType, bool propagateToChildren = false)
        {
            return Add(new AttributeDefinition { Key = "EUA" + name, Name = name, DataType = dataType, PropagateToChildren = propagateToChildren });
        }

        public AttributeDefinition GetAttributeDefinition(string key)
        {
            return mAttributeDefinitions.FirstOrDefault(definition => definition.Key == key);
        }

        public AttributeDefinition GetAttributeDefinitionByName(string name)
        {
            return mAttributeDefinitions.FirstOrDefault(definition => definition.Name == name);
        }

        /// <summary>Removes the definition and every value the model's entities and assemblies hold for it.</summary>
        public void DeleteAttributeDefinition(AttributeDefinition definition)
        {
            mAttributeDefinitions.Remove(definition);
            foreach (ModelObject item in mEntities.Cast<ModelObject>().Concat(mAssemblies))
            {
                item.Attributes.Remove(definition);
            }
        }

        public void SetSelectedModelsForLabelByAttribute()
        {
            LabelByAttribute = true;
        }

        public void ClearSelectedModelsForLabelByAttribute()
        {
            LabelByAttribute = false;
        }

        public void EditAttributeAnnotationsLength(int length)
        {
            AttributeAnnotationsLength = length;
        }

        private AttributeDefinition Add(AttributeDefinition definition)
        {
            AttributeDefinition existing = mAttributeDefinitions.FirstOrDefault(item => item.Equals(definition));
            if (existing != null)
            {
                return existing;
            }
            mAttributeDefinitions.Add(definition);
            return definition;
        }
    }
}
