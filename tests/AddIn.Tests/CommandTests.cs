/*
 * Runs the add-in's export and import commands end to end on a small drawing: the constructor
 * makes an active document holding a beam, a plate and a bolt pattern whose connections link them
 * both ways, and each test runs a command and then reads the written file back or inspects the
 * parts. RunCommand finds the command method through the add-in assembly's attributes, hands
 * Answer to the dialog helper for every dialog that opens, and invokes the method on a new
 * instance of the command class. Each test instance writes to its own GUID-named temp file, which
 * Dispose deletes, so tests never read one another's output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.Runtime;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Utility;
using Xunit;
using AcadEntity = Autodesk.AutoCAD.DatabaseServices.Entity;
using Color = Autodesk.AutoCAD.Colors.Color;

namespace AddIn.Tests
{
    /// <summary>
    /// Runs the add-in's commands the way the host does (command class and methods found by their
    /// attributes) on a drawing of a beam, an end plate connected to it and a bolt pattern. The
    /// add-in's dialogs are answered as a person would: OK to the message, a file name typed into
    /// the file dialog, a mapping chosen in the attribute map grid (run under Xvfb).
    /// </summary>
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// Answer types this path into the file dialog, so both the export's output and the
        /// import's input are this one file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "AddInTest-" + Guid.NewGuid().ToString("N") + ".bswx");
        private readonly Beam _beam;
        private readonly Plate _plate;
        private readonly BoltPattern _bolts;

        public CommandTests()
        {
            // The exported model is expected to be named "Warehouse", the file name of this path
            // without its folder or extension.
            Application.DocumentManager.MdiActiveDocument = new Document { Name = @"C:\Jobs\Warehouse.dwg" };
            // The length 6 and the solid's 6-unit extent along X are both checked as 6000 below:
            // the export scales drawing units by 1000 into millimetres.
            _beam = new Beam { IsMainPart = true, MainPartNumber = "A1", SinglePartNumber = "b1", ProfSectionName = "HEA 200", BeamLength = 6, Representation = Solid(0, 0, 0, 6, 0.2, 0.19, System.Drawing.Color.Red) };
            // The plate shares main part number A1 but is not a main part, so it falls in the
            // beam's assembly.
            _plate = new Plate { MainPartNumber = "A1", SinglePartNumber = "p1", Length = 0.3, Width = 0.2, Thickness = 0.015, Representation = Solid(6, 0, 0, 6.015, 0.2, 0.3, System.Drawing.Color.Blue) };
            // The bolt pattern has no part numbers, so it gets no parent assembly and an empty
            // mark on import.
            _bolts = new BoltPattern { Representation = Solid(5.98, 0.02, 0.02, 6.04, 0.18, 0.17, System.Drawing.Color.Gold) };
            _beam.Connections.Add(_plate);
            // The plate-to-beam link is what lets an export of the plate alone find its assembly.
            _plate.Connections.AddRange(new AtomicElement[] { _beam, _bolts });
            _bolts.Connections.Add(_plate);
            // The order added here is the entity order the export tests expect.
            Application.DocumentManager.MdiActiveDocument.Drawing.Objects.AddRange(new AtomicElement[] { _beam, _plate, _bolts });
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, so a test that failed before
            // writing still disposes cleanly.
            File.Delete(_file);
        }

        [Fact]
        public void ExportAllWritesEveryPartWithAttributesBodiesAndAssemblies()
        {
            RunCommand("EXPORTBIMREVIEWALL");

            // Single fails the test if the file holds more or fewer than one model.
            var model = StruWalkerDocument.DeserializeFromFile(_file).Models.Single();
            Assert.Equal("Warehouse", model.Name);
            // Each part's handle is exported as its "ID" attribute, in drawing order.
            Assert.Equal(new[] { _beam.Handle, _plate.Handle, _bolts.Handle }, model.Entities.Select(e => Text(e, "ID")));
            var beam = model.Entities[0];
            Assert.Equal("HEA 200", Text(beam, "Profile"));
            beam.GetAttribute("Length", out Length length);
            // Compared to six decimal places, since the length is derived by scaling.
            Assert.Equal(6000, length.Millimeters, 6);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), beam.InitialColor.ToArgb());
            Assert.Equal(6000, beam.BoundingBox.MaxPoint.X - beam.BoundingBox.MinPoint.X, 6);
            var assembly = model.Assemblies.Single();
            // The assembly holds the two parts numbered A1; the bolt pattern is left out.
            Assert.Equal(new[] { _beam.Handle, _plate.Handle }, assembly.Entities.Select(e => Text(e, "ID")));
            Assert.Null(model.Entities[2].ParentAssembly);
        }

        [Fact]
        public void ExportSelectedWritesOnlyThePickedParts()
        {
            // Preselected parts stand in for a user's pick before the command runs.
            Application.DocumentManager.MdiActiveDocument.Editor.ImpliedSelection.AddRange(new object[] { _plate, _bolts });

            RunCommand("EXPORTBIMREVIEWSELECTED");

            var model = StruWalkerDocument.DeserializeFromFile(_file).Models.Single();
            Assert.Equal(new[] { _plate.Handle, _bolts.Handle }, model.Entities.Select(e => Text(e, "ID")));
            // The plate's assembly is its main part's, found through the connection to the beam.
            Assert.Equal(model.Entities[0], model.Assemblies.Single().Entities.Single());
        }

        [Fact]
        public void ImportWritesMappedAttributesBackToTheParts()
        {
            // Export first so the import has a file; the change afterwards makes a value that
            // comes from the file tell itself apart from the drawing's current value.
            RunCommand("EXPORTBIMREVIEWALL");
            _beam.SinglePartNumber = "changed";

            // Keys are labels in the grid's first column and values are what gets chosen in its
            // second column.
            RunCommand("IMPORTBIMREVIEW", new Dictionary<string, string> { { "User attribute 1", "Mark" }, { "Heat number", "Single Part Number" } });

            // The beam gets "b1", not "changed", so user attribute 1 is filled from the exported
            // mark; the bolt pattern, which has none, gets "".
            Assert.Equal(new[] { "b1", "p1", "" }, new AtomicElement[] { _beam, _plate, _bolts }.Select(p => p.GetUserAttribute(0)));
            Assert.Equal("p1", _plate.HeatNumber);
        }

        /// <summary>
        /// Builds a coloured box-shaped body from its minimum and maximum corners.
        /// </summary>
        private static AcadEntity Solid(double x0, double y0, double z0, double x1, double y1, double z1, System.Drawing.Color color)
        {
            return new AcadEntity { Minimum = new[] { x0, y0, z0 }, Maximum = new[] { x1, y1, z1 }, Color = new Color(color) };
        }

        private static string Text(Entity entity, string key)
        {
            entity.GetAttribute(key, out string value);
            return value;
        }

        /// <summary>Runs the named command of the add-in, answering its dialogs while it runs.</summary>
        private void RunCommand(string name, Dictionary<string, string> mapping = null)
        {
            var addIn = typeof(BIMReviewAdvanceSteelAddin.ExportCommands).Assembly;
            var commandClass = addIn.GetCustomAttributes<CommandClassAttribute>().Single().Type;
            // Single makes the test fail if two methods carry the same global name, or none does.
            var command = commandClass.GetMethods().Single(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => a.GlobalName == name));
            // The predicate accepts every dialog, so Answer is given each one that opens while the
            // command runs.
            StruWalker.Tests.Dialogs.WhenOpens(dialog => true, dialog => Answer(dialog, mapping), true);
            command.Invoke(Activator.CreateInstance(commandClass), null);
            StruWalker.Tests.Dialogs.Check();
        }

        private void Answer(Form dialog, Dictionary<string, string> mapping)
        {
            var controls = All(dialog).ToList();
            // A grid means the attribute map dialog; the mapping must not be null for a command
            // that shows it, as TryGetValue is called on it.
            var grid = controls.OfType<DataGridView>().FirstOrDefault();
            if (grid != null)
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Rows whose label is not in the mapping keep their current choice.
                    if (mapping.TryGetValue(row.Cells[0].Value.ToString(), out string attribute))
                    {
                        row.Cells[1].Value = attribute;
                    }
                }
                Click(controls, "Continue");
            }
            else if (controls.OfType<ComboBox>().Any())
            {
                // The file name box is the one that takes typing (the file type box is a list).
                controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = _file;
                // One branch serves both the export's save dialog and the import's open dialog.
                Click(controls, "Save", "Open");
            }
            else
            {
                // Neither grid nor combo box: a message box, accepted with OK.
                Click(controls, "OK");
            }
        }

        private static void Click(IEnumerable<Control> controls, params string[] texts)
        {
            // Removing "&" lets a caption with an access-key marker such as "&Save" match; First
            // throws if no button matches.
            controls.OfType<Button>().First(b => texts.Contains(b.Text.Replace("&", ""))).PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Flattens the control tree depth-first, each control before its children, since
            // buttons and boxes sit inside nested panels.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
