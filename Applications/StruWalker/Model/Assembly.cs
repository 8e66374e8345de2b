/*
 * Groups entities into a tree of assemblies. Setting ParentAssembly also updates the child lists
 * of the old and new parents, so both sides of the link stay in step, and GetChildAssemblies walks
 * those lists.
 */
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
        private readonly List<Entity> mEntities = new List<Entity>();
        /// <summary>
        /// Only the ParentAssembly setter of other assemblies fills this list; callers receive
        /// copies.
        /// </summary>
        private readonly List<Assembly> mChildAssemblies = new List<Assembly>();
        private Assembly mParentAssembly;

        public Assembly(StruWalkerModel parentModel)
            : base(parentModel)
        {
        }

        /// <summary>The entities whose parent assembly is this one.</summary>
        public List<Entity> Entities
        {
            get { return mEntities; }
        }

        public Assembly ParentAssembly
        {
            get { return mParentAssembly; }
            set
            {
                // Leaving the old parent first keeps an assembly listed under one parent at most;
                // reassigning the same parent moves it to the end.
                if (mParentAssembly != null)
                {
                    mParentAssembly.mChildAssemblies.Remove(this);
                }
                mParentAssembly = value;
                if (value != null)
                {
                    value.mChildAssemblies.Add(this);
                }
            }
        }

        public IEnumerable<Assembly> GetChildAssemblies(bool recursive)
        {
            // The recursive result is pre-order: children A (holding A1) and B give A, A1, B.
            return recursive ? mChildAssemblies.SelectMany(child => new[] { child }.Concat(child.GetChildAssemblies(true))).ToList() : mChildAssemblies.ToList();
        }
    }
}
