/*
 * Checks that the all-parts export still writes its file when a beam's delivery date is free text
 * instead of a date. The test builds an active document with one beam, finds the command method by
 * the add-in assembly's command-class and command-method attributes, invokes it on a new instance,
 * and reads the written file back. One handler answers every dialog: it types the temp path into
 * an editable combo box when the dialog has one, then presses OK or Save.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.Runtime;
using TALLENEX.Applications.StruWalker.Controls;
using Xunit;

// The commands share the host's active document and answer dialogs on one UI thread, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddIn.Tests
{
    /// <summary>EXPORTBIMREVIEWALL (A1) run as the host runs it, on a drawing of one beam.</summary>
    public class ExportCommandsTests : IDisposable
    {
        /// <summary>
        /// A GUID-named path per test instance; Dispose removes it even if the export never wrote
        /// it.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "AddInTest-" + Guid.NewGuid().ToString("N") + ".bswx");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void ExportAllWritesTheFileWhenAPartsDeliveryDateIsFreeText()
        {
            Application.DocumentManager.MdiActiveDocument = new Document { Name = @"C:\Jobs\Warehouse.dwg" };
            // "week 12" is the value under test: free text where a date would be.
            var beam = new Beam { IsMainPart = true, MainPartNumber = "A1", SinglePartNumber = "b1", ProfSectionName = "HEA 200", BeamLength = 6, DeliveryDate = "week 12",
                Representation = new Autodesk.AutoCAD.DatabaseServices.Entity { Minimum = new[] { 0.0, 0, 0 }, Maximum = new[] { 6.0, 0.2, 0.19 }, Color = new Autodesk.AutoCAD.Colors.Color(System.Drawing.Color.Red) } };
            Application.DocumentManager.MdiActiveDocument.Drawing.Objects.Add(beam);

            var commandClass = typeof(BIMReviewAdvanceSteelAddin.ExportCommands).Assembly.GetCustomAttributes<CommandClassAttribute>().Single().Type;
            var command = commandClass.GetMethods().Single(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => a.GlobalName == "EXPORTBIMREVIEWALL"));
            // OK to the message, the file name typed into the save dialog.
            StruWalker.Tests.Dialogs.WhenOpens(dialog => true, dialog =>
            {
                var controls = All(dialog).ToList();
                // The file name box is the combo box that takes typing; a message box has none, so
                // only the button is pressed.
                var name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                if (name != null)
                {
                    name.Text = _file;
                }
                // "&" is stripped so captions with access-key markers still match.
                controls.OfType<Button>().First(b => new[] { "OK", "Save" }.Contains(b.Text.Replace("&", ""))).PerformClick();
            }, true);
            command.Invoke(Activator.CreateInstance(commandClass), null);
            StruWalker.Tests.Dialogs.Check();

            var model = StruWalkerDocument.DeserializeFromFile(_file).Models.Single();
            // The beam's handle comes back as the exported "ID" attribute.
            Assert.Equal(new[] { beam.Handle }, model.Entities.Select(e => { e.GetAttribute("ID", out string id); return id; }));
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
