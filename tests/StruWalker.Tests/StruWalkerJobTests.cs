using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S1-S8 from the main window, without a licence (the licence server stand-in refuses).</summary>
    public class StruWalkerJobTests
    {
        [Fact]
        public void S1_OpensTheNativeModelAndListsItAmongRecentFiles()
        {
            using (var app = new StruWalkerApp())
            {
                Assert.Equal(new[] { "Frame", "Annex" }, app.Form.StruWalkerControl.StruWalkerDocument.Models.Select(model => model.Name));
                var recent = (ListTool)app.Ribbon.Tools["MostRecentList"];
                Assert.Contains(Path.GetFullPath(app.ModelFile), recent.ListToolItems.Cast<ListToolItem>().Select(item => item.Text));
            }
        }

        [Fact]
        public void S2_ClosingAfterAChangeAsksAndSavesTheModel()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("RemoveSelectedModel");
                app.AnswerNextMessageBox(DialogResult.Yes);
                app.Form.Close();

                Assert.True(app.Form.IsDisposed);
                Assert.Single(StruWalkerDocument.DeserializeFromFile(app.ModelFile).Models);
            }
        }

        [Fact]
        public void S3_RemovesTheModelChosenInTheModelList()
        {
            using (var app = new StruWalkerApp())
            {
                ((ComboBoxTool)app.Ribbon.Tools["SelectedModel"]).SelectedIndex = 1;
                app.Click("RemoveSelectedModel");

                Assert.Equal("Frame", Assert.Single(app.Form.StruWalkerControl.StruWalkerDocument.Models).Name);
            }
        }

        [Fact]
        public void S4_StandardViewsCameraModesIsolateAndReset()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("PlanView");
                Assert.True((control.View3DControl.Camera.Forward - new TALLENEX.Shared.Geometry.Vector3(0, 0, -1)).Length() < 1e-6);
                app.Click("Fly");
                Assert.Equal(Camera.ControlMode.Flythrough, control.View3DControl.Camera.CameraMode);

                control.GetAllEntities().First().Selected = true;
                app.Click("Isolate");
                Assert.Equal(1, control.GetAllEntities().Count(entity => !entity.Hidden));
                app.Click("ResetView");
                Assert.DoesNotContain(control.GetAllEntities(), entity => entity.Hidden);
            }
        }

        [Fact]
        public void S5_TheRibbonPicksTheActive3DTool()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("Zoom");
                Assert.IsType<ZoomTool>(app.Form.StruWalkerControl.View3DControl.CurrentUserTool);
                app.Click("PanView");
                Assert.IsType<PanTool>(app.Form.StruWalkerControl.View3DControl.CurrentUserTool);
            }
        }

        [Fact]
        public void S6_SelectionScopeAndSelectAssembly()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                app.Click("AssemblySelection");
                Assert.Equal(StruWalkerControl.SelectionMode.Assembly, control.CurrentSelectionMode);

                control.GetAllEntities().First().Selected = true;
                app.Click("SelectAssembly");
                Assert.Equal(6, control.GetSelectedEntities().Count);
            }
        }

        [Fact]
        public void S7_SelectedEntitiesShowEdgesOnlyOrHide()
        {
            using (var app = new StruWalkerApp())
            {
                Entity[] entities = app.Form.StruWalkerControl.GetAllEntities().Take(2).ToArray();
                entities[0].Selected = true;
                app.Click("SelectionEdges");
                Assert.True(entities[0].ShowEdges && !entities[0].ShowFaces);
                Assert.True(entities[1].ShowFaces);

                app.Click("SelectionHidden");
                Assert.True(entities[0].Hidden);
            }
        }

        [Fact]
        public void S8_SceneShadowsAndImperialUnits()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("DisplayShadows");
                Assert.True(app.Form.StruWalkerControl.DisplayShadows);

                app.Click("Imperial");
                Assert.Equal(UnitsOfMeasurement.Imperial, app.Form.StruWalkerControl.Units);
            }
        }
    }
}
