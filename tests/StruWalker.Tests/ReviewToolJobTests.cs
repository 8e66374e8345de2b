/*
 * Drives the review tools of the main window end to end on the sample model. Each test builds its
 * own StruWalkerApp, clicks ribbon tools by key and then finds the single panel of the expected
 * type under the form. It reads private fields and calls private methods by reflection. Mouse
 * events go straight to the 3D view's current user tool. Model points become mouse pixels through
 * the camera, with a Y flip between the camera's upward Y and the control's downward Y.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S9-S13 (clip planes and sectioning, measure, annotate, mark-ups, viewpoints) from the main window.</summary>
    public class ReviewToolJobTests
    {
        [Fact]
        public void ToolPanelsOpenedOneAfterAnotherEachLoadOnTheMainWindow()
        {
            Exception thrown = null;
            // Only the first exception is kept, because ?? leaves an earlier value in place.
            System.Threading.ThreadExceptionEventHandler record = (sender, e) => thrown = thrown ?? e.Exception;
            // With a handler attached, unhandled exceptions raised while messages are handled
            // during DoEvents come here instead of stopping the run, so the test can assert on
            // them afterwards.
            Application.ThreadException += record;
            try
            {
                using (var app = new StruWalkerApp())
                {
                    foreach (string key in new[] { "Annotate", "CameraPath", "Lights" })
                    {
                        app.Click(key);
                        // Lets the messages posted by opening each panel run before the next panel
                        // replaces it, so a failing load shows up in thrown.
                        Application.DoEvents();
                    }
                    Assert.Null(thrown);
                    // Lights was opened last, and Panel fails unless exactly one LightsToolControl
                    // is present.
                    Assert.True(Panel<LightsToolControl>(app).Visible);
                }
            }
            finally
            {
                // The event is static, so it is detached in finally; otherwise the handler would
                // outlive the test.
                Application.ThreadException -= record;
            }
        }

        [Fact]
        public void S9_AClipPlaneDraggedInCutsAwayThePartsBeyondIt()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                app.Click("Clip");
                Assert.NotNull(Panel<ClipPlaneToolControl>(app));
                var tool = (ClipPlaneTool)control.View3DControl.CurrentUserTool;
                // The tool is expected to edit the first plane of the document, which is checked
                // by reference on the next line.
                ClipPlane plusX = control.StruWalkerDocument.ClipPlanes[0];
                Assert.Same(plusX, tool.ClipPlane);
                // The sample Annex post stands at x 10000 and is 2000 high, so z 1000 is inside it
                // and must be pickable before the drag.
                Vector3 post = new Vector3(10000, 0, 1000);
                Assert.NotNull(PickAt(app, post));

                // Converts 3000 model units to pixels by the ratio ClientSize.Height /
                // Camera.Scale; with a Scale of 15000 and a height of 600 that is 3000 / 15000 *
                // 600 = 120 pixels.
                Drag(app, tool, 3000 / control.View3DControl.Camera.Scale * control.View3DControl.ClientSize.Height);

                // A wide window is accepted so that rounding in the pixel conversion does not fail
                // the test; the plane ends between the frame (x up to 6000 plus section) and the
                // post at 10000.
                Assert.InRange(plusX.Origin.X, 6500, 9500);
                Assert.True(plusX.Enabled && control.ChangesMade);
                // After the cut the post no longer answers a pick, while column C1 at the origin
                // still does.
                Assert.Null(PickAt(app, post));
                Assert.NotNull(PickAt(app, new Vector3(0, 0, 1000)));
            }
        }

        [Fact]
        public void S10_TwoClicksMeasureAndTheNamedGroupIsSavedToTheLegend()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                app.Click("Measure");
                MeasureToolControl panel = Panel<MeasureToolControl>(app);
                // These two points are the tops of columns C1 and C3, 4000 apart along Y.
                ClickOn(app, new Vector3(0, 0, 3000));
                ClickOn(app, new Vector3(0, 4000, 3000));

                var deltas = Field<Infragistics.Win.UltraWinListView.UltraListView>(panel, "mDeltaListView");
                // Two clicks are expected to fill exactly three rows in the delta list.
                Assert.Equal(3, deltas.Items.Count);
                // The name is padded with spaces; the group is expected under the trimmed name
                // "Bay 1".
                Field<TextBox>(panel, "SaveNameText").Text = " Bay 1 ";
                ClickTool(Field<UltraToolbarsManager>(panel, "ToolsToolbar"), "SaveMeasurement");

                Measurement_Group group = Assert.Single(control.StruWalkerDocument.Models[0].MeasurementGroups);
                Assert.Equal("Bay 1", group.GroupName);
                var legend = Panel<TALLENEX.Shared.Controls.MeasurementLegend>(app);
                // The legend must hold exactly one top node, carrying the group's name.
                Assert.Equal("Bay 1", Assert.Single(Field<Infragistics.Win.UltraWinTree.UltraTree>(legend, "TreeView").Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()).Text);
            }
        }

        [Fact]
        public void S11_AClickOnAMemberAnnotatesItAndThePanelListsIt()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                app.Click("Annotate");
                AnnotationToolControl panel = Panel<AnnotationToolControl>(app);
                // The top of the Annex post, which is 2000 high and stands at x 10000.
                ClickOn(app, new Vector3(10000, 0, 2000));

                Annotation annotation = Assert.Single(control.StruWalkerDocument.Annotations);
                // Models[1] is Annex, and its first entity is that post.
                Assert.Same(control.StruWalkerDocument.Models[1].Entities[0], annotation.Entity);
                var tree = Field<Infragistics.Win.UltraWinTree.UltraTree>(panel, "mAnnotationsTree");
                // Tree nodes are looked up by the annotation's category key, and the annotation
                // must be the only child listed there.
                Assert.Equal(annotation.DisplayText, Assert.Single(tree.Nodes[annotation.Category].Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()).Text);
            }
        }

        [Fact]
        public void S12_DrawingMakesAMarkUpThatShowsItsViewIsDeletedAndComesBackFromItsBcfZip()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                app.Click("MarkUp");
                MarkUpToolControl panel = Panel<MarkUpToolControl>(app);
                // A 40 pixel downward drag with the mark-up tool is expected to draw one circle
                // red line.
                Drag(app, control.View3DControl.CurrentUserTool, 40);

                MarkUp markUp = Assert.Single(control.StruWalkerDocument.MarkUps);
                Assert.Equal(Shapes.Circle, Assert.Single(markUp.RedLines).ShapeType);
                // Switches away from plan view, so Show has a different camera to restore.
                app.Click("FrontView");
                ClickTool(Field<UltraToolbarsManager>(panel, "MarkupToolbar"), "Show");
                // Forward of (0, 0, -1) is the plan view in which the mark-up was drawn.
                Assert.True((control.View3DControl.Camera.Forward - new Vector3(0, 0, -1)).Length() < 1e-6);
                // Nothing is asserted after Email; the test only continues if its handler returns
                // normally.
                ClickTool(Field<UltraToolbarsManager>(panel, "MarkupToolbar"), "Email");

                markUp.Notes = "Check the cleat";
                // Notes and a reply are set after drawing, so the round trip through the file can
                // be checked field by field.
                markUp.MarUpReplies.Add(new MarkUpCommentInfo { Guid = Guid.NewGuid().ToString(), Comment = "Done", Commentor = "QA", CommentDateAndTime = DateTime.Now });
                ClickTool(Field<UltraToolbarsManager>(panel, "MarkupToolbar"), "Delete");
                Assert.Empty(control.StruWalkerDocument.MarkUps);

                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".bcfzip");
                // The deleted mark-up object is still held here, and it is written to a unique
                // temporary file.
                Invoke(panel, "WriteBCFFile", file, markUp);
                app.Click("FrontView");
                Invoke(panel, "ParseBCFFile", file);
                System.IO.File.Delete(file);
                MarkUp imported = Assert.Single(control.StruWalkerDocument.MarkUps);
                // Identifier, notes and the single reply are compared in one call.
                Assert.Equal(new[] { markUp.Identifier, "Check the cleat", "Done" }, new[] { imported.Identifier, imported.Notes, Assert.Single(imported.MarUpReplies).Comment });
                Assert.Single(imported.RedLines);
                // The imported view is compared with a 1e-3 tolerance on its target point.
                Assert.True((imported.Viewpoint.Value.Target - markUp.Viewpoint.Value.Target).Length() < 1e-3);
            }
        }

        [Fact]
        public void S13_ViewpointsAreSavedGoneToUpdatedAndDeleted()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                app.Click("Viewpoints");
                var toolbar = Field<UltraToolbarsManager>(Panel<ViewPointControl>(app), "mViewPointToolbarsManager");
                // Saves the current plan view as a viewpoint.
                ClickTool(toolbar, "AddViewPoint");
                ViewPoint viewPoint = Assert.Single(control.StruWalkerDocument.ViewPoints);

                app.Click("FrontView");
                // Hides one entity, so going to the viewpoint can be seen to unhide it again.
                control.GetAllEntities().First().Selected = true;
                control.HideSelected();
                ClickTool(toolbar, "ViewViewPoint");
                Assert.True((control.View3DControl.Camera.Forward - new Vector3(0, 0, -1)).Length() < 1e-6);
                Assert.DoesNotContain(control.GetAllEntities(), entity => entity.Hidden);

                app.Click("FrontView");
                // Update asks for confirmation; the answer has to be queued before the click that
                // shows the message box.
                app.AnswerNextMessageBox(DialogResult.Yes);
                ClickTool(toolbar, "UpdateViewPoint");
                // After the update, the viewpoint holds the rotation of the front view that was
                // current.
                Assert.Equal(control.View3DControl.Camera.CameraSetup.Rotation, viewPoint.Viewpoint.Value.Rotation);
                ClickTool(toolbar, "DeleteViewPoint");
                Assert.Empty(control.StruWalkerDocument.ViewPoints);
            }
        }

        private static void Invoke(object owner, string method, params object[] arguments)
        {
            // Only non-public instance methods declared on the runtime type are found.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }

        /// <summary>The one panel of the type under the main window.</summary>
        private static T Panel<T>(StruWalkerApp app) where T : Control
        {
            // Handles pending messages first, so panels shown through posted messages are already
            // in the tree.
            Application.DoEvents();
            // Searches every nested control, not just direct children; Single fails on zero or
            // several matches.
            return Assert.Single(All(app.Form).OfType<T>());
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Yields each child before its own descendants, walking the whole tree depth first.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void ClickTool(UltraToolbarsManager toolbars, string key)
        {
            // PerformClick is non-public on ToolBase, so it is called by reflection with a null
            // argument, as a click by code.
            typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbars.Tools[key], new object[] { null });
        }

        /// <summary>Mouse position in the 3D view (pixels, Y down) of a world point.</summary>
        private static System.Drawing.Point ScreenOf(StruWalkerApp app, Vector3 world)
        {
            View3DControl view = app.Form.StruWalkerControl.View3DControl;
            view.CustomPick(new Vector2(0, 0), new Vector2(1, 1), null, result => { });
            Vector2 point = view.Camera.MapPoint(world);
            // MapPoint counts Y up from the bottom; the control counts it down from the top, so
            // with a height of 600 a mapped Y of 150 becomes mouse Y 450.
            return new System.Drawing.Point((int)Math.Round(point.X), view.ClientSize.Height - (int)Math.Round(point.Y));
        }

        private static Vector3? PickAt(StruWalkerApp app, Vector3 world)
        {
            View3DControl view = app.Form.StruWalkerControl.View3DControl;
            System.Drawing.Point mouse = ScreenOf(app, world);
            // Pick takes Y counted from the bottom, so the flip from ScreenOf is undone; the
            // result is null when nothing is hit.
            return view.Pick(new Vector2(mouse.X, view.ClientSize.Height - mouse.Y), View3DControl.PickType.Travelling);
        }

        /// <summary>A left click on the model point with the current 3D tool.</summary>
        private static void ClickOn(StruWalkerApp app, Vector3 world)
        {
            System.Drawing.Point mouse = ScreenOf(app, world);
            UserTool tool = app.Form.StruWalkerControl.View3DControl.CurrentUserTool;
            // Down and up at the same pixel with no move between them, which makes a click rather
            // than a drag.
            tool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, mouse.X, mouse.Y, 0));
            tool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, mouse.X, mouse.Y, 0));
        }

        /// <summary>A left drag downwards by the given pixels.</summary>
        private static void Drag(StruWalkerApp app, UserTool tool, double pixels)
        {
            // X stays at 10 and Y starts at 0, so the movement is straight down; the pixel count
            // is truncated, for example 120.7 becomes 120.
            tool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));
            tool.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 10, (int)pixels, 0));
            tool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 10, (int)pixels, 0));
        }
    }
}
