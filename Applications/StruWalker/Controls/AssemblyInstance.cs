using System.Collections.Generic;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// Another assembly with the same mark as the one being welded, and how its parts and welds
    /// match the template's.
    /// </summary>
    public class AssemblyInstance
    {
        public enum ConsistencyEnum
        {
            Consistent,
            WeldsInconsistent,
            PartsInconsistent,
            eWelding = WeldsInconsistent,
            eStructure = PartsInconsistent
        }

        public AssemblyInstance(Assembly instance)
        {
            Instance = instance;
            PartMap = new Dictionary<Entity, Entity>();
            WeldMap = new Dictionary<Weld, Weld>();
        }

        public Assembly Instance { get; private set; }

        public ConsistencyEnum Consistency { get; internal set; }

        /// <summary>Template part to the matching part of this instance.</summary>
        public Dictionary<Entity, Entity> PartMap { get; private set; }

        /// <summary>Template weld to the matching weld of this instance.</summary>
        public Dictionary<Weld, Weld> WeldMap { get; private set; }
    }
}
