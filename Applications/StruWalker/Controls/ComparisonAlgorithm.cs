/*
 * Turns the differences between two documents into one flat list of Change objects, each holding
 * the changed model, entity or assembly and its ChangeReason flags. CompareTwoModels pairs models
 * and hands their entity and assembly lists to the generic CompareItems, which builds changes
 * through a factory delegate and decides movement through a predicate. CompareAttributes supplies
 * the text lines for modified items, and SameTransform compares placements by mapping four test
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>How an item differs between the compared documents.</summary>
    [Flags]
    public enum ChangeReason
    {
        /// <summary>
        /// Each value is its own bit, so CompareItems can combine Modified and Moved as 4 | 8 = 12;
        /// None means no difference.
        /// </summary>
        None = 0,
        Added = 1,
        Removed = 2,
        Modified = 4,
        Moved = 8
    }

    /// <summary>One difference found by <see cref="ComparisonAlgorithm"/>, with a line per changed attribute.</summary>
    public abstract class Change
    {
        protected Change(ChangeReason changeType)
        {
            ChangeType = changeType;
            // The list starts empty and is filled by CompareItems only for matched items whose
            // attributes differ.
            Changes = new List<string>();
        }

        public ChangeReason ChangeType { get; internal set; }

        public List<string> Changes { get; private set; }
    }

    public class EntityChange : Change
    {
        public EntityChange(Entity entity, ChangeReason changeType)
            : base(changeType)
        {
            Entity = entity;
        }

        public Entity Entity { get; private set; }
    }

    public class AssemblyChange : Change
    {
        public AssemblyChange(Assembly assembly, ChangeReason changeType)
            : base(changeType)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; private set; }
    }

    public class ModelChange : Change
    {
        public ModelChange(StruWalkerModel model, ChangeReason changeType)
            : base(changeType)
        {
            Model = model;
        }

        public StruWalkerModel Model { get; private set; }
    }

    /// <summary>
    /// Compares a document with an earlier revision: models are matched by identifier, else by
    /// name; entities and assemblies by their instance id. Items only in the first document are
    /// Added, only in the second Removed; matched items are Modified when an attribute differs
    /// and Moved when their placement differs.
    /// </summary>
    public static class ComparisonAlgorithm
    {
        /// <summary>
        /// Largest distance two mapped test points may be apart and still count as the same
        /// placement.
        /// </summary>
        private const double Tolerance = 1e-6;

        public static List<Change> CompareTwoModels(StruWalkerDocument document, StruWalkerDocument comparisonDocument)
        {
            List<Change> changes = new List<Change>();
            // A copy, so matched models can be taken out; whatever is left at the end exists only
            // in the comparison document.
            List<StruWalkerModel> others = comparisonDocument.Models.ToList();
            foreach (StruWalkerModel model in document.Models)
            {
                // The name is tried only when no identifier matches, so a model whose identifier
                // changed can still pair with one of the same name.
                StruWalkerModel other = others.FirstOrDefault(item => item.Identifier == model.Identifier) ?? others.FirstOrDefault(item => item.Name == model.Name);
                if (other == null)
                {
                    changes.Add(new ModelChange(model, ChangeReason.Added));
                    continue;
                }
                // Taking the match out stops two models of the document from pairing with the same
                // comparison model.
                others.Remove(other);
                if (!SameTransform(model.ModelTransform, other.ModelTransform))
                {
                    changes.Add(new ModelChange(model, ChangeReason.Moved));
                }
                // Entities count as moved when their own transforms differ; assemblies get a
                // predicate that always returns false, so they are never Moved.
                CompareItems(model.Entities, other.Entities, changes, (entity, reason) => new EntityChange(entity, reason),
                    (a, b) => !SameTransform(a.EntityTransform, b.EntityTransform));
                CompareItems(model.Assemblies, other.Assemblies, changes, (assembly, reason) => new AssemblyChange(assembly, reason), (a, b) => false);
            }
            changes.AddRange(others.Select(model => (Change)new ModelChange(model, ChangeReason.Removed)));
            return changes;
        }

        private static void CompareItems<T>(List<T> items, List<T> otherItems, List<Change> changes, Func<T, ChangeReason, Change> create, Func<T, T, bool> moved)
            where T : ModelObject
        {
            // Only items with an InstanceID are indexed; if two share an id, the later one
            // replaces the earlier.
            Dictionary<string, T> byId = new Dictionary<string, T>();
            foreach (T item in otherItems.Where(item => item.InstanceID != null))
            {
                byId[item.InstanceID] = item;
            }
            foreach (T item in items)
            {
                T other;
                // An item without an InstanceID is always Added, and its null-id counterpart,
                // never indexed, is never reported as Removed.
                if (item.InstanceID == null || !byId.TryGetValue(item.InstanceID, out other))
                {
                    changes.Add(create(item, ChangeReason.Added));
                    continue;
                }
                // Taking matched items out of the index leaves only the unmatched comparison items
                // for the Removed pass below.
                byId.Remove(item.InstanceID);
                List<string> attributeChanges = CompareAttributes(item, other);
                // An item with two changed attributes and a new transform gets Modified | Moved
                // with both attribute lines.
                ChangeReason reason = (attributeChanges.Count > 0 ? ChangeReason.Modified : ChangeReason.None) | (moved(item, other) ? ChangeReason.Moved : ChangeReason.None);
                if (reason != ChangeReason.None)
                {
                    Change change = create(item, reason);
                    change.Changes.AddRange(attributeChanges);
                    changes.Add(change);
                }
            }
            changes.AddRange(byId.Values.Select(item => create(item, ChangeReason.Removed)));
        }

        /// <summary>"Name: old -> new" for each attribute whose value differs.</summary>
        private static List<string> CompareAttributes(ModelObject item, ModelObject other)
        {
            List<string> result = new List<string>();
            // The union covers attributes present on only one side; the missing side then compares
            // as an empty string.
            foreach (AttributeDefinition definition in item.Attributes.Keys.Union(other.Attributes.Keys))
            {
                object value, otherValue;
                item.Attributes.TryGetValue(definition, out value);
                other.Attributes.TryGetValue(definition, out otherValue);
                // Values are compared as text, so a missing value and a null value are equal.
                string text = value == null ? string.Empty : value.ToString();
                string otherText = otherValue == null ? string.Empty : otherValue.ToString();
                if (text != otherText)
                {
                    // The comparison document's value comes first, so a grade changed from S275 to
                    // S355 reads "Grade: S275 -> S355"; the key is used when the definition has no
                    // name.
                    result.Add(string.Format("{0}: {1} -> {2}", definition.Name ?? definition.Key, otherText, text));
                }
            }
            return result;
        }

        private static bool SameTransform(Matrix4 a, Matrix4 b)
        {
            // Mapping the origin and a point 1000 units along each axis catches differences in
            // translation, rotation and scale.
            foreach (Vector3 point in new[] { Vector3.Zero, Vector3.XAxis * 1000, Vector3.YAxis * 1000, Vector3.ZAxis * 1000 })
            {
                if (((a * point) - (b * point)).Length() > Tolerance)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
