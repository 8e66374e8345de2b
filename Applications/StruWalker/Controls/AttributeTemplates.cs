/*
 * Saves colour-by-attribute templates and their reusable condition sets as XML files, and reads
 * them back. A template holds components, each pairing a colour and a transparency with an item,
 * and an item holds conditions that each name an attribute, a comparison and a value. Template
 * Read and Write call the item's FromXml and ToXml, so a template file carries each item's full
 * XML inside its Component element, while an item can also be saved alone in its own folder.
 * Condition values are written as invariant-culture text and parsed back into the attribute's
 * recorded type when they convert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TALLENEX.Applications.StruWalker.Controls.AttributeTemplates;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// A colour-by-attribute template: components, each an item (a set of attribute conditions)
    /// with the colour and transparency given to what the item selects. Kept as XML files in
    /// <see cref="UserFolder"/>.
    /// </summary>
    public class AttributeTemplate
    {
        /// <summary>
        /// ListOfComponents hands out this list itself, so callers edit the template in place; Read
        /// clears it before refilling.
        /// </summary>
        private readonly List<AttributeTemplateComponent> mComponents = new List<AttributeTemplateComponent>();

        public static string UserFolder
        {
            // Built on the common application data folder, so every user of the machine shares the
            // same templates.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\AttributeTemplates\User"); }
        }

        public string TemplateName { get; set; }

        public List<AttributeTemplateComponent> ListOfComponents
        {
            get { return mComponents; }
        }

        /// <summary>
        /// Replaces the name and components with the file's contents; the name falls back to the
        /// file name without extension when the root has no Name attribute.
        /// </summary>
        public void Read(string fileName)
        {
            XElement root = XElement.Parse(File.ReadAllText(fileName));
            TemplateName = (string)root.Attribute("Name") ?? Path.GetFileNameWithoutExtension(fileName);
            mComponents.Clear();
            foreach (XElement element in root.Elements("Component"))
            {
                AttributeTemplateComponent component = new AttributeTemplateComponent();
                // Colour is the eight hex digits Write produces: "FF0000FF" parses to 0xFF0000FF,
                // which FromArgb reads as opaque blue.
                component.Colour = Color.FromArgb(int.Parse((string)element.Attribute("Colour"), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                component.Transparency = (byte)(int)element.Attribute("Transparency");
                // The nested item element is read with the same code as a standalone item file.
                component.AttributeTemplateItem = AttributeTemplateItem.FromXml(element.Element("AttributeTemplateItem"));
                mComponents.Add(component);
            }
        }

        /// <summary>Writes the template to <see cref="UserFolder"/>, named after it.</summary>
        public void Write()
        {
            Directory.CreateDirectory(UserFolder);
            // Colour is written as ToArgb in eight hex digits, so opaque red becomes "FFFF0000".
            // The file name goes through SafeFileName, so two templates whose names differ only in
            // replaced characters share one file.
            new XElement("AttributeTemplate", new XAttribute("Name", TemplateName ?? string.Empty),
                mComponents.Select(component => new XElement("Component",
                    new XAttribute("Colour", component.Colour.ToArgb().ToString("X8", CultureInfo.InvariantCulture)),
                    new XAttribute("Transparency", component.Transparency),
                    component.AttributeTemplateItem.ToXml()))).Save(Path.Combine(UserFolder, AttributeTemplateItem.SafeFileName(TemplateName) + ".xml"));
        }

        public override string ToString()
        {
            return TemplateName ?? string.Empty;
        }
    }
}

namespace TALLENEX.Applications.StruWalker.Controls.AttributeTemplates
{
    public static class ColourByAttributeTemplateItem
    {
        public enum ComparisonCondtionEnum
        {
            /// <summary>
            /// Saved files store these members by name (ToXml writes the enum's text and FromXml
            /// uses Enum.Parse), so renaming a member stops older files from loading.
            /// </summary>
            Equal,
            NotEqual,
            LessThan,
            LessThanOrEqual,
            GreaterThan,
            GreaterThanOrEqual,
            Begins,
            Ends,
            Contains,
            NotBegins,
            NotEnds,
            NotContains
        }
    }

    /// <summary>One line of a template: an item and how what it selects is shown.</summary>
    public class AttributeTemplateComponent
    {
        public AttributeTemplateItem AttributeTemplateItem { get; set; }

        public Color Colour { get; set; }

        public byte Transparency { get; set; }
    }

    /// <summary>A named set of conditions, all of which an entity or assembly must meet. Kept in <see cref="UserFolder"/>.</summary>
    public class AttributeTemplateItem
    {
        private readonly List<AttributeTemplateItemCondition> mConditions = new List<AttributeTemplateItemCondition>();

        public static string UserFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\AttributeTemplateItems\User"); }
        }

        public string ItemName { get; set; }

        public List<AttributeTemplateItemCondition> ItemConditions
        {
            get { return mConditions; }
        }

        /// <summary>Writes the item to <see cref="UserFolder"/>, named after it.</summary>
        public void Write()
        {
            Directory.CreateDirectory(UserFolder);
            // Uses the same XML as a component's embedded item, so either form can be read with
            // FromXml.
            ToXml().Save(Path.Combine(UserFolder, SafeFileName(ItemName) + ".xml"));
        }

        public static AttributeTemplateItem Read(string fileName)
        {
            return FromXml(XElement.Parse(File.ReadAllText(fileName)));
        }

        public override string ToString()
        {
            return ItemName ?? string.Empty;
        }

        internal XElement ToXml()
        {
            // One Condition element per condition, with every field as an attribute. Type holds
            // the assembly-qualified name so that Type.GetType can resolve types outside the core
            // library, and a null DataType is stored as System.String. Value uses the invariant
            // culture, so 2.5 is written "2.5" in any locale.
            return new XElement("AttributeTemplateItem", new XAttribute("Name", ItemName ?? string.Empty),
                mConditions.Select(condition => new XElement("Condition",
                    new XAttribute("Item", condition.Item ?? string.Empty),
                    new XAttribute("Key", condition.Attribute.Key ?? string.Empty),
                    new XAttribute("Name", condition.Attribute.Name ?? string.Empty),
                    new XAttribute("Type", condition.Attribute.DataType == null ? typeof(string).FullName : condition.Attribute.DataType.AssemblyQualifiedName),
                    new XAttribute("Propagate", condition.Attribute.PropagateToChildren),
                    new XAttribute("Condition", condition.Condition),
                    new XAttribute("Value", Convert.ToString(condition.Value, CultureInfo.InvariantCulture) ?? string.Empty))));
        }

        /// <summary>
        /// Reverses ToXml. An empty Key becomes null again, matching ToXml writing null as empty. A
        /// Type name that does not resolve falls back to string, and then ParseValue keeps the raw
        /// text. The Key, Propagate and Condition attributes are required.
        /// </summary>
        internal static AttributeTemplateItem FromXml(XElement element)
        {
            AttributeTemplateItem item = new AttributeTemplateItem();
            item.ItemName = (string)element.Attribute("Name");
            foreach (XElement conditionElement in element.Elements("Condition"))
            {
                string key = (string)conditionElement.Attribute("Key");
                AttributeDefinition definition = new AttributeDefinition();
                definition.Key = key.Length == 0 ? null : key;
                definition.Name = (string)conditionElement.Attribute("Name");
                definition.DataType = Type.GetType((string)conditionElement.Attribute("Type")) ?? typeof(string);
                definition.PropagateToChildren = (bool)conditionElement.Attribute("Propagate");
                AttributeTemplateItemCondition condition = new AttributeTemplateItemCondition();
                condition.Item = (string)conditionElement.Attribute("Item");
                condition.Attribute = definition;
                condition.Condition = (ColourByAttributeTemplateItem.ComparisonCondtionEnum)Enum.Parse(typeof(ColourByAttributeTemplateItem.ComparisonCondtionEnum), (string)conditionElement.Attribute("Condition"));
                condition.Value = AttributeTemplateItemCondition.ParseValue((string)conditionElement.Attribute("Value"), definition.DataType);
                item.ItemConditions.Add(condition);
            }
            return item;
        }

        internal static string SafeFileName(string name)
        {
            // Null or empty names become "Unnamed". Each invalid file-name character, plus both
            // slashes, becomes an underscore, so "A/B:C" gives "A_B_C".
            string text = string.IsNullOrEmpty(name) ? "Unnamed" : name;
            foreach (char invalid in Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/' }))
            {
                text = text.Replace(invalid, '_');
            }
            return text;
        }
    }

    /// <summary>
    /// A test of one attribute of an entity ("Entity") or assembly (any other <see cref="Item"/>).
    /// <see cref="Value"/> has the attribute's own type, so it compares with the attribute's values.
    /// </summary>
    public class AttributeTemplateItemCondition
    {
        public string Item { get; set; }

        public AttributeDefinition Attribute { get; set; }

        public ColourByAttributeTemplateItem.ComparisonCondtionEnum Condition { get; set; }

        public object Value { get; set; }

        /// <summary>The text as a value of the attribute's type; the text itself when it does not convert.</summary>
        public static object ParseValue(string text, Type dataType)
        {
            // Types that are not IConvertible, such as Color, cannot go through
            // Convert.ChangeType, so they keep the text.
            if (dataType == null || dataType == typeof(string) || !typeof(IConvertible).IsAssignableFrom(dataType))
            {
                return text;
            }
            try
            {
                // "12.5" with double gives 12.5 as a double; "abc" with int throws in ChangeType
                // and comes back as "abc".
                return Convert.ChangeType(text, dataType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return text;
            }
        }
    }
}
