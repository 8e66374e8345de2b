using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// A group of entities with attributes of its own; assemblies nest through
    /// <see cref="ParentAssembly"/>.
    /// </summary>
    [Serializable]
    public class Assembly : ModelObject
    {
        private readonly List<Entity> _entities = new List<Entity>();
        private readonly List<Assembly> _childAssemblies = new List<Assembly>();
        private Assembly _parentAssembly;

        public Assembly(StruWalkerModel parentModel)
            : base(parentModel)
        {
        }

        /// <summary>The entities whose parent assembly is this one.</summary>
        public List<Entity> Entities
        {
            get { return _entities; }
        }

        public Assembly ParentAssembly
        {
            get { return _parentAssembly; }
            set
            {
                if (_parentAssembly != null)
                {
                    _parentAssembly._childAssemblies.Remove(this);
                }
                _parentAssembly = value;
                if (value != null)
                {
                    value._childAssemblies.Add(this);
                }
            }
        }

        public IEnumerable<Assembly> GetChildAssemblies(bool recursive)
        {
            return recursive ? _childAssemblies.SelectMany(child => new[] { child }.Concat(child.GetChildAssemblies(true))).ToList() : _childAssemblies.ToList();
        }
    }
}
