/*
 * Checks the output jobs named in the class summary by driving a running application through
 * gallery picks, ribbon clicks and panel toolbar clicks. Each modal dialog is answered by a
 * callback registered before the click that opens it. The helpers use reflection on toolbar and
 * WinForms internals for several jobs: filling a file dialog's name box and pressing its button,
 * copying a gallery's drop-down into a throwaway strip, clicking a panel's own toolbar tool, and
 * taking the document from the shell's print preview. Output files share one folder under the temp
 * path, and NewFile clears each name before use. The estimate test starts this assembly again as a
 * separate program, whose Main makes the selection and asks for the estimate.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Ionic.Zip;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Applications.DrawingViewer.Controls;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S17 and S19-S22 (sequence and Gantt, drawings and CAM files, exports, print, screenshot and video); S18 is in ReviewResultTests.</summary>
    public class OutputJobTests
    {
        /// <summary>
        /// Shared by the tests here and created on demand by NewFile; nothing here empties it, so
        /// each file is deleted by name before reuse.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "OutputJobTests");

        /// <summary>Answers the next file dialog with the file name, as a person typing it and pressing Save/Open.</summary>
        internal static void AnswerNextFileDialog(string fileName)
        {
            // Matches the dialog's form by its type name DialogForm, then reads that form's
            // non-public owner field to reach the FileDialog itself. The name box and the
            // Save/Open button are reached through private WinForms fields looked up by name.
            Dialogs.WhenOpens(open => open.GetType().Name == "DialogForm", open =>
            {
                object dialog = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = fileName;
                ((Button)Field(dialog, "openSaveButton")).PerformClick();
            });
        }

        private static object Field(object target, string name)
        {
            // Looks the field up on FileDialog rather than on the runtime type, because GetField
            // with NonPublic does not return private fields declared on a base class.
            return typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Picks the item with the title in the ribbon gallery, as a click in its drop-down.</summary>
        private static void PickGalleryItem(StruWalkerApp app, string gallery, string title)
        {
            var strip = new ContextMenuStrip();
            // FillDropDown writes the gallery's items into a throwaway strip's collection, so its
            // items can be searched and clicked without opening the ribbon's popup; the type is
            // fetched by name from ToolBase's assembly.
            typeof(Infragistics.Win.UltraWinToolbars.ToolBase).Assembly.GetType("Infragistics.Win.UltraWinToolbars.PopupGalleryTool")
                .GetMethod("FillDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Ribbon.Tools[gallery], new object[] { strip.Items });
            // Single fails the test if no item, or more than one, carries the title.
            strip.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == title).PerformClick();
        }

        /// <summary>Clicks a tool of a panel's own toolbar.</summary>
        private static void ClickPanelTool(Control panel, string key)
        {
            // The panel's toolbar manager is taken as its one non-public field of that type; a
            // panel with none or with two such fields makes Single throw.
            var manager = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)panel.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Single(field => field.FieldType == typeof(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)).GetValue(panel);
            var tool = manager.Tools[key];
            // A state button is toggled, flipping Checked once per call, so calling twice restores
            // it; any other tool is clicked through ToolBase's non-public PerformClick with a null
            // argument.
            if (tool is Infragistics.Win.UltraWinToolbars.StateButtonTool state)
            {
                state.Checked = !state.Checked;
            }
            else
            {
                typeof(Infragistics.Win.UltraWinToolbars.ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, new object[] { null });
            }
        }

        /// <summary>When the next modal dialog of the type opens, fills it in and presses its Save button.</summary>
        private static void WhenDialogOpens<T>(Action<T> fillIn) where T : Form
        {
            // The fill-in runs first so that the Save click sees the filled fields.
            Dialogs.WhenOpens<T>(dialog =>
            {
                fillIn(dialog);
                // T must declare a non-public UltraButton field named mSaveButton; otherwise the
                // lookup fails when the dialog opens.
                var save = (Infragistics.Win.Misc.UltraButton)typeof(T).GetField("mSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                save.PerformClick();
            });
        }

        /// <summary>The document the shell's print preview shows; the preview is closed before it draws (Mono has no printer to lay out its pages).</summary>
        private static PrintDocument ShellPreviewDocument(StruWalkerApp app)
        {
            // Single expects exactly one preview owned by the shell; the using block disposes the
            // preview on return and hands back only its Document.
            using (PrintPreviewDialog preview = app.Shell.OwnedForms.OfType<PrintPreviewDialog>().Single())
            {
                return preview.Document;
            }
        }

        private static string NewFile(string name)
        {
            // Removes any file of that name left by an earlier run, so existence checks start
            // clean and File.Copy, which refuses to overwrite, can succeed.
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, name);
            File.Delete(file);
            return file;
        }

        [Fact]
        public void S19_TheSelectionsDrawingAndCamFileOpenInTheirViewersAndAllDrawingsGoToAZip()
        {
            using (var app = new StruWalkerApp())
            {
                string drawing = NewFile("C1.dwg");
                // An empty .dwg is enough here, because the test only checks which file name the
                // viewer opened.
                File.WriteAllBytes(drawing, new byte[0]);
                string camFile = NewFile("C1.nc1");
                // The sample NC1 file is found four folders above the test output folder.
                File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../../Applications/Cam/samples/beam.nc1"), camFile);
                Entity column = app.Form.StruWalkerControl.GetAllEntities().First();
                column.SetAttribute("Drawing", drawing);
                column.SetAttribute("CamFile", camFile);
                column.Selected = true;

                app.Click("ShowDrawings");
                // Takes the last open form that hosts a DrawingViewerControl and that control's
                // single DrawingView.
                DrawingView view = Application.OpenForms.Cast<Form>().SelectMany(form => form.Controls.OfType<DrawingViewerControl>()).Last().Controls.OfType<DrawingView>().Single();
                Assert.Equal(drawing, view.TDDatabase.getFilename());

                app.Click("ShowCamFile");
                Assert.True(Application.OpenForms.OfType<CamForm>().Last().HasCamFileLoaded);

                string zip = NewFile("drawings.zip");
                AnswerNextFileDialog(zip);
                app.Click("AllDrawingFiles");
                // The zip is expected to hold just C1.dwg, the one drawing set on the selected
                // member above.
                Assert.Equal(new[] { "C1.dwg" }, ZipFile.Read(zip).EntryFileNames);
            }
        }

        [Fact]
        public void S20_KmzAndIfcExportsWriteEveryEntityAndTheEstimateListsTheSelection()
        {
            using (var app = new StruWalkerApp())
            {
                string kmz = NewFile("model.kmz");
                AnswerNextFileDialog(kmz);
                app.Click("ExportGoogleEarthModel");
                string kml = new StreamReader(ZipFile.Read(kmz)["doc.kml"].OpenReader()).ReadToEnd();
                // Splitting on <Placemark> leaves one more piece than there are tags, so 8 pieces
                // mean 7 placemarks, the same count the IFC export is expected to write as proxy
                // elements.
                Assert.Equal(7, kml.Split(new[] { "<Placemark>" }, StringSplitOptions.None).Length - 1);

                string ifc = NewFile("model.ifc");
                AnswerNextFileDialog(ifc);
                app.Click("Export IFC file");
                // Each line that contains IFCBUILDINGELEMENTPROXY( counts as one exported element.
                Assert.Equal(7, File.ReadAllLines(ifc).Count(line => line.Contains("IFCBUILDINGELEMENTPROXY(")));
            }
            // The estimate is handed to the program beside StruWalker's exe; this host's own folder is elsewhere, so Main runs it.
            string folder = AppContext.BaseDirectory;
            // Runs this test assembly's own exe under mono, so Main opens a fresh app, selects two
            // members and asks for the estimate; the process must finish within 120000 ms, two
            // minutes, and exit with 0.
            using (Process run = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "StruWalker.Tests.exe") + "\"") { UseShellExecute = false }))
            {
                Assert.True(run.WaitForExit(120000));
                Assert.Equal(0, run.ExitCode);
            }
            string estimate = Path.Combine(Path.GetTempPath(), "Estimate", "StruWalkerEstimate.xml");
            // The estimate file is expected under Estimate in the temp path, holding two length
            // elements of 3000 each.
            Assert.Equal(new[] { "3000", "3000" }, System.Xml.Linq.XDocument.Load(estimate).Descendants("length").Select(length => length.Value));
            // Processes are matched on their /proc command line, in which every argument ends in
            // NUL: the estimator's exe path, then /F: with the estimate path, then /L:ENG. Single
            // fails if none or several processes match, and Kill then stops the match so no
            // estimator is left running.
            Process estimator = Process.GetProcesses().Single(process => CommandLine(process).EndsWith(Path.Combine(folder, "ACEEstimatingLite.exe") + "\0/F:" + estimate + "\0/L:ENG\0"));
            estimator.Kill();
        }

        /// <summary>As a program: selects two members of the sample model and clicks Generate Estimate (S20).</summary>
        [STAThread]
        private static void Main()
        {
            using (var app = new StruWalkerApp())
            {
                // Take(2) selects the first two entities in the order the control lists them.
                app.Form.StruWalkerControl.GetAllEntities().Take(2).ToList().ForEach(entity => entity.Selected = true);
                app.Click("GenerateEstimate");
            }
        }

        private static string CommandLine(Process process)
        {
            try
            {
                // Reads /proc/<id>/cmdline, so command lines are found only where /proc exists. A
                // process whose entry has gone raises an IOException, and its empty string matches
                // nothing in the search.
                return File.ReadAllText("/proc/" + process.Id + "/cmdline");
            }
            catch (IOException)
            {
                return "";
            }
        }

        [Fact]
        public void S17_TheSequenceByAttributeShowsOneValueAStepAndTheImportedScheduleAnimatesItsLinkedTask()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                // Picking Mark as the sequence attribute hides every entity until the animator
                // steps; one Step then shows exactly one entity, and it is marked C1.
                PickGalleryItem(app, "SequenceAttribute", "Mark");
                Assert.All(control.GetAllEntities(), entity => Assert.True(entity.Hidden));
                control.SequenceAnimator.Step();
                Assert.Equal(new[] { "C1" }, control.GetAllEntities().Where(entity => !entity.Hidden).Select(Mark));
                // Clicking the sequence tool itself ends the sequence, after which no entity is
                // hidden.
                app.Click("SequenceAttribute");
                Assert.DoesNotContain(control.GetAllEntities(), entity => entity.Hidden);

                string schedule = NewFile("schedule.xml");
                // A two-task schedule in project XML: Columns with outline number 1, then Rafters
                // with outline number 2, eight hours each.
                File.WriteAllText(schedule, "<Project xmlns='http://schemas.microsoft.com/project'><Name>Erection.mpp</Name><StartDate>2024-03-04T08:00:00</StartDate><Tasks>"
                    + "<Task><ID>1</ID><Name>Columns</Name><Start>2024-03-04T08:00:00</Start><Duration>PT8H0M0S</Duration><OutlineNumber>1</OutlineNumber><Milestone>0</Milestone></Task>"
                    + "<Task><ID>2</ID><Name>Rafters</Name><Start>2024-03-05T08:00:00</Start><Duration>PT8H0M0S</Duration><OutlineNumber>2</OutlineNumber><Milestone>0</Milestone></Task></Tasks></Project>");
                app.Click("ShowGanttChartPanel");
                GanttChartControl gantt = FindControl<GanttChartControl>(app.Form);
                // The answer is queued before ImportChart opens the file dialog.
                AnswerNextFileDialog(schedule);
                ClickPanelTool(gantt, "ImportChart");
                var view = (Infragistics.Win.UltraWinGanttView.UltraGanttView)gantt.GetType().GetField("mGanttView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gantt);
                // Rafters is made the active task before the selected R1 member is added to the
                // chart; the OK answer is for the message box that this click raises.
                view.ActiveTask = view.CalendarInfo.Tasks.Cast<Infragistics.Win.UltraWinSchedule.Task>().Single(task => task.Name == "Rafters");
                Entity rafter = control.GetAllEntities().Single(entity => Mark(entity) == "R1");
                rafter.Selected = true;
                app.AnswerNextMessageBox(DialogResult.OK);
                ClickPanelTool(gantt, "addselecteditems");

                // Playing the sequence first hides the linked rafter, and one Step shows it again.
                ClickPanelTool(gantt, "PlaySequence");
                Assert.True(rafter.Hidden);
                control.SequenceAnimator.Step();
                Assert.False(rafter.Hidden);

                // The Gantt panel's own print preview is expected to hand the shell an
                // UltraGanttViewPrintDocument.
                ClickPanelTool(gantt, "Print_Preview");
                Assert.IsType<Infragistics.Win.UltraWinGanttView.UltraGanttViewPrintDocument>(ShellPreviewDocument(app));
            }
        }

        private static string Mark(Entity entity)
        {
            string mark;
            entity.GetAttribute("Mark", out mark);
            return mark;
        }

        private static T FindControl<T>(Control parent) where T : Control
        {
            // A direct child of type T is returned before anything deeper. Otherwise each child's
            // subtree is searched in order, and the first find is returned, or null if there is
            // none.
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(FindControl<T>).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void S21_PrintPreviewHandsTheShellADocumentThatPrintsTheViewUprightIntoThePageMargins()
        {
            using (var app = new StruWalkerApp())
            {
                // A red-to-blue background lets the page's orientation be read from colour: the
                // test treats a pixel near the top as upright when its red outweighs its blue.
                app.Form.StruWalkerControl.Background = new TALLENEX.Shared.Graphics3D.GraduatedBackground(Color.Red, Color.Blue);
                app.Click("PrintPreviewStruWalkerModel", false);

                var page = new Bitmap(850, 1100);
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    // The margin bounds start at (100, 100) and span 650 x 900, so (105, 105) lies
                    // just inside the printed area and (95, 95) just outside, where the page must
                    // stay white.
                    var e = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    // OnPrintPage is protected, so it is invoked by reflection on the document the
                    // shell received, which must be a StruWalkerPrintDocument.
                    typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Assert.IsType<StruWalkerPrintDocument>(ShellPreviewDocument(app)), new object[] { e });
                }
                Color top = page.GetPixel(105, 105);
                Assert.True(top.R > top.B, "the page is upright");
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(95, 95).ToArgb());
            }
        }

        [Fact]
        public void S22_TheScreenshotIsSavedAndTheCameraPathIsRecordedAsFrames()
        {
            using (var app = new StruWalkerApp())
            {
                string screenshot = NewFile("shot.png");
                Size asked = Size.Empty;
                // The dialog's proposed size is captured during the fill-in and then compared with
                // the size of the saved PNG.
                WhenDialogOpens<SaveScreenShotForm>(dialog =>
                {
                    dialog.FileName = screenshot;
                    asked = new Size(dialog.ScreenshotWidth, dialog.ScreenshotHeight);
                });
                app.Click("TakeScreenshot");
                Assert.Equal(asked, new Bitmap(screenshot).Size);
                // An empty fill-in just presses Save on the dialog that the email command opens.
                WhenDialogOpens<SaveScreenShotForm>(dialog => { });
                app.Click("EmailScreenshot");

                app.Click("CameraPath");
                CameraPathToolControl path = FindControl<CameraPathToolControl>(app.Form);
                // One key frame from the starting view and one after switching to plan view give
                // the camera path two different positions.
                ClickPanelTool(path, "AddKeyFrame");
                app.Click("PlanView");
                ClickPanelTool(path, "AddKeyFrame");
                string video = NewFile("walk.avi");
                // Frames go to a folder named after the video without its extension plus _frames,
                // here walk_frames; an old folder is deleted so the count sees only this run.
                if (Directory.Exists(Path.ChangeExtension(video, null) + "_frames"))
                {
                    Directory.Delete(Path.ChangeExtension(video, null) + "_frames", true);
                }
                WhenDialogOpens<RecordVideoForm>(dialog => ((Control)typeof(RecordVideoForm).GetField("mFilenameTextBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = video);
                ClickPanelTool(path, "RecordAnimation");
                // More than two frame*.png files means more frames were written than there are key
                // frames.
                Assert.True(Directory.GetFiles(Path.ChangeExtension(video, null) + "_frames", "frame*.png").Length > 2);
            }
        }
    }
}
