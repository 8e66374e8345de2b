/*
 * Round-trips a two-model document through the binary .bswx format and checks what survives. The
 * checks cover model names and identifiers, attribute definitions and values, assembly membership,
 * parent links and the document path. A second test hands the reader a text file that is not a
 * document and expects InvalidDataException. Each test writes to a GUID-named temp file and
 * deletes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    public class NativeFileTests
    {
        [Fact]
        public void DocumentWithTwoModelsSurvivesBswxRoundTrip()
        {
            var document = new StruWalkerDocument();
            // Both models get the same definitions but different values, so the read-back shows
            // whether values land on the right model's entities.
            foreach (string name in new[] { "North", "South" })
            {
                var model = new StruWalkerModel(StruWalkerModel.ModelSource.AdvanceSteel) { Name = name };
                model.AddAttributeDefinition("ID", typeof(string));
                model.AddAttributeDefinition("Length", typeof(Length));
                var assembly = new Assembly(model);
                assembly.SetAttribute("ID", name + "-A1");
                model.AddAssembly(assembly);
                // Two entities per model, with IDs <name>0 and <name>1 and lengths 1000 and 1001,
                // all under the one assembly; South's second entity is therefore South1 with 1001.
                for (int i = 0; i < 2; i++)
                {
                    var entity = new Entity(model, new StruWalkerModel.Body()) { ParentAssembly = assembly };
                    entity.SetAttribute("ID", name + i);
                    entity.SetAttribute("Length", new Length(1000 + i));
                    model.Entities.Add(entity);
                }
                document.AddModel(model);
            }
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx");

            document.SerializeToFile(file, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
            StruWalkerDocument read = StruWalkerDocument.DeserializeFromFile(file);
            // The file is gone before the asserts, yet DocumentPath is still expected to equal it,
            // so the path is kept as given when reading.
            File.Delete(file);

            Assert.Equal(new[] { "North", "South" }, read.Models.Select(model => model.Name));
            Assert.Equal(document.Models.Select(model => model.Identifier), read.Models.Select(model => model.Identifier));
            // The CAD add-in's import: definitions merged across models by name, values read by key.
            var definitions = read.Models.SelectMany(model => model.AttributeDefinitions).Distinct(new AttributeEqualityComparer()).ToDictionary(definition => definition.Name);
            // Distinct collapses the four definitions from both models to two, and the test
            // expects ID before Length.
            Assert.Equal(new[] { "ID", "Length" }, definitions.Keys);
            StruWalkerModel south = read.Models[1];
            Entity second = south.Entities[1];
            // Distinct keeps the first of equal items, so this key belongs to North's definition;
            // reading a South entity with it checks that keys agree across models.
            Assert.True(second.GetAttribute(definitions["ID"].Key, out string id));
            Assert.Equal("South1", id);
            // Length is read through South's own definition looked up by name, the other lookup
            // path.
            Assert.True(second.GetAttribute(south.GetAttributeDefinition("Length"), out Length length));
            Assert.Equal(1001, length.Millimeters);
            Assembly assemblyRead = Assert.Single(south.Assemblies);
            Assert.Same(assemblyRead, second.ParentAssembly);
            // The assembly's entity list is expected to match the model's entities, in the same
            // order.
            Assert.Equal(south.Entities, assemblyRead.Entities);
            Assert.True(assemblyRead.GetAttribute("ID", out string assemblyId));
            Assert.Equal("South-A1", assemblyId);
            // Reading also restores the back-link from each model to the document that now holds
            // it.
            Assert.Same(read, south.ParentDocument);
            Assert.Equal(file, read.DocumentPath);
        }

        [Fact]
        public void FileThatIsNotADocumentIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx");
            // Text that opens like an ISO 10303-21 exchange file, not a .bswx document.
            File.WriteAllText(file, "ISO-10303-21;");
            try
            {
                Assert.Throws<InvalidDataException>(() => StruWalkerDocument.DeserializeFromFile(file));
            }
            finally
            {
                // The finally block removes the file even when the Throws assertion fails.
                File.Delete(file);
            }
        }
    }
}
