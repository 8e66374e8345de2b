using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Declares an attribute that entities and assemblies of a model may carry. Definitions of
    /// different models that share a key stand for the same attribute (see
    /// <see cref="AttributeEqualityComparer"/>); user attributes have keys starting "EUA".
    /// </summary>
    [Serializable]
    public class AttributeDefinition
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public Type DataType { get; set; }

        public bool PropagateToChildren { get; set; }

        public bool VisibleInToolTip { get; set; }

        public override bool Equals(object obj)
        {
            return AttributeEqualityComparer.AreEqual(this, obj as AttributeDefinition);
        }

        public override int GetHashCode()
        {
            return AttributeEqualityComparer.HashOf(this);
        }

        public override string ToString()
        {
            return Name ?? Key ?? string.Empty;
        }
    }

    /// <summary>
    /// Treats two definitions as the same attribute when their keys match; definitions without a
    /// key match by name.
    /// </summary>
    [Serializable]
    public class AttributeEqualityComparer : IEqualityComparer<AttributeDefinition>
    {
        public bool Equals(AttributeDefinition x, AttributeDefinition y)
        {
            return AreEqual(x, y);
        }

        public int GetHashCode(AttributeDefinition definition)
        {
            return HashOf(definition);
        }

        internal static bool AreEqual(AttributeDefinition x, AttributeDefinition y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            if (x.Key != null || y.Key != null)
            {
                return string.Equals(x.Key, y.Key, StringComparison.Ordinal);
            }
            return string.Equals(x.Name, y.Name, StringComparison.Ordinal);
        }

        internal static int HashOf(AttributeDefinition definition)
        {
            string text = definition == null ? null : definition.Key ?? definition.Name;
            return text == null ? 0 : StringComparer.Ordinal.GetHashCode(text);
        }
    }

    /// <summary>
    /// Attribute values of an entity, assembly or body, keyed by definition.
    /// </summary>
    [Serializable]
    public class AttributeValueCollection : Dictionary<AttributeDefinition, object>
    {
        public AttributeValueCollection()
            : base(new AttributeEqualityComparer())
        {
        }

        protected AttributeValueCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>True when the attribute is present and its value reads as <paramref name="text"/>.</summary>
        public bool HasStringValue(AttributeDefinition definition, string text)
        {
            object value;
            return TryGetValue(definition, out value) && value != null && string.Equals(value.ToString(), text, StringComparison.Ordinal);
        }

        internal bool TryGet<T>(string key, out T value)
        {
            return TryGet(new AttributeDefinition { Key = key, Name = key }, out value);
        }

        internal bool TryGet<T>(AttributeDefinition definition, out T value)
        {
            object stored;
            if (definition != null && TryGetValue(definition, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
