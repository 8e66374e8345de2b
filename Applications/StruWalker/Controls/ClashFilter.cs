/*
 * Holds one omit rule of a clash job and handles how it is stored and tested. Serialize and
 * Deserialize write and read the fields in one fixed order, with the value tagged by its type name
 * so it comes back as the same kind of object. Matches finds the attribute on the entity or its
 * body and compares it with the value. Equality works on numbers or on case-insensitive text, the
 * three text operators work on current-culture text, and the two order operators work on numbers.
 */
using System;
using System.Globalization;
using System.IO;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    /// <summary>
    /// A rule that leaves entities out of a clash job: an entity of a model of <see cref="Source"/>
    /// whose attribute <see cref="AttributeKey"/> (an attribute name) compares true with
    /// <see cref="FilterValue"/> under <see cref="Operator"/> is not checked.
    /// </summary>
    [Serializable]
    public class ClashFilter
    {
        public enum FilterOperator
        {
            Equal,
            StartsWith,
            Contains,
            EndsWith,
            GreaterThan,
            LessThan
        }

        public enum SimpleType
        {
            String,
            Boolean,
            Integer,
            Numeric,
            Enumeration,
            Date
        }

        public ClashFilter()
        {
            // Each new filter gets its own GUID, which Deserialize overwrites with the stored one.
            Identifier = Guid.NewGuid().ToString();
        }

        public string Identifier { get; private set; }

        public string AttributeKey { get; set; }

        public StruWalkerModel.ModelSource Source { get; set; }

        public SimpleType AttributeType { get; set; }

        public FilterOperator Operator { get; set; }

        /// <summary>A string, bool, int, double or enum value, as <see cref="AttributeType"/> says.</summary>
        public object FilterValue { get; set; }

        /// <summary>
        /// Equal, GreaterThan and LessThan show as symbols, and the text operators use their
        /// localised enum names.
        /// </summary>
        public static string GetOperatorString(FilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case FilterOperator.Equal: return "=";
                case FilterOperator.GreaterThan: return ">";
                case FilterOperator.LessThan: return "<";
                default: return SystemStringHandler.GetLocalisedEnumValue(filterOperator);
            }
        }

        /// <summary>
        /// This write order must match the read order in Deserialize field for field, so a field
        /// added to one needs the same change in the other.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Identifier);
            // A null key is written as empty text, so it reads back as "" and not as null.
            writer.Write(AttributeKey ?? string.Empty);
            writer.Write((int)Source);
            writer.Write((int)AttributeType);
            writer.Write((int)Operator);
            // Presence flag: Deserialize reads a type name and a value only when it is true.
            writer.Write(FilterValue != null);
            if (FilterValue != null)
            {
                if (FilterValue is Enum)
                {
                    // An enum stores its assembly-qualified type name and its integer value, so
                    // Type.GetType can load the enum type from its own assembly.
                    writer.Write(FilterValue.GetType().AssemblyQualifiedName);
                    writer.Write(Convert.ToInt32(FilterValue, CultureInfo.InvariantCulture));
                }
                else
                {
                    // Any other value stores its full type name and its invariant text; for
                    // example, the double 2.5 becomes "System.Double" and "2.5" whatever the
                    // user's decimal separator.
                    writer.Write(FilterValue.GetType().FullName);
                    writer.Write(Convert.ToString(FilterValue, CultureInfo.InvariantCulture));
                }
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            Identifier = reader.ReadString();
            AttributeKey = reader.ReadString();
            Source = (StruWalkerModel.ModelSource)reader.ReadInt32();
            AttributeType = (SimpleType)reader.ReadInt32();
            Operator = (FilterOperator)reader.ReadInt32();
            FilterValue = null;
            if (reader.ReadBoolean())
            {
                string typeName = reader.ReadString();
                if (AttributeType == SimpleType.Enumeration)
                {
                    // Passing true makes Type.GetType throw, rather than return null, when the
                    // stored type cannot be loaded.
                    FilterValue = Enum.ToObject(Type.GetType(typeName, true), reader.ReadInt32());
                }
                else
                {
                    // Convert.ChangeType parses the invariant text back into the stored type,
                    // turning "2.5" into the double 2.5.
                    FilterValue = Convert.ChangeType(reader.ReadString(), Type.GetType(typeName, true), CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>True when the entity (or its body) holds the attribute and the value passes the rule.</summary>
        internal bool Matches(Entity entity)
        {
            // Only entities of a model with this filter's source are tested, and a filter with no
            // value never matches.
            if (entity.ParentModel == null || entity.ParentModel.Source != Source || FilterValue == null)
            {
                return false;
            }
            // Looks the attribute up by name in the entity's model. When the model has no such
            // definition, it uses a definition whose key and name are both AttributeKey.
            AttributeDefinition definition = entity.ParentModel.GetAttributeDefinitionByName(AttributeKey)
                ?? new AttributeDefinition { Key = AttributeKey, Name = AttributeKey };
            object value;
            // The entity's own attributes are searched first, and the body is searched only when
            // the entity lacks the attribute.
            if (!entity.Attributes.TryGetValue(definition, out value) && (entity.Body == null || !entity.Body.Attributes.TryGetValue(definition, out value)))
            {
                return false;
            }
            if (value == null)
            {
                return false;
            }
            switch (Operator)
            {
                case FilterOperator.Equal:
                    // Numeric and Integer attributes compare as doubles, so a Length of 10 mm
                    // equals a filter value of 10. Every other type compares invariant text
                    // ignoring case, so true equals a stored "TRUE".
                    return AttributeType == SimpleType.Numeric || AttributeType == SimpleType.Integer
                        ? ToDouble(value) == ToDouble(FilterValue)
                        : string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(FilterValue, CultureInfo.InvariantCulture), StringComparison.CurrentCultureIgnoreCase);
                case FilterOperator.StartsWith:
                    // The three text operators format both sides with the current culture, so a
                    // double 2.5 reads "2,5" where the comma is the decimal separator.
                    return Text(value).StartsWith(Text(FilterValue), StringComparison.CurrentCultureIgnoreCase);
                case FilterOperator.Contains:
                    return Text(value).IndexOf(Text(FilterValue), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FilterOperator.EndsWith:
                    return Text(value).EndsWith(Text(FilterValue), StringComparison.CurrentCultureIgnoreCase);
                case FilterOperator.GreaterThan:
                    return ToDouble(value) > ToDouble(FilterValue);
                case FilterOperator.LessThan:
                    return ToDouble(value) < ToDouble(FilterValue);
            }
            return false;
        }

        private static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reduces each unit-bearing value to one fixed unit before comparing: millimetres,
        /// kilograms, square millimetres or cubic millimetres, so a Length of 1 m gives 1000.
        /// Anything else is converted with the invariant culture.
        /// </summary>
        private static double ToDouble(object value)
        {
            if (value is Length)
            {
                return ((Length)value).Millimeters;
            }
            if (value is Mass)
            {
                return ((Mass)value).Kilograms;
            }
            if (value is Area)
            {
                return ((Area)value).MillimetersSquared;
            }
            if (value is Volume)
            {
                return ((Volume)value).MillimetersCubed;
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
