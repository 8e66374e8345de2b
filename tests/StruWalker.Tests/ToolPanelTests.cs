/*
 * Tests that open the app on a sample model, drive one tool panel each and check the resulting
 * document or display state. Panels are opened through app.Click, found with Panel and reached
 * through non-public fields and methods by reflection. Dialogs that a step opens get their answers
 * queued just before that step, since they are answered in the order they open. Files each test
 * writes go to the temp folder and are deleted within the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Ionic.Zip;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Edits made in StruWalker's tool panels (mark-ups, viewpoints, Gantt chart, comparison, materials, user attributes, find by attribute), carried to what the user sees or what is stored.</summary>
    public class ToolPanelTests
    {
        [Fact]
        public void S12_ABcfZipWithAVersionFileAtItsRootImportsOnlyItsTopic()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("MarkUp");
                MarkUpToolControl panel = Panel<MarkUpToolControl>(app);
                // The mark-up covers every model's identifier and the 3D view's current area; a
                // blank 16-by-16 bitmap stands in as its snapshot so the write has an image to
                // store.
                var markUp = new MarkUp(control.StruWalkerDocument.Models.Select(model => model.Identifier).ToList(), control.View3DControl.DisplayRectangle);
                markUp.Viewpoint = control.View3DControl.Camera.CameraSetup;
                markUp.ViewPointImage = new Bitmap(16, 16);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bcfzip");
                Invoke(panel, "WriteBCFFile", file, markUp);
                // ZipFile.Save writes back to the file it was read from, so the written archive
                // gains a root version entry beside the topic.
                using (ZipFile zip = ZipFile.Read(file))
                {
                    zip.AddEntry("bcf.version", "<Version VersionId=\"1.0\" />");
                    zip.Save();
                }

                Invoke(panel, "ParseBCFFile", file);
                File.Delete(file);
                // Exactly one mark-up, the written one, must come back; the root version file must
                // not be read as a second topic.
                Assert.Equal(markUp.Identifier, Assert.Single(control.StruWalkerDocument.MarkUps).Identifier);
            }
        }

        [Fact]
        public void S13_GoingToAnUpdatedViewpointShowsTheColoursOfTheUpdate()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                Entity first = control.GetAllEntities().First();
                app.Click("Viewpoints");
                var toolbar = Field<UltraToolbarsManager>(Panel<ViewPointControl>(app), "mViewPointToolbarsManager");
                ClickTool(toolbar, "AddViewPoint");

                // Red is the colour stored by the update, and blue is the later change that
                // viewing the viewpoint must undo.
                first.DisplayColor = Color.Red;
                // Queued before the update because the answer goes to the next message box that
                // opens.
                app.AnswerNextMessageBox(DialogResult.Yes);
                ClickTool(toolbar, "UpdateViewPoint");
                first.DisplayColor = Color.Blue;
                ClickTool(toolbar, "ViewViewPoint");
                // ToArgb compares the colour values only; Color equality also compares names, so a
                // restored colour built from ARGB would not equal Color.Red.
                Assert.Equal(Color.Red.ToArgb(), first.DisplayColor.ToArgb());
            }
        }

        [Fact]
        public void S17_AOneWeekTaskIsImportedAsOneWeek()
        {
            using (var app = new StruWalkerApp())
            {
                string schedule = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                // The one task lasts 40 hours of work, which the test name calls one week.
                File.WriteAllText(schedule, "<Project xmlns='http://schemas.microsoft.com/project'><Name>Erection.mpp</Name><Tasks><Task><ID>1</ID><Name>Columns</Name><Start>2024-03-04T08:00:00</Start><Duration>PT40H0M0S</Duration><DurationFormat>9</DurationFormat><OutlineNumber>1</OutlineNumber><Milestone>0</Milestone></Task></Tasks></Project>");
                app.Click("ShowGanttChartPanel");
                GanttChartControl gantt = Panel<GanttChartControl>(app);
                OutputJobTests.AnswerNextFileDialog(schedule);
                ClickTool(Field<UltraToolbarsManager>(gantt, "mToolbarsManager"), "ImportChart");
                File.Delete(schedule);

                // The chart sits in the first model's chart collection, and Value takes the chart
                // from its single entry.
                var chart = Assert.Single(app.Form.StruWalkerControl.StruWalkerDocument.Models[0].GanttCharts).Value;
                // Stored as 7 calendar days, not as 40 hours.
                Assert.Equal(TimeSpan.FromDays(7), Assert.Single(chart.GanttSource.Tables["Tasks"].Rows.Cast<System.Data.DataRow>())["TaskDuration"]);
            }
        }

        [Fact]
        public void S18_RemovingALoadedRevisionKeepsTheMainDocumentAndTheOtherRevisionPaired()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerDocument document = app.Form.StruWalkerControl.StruWalkerDocument;
                // Both revisions are written before comparison mode starts, each differing from
                // the open model only in the second member's mark.
                string first = Revision(document, "C8"), second = Revision(document, "C9");
                app.Click("ComparisonMode");
                foreach (string revision in new[] { first, second })
                {
                    OutputJobTests.AnswerNextFileDialog(revision);
                    app.Click("LoadModel");
                    File.Delete(revision);
                }
                List<StruWalkerDocument> documents = app.Form.ComparisonDocumentList;
                // After the two loads the list holds the main document at 0, the first revision at
                // 1 and the second at 2; the second is the one that must stay.
                StruWalkerDocument kept = documents[2];
                ComparisonModeControl panel = Panel<ComparisonModeControl>(app);
                // List item 1 is the first revision, the one removed.
                panel.ListViewModels.SelectedItems.Add(panel.ListViewModels.Items[1]);
                // The field is typed as Control, which has no public PerformClick, so the method
                // is found on the runtime type.
                Field<Control>(panel, "buttonRemove").GetType().GetMethod("PerformClick").Invoke(Field<Control>(panel, "buttonRemove"), null);

                Assert.Equal(new[] { document, kept }, documents);
                app.Click("Compare");
                // Comparing after the removal must use the remaining revision, showing the list
                // and the comparison stayed paired.
                Assert.Same(kept, panel.ComparisonDocument);
            }
        }

        [Fact]
        public void S18_ComparingInTheAttributeViewColoursTheModifiedMember()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerDocument document = app.Form.StruWalkerControl.StruWalkerDocument;
                string revision = Revision(document, "C9");
                app.Click("ComparisonMode");
                Panel<ComparisonModeControl>(app).mAttributeViewMode = ComparisonModeControl.AttributeViewMode.Advanced;
                OutputJobTests.AnswerNextFileDialog(revision);
                app.Click("LoadModel");
                File.Delete(revision);
                app.Click("Compare");
                // The second member is the only one whose mark differs from the C9 revision, so it
                // alone must take this colour.
                Assert.Equal(Color.PaleGoldenrod, document.Models[0].Entities[1].DisplayColor);
            }
        }

        [Fact]
        public void S24_AMaterialWhoseTextureHasAnImageButNoFileShowsTheImageInThePreview()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("Materials");
                MaterialsToolControl panel = Panel<MaterialsToolControl>(app);
                var image = new Bitmap(16, 16);
                // The texture is built from the bitmap alone, with no file behind it.
                app.Form.GetSelectedModel().Materials.Add(new Material { MaterialName = "Rust", Texture = TALLENEX.Render.Factory.CreateTexture(image, false, false) });
                panel.PopulateMaterialCombo();
                var combo = Field<UltraComboEditor>(panel, "mCurrentMaterialCombo");
                // The new material is expected to be the last item.
                combo.SelectedIndex = combo.Items.Count - 1;
                // Assert.Same requires the very bitmap given to the texture.
                Assert.Same(image, Field<UltraPictureBox>(panel, "mMaterialPreview").Image);
            }
        }

        [Fact]
        public void S25_ClearingTheNameOfAUserAttributeKeepsTheAttribute()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                var grid = Field<UltraGrid>(Field<Control>(app.Form, "mUserAttributeControl"), "mUserAttributesGrid");
                foreach (string name in new[] { "Lift", "Crew" })
                {
                    // Column 1 of the last grid row takes the attribute type; committing it adds a
                    // fresh last row, so the row just typed into is then second from the bottom,
                    // where the name goes.
                    TypeIntoCell(grid, -1, 1, StruCadSystemStrings.IntegerCaption);
                    TypeIntoCell(grid, -2, 0, name);
                }
                var view = Field<DataGridView>(grid, "_view");
                // Leaving the row commits the new attributes before the first is checked.
                view.CurrentCell = view.Rows[0].Cells[0];
                Assert.NotNull(control.StruWalkerDocument.Models[0].GetAttributeDefinitionByName("Lift"));

                // Clearing the name of the first attribute, then leaving the row, must not delete
                // the attribute from any model.
                TypeIntoCell(grid, 0, 0, string.Empty);
                view.CurrentCell = view.Rows[1].Cells[0];
                Application.DoEvents();
                Assert.All(control.StruWalkerDocument.Models, model => Assert.NotNull(model.GetAttributeDefinitionByName("Lift")));
            }
        }

        [Fact]
        public void S25_PreviousAfterTheMatchesShrankStepsToTheLastMatch()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                // The find panel is built when the tool's drop-down opens, so its open event is
                // raised directly.
                typeof(ToolBase).GetMethod("RaiseBeforeToolDropdown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Ribbon.Tools["FindByAttribute"], null);
                var find = Field<Control>(app.Form, "mFindByAttributeControl");
                Field<UltraComboEditor>(find, "mAttributeComboEditor").Value = control.StruWalkerDocument.Models[0].GetAttributeDefinitionByName("Length");
                Field<UltraComboEditor>(find, "mValueComboEditor").Value = new Length(3000);
                Entity[] columns = control.GetSelectedEntities().ToArray();
                // Choosing Length 3000 selects the matches at once; the sample model has four.
                Assert.Equal(4, columns.Length);
                Invoke(find, "NextButton_Click", null, EventArgs.Empty);
                Invoke(find, "NextButton_Click", null, EventArgs.Empty);
                Invoke(find, "NextButton_Click", null, EventArgs.Empty);

                // Deselecting two of the four leaves two matches, whose last index is 1, while the
                // three Next clicks left the current index past the end of that shorter list.
                columns[1].Selected = columns[2].Selected = false;
                Invoke(find, "PreviousButton_Click", null, EventArgs.Empty);
                Assert.Equal(1, Field<int>(find, "mCurrentIndex"));
            }
        }

        /// <summary>Writes the model with the second member's mark changed, as a revision to compare against.</summary>
        private static string Revision(StruWalkerDocument document, string mark)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx");
            int id = 0;
            // Every entity and then every assembly, model by model, gets a sequential ID H0, H1,
            // H2 and so on, written into the open document as well as the revision so their items
            // share IDs.
            document.Models.SelectMany(model => model.Entities.Cast<ModelObject>().Concat(model.Assemblies)).ToList().ForEach(item => item.InstanceID = "H" + id++);
            document.Models[0].Entities[1].SetAttribute("Mark", mark);
            document.SerializeToFile(file, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
            // Only the file keeps the given mark; the open document's second member gets C2.
            document.Models[0].Entities[1].SetAttribute("Mark", "C2");
            return file;
        }

        /// <summary>Types into a grid cell as a person does: clicks the cell, types and leaves it. A negative row counts from the bottom.</summary>
        private static void TypeIntoCell(UltraGrid grid, int row, int column, string text)
        {
            Application.DoEvents();
            var view = Field<DataGridView>(grid, "_view");
            // With 5 rows, row -1 is index 4 and row -2 is index 3.
            view.CurrentCell = view.Rows[row < 0 ? view.Rows.Count + row : row].Cells[column];
            // BeginEdit(true) selects the cell's text, so setting the editor text replaces it
            // whole.
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            view.EndEdit();
            // Pending messages run before and after, so validation and row commits raised by the
            // edit take effect before the caller goes on.
            Application.DoEvents();
        }

        private static void Invoke(object owner, string method, params object[] arguments)
        {
            // GetMethod finds private methods of the runtime type only, not of its base classes; a
            // missing name returns null and an overloaded one throws AmbiguousMatchException.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        private static T Panel<T>(StruWalkerApp app) where T : Control
        {
            // Messages are run first so a panel shown by the last click is in the control tree;
            // Assert.Single fails on none as on several.
            Application.DoEvents();
            return Assert.Single(All(app.Form).OfType<T>());
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth-first, each control before its children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField with NonPublic does not return private fields declared on base classes, so
            // each base type is searched in turn, nearest first; a field declared on a base ribbon
            // form is found from a derived window.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    // The cast must match the field's type exactly for value types, such as int
                    // for mCurrentIndex.
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        private static void ClickTool(UltraToolbarsManager toolbars, string key)
        {
            // Clicks the tool on a panel's own toolbar directly, without opening menus as
            // app.Click does; the single argument is passed as null.
            typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbars.Tools[key], new object[] { null });
        }
    }
}
