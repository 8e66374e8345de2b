using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// One part of a model: an instance of a body placed by <see cref="EntityTransform"/>, with
    /// its attributes, its place in the assembly tree and how it is displayed.
    /// </summary>
    [Serializable]
    public partial class Entity : ModelObject
    {
        [Flags]
        public enum DisplayFlag
        {
            None = 0,
            DisplayEdges = 1,
            DisplayFaces = 2,
            Display = DisplayEdges | DisplayFaces,
            Visible = Display,
            Viewable = 4,
            Ghost = 8
        }

        public enum ElementType
        {
            Undefined,
            Part,
            Weld,
            ET_Weld = Weld,
            eWeld = Weld
        }

        private readonly List<Entity> mChildEntities = new List<Entity>();
        private Entity mParentEntity;
        private Assembly mParentAssembly;

        public Entity(StruWalkerModel parentModel, StruWalkerModel.Body body)
            : base(parentModel)
        {
            Body = body;
            EntityTransform = Matrix4.Identity;
            DisplayFlags = DisplayFlag.Visible | DisplayFlag.Viewable;
            InitialColor = Color.Silver;
            DisplayColor = Color.Silver;
            EdgeDisplayColor = Color.Black;
        }

        public StruWalkerModel.Body Body { get; private set; }

        public ElementType Type { get; set; }

        /// <summary>Places the body in model space.</summary>
        public Matrix4 EntityTransform { get; set; }

        public Entity ParentEntity
        {
            get { return mParentEntity; }
            set
            {
                if (mParentEntity != null)
                {
                    mParentEntity.mChildEntities.Remove(this);
                }
                mParentEntity = value;
                if (value != null)
                {
                    value.mChildEntities.Add(this);
                }
            }
        }

        public Assembly ParentAssembly
        {
            get { return mParentAssembly; }
            set
            {
                if (mParentAssembly != null)
                {
                    mParentAssembly.Entities.Remove(this);
                }
                mParentAssembly = value;
                if (value != null)
                {
                    value.Entities.Add(this);
                }
            }
        }

        /// <summary>The root of the assembly tree this entity belongs to (through its parent entity when it has no assembly).</summary>
        public Assembly TopLevelAssembly
        {
            get
            {
                Assembly assembly = ParentAssembly ?? (ParentEntity == null ? null : ParentEntity.TopLevelAssembly);
                while (assembly != null && assembly.ParentAssembly != null)
                {
                    assembly = assembly.ParentAssembly;
                }
                return assembly;
            }
        }

        public Color InitialColor { get; set; }

        public Color DisplayColor { get; set; }

        public Color EdgeDisplayColor { get; set; }

        public byte Transparency { get; set; }

        public byte EdgeTransparency { get; set; }

        public DisplayFlag DisplayFlags { get; set; }

        public bool ShowEdges
        {
            get { return (DisplayFlags & DisplayFlag.DisplayEdges) != 0; }
            set { DisplayFlags = value ? DisplayFlags | DisplayFlag.DisplayEdges : DisplayFlags & ~DisplayFlag.DisplayEdges; }
        }

        public bool ShowFaces
        {
            get { return (DisplayFlags & DisplayFlag.DisplayFaces) != 0; }
            set { DisplayFlags = value ? DisplayFlags | DisplayFlag.DisplayFaces : DisplayFlags & ~DisplayFlag.DisplayFaces; }
        }

        /// <summary>True when neither edges nor faces are drawn.</summary>
        public bool Hidden
        {
            get { return (DisplayFlags & DisplayFlag.Display) == 0; }
        }

        [field: NonSerialized]
        public bool Highlighted { get; set; }

        /// <summary>The box of the body's solid in model space; undefined when the body has no solid.</summary>
        public Box BoundingBox
        {
            get { return Body == null || Body.Solid == null ? new Box() : Body.Solid.GetBoundingBox(EntityTransform); }
        }

        /// <summary>The model-space box moved by the model's transform.</summary>
        public Box WorldBoundingBox
        {
            get { return BoundingBox.GetTransformedBox(ParentModel.ModelTransform); }
        }

        public IEnumerable<Entity> GetChildEntities(bool recursive)
        {
            return recursive ? mChildEntities.SelectMany(child => new[] { child }.Concat(child.GetChildEntities(true))).ToList() : mChildEntities.ToList();
        }

        /// <summary>
        /// Reads the attribute from the entity, then its body, then (for attributes that propagate
        /// to children) its parent entities and assemblies.
        /// </summary>
        public bool GetAttributeRecursive<T>(AttributeDefinition definition, out T value)
        {
            if (GetAttribute(definition, out value) || (Body != null && Body.Attributes.TryGet(definition, out value)))
            {
                return true;
            }
            if (definition != null && definition.PropagateToChildren)
            {
                if (ParentEntity != null)
                {
                    return ParentEntity.GetAttributeRecursive(definition, out value);
                }
                for (Assembly assembly = ParentAssembly; assembly != null; assembly = assembly.ParentAssembly)
                {
                    if (assembly.GetAttribute(definition, out value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the chain from the top-level assembly down to the entity itself: assemblies
        /// first, then parent entities, the entity last.
        /// </summary>
        public static List<object> FindAncestors(Entity entity, List<object> ancestors)
        {
            if (entity.ParentEntity != null)
            {
                FindAncestors(entity.ParentEntity, ancestors);
            }
            else
            {
                var assemblies = new List<object>();
                for (Assembly assembly = entity.ParentAssembly; assembly != null; assembly = assembly.ParentAssembly)
                {
                    assemblies.Insert(0, assembly);
                }
                ancestors.AddRange(assemblies);
            }
            ancestors.Add(entity);
            return ancestors;
        }
    }
}
