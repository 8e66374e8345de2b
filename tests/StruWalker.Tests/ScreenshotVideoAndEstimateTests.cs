/*
 * Checks that the screenshot and video dialogs refuse to save with an empty width, and that the
 * estimate XML lists the selected item's grade and mark. Dialogs.WhenOpens registers a handler
 * before the ribbon click that opens the dialog; the shared helper then empties the width, presses
 * Save, checks that the dialog stayed open and cancels. The estimate test marks one entity and
 * reads the XML file path returned by a private form method.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>The screenshot and video dialogs with a size cleared (S22) and the estimate file's items (S20).</summary>
    public class ScreenshotVideoAndEstimateTests
    {
        private static T Field<T>(object target, string name)
        {
            // Looks only at fields declared on the runtime type; private fields of base classes
            // are not found.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Clears the width, presses Save (the dialog must stay open), then presses Cancel.</summary>
        private static void ClearWidthSaveThenCancel(Form dialog)
        {
            // As a person deleting the digits in the width box.
            StruWalkerApp.Descendants(Field<Control>(dialog, "mWidthNumericEditor")).OfType<TextBox>().Single().Text = "";
            // Validation pushes the empty text into the numeric editor, which is why its Value is
            // expected to be null.
            dialog.ValidateChildren();
            Assert.Null(Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(dialog, "mWidthNumericEditor").Value);
            Field<Infragistics.Win.Misc.UltraButton>(dialog, "mSaveButton").PerformClick();
            // None means Save did not set a result, so the dialog would not close.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            Field<Infragistics.Win.Misc.UltraButton>(dialog, "mCancelButton").PerformClick();
        }

        [Fact]
        public void S22_SavingAScreenshotWithTheWidthClearedKeepsTheDialogOpen()
        {
            using (var app = new StruWalkerApp())
            {
                string screenshot = Path.Combine(Path.GetTempPath(), "ScreenshotVideoAndEstimateTests.png");
                // Deleting beforehand makes the File.Exists check below show only what this run
                // wrote.
                File.Delete(screenshot);
                Dialogs.WhenOpens<SaveScreenShotForm>(dialog =>
                {
                    dialog.FileName = screenshot;
                    ClearWidthSaveThenCancel(dialog);
                });
                app.Click("TakeScreenshot");
                Assert.False(File.Exists(screenshot));
            }
        }

        [Fact]
        public void S22_RecordingAVideoWithTheWidthClearedKeepsTheDialogOpen()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("CameraPath");
                Control path = StruWalkerApp.Descendants(app.Form).OfType<CameraPathToolControl>().First();
                // Finds the single toolbar manager field by its type; Single fails if there are
                // zero or several.
                var manager = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)typeof(CameraPathToolControl).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Single(field => field.FieldType == typeof(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)).GetValue(path);
                MethodInfo click = typeof(Infragistics.Win.UltraWinToolbars.ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Two key frames with different views, the start view and the plan view, are added
                // before recording.
                click.Invoke(manager.Tools["AddKeyFrame"], new object[] { null });
                app.Click("PlanView");
                click.Invoke(manager.Tools["AddKeyFrame"], new object[] { null });
                Dialogs.WhenOpens<RecordVideoForm>(dialog =>
                {
                    Field<Control>(dialog, "mFilenameTextBox").Text = Path.Combine(Path.GetTempPath(), "ScreenshotVideoAndEstimateTests.avi");
                    ClearWidthSaveThenCancel(dialog);
                });
                // Recording opens RecordVideoForm, which is handled by the callback registered
                // above.
                click.Invoke(manager.Tools["RecordAnimation"], new object[] { null });
            }
        }

        [Fact]
        public void S20_TheEstimateCarriesEachItemsGradeAndMark()
        {
            using (var app = new StruWalkerApp())
            {
                // The first entity is column C1, whose mark is asserted below.
                Entity column = app.Form.StruWalkerControl.GetAllEntities().First();
                column.SetAttribute("Material", "S355");
                column.Selected = true;

                string estimate = (string)typeof(MainStruWalkerForm).GetMethod("GenerateEstimateXML", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Form, null);

                // Exactly one item is expected, so only the selected entity may be written to the
                // estimate.
                XElement item = XDocument.Load(estimate).Descendants("item").Single();
                Assert.Equal("S355", (string)item.Element("grade"));
                Assert.Equal("C1", (string)item.Element("mark"));
            }
        }
    }
}
