using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// A "select similar" rule: entities are similar when every listed attribute has the same value.
    /// Kept as an XML file named after the rule in <see cref="UserFolder"/>.
    /// </summary>
    public class SimilarEntityConfiguration
    {
        private readonly List<AttributeDefinition> mAttributes = new List<AttributeDefinition>();

        public static string UserFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\SimilarEntityConfigs\User"); }
        }

        public string ConfigurationName { get; set; }

        public List<AttributeDefinition> ListOfAttributes
        {
            get { return mAttributes; }
        }

        public void Read(string fileName)
        {
            XElement root = XElement.Parse(File.ReadAllText(fileName));
            ConfigurationName = (string)root.Attribute("Name");
            mAttributes.Clear();
            foreach (XElement element in root.Elements("Attribute"))
            {
                string key = (string)element.Attribute("Key");
                mAttributes.Add(new AttributeDefinition
                {
                    Key = string.IsNullOrEmpty(key) ? null : key,
                    Name = (string)element.Attribute("Name"),
                    DataType = Type.GetType((string)element.Attribute("Type") ?? string.Empty) ?? typeof(string)
                });
            }
        }

        /// <summary>Writes the rule to <see cref="UserFolder"/> as "name.xml".</summary>
        public void Write()
        {
            Directory.CreateDirectory(UserFolder);
            new XElement("SimilarEntityConfiguration", new XAttribute("Name", ConfigurationName ?? string.Empty),
                mAttributes.Select(attribute => new XElement("Attribute",
                    new XAttribute("Key", attribute.Key ?? string.Empty),
                    new XAttribute("Name", attribute.Name ?? string.Empty),
                    new XAttribute("Type", (attribute.DataType ?? typeof(string)).AssemblyQualifiedName)))).Save(FileName);
        }

        /// <summary>The rule's file, as the Select Similar menu finds it from the rule's name.</summary>
        public string FileName
        {
            get { return UserFolder + @"\" + ConfigurationName + ".xml"; }
        }

        public override string ToString()
        {
            return ConfigurationName ?? string.Empty;
        }
    }
}
