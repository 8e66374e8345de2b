/*
 * Works out, stores and reads back the order in which an assembly's parts are fitted, and which
 * part each weld is made with. CalculatePartOrder walks outward from the main part over the welds,
 * one group per step, and ties each weld to the later ranked of its two parts. FindPartOrder
 * instead rebuilds groups and weld dependencies from stored attributes, mapping another instance's
 * entities back to the template's. Stores and removals are only queued as attribute commands,
 * which CreateCommand hands out as one compound command while emptying the queue. Ranks and Later
 * serve both calculation and OrderWelds, so both judge "later fitted" alike.
 */
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility.Commands;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>Parts fitted in the same step of an assembly's part order.</summary>
    public class PartCluster
    {
        public PartCluster()
        {
            Parts = new List<Entity>();
        }

        public List<Entity> Parts { get; private set; }

        /// <summary>
        /// Calculated groups are labelled "1", "2", … in group order; groups read back take the
        /// stored group number, which is also 1-based, so both give the same labels.
        /// </summary>
        public string Label { get; set; }
    }

    /// <summary>Says that a weld is made when <see cref="Part"/> is fitted.</summary>
    public class Dependency
    {
        public Dependency(Weld weld, Entity part)
        {
            Weld = weld;
            Part = part;
            // Inactive dependencies are skipped by OrderWelds and are not written by
            // CreateAttributeCommands.
            Active = true;
        }

        public Weld Weld { get; private set; }

        public Entity Part { get; private set; }

        public bool Active { get; set; }
    }

    /// <summary>Two dependencies are the same when they tie the same weld to the same part.</summary>
    public class DependencyComparer : IEqualityComparer<Dependency>
    {
        public bool Equals(Dependency x, Dependency y)
        {
            // Weld and part are compared with ==, so two separately made dependencies on the same
            // weld and part count as one.
            return ReferenceEquals(x, y) || (x != null && y != null && x.Weld == y.Weld && x.Part == y.Part);
        }

        public int GetHashCode(Dependency dependency)
        {
            // Hashes only the two fields Equals compares, so equal dependencies always hash alike;
            // a null dependency or field adds 0.
            return dependency == null ? 0 : (dependency.Weld == null ? 0 : dependency.Weld.GetHashCode()) ^ (dependency.Part == null ? 0 : dependency.Part.GetHashCode());
        }
    }

    /// <summary>
    /// The order parts are fitted to an assembly's main part: groups of parts, the first group
    /// welded to the main part, each next group welded to the ones before. The order is kept as
    /// attributes of the assembly, its parts and welds; changes go through commands made by
    /// <see cref="CreateCommand"/>.
    /// </summary>
    public class PartOrder
    {
        public enum Status { None, ClusterOrder, Accepted }

        /// <summary>
        /// The status goes on the assembly, group and position on each part, and the dependency (a
        /// part id) on each weld.
        /// </summary>
        public const string StatusKey = "Part Order Status";
        public const string GroupKey = "Part Order Group";
        public const string PositionKey = "Part Order Position";
        public const string DependencyKey = "Part Order Dependency";

        /// <summary>
        /// Commands queued by Add; emptied only by CreateCommand.
        /// </summary>
        private readonly List<ICommand> mPending = new List<ICommand>();
        /// <summary>
        /// Every assembly passed to CreateAttributeCommands, each once; CreateCommand leaves this
        /// list as it is.
        /// </summary>
        private readonly List<Assembly> mModifiedAssemblies = new List<Assembly>();

        public IEnumerable<Assembly> ModifiedAssemblies
        {
            get { return mModifiedAssemblies; }
        }

        /// <summary>"OK" for an accepted order, "Not OK" when some part is not welded to the main part, "Needs review" otherwise.</summary>
        public string GetPartOrderStatus(AssemblyWelding welding)
        {
            string status;
            // Only an accepted order skips recalculation; a stored ClusterOrder is still judged by
            // a fresh calculation.
            if (welding.CurrentAssembly.GetAttribute(StatusKey, out status) && status == Status.Accepted.ToString())
            {
                return StruCadSystemStrings.OKCaption;
            }
            List<PartCluster> clusters;
            List<Dependency> dependencies;
            CalculatePartOrder(welding, out clusters, out dependencies);
            // The +1 counts the main part. Example: five template parts, with the main part
            // reaching three by welds, give 4 < 5, so "Not OK".
            int ordered = clusters.Sum(cluster => cluster.Parts.Count) + 1;
            return ordered < welding.GetTemplateAssemblyParts().Count ? StruCadSystemStrings.NotOKCaption : StruCadSystemStrings.NeedsReviewCaption;
        }

        /// <summary>
        /// Reads the stored order of the assembly, or of the first other instance that has one
        /// (<paramref name="dataInstance"/>, null when the assembly's own was used); calculates one
        /// when none is stored. <paramref name="otherParts"/> gets the parts outside every group.
        /// </summary>
        public Status FindPartOrder(AssemblyWelding welding, out AssemblyInstance dataInstance, List<PartCluster> clusters, List<Entity> otherParts, List<Dependency> dependencies)
        {
            dataInstance = null;
            Status status = ReadStatus(welding.CurrentAssembly);
            Dictionary<Entity, Entity> toTemplate = null;
            if (status == Status.None)
            {
                // The instance check runs before OtherInstances is filtered by its Consistency.
                welding.CheckAssemblyConsistency();
                dataInstance = welding.OtherInstances.FirstOrDefault(instance => instance.Consistency == AssemblyInstance.ConsistencyEnum.Consistent && ReadStatus(instance.Instance) != Status.None);
                if (dataInstance != null)
                {
                    status = ReadStatus(dataInstance.Instance);
                    // The maps are inverted, instance entity to template entity, so stored
                    // entities of the other instance can be replaced by the template's.
                    toTemplate = dataInstance.PartMap.ToDictionary(pair => pair.Value, pair => pair.Key);
                    foreach (var pair in dataInstance.WeldMap)
                    {
                        toTemplate[pair.Value] = pair.Key;
                    }
                }
            }
            List<Entity> parts = welding.GetTemplateAssemblyParts();
            Entity main = welding.GetMainPart(welding.CurrentAssembly);
            if (status == Status.None)
            {
                List<PartCluster> calculated;
                List<Dependency> calculatedDependencies;
                CalculatePartOrder(welding, out calculated, out calculatedDependencies);
                clusters.AddRange(calculated);
                dependencies.AddRange(calculatedDependencies);
            }
            else
            {
                // When the current assembly's own order was read, toTemplate is null and Map
                // returns each entity unchanged.
                Assembly source = dataInstance == null ? welding.CurrentAssembly : dataInstance.Instance;
                var placed = new List<KeyValuePair<Entity, int[]>>();
                foreach (Entity part in welding.GetAssemblyParts(source))
                {
                    int group, position;
                    if (part.GetAttribute(GroupKey, out group) && part.GetAttribute(PositionKey, out position))
                    {
                        // A part is placed only with both a group and a position; a part missing
                        // from the map becomes null here and is dropped when the groups are built.
                        placed.Add(new KeyValuePair<Entity, int[]>(Map(part, toTemplate), new[] { group, position }));
                    }
                }
                // Sorting by position before grouping keeps each group's parts in position order,
                // since GroupBy preserves element order; groups then follow their numbers.
                foreach (var grouping in placed.OrderBy(item => item.Value[1]).GroupBy(item => item.Value[0]).OrderBy(item => item.Key))
                {
                    PartCluster cluster = new PartCluster { Label = grouping.Key.ToString() };
                    cluster.Parts.AddRange(grouping.Select(item => item.Key).Where(part => part != null));
                    clusters.Add(cluster);
                }
                foreach (Weld weld in AssemblyWelding.GetWelds(source))
                {
                    string partId;
                    if (weld.GetAttribute(DependencyKey, out partId))
                    {
                        // The stored id is looked for among the template parts first, then among
                        // the source's parts mapped to the template.
                        Entity part = parts.FirstOrDefault(candidate => welding.GetPartId(candidate) == partId)
                            ?? Map(welding.GetAssemblyParts(source).FirstOrDefault(candidate => welding.GetPartId(candidate) == partId), toTemplate);
                        // A weld that does not map to a template weld, or whose part is not found,
                        // gives no dependency.
                        Weld templateWeld = Map(weld, toTemplate) as Weld;
                        if (part != null && templateWeld != null)
                        {
                            dependencies.Add(new Dependency(templateWeld, part));
                        }
                    }
                }
            }
            // Parts neither the main part nor in any group, such as parts no weld reaches.
            otherParts.AddRange(parts.Where(part => part != main && !clusters.Any(cluster => cluster.Parts.Contains(part))));
            return status;
        }

        /// <summary>
        /// Groups the parts by how many welds separate them from the main part, and makes every
        /// weld depend on the later fitted of its two parts.
        /// </summary>
        public void CalculatePartOrder(AssemblyWelding welding, out List<PartCluster> clusters, out List<Dependency> dependencies)
        {
            clusters = new List<PartCluster>();
            dependencies = new List<Dependency>();
            Entity main = welding.GetMainPart(welding.CurrentAssembly);
            List<Weld> welds = AssemblyWelding.GetWelds(welding.CurrentAssembly);
            HashSet<Entity> placed = new HashSet<Entity>();
            // Without a main part both lists stay empty.
            if (main == null)
            {
                return;
            }
            placed.Add(main);
            List<Entity> front = new List<Entity> { main };
            // Breadth-first: each pass finds the unplaced parts welded to the previous pass's
            // parts. Example: welds M-A, A-B and M-B give one group {A, B}, since both touch M.
            while (front.Count > 0)
            {
                List<Entity> next = new List<Entity>();
                foreach (Weld weld in welds)
                {
                    // Either end of a weld may be in the front; a part reached by two welds is
                    // placed only once, by the first.
                    Entity other = front.Contains(weld.MainPart) ? weld.SecondaryPart : front.Contains(weld.SecondaryPart) ? weld.MainPart : null;
                    if (other != null && !placed.Contains(other))
                    {
                        placed.Add(other);
                        next.Add(other);
                    }
                }
                if (next.Count > 0)
                {
                    PartCluster cluster = new PartCluster { Label = (clusters.Count + 1).ToString() };
                    cluster.Parts.AddRange(next);
                    clusters.Add(cluster);
                }
                // An empty next ends the loop, so parts not joined to the main part by welds are
                // never grouped.
                front = next;
            }
            // The dependency goes to the higher ranked end: in the example above M=0, A=1, B=2, so
            // weld A-B depends on B.
            Dictionary<Entity, int> rank = Ranks(main, clusters);
            foreach (Weld weld in welds)
            {
                Entity part = Later(weld, rank);
                if (part != null)
                {
                    dependencies.Add(new Dependency(weld, part));
                }
            }
        }

        /// <summary>Calculates the order of each assembly and makes the commands that store it.</summary>
        public void CalculatePartOrder(List<Assembly> assemblies)
        {
            foreach (Assembly assembly in assemblies)
            {
                AssemblyWelding welding = new AssemblyWelding(assembly);
                List<PartCluster> clusters;
                List<Dependency> dependencies;
                CalculatePartOrder(welding, out clusters, out dependencies);
                // Removals are queued ahead of the stores, so the stored order replaces any
                // earlier one rather than mixing with it.
                ClearAllAttributes(welding);
                CreateAttributeCommands(assembly, Status.ClusterOrder, clusters, dependencies, welding);
            }
        }

        /// <summary>The part each weld is made with: its dependency's part, else the later fitted of its parts; null when not fitted.</summary>
        public Dictionary<Weld, Entity> OrderWelds(AssemblyWelding welding, List<PartCluster> clusters, List<Dependency> dependencies)
        {
            Dictionary<Weld, Entity> order = new Dictionary<Weld, Entity>();
            Dictionary<Entity, int> rank = Ranks(welding.GetMainPart(welding.CurrentAssembly), clusters);
            foreach (Weld weld in AssemblyWelding.GetWelds(welding.CurrentAssembly))
            {
                // The first active dependency whose part is ranked wins; a dependency on an
                // ungrouped part falls back to Later.
                Dependency dependency = dependencies.FirstOrDefault(item => item.Active && item.Weld == weld && rank.ContainsKey(item.Part));
                order[weld] = dependency != null ? dependency.Part : Later(weld, rank);
            }
            return order;
        }

        /// <summary>Makes the commands that remove the stored order of the assembly (and of the instance it was read from).</summary>
        public void ClearAllAttributes(AssemblyWelding welding, AssemblyInstance dataInstance = null)
        {
            List<Assembly> assemblies = new List<Assembly> { welding.CurrentAssembly };
            if (dataInstance != null)
            {
                assemblies.Add(dataInstance.Instance);
            }
            foreach (Assembly assembly in assemblies)
            {
                Remove(assembly, StatusKey);
                // Parts reached through GetAssemblyParts are added to the assembly's own entities,
                // each entity handled once.
                foreach (Entity entity in assembly.Entities.Concat(welding.GetAssemblyParts(assembly)).Distinct())
                {
                    Remove(entity, GroupKey);
                    Remove(entity, PositionKey);
                    Remove(entity, DependencyKey);
                }
            }
        }

        /// <summary>Makes the commands that store the order on the assembly.</summary>
        public void CreateAttributeCommands(Assembly assembly, Status status, List<PartCluster> clusters, List<Dependency> dependencies, AssemblyWelding welding)
        {
            Add(new AttributeCommand("Part order", assembly, StatusKey, status.ToString()));
            for (int group = 0; group < clusters.Count; group++)
            {
                for (int position = 0; position < clusters[group].Parts.Count; position++)
                {
                    Entity part = clusters[group].Parts[position];
                    // Groups are stored from 1 and positions from 0. Example: groups [A, B] and
                    // [C] store A 1/0, B 1/1, C 2/0.
                    Add(new AttributeCommand("Part order", part, GroupKey, group + 1));
                    Add(new AttributeCommand("Part order", part, PositionKey, position));
                }
            }
            foreach (Dependency dependency in dependencies.Where(item => item.Active))
            {
                // The part is stored by id, not by reference, so FindPartOrder looks it up again
                // when reading.
                Add(new AttributeCommand("Part order", dependency.Weld, DependencyKey, welding.GetPartId(dependency.Part)));
            }
            if (!mModifiedAssemblies.Contains(assembly))
            {
                mModifiedAssemblies.Add(assembly);
            }
        }

        /// <summary>The commands made so far, as one (not yet executed) command; empty when there are none.</summary>
        public ICommand CreateCommand(string caption)
        {
            CompoundCommand command = new CompoundCommand(caption);
            // Queued commands move into the compound in queue order and the queue is emptied, so
            // the next call starts afresh.
            command.CommandList.AddRange(mPending);
            mPending.Clear();
            return command;
        }

        /// <summary>The part order edits of a welding session as one command.</summary>
        public static ICommand CreateEditCommand(List<ICommand> commands, string assemblyMark)
        {
            CompoundCommand command = new CompoundCommand(string.Format("{0} {1}", StruCadSystemStrings.PartOrderCaption, assemblyMark));
            command.CommandList.AddRange(commands);
            return command;
        }

        private static Status ReadStatus(Assembly assembly)
        {
            string text;
            Status status;
            // A status that is missing or does not parse as a Status counts as None.
            return assembly.GetAttribute(StatusKey, out text) && System.Enum.TryParse(text, out status) ? status : Status.None;
        }

        private static Entity Map(Entity entity, Dictionary<Entity, Entity> toTemplate)
        {
            Entity mapped;
            // With a map, an entity not in it becomes null, so unmapped entities drop out of the
            // order.
            return entity == null || toTemplate == null ? entity : toTemplate.TryGetValue(entity, out mapped) ? mapped : null;
        }

        /// <summary>Fitting order of the parts: the main part 0, then one number per part in group order.</summary>
        private static Dictionary<Entity, int> Ranks(Entity main, List<PartCluster> clusters)
        {
            Dictionary<Entity, int> rank = new Dictionary<Entity, int>();
            if (main != null)
            {
                rank[main] = 0;
            }
            foreach (Entity part in clusters.SelectMany(cluster => cluster.Parts))
            {
                if (!rank.ContainsKey(part))
                {
                    // Ranks run 1, 2, 3… through the groups in order; a part listed twice keeps
                    // its first rank.
                    rank[part] = rank.Count;
                }
            }
            return rank;
        }

        private static Entity Later(Weld weld, Dictionary<Entity, int> rank)
        {
            int main, secondary;
            bool hasMain = weld.MainPart != null && rank.TryGetValue(weld.MainPart, out main);
            bool hasSecondary = weld.SecondaryPart != null && rank.TryGetValue(weld.SecondaryPart, out secondary);
            // A weld whose ends are not both ranked (main part or grouped) has no later part.
            if (!hasMain || !hasSecondary)
            {
                return null;
            }
            return rank[weld.MainPart] > rank[weld.SecondaryPart] ? weld.MainPart : weld.SecondaryPart;
        }

        private void Remove(ModelObject item, string key)
        {
            object value;
            // Only an attribute present now gets a removal command, so clearing an entity without
            // one queues nothing.
            if (item.GetAttribute(key, out value))
            {
                Add(new AttributeCommand("Part order", item, key, null));
            }
        }

        private void Add(ICommand command)
        {
            mPending.Add(command);
        }
    }
}
