/*
 * Routes ribbon and toolbar clicks on the main viewer form to the 3D viewer control, to docked
 * panels and dialogs, or to helpers in other parts of this partial form, choosing the branch by
 * the tool's Key string. Most cases read either the clicked tool's checked state or a sibling tool
 * fetched from mToolbarsManager by key, apply it to mStruWalkerControl, then invalidate the view
 * or set ChangesMade so the document counts as modified. The clash, viewpoint, grid, drawings and
 * Gantt panels are created on first show and afterwards only shown or closed through mDockManager.
 * The larger cases build print documents from a doubled-size screenshot, load an exporter assembly
 * by reflection, and batch-export weld-marked NC files together with a text log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Applications.StruWalker.Forms;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.StruWalker.Controls.Importers;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using Infragistics.Win.Printing;
using Microsoft.Win32;
using TALLENEX.Shared.Geometry;
using System.Diagnostics;
using System.IO;
using Ionic.Zip;

namespace TALLENEX.Applications.StruWalker
{
    public partial class MainStruWalkerForm : TALLENEX.Shared.Controls.Forms.BaseRibbonForm, IStruWalkerFormInterface
    {
        /// <summary>
        /// Handles the toolbar manager's ToolClick event. A key that matches no case falls out of
        /// the switch with no effect, so a ribbon key and its case string must stay identical for
        /// the click to do anything.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Keys are compared exactly and case-sensitively, including the spaces inside keys
            // such as "Export IFC file" and "Assembly Welding".
            switch (e.Tool.Key)
            {
                // This import differs from the plain LoadStruWalkerModel load only in its first
                // argument, and from LoadModel in both the first and the last argument.
                case "ImportStruWalkerModel": LoadDocument(true, false, "", false);
                    break;
                // The true argument is passed straight to SaveModel. Saving is done entirely by
                // the viewer control.
                case "SaveStruWalkerModelToFile": mStruWalkerControl.SaveModel(true);
                    break;
                case "BIMShare":
                    // The BIM share is built by a helper on this form. Nothing is read from the
                    // clicked tool.
                    CreateBIMShare();
                    break;
                 // Both operands of this test are the same, so BeforePrintPreviewOpen is raised only
                 // when it is non-null. The preview opens only when the shell exposes IShellInterface.
                 case "PrintPreviewStruWalkerModel":  if ((BeforePrintPreviewOpen != null) && (BeforePrintPreviewOpen != null)) { BeforePrintPreviewOpen(this, new EventArgs()); }
                                                      // The shell form is looked up on each click. When
                                                      // the shell does not expose IShellInterface, nothing
                                                      // is captured or previewed, but the event above has
                                                      // already been raised.
                                                      IShellInterface shell = ShellForm as IShellInterface;
                                                        if (shell != null)
                                                        {
                                                            Bitmap screenshot;
                                                            try
                                                            {
                                                                // The view is captured at twice the viewer's size;
                                                                // for example, an 800x600 control gives a 1600x1200
                                                                // bitmap. A null result or any exception falls back
                                                                // to the capture at default size.
                                                                screenshot = mStruWalkerControl.View3DControl.GetScreenshot(mStruWalkerControl.Width * 2, mStruWalkerControl.Height * 2);
                                                                if (screenshot == null) screenshot = mStruWalkerControl.View3DControl.GetScreenshot();
                                                            }
                                                            catch
                                                            {
                                                                screenshot = mStruWalkerControl.View3DControl.GetScreenshot();
                                                            }
                                                        
                                                        // Rotate180FlipX is the same transform as a vertical
                                                        // flip, so the bitmap's rows are reversed top to
                                                        // bottom. The flip sits outside the try, so it
                                                        // applies to whichever capture succeeded.
                                                        screenshot.RotateFlip(RotateFlipType.Rotate180FlipX);
                                                        // The preview service is fetched from the shell by
                                                        // interface type. It receives a new print document
                                                        // built from the form's component container, the
                                                        // viewer and the flipped screenshot.
                                                        IPrintPreviewInterface preview = shell.GetApplicationInterface<IPrintPreviewInterface>();
                                                        preview.ShowPrintPreview(new StruWalkerPrintDocument(Container, mStruWalkerControl, screenshot));
                                                    }
                    break;
                 case "PrintStruWalkerModel":
                    Bitmap screenshotTransparentCheck;
                    try
                    {
                        // This repeats the preview's doubled capture, but here the flip sits
                        // inside the try. If either the capture or the flip throws, the catch
                        // recaptures at default size and flips that copy, so the bitmap used is
                        // flipped exactly once.
                        screenshotTransparentCheck = mStruWalkerControl.View3DControl.GetScreenshot(mStruWalkerControl.Width * 2, mStruWalkerControl.Height * 2);
                        if (screenshotTransparentCheck == null) screenshotTransparentCheck = mStruWalkerControl.View3DControl.GetScreenshot(); 
                        screenshotTransparentCheck.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    catch
                    {
                        screenshotTransparentCheck = mStruWalkerControl.View3DControl.GetScreenshot();
                        screenshotTransparentCheck.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    
                    StruWalkerPrintDocument document = new StruWalkerPrintDocument(Container, mStruWalkerControl, screenshotTransparentCheck);
                    // UseEXDialog selects the newer Windows-style print dialog. The printer chosen
                    // in it reaches Print through the document assigned here.
                    PrintDialog printer = new PrintDialog() { Document = document, UseEXDialog = true };
                    // Printing happens only when the user confirms with OK. Cancel discards the
                    // document without printing.
                    DialogResult dlgResult = printer.ShowDialog();
                    if (dlgResult == System.Windows.Forms.DialogResult.OK)
                    {
                        document.Print();
                    }
                    break;

                case "QuickPrintStruWalkerModel":
                    Bitmap screenshotTransparentCheck1;
                    try
                    {
                        // Quick print repeats the capture-and-flip sequence of the full print. It
                        // then sends the document straight to Print with its default settings and
                        // shows no dialog.
                        screenshotTransparentCheck1 = mStruWalkerControl.View3DControl.GetScreenshot(mStruWalkerControl.Width * 2, mStruWalkerControl.Height * 2);
                        if (screenshotTransparentCheck1 == null) screenshotTransparentCheck1 = mStruWalkerControl.View3DControl.GetScreenshot();
                        screenshotTransparentCheck1.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    catch
                    {
                        screenshotTransparentCheck1 = mStruWalkerControl.View3DControl.GetScreenshot();
                        screenshotTransparentCheck1.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    StruWalkerPrintDocument document1 = new StruWalkerPrintDocument(Container, mStruWalkerControl, screenshotTransparentCheck1);
                    document1.Print();
                    break;

                // After all drawings are extracted to a zip, the model data grid is refreshed only
                // if that panel exists. mModelDataControl stays null until ShowGridPanel or
                // EditAttributes first builds it.
                case "AllDrawingFiles": mStruWalkerControl.ExtractAllDrawingsToZip();
                    if (mModelDataControl != null) mModelDataControl.RefreshGrid();
                    break;
                // CAM files follow the same pattern as drawings: extract to a zip, then refresh
                // the grid only if it has been created.
                case "AllCAMFiles": mStruWalkerControl.ExtractAllCamFilesToZip();
                    if (mModelDataControl != null) mModelDataControl.RefreshGrid();
                    break;

                case "FitView":
                     {
                         string fileName = @"C:\Temp\acis.sat";
                          try
                          {
                              ACISModelImporter importer = new ACISModelImporter();
                              importer.LoadFile(fileName);
                              ACISSolidModel model = importer.SolidModel;
                          }
                          catch (Exception)
                          {
                          }
                        // Fits the camera to the model's bounding box after its transform and
                        // clipping are applied.
                        mStruWalkerControl.FitViewToTransformedClippedBox();

                     }
                     break;
                case "IsoView":
                    // Each standard-view case sets the camera to one preset view. The move is
                    // animated when the static AnimateViews flag is on, and the Invalidate call
                    // repaints the viewer even when no animation runs.
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Iso, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "Iso2View":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Iso2, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "Iso3View":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Iso3, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "Iso4View":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Iso4, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "PlanView":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Plan, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "FrontView":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Front, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "LeftView":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Left, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "BackView":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Back, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "RightView":
                    mStruWalkerControl.View3DControl.SetStandardView(Camera.StandardView.Right, StruWalkerControl.AnimateViews);
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;
                case "TooltipEnquire":
                    // Delegates entirely to UpdateMouseHoverState. Nothing is read from the event
                    // here.
                    UpdateMouseHoverState();
                    break;
                case "PartSelection": 
                    // The three selection-mode buttons set a mode on the viewer that later clicks
                    // depend on. For example, EnquireEntities lists entities only in Entity mode
                    // and lists assemblies in every other mode.
                    StruWalkerControl.CurrentSelectionMode = TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.SelectionMode.Entity;
                    break;
                case "AssemblySelection":
                    StruWalkerControl.CurrentSelectionMode = TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.SelectionMode.Assembly;
                    break;
                case "TopAssemblySelection":
                    StruWalkerControl.CurrentSelectionMode = TALLENEX.Applications.StruWalker.Controls.StruWalkerControl.SelectionMode.TopFabAssembly;
                    break;
                case "ConfigureSelectSimilar":
                    // The dialog is built from the viewer's document. Its saved similar-entity
                    // configurations are copied back onto that document only when the result is
                    // OK.
                    SimilarEntitiesForm formDialog = new SimilarEntitiesForm(StruWalkerControl.StruWalkerDocument);
                    DialogResult result = formDialog.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        StruWalkerControl.StruWalkerDocument.SavedSimilarEntityConfigurations = formDialog.Document.SavedSimilarEntityConfigurations;
                    }
                    break;
                case "Enquire":
                case "Measure":
                case "Annotate":
                case "MarkUp":
                case "MoveModel":
                case "RotateView":
                case "Zoom":
                case "PanView":
                case "Select":
                case "Clip":
                case "Lights":
                case "CameraPath":
                case "Materials":
                case "WindowSelect":
                case "CrossSelect":
                case "CentreView":
                case "WindowZoom":
                case "BIMConnect":
                case "Sectioning":
                    // All these keys are interaction modes. The key string is passed unchanged to
                    // OnUserToolChange, so the mode handler sees the same text as the ribbon.
                    OnUserToolChange(e.Tool.Key);
                    break;
                case "Clash":
                    // Here the tool is cast to PopupMenuTool, while Viewpoints casts to
                    // StateButtonTool. The pane is closed when the menu is unchecked and the
                    // control exists; in every other state the license is checked and the panel is
                    // shown.
                    if ((((PopupMenuTool)e.Tool).Checked == false) && (mClashTool != null))
                    {
                        this.mDockManager.PaneFromControl(this.mClashTool).Close();
                    }
                    else
                    {
                        // In the Resolution license state, the break leaves the switch before any
                        // panel is created or shown.
                        if (LicenseState == LicenseChecker.LicenseState.Resolution) break;
                        // The clash control is built only once, from the document's clash jobs.
                        // Later clicks reuse the same instance.
                        if (mClashTool == null) mClashTool = new ClashToolControl(mStruWalkerControl.StruWalkerDocument.ClashJobs);
                        // The panel is docked at the bottom under the key "Clash", with the
                        // localized caption.
                        ShowToolPanel(this.mClashTool, DockedLocation.DockedBottom, "Clash", StruCadSystemStrings.ClashCaption);
                    }
                    break;
                case "Viewpoints":
                    // This mirrors the clash case. The viewpoint control is built once from the
                    // document's viewpoint list and shown docked on the right.
                    if ((((StateButtonTool)e.Tool).Checked == false) && (mViewPointTool != null))
                    {
                        this.mDockManager.PaneFromControl(this.mViewPointTool).Close();
                    }
                    else
                    {
                        if (LicenseState == LicenseChecker.LicenseState.Resolution) break;
                        if (mViewPointTool == null) mViewPointTool = new ViewPointControl(mStruWalkerControl.StruWalkerDocument.ViewPoints);
                        ShowToolPanel(this.mViewPointTool, DockedLocation.DockedRight, "ViewPoints", StruCadSystemStrings.ViewPointsCaption);
                    }
                    break;
                case "Orthographic":
                case "Perspective":
                case "Fly":
                    // Orthographic, Perspective and Fly share one handler, which receives the key
                    // to pick the camera mode.
                    SetViewMode(e.Tool.Key);
                    break;
                case "SelectionHidden":
                    // The four Selection* cases apply a display override to the current selection
                    // only: hidden, edges, faces, or edges and faces.
                    mStruWalkerControl.HideSelected();
                    break;
                case "SelectionEdges":
                    mStruWalkerControl.SetDisplayEdgesOnSelected();
                    break;
                case "SelectionFaces":
                    mStruWalkerControl.SetDisplayFacesOnSelected();
                    break;
                case "SelectionEdgesandFaces":
                    mStruWalkerControl.SetDisplayEdgesAndFacesOnSelected();
                    break;
                case "SelectedDisplayColour":
                    // The colour is read from the picker tool, fetched from the manager by key,
                    // rather than from e.Tool. The colour currently shown in the picker is the one
                    // applied.
                    mStruWalkerControl.SetSelectedDisplayColour(((PopupColorPickerTool)mToolbarsManager.Tools["SelectedDisplayColour"]).SelectedColor);
                    break;
                case "Isolate":
                    // IsolateSelected receives false. How that flag is handled is decided inside
                    // the viewer control.
                    mStruWalkerControl.IsolateSelected(false);
                    break;
                case "FitViewToSelection":
                    // When nothing is selected, the box is undefined and the camera stays where it
                    // is. Focus returns to the viewer in both cases.
                    Box selectedBox = mStruWalkerControl.GetSelectedBoundingBox();
                    if (selectedBox.IsDefined)
                    {
                        mStruWalkerControl.View3DControl.Camera.FitBox(selectedBox, StruWalkerControl.AnimateViews);
                    }
                    mStruWalkerControl.Focus();
                    break;
                case "ShowCentresOfGravity":
                case "DisplayAssemblyCentreofGravity":
                    // Both keys make the same call. The boolean is true only for
                    // DisplayAssemblyCentreofGravity.
                    mStruWalkerControl.DisplaySelectedEntitiesCentreOfGravity(e.Tool.Key == "DisplayAssemblyCentreofGravity");
                    ButtonTool showCogButtonTool = mToolbarsManager.Tools["ShowCentresOfGravity"] as ButtonTool;
                    if (showCogButtonTool != null)
                    {
                        // If any model in the document now holds at least one centre of gravity,
                        // the DisplayCoG toggle is checked. When none exist, its state is left as
                        // it was.
                        if (this.mStruWalkerControl.StruWalkerDocument.Models.SelectMany(x => x.CentresOfGravity).FirstOrDefault() != null)
                        {
                            ((StateButtonTool)mToolbarsManager.Tools["DisplayCoG"]).Checked = true;
                        }
                    }
                    // ChangesMade is set even when no centre of gravity was produced.
                    StruWalkerControl.ChangesMade = true;
                    break;
                case "ShowDrawings":
                    // The four Show*Drawings cases differ only in the drawing type passed:
                    // fabrication, shaft, fittings or assembly.
                    mStruWalkerControl.ShowSelectedDrawings(StruWalkerControl.DrawingType.Fabrication);
                    break;
                case "ShowShaftDrawings":
                    mStruWalkerControl.ShowSelectedDrawings(StruWalkerControl.DrawingType.Shaft);
                    break;
                case "ShowFittingDrawings":
                    mStruWalkerControl.ShowSelectedDrawings(StruWalkerControl.DrawingType.Fittings);
                    break;
                case "ShowAssemblyDrawings":
                    mStruWalkerControl.ShowSelectedDrawings(StruWalkerControl.DrawingType.Assembly);
                    break;
                case "ShowCamFile":
                    // CAM files are blocked in the Resolution license state, unlike the drawing
                    // cases above.
                    if (LicenseState == LicenseChecker.LicenseState.Resolution) break;
                    mStruWalkerControl.ShowSelectedCamFiles();
                    break;
                case "DisplayGrid":
                    PopupMenuTool gridTool = e.Tool as PopupMenuTool;
                    // The grid and axes tools are popup menus. The tool's own checked state sets
                    // the viewer flag directly.
                    mStruWalkerControl.DisplayGrid = gridTool.Checked;
                    break;
                case "DisplayAxes":
                    PopupMenuTool axesTool = e.Tool as PopupMenuTool;
                    mStruWalkerControl.DisplayAxes = axesTool.Checked;
                    break;
                case "DisplayClashes":
                    StateButtonTool displayTool = e.Tool as StateButtonTool;
                    // The result-label and always-on-top options are enabled only while clashes
                    // are displayed. Turning clashes off greys them out without changing their
                    // checked state.
                    mStruWalkerControl.DisplayClashes = displayTool.Checked;

                    ((StateButtonTool)mToolbarsManager.Tools["DisplayResultLabels"]).SharedProps.Enabled = displayTool.Checked;
                    ((StateButtonTool)mToolbarsManager.Tools["ResultsAlwaysonTop"]).SharedProps.Enabled = displayTool.Checked;
                    break;
                case "DisplayCoG":
                    StateButtonTool cogTool = e.Tool as StateButtonTool;
                    // When the selected model has centres of gravity, the flag follows the button.
                    // When it has none and the button was just checked, the button is unchecked
                    // and a warning is shown. With no selected model, neither branch runs.
                    StruWalkerModel cogModel = this.GetSelectedModel();
                    if ((cogModel != null) && (cogModel.CentresOfGravity.Count > 0))
                    {
                        mStruWalkerControl.DisplayCentreOfGravity = cogTool.Checked;
                        StruWalkerControl.ChangesMade = true;
                    }
                    else if((cogModel != null) && (cogTool.Checked))
                    {
                        cogTool.Checked = false;
                        // The warning goes to a message box without being logged.
                        ErrorHandler.Instance.ReportErrorMessageBoxNoLog(StruCadErrorStrings.NoCentreOfGravityWarning, null, ErrorHandler.ErrorLevel.Warning);
                    }
                    break;
                case "DisplayShadows":
                    StateButtonTool shadowsTool = e.Tool as StateButtonTool;
                    mStruWalkerControl.DisplayShadows = shadowsTool.Checked;
                    break;
                case "SolidBackground":
                case "GraduatedBackground":
                case "TexturedBackground":
                case "SkyBoxBackground":
                    // The four background keys share UpdateBackgroundGroup, which receives the
                    // clicked key.
                    UpdateBackgroundGroup(e.Tool.Key);
                    break;
                case "TakeScreenshot":
                    TakeScreenshot();
                    break;
                case "EmailScreenshot":
                    EmailScreenshot();
                    break;
                case "FullScreen":
                    // Full screen is toggled by negating the viewer's current state. No checked
                    // tool is read.
                    mStruWalkerControl.SetFullScreen(!mStruWalkerControl.FullScreen);
                    break;
                case "AllEdges":
                    // The four All* keys pass a DisplayFlag to SetAllEntityVisibility: edges,
                    // faces, both combined with a bitwise OR, or None.
                    mStruWalkerControl.SetAllEntityVisibility(Entity.DisplayFlag.DisplayEdges);
                    break;
                case "AllFaces":
                    mStruWalkerControl.SetAllEntityVisibility(Entity.DisplayFlag.DisplayFaces);
                    break;
                case "AllEdgesandFaces":
                    mStruWalkerControl.SetAllEntityVisibility(Entity.DisplayFlag.DisplayEdges | Entity.DisplayFlag.DisplayFaces);
                    break;
                case "AllHidden":
                    mStruWalkerControl.SetAllEntityVisibility(Entity.DisplayFlag.None);
                    break;
                case "TextureLoad":
                    OpenFileDialog texDialog = new OpenFileDialog();
                    try
                    {
                        // The filter string alternates descriptions and patterns separated by '|'.
                        // It gives five entries: all supported images (bmp, gif, jpg and png
                        // joined with ';'), then one entry per format.
                        texDialog.Filter = StruCadSystemStrings.AllSupportedImagesCaption + "|*.bmp;*.gif;*.jpg;*.png" + "|Bitmaps (*.bmp)|*" + ".bmp" + "|GIFs (*.gif)|*" + ".gif" + "|JPEGs (*.jpg)|*" + ".jpg" + "|PNGs (*.png)|*" + ".png";
                        texDialog.FilterIndex = 0;
                        texDialog.Multiselect = false;
                        DialogResult texDialogResult = texDialog.ShowDialog(this);
                        if (texDialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // A textured background is built only on OK. The finally block
                            // disposes the dialog on every path, including a throw while the
                            // texture loads.
                            mStruWalkerControl.Background = new TexturedBackground(texDialog.FileName);
                        }
                    }
                    finally
                    {
                        if (texDialog != null) texDialog.Dispose();
                    }
                    break;
                case "NoGround":
                case "DisplayTerrain":
                case "DisplayGroundPlane":
                    // All three ground keys read both state buttons fresh from the manager instead
                    // of using the clicked tool. The ground-plane and terrain flags therefore
                    // match the two buttons whichever key fired, and UpdateGroundPlaneGroup runs
                    // afterwards.
                    mStruWalkerControl.DisplayGroundPlane = ((StateButtonTool)mToolbarsManager.Tools["DisplayGroundPlane"]).Checked;
                    mStruWalkerControl.DisplayTerrain = ((StateButtonTool)mToolbarsManager.Tools["DisplayTerrain"]).Checked;
                    UpdateGroundPlaneGroup(); 
                    break;

                case "HighlightShopFittings":
                    mStruWalkerControl.HighlightSelectedShopFittings();
                    break;
                case "DefaultFont":
                    // Fonts are reset on the 3D control first. The font settings are then
                    // repopulated from that control, so they reflect the reset values.
                    mStruWalkerControl.View3DControl.SetDefaultFonts();
                    PopulateFontSettingsFromView3DControl();
                    break;
                case "NormalXPlane":
                case "InvertedXPlane":
                case "NormalYPlane":
                case "InvertedYPlane":
                case "NormalZPlane":
                case "InvertedZPlane":
                    // The six clip-plane keys, one normal and one inverted plane per axis, go to
                    // EnableClipPlane with the key.
                    EnableClipPlane(e.Tool.Key);
                    break;
                case "SequenceAttribute":
                    PopupGalleryTool sequenceTool = (PopupGalleryTool)mToolbarsManager.Tools["SequenceAttribute"];
                    // Unchecking the sequence gallery ends the erection animation. The pause
                    // button is unchecked, disabled and hidden, the speed control is hidden, the
                    // animation is stopped and the gallery selection is cleared.
                    if (sequenceTool.Checked == false)
                    {
                        ((StateButtonTool)mToolbarsManager.Tools["PauseErectionSequence"]).Checked = false;
                        ((StateButtonTool)mToolbarsManager.Tools["PauseErectionSequence"]).SharedProps.Enabled = false;
                        ((StateButtonTool)mToolbarsManager.Tools["PauseErectionSequence"]).SharedProps.Visible = false;
                        ((PopupControlContainerTool)mToolbarsManager.Tools["AnimationSpeed"]).SharedProps.Visible = false;
                        mStruWalkerControl.StopErectionSequenceAnimation();
                        // Clearing the selected item means that re-checking the gallery starts
                        // with no attribute chosen.
                        sequenceTool.SelectedItem = null;
                    }
                    break;
                case "PauseErectionSequence":

                    StateButtonTool pauseTool = (StateButtonTool)e.Tool;
                    PopupGalleryTool sequenceAttributeTool = (PopupGalleryTool)mToolbarsManager.Tools["SequenceAttribute"];

                    // Pause acts only while the sequence gallery is checked. If the button is
                    // unchecked after the click, the animation starts again; if checked, it
                    // pauses. With the gallery off, neither call is made.
                    if ((pauseTool.Checked == false) && (sequenceAttributeTool.Checked == true))
                    {
                        mStruWalkerControl.StartErectionSequenceAnimation();
                    }
                    else if (sequenceAttributeTool.Checked == true)
                    {
                        mStruWalkerControl.PauseErectionSequenceAnimation();
                    }
                    break;
                case "ColorByAttribute":
                    PopupGalleryTool colorTool = (PopupGalleryTool)mToolbarsManager.Tools["ColorByAttribute"];
                    // Turning colour-by-attribute off restores the original colours and clears the
                    // applied-template combo, so no template appears selected.
                    if (colorTool.Checked == false)
                    {
                        RestoreColors();
                        ((ComboBoxTool)mToolbarsManager.Tools["ApplyExistingTemplate"]).SelectedItem = null;
                    }
                    break;
                case "GroundPlaneTexture":
                    OpenFileDialog groundTexDialog = new OpenFileDialog();
                    // This dialog sets no filter, so any file can be picked.
                    DialogResult groundTexDialogResult = groundTexDialog.ShowDialog(this);
                    if (groundTexDialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        mStruWalkerControl.GroundPlane.EnableTexture = true;
                        // Texturing is enabled before the texture is assigned. The texture is
                        // created from the chosen file, and the 3D control is then invalidated
                        // through a Control cast.
                        mStruWalkerControl.GroundPlane.GroundTexture = Render.Factory.CreateTexture(groundTexDialog.FileName, false);
                        ((Control)this.mStruWalkerControl.View3DControl).Invalidate();
                    }
                    break;
                case "ShowGridPanel":
                    // Unchecking closes the grid pane. Checking creates the control on first use.
                    if (((StateButtonTool)e.Tool).Checked == false)
                    {
                        this.mDockManager.PaneFromControl(this.mModelDataControl).Close();
                    }
                    else
                    {
                        if (LicenseState == LicenseChecker.LicenseState.Resolution) break;
                        if (mModelDataControl == null)
                        {
                            // Docking comes first. Units of length, mass and area and the imperial
                            // precision are copied from the viewer before the first RefreshGrid,
                            // so the first fill uses the viewer's units.
                            mModelDataControl = new ModelDataControl();
                            DockToolPanel(this.mModelDataControl, DockedLocation.DockedBottom, "ModelData", StruCadSystemStrings.ModelDataCaption);
                            mModelDataControl.SetStruWalkerControl();
                            mModelDataControl.GridUnits = mStruWalkerControl.Units;
                            mModelDataControl.GridUnitsOfMass = mStruWalkerControl.UnitsOfMass;
                            mModelDataControl.GridUnitsOfArea = mStruWalkerControl.UnitsOfArea;
                            mModelDataControl.ImperialPrecision = mStruWalkerControl.ImperialPrecision;
                            mModelDataControl.RefreshGrid();
                            // The entity popup menu is attached only when the units provider is an
                            // ACUltraGrid.
                            ACUltraGrid gridForPopup = mModelDataControl.UnitsProvider as ACUltraGrid;
                            if (gridForPopup != null)
                            {
                                mToolbarsManager.SetContextMenuUltra(gridForPopup, "EntityPopupMenu");
                            }
                            // In Presentation mode, the grid's Export, CopyToClipboard and
                            // PrintPreview options are hidden.
                            if (CurrentMode == StruWalkerControl.StruWalkerMode.Presentation)
                            {
                                mModelDataControl.HideGridOptionsTools(new List<string>() { "Export", "CopyToClipboard", "PrintPreview" });
                            }
                            // The saved layout is loaded last, after the data and menus are in
                            // place.
                            mModelDataControl.LoadGridLayout();
                        }
                        // Every later check of the button only shows and focuses the existing
                        // pane.
                        this.mDockManager.PaneFromControl(this.mModelDataControl).Show();
                        this.mModelDataControl.Focus();
                    }
                    break;
                case "ShowDrawingsPanel":
                    if (((StateButtonTool)e.Tool).Checked == false)
                    {
                        this.mDockManager.PaneFromControl(this.mDrawingsControl).Close();
                    }
                    else
                    {
                        // The drawings panel has no license check. It is built once from the
                        // document and docked at the bottom.
                        if (mDrawingsControl == null)
                        {
                            mDrawingsControl = new DrawingsControl(mStruWalkerControl.StruWalkerDocument);
                            DockToolPanel(this.mDrawingsControl, Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, "Drawings", StruCadSystemStrings.DrawingsCaption);
                        }
                        this.mDockManager.PaneFromControl(this.mDrawingsControl).Show();
                        this.mDrawingsControl.Focus();
                    }
                    break;
                case "ComparisonMode":
                    OpenComparisonEnvironment();
                    break;
                case "CloseComparisonMode":
                    CloseComparisonEnvironment();
                    break;
                case "LoadModel":
                    // The import-completed handler is attached before the load starts. Compare is
                    // enabled once the load has been started.
                    mStruWalkerControl.AlternateModelImportCompleted += StruWalkerControl_AlternateModelImportCompleted;
                    LoadDocument(false, false, "", true);
                    mToolbarsManager.Tools["Compare"].SharedProps.Enabled = true;
                    break;
                case "Compare":
                    // Compare disables itself before generating tabs. In this handler, only
                    // another LoadModel click enables it again.
                    mToolbarsManager.Tools["Compare"].SharedProps.Enabled = false;
                    // Tabs are generated before one is selected.
                    mComparisonModeControl.GenerateTabs();
                    mComparisonModeControl.SelectTab();
                    break;
                case "LabelAttribArrowLength":
                    TextBoxTool textBoxTool = (TextBoxTool)e.Tool;
                    // A non-numeric entry such as "abc" resets the box to "1000" without changing
                    // any annotation. A valid number such as 500 is applied to every model in the
                    // document.
                    int newattLength = 0;
                    if (int.TryParse(textBoxTool.Text, out newattLength))
                    {
                        foreach (StruWalkerModel model in this.StruWalkerControl.StruWalkerDocument.Models)
                        {
                           model.EditAttributeAnnotationsLength(newattLength);
                        }
                    }
                    else
                    {
                        textBoxTool.Text = "1000";
                    }
                    // ChangesMade is set and both controls are invalidated whether or not the text
                    // parsed.
                    StruWalkerControl.ChangesMade = true;
                    this.StruWalkerControl.Invalidate();
                    this.StruWalkerControl.View3DControl.Invalidate();
                    break;
                case "ColorLegend":
                    // The legend pane is closed or shown to match the button's checked state.
                    if (((StateButtonTool)e.Tool).Checked == false)
                    {
                        mDockManager.PaneFromControl(mAttributeColorLegend).Close();
                    }
                    else
                    {
                        mDockManager.PaneFromControl(mAttributeColorLegend).Show();
                    }
                    break;
                case "ColorGradient":
                    // The colour gradient is applied through SetColorByAttribute.
                    SetColorByAttribute();
                    break;
                case "Imperial":
                    // The checked state picks the units. Unchecked switches to Metric with the
                    // metric caption, checked switches to Imperial with the imperial caption, and
                    // either choice marks the document as changed.
                    if (((PopupMenuTool)e.Tool).Checked == false)
                    {
                        mStruWalkerControl.Units = UnitsOfMeasurement.Metric;
                        e.Tool.SharedProps.Caption = StruCadSystemStrings.MetricCaption;
                    }
                    else
                    {
                        mStruWalkerControl.Units = UnitsOfMeasurement.Imperial;
                        e.Tool.SharedProps.Caption = StruCadSystemStrings.ImperialCaption;
                    }
                    StruWalkerControl.ChangesMade = true;
                    break;
                case "EditAttributes":
                    // The grid control is built as in ShowGridPanel, but SetStruWalkerControl is
                    // called after the units are applied, LoadGridLayout is not called, and the
                    // pane is closed straight after docking. An existing control is reused as it
                    // is.
                    if (mModelDataControl == null)
                    {
                        mModelDataControl = new ModelDataControl();
                        DockToolPanel(mModelDataControl, DockedLocation.DockedBottom, "ModelData", StruCadSystemStrings.ModelDataCaption);
                        mModelDataControl.GridUnits = mStruWalkerControl.Units;
                        mModelDataControl.GridUnitsOfMass = mStruWalkerControl.UnitsOfMass;
                        mModelDataControl.GridUnitsOfArea = mStruWalkerControl.UnitsOfArea;
                        mModelDataControl.ImperialPrecision = mStruWalkerControl.ImperialPrecision;
                        mModelDataControl.SetStruWalkerControl();
                        mModelDataControl.RefreshGrid();
                        ACUltraGrid gridForPopup = mModelDataControl.UnitsProvider as ACUltraGrid;
                        if (gridForPopup != null)
                        {
                            mToolbarsManager.SetContextMenuUltra(gridForPopup, "EntityPopupMenu");
                        }
                        if (CurrentMode == StruWalkerControl.StruWalkerMode.Presentation)
                        {
                            mModelDataControl.HideGridOptionsTools(new List<string>() { "Export", "CopyToClipboard", "PrintPreview" });
                        }
                        //if the modelDataControl didn't actually exist before then 
                        //close it before modifying the attributes
                        mDockManager.PaneFromControl(mModelDataControl).Close();
                    }
                    // Attribute editing runs on the grid control whether it was just built or
                    // already open.
                    mModelDataControl.EditAttributes();
                    break;
                case "RegenerateTerrain":
                    // Terrain is regenerated on the document, then the view repaints and the
                    // document is marked as changed.
                    mStruWalkerControl.StruWalkerDocument.RegenerateTerrain();
                    mStruWalkerControl.View3DControl.Invalidate();
                    StruWalkerControl.ChangesMade = true;
                    break;
                case "DisplayReflections":
                    // The reflection flag is read from the manager's tool by key, not from e.Tool.
                    mStruWalkerControl.DisplayReflections = ((StateButtonTool)mToolbarsManager.Tools["DisplayReflections"]).Checked;
                    StruWalkerControl.ChangesMade = true;
                    break;
                case "MostRecentList":
                    ListTool mostRecentTool = mToolbarsManager.Tools["MostRecentList"] as ListTool;
                    // Picking the list's "more items" entry does nothing. For any other entry, its
                    // text is passed to LoadStruWalker through the shell, when the shell exposes
                    // IStruWalkerShellInterface.
                    if (e.ListToolItem.Text != mostRecentTool.MoreItemsText)
                    {
                        IStruWalkerShellInterface struWalkerShell = ShellForm as IStruWalkerShellInterface;
                        
                        if (struWalkerShell != null)
                        {
                            struWalkerShell.LoadStruWalker(e.ListToolItem.Text);
                        }
                    }
                    break;
                case "HidePlanes":
                    // DisplayPlanes follows the button's checked state.
                    mStruWalkerControl.DisplayPlanes = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "ShowGanttChartPanel":
                    if (((StateButtonTool)e.Tool).Checked == false)
                    {
                        this.mDockManager.PaneFromControl(this.mGanttChartControl).Close();
                    }
                    else
                    {
                        // The Gantt panel has the same license check as the clash and grid panels.
                        if (LicenseState == TALLENEX.Applications.StruWalker.Controls.LicenseChecker.LicenseState.Resolution) break;

                        if (mGanttChartControl == null)
                        {
                            mGanttChartControl = new GanttChartControl();
                            DockToolPanel(this.mGanttChartControl, DockedLocation.DockedBottom, "GanttChart", StruCadSystemStrings.GanttChartCaption);
                            // In this handler, the new chart receives the selected model only
                            // once, when it is created.
                            mGanttChartControl.SelectedModelChanged(this.GetSelectedModel());
                        }
                        this.mDockManager.PaneFromControl(this.mGanttChartControl).Show();
                        this.mGanttChartControl.Focus();
                    }
                    break;
                case "AddLogo":
                    // The warning is shown before the file dialog on every click, even if the user
                    // then cancels.
                    MessageBox.Show(StruCadSystemStrings.AddLogoWarningCaption, StruCadSystemStrings.AddLogoCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    OpenFileDialog logoDialog = new OpenFileDialog();
                    try
                    {
                        logoDialog.Filter = StruCadSystemStrings.AllSupportedImagesCaption + "|*.bmp;*.gif;*.jpg;*.png" + "|Bitmaps (*.bmp)|*" + ".bmp" + "|GIFs (*.gif)|*" + ".gif" + "|JPEGs (*.jpg)|*" + ".jpg" + "|PNGs (*.png)|*" + ".png";
                        logoDialog.FilterIndex = 0;
                        logoDialog.Multiselect = false;
                        DialogResult logoDialogResult = logoDialog.ShowDialog(this);
                        if (logoDialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The chosen image is loaded into a new Bitmap and turned into a
                            // texture, which becomes the document's logo.
                            mStruWalkerControl.StruWalkerDocument.Logo = Render.Factory.CreateTexture(new System.Drawing.Bitmap(Image.FromFile(logoDialog.FileName)), true, false);
                            mStruWalkerControl.Invalidate(true);
                            // The viewer and its children are invalidated and ChangesMade is set
                            // only on OK. The finally block disposes the dialog.
                            mStruWalkerControl.ChangesMade = true;
                        }
                    }
                    finally
                    {
                        if (logoDialog != null) logoDialog.Dispose();
                    }
                    break;
                case "EnquireEntities":
                    // Entity mode lists the selected entities. The Assembly and TopFabAssembly
                    // modes both list the selected assemblies.
                    if (mStruWalkerControl.CurrentSelectionMode == StruWalkerControl.SelectionMode.Entity)
                    {
                        EntityEnquireForm form = new EntityEnquireForm(mStruWalkerControl.GetSelectedEntities().ToList(), mStruWalkerControl);
                        try
                        {
                            form.ShowDialog(this);
                        }
                        finally
                        {
                            // The list is materialised with ToList before the form is built. The
                            // form is disposed in finally once its modal dialog closes.
                            if (form != null) form.Dispose();
                        }

                    }
                    else
                    {
                        EntityEnquireForm form = new EntityEnquireForm(mStruWalkerControl.GetSelectedAssemblies().ToList(), mStruWalkerControl);
                        try
                        {
                            form.ShowDialog(this);
                        }
                        finally
                        {
                            if (form != null) form.Dispose();
                        }
                    }
                    break;
                case "ResetPlanes":
                    mStruWalkerControl.StruWalkerDocument.SetupDefaultClipPlanes();
                    // The clip panel, once opened, is refreshed after the planes are reset so its
                    // controls show the default planes.
                    mClipPlaneToolControl?.RefreshClipTool();
                    // The viewer and its children repaint with the default planes.
                    mStruWalkerControl.Invalidate(true);
                    break;
                case "DisplayResultLabels":
                    // The two clash-result options map checked state onto viewer flags. They are
                    // enabled only while DisplayClashes is on.
                    mStruWalkerControl.DisplayClashResultLabels = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "ResultsAlwaysonTop":
                    mStruWalkerControl.ClashResultsAlwaysOnTop = ((StateButtonTool)e.Tool).Checked;
                    break;
                case "ExportGoogleEarthModel":
                    // These exports check LicenseChecker.CurrentLicenseState directly, rather than
                    // the form's LicenseState property used by the panel cases.
                    if (LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Resolution) break;

                    mStruWalkerControl.ExportDocumentToKMZ();

                    break;
                case "Export IFC file":
                    if (LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Resolution) break;
                        // The IFC export wraps the viewer control and writes the whole document.
                        IfcExport ifcexport = new IfcExport(this.mStruWalkerControl);
                        ifcexport.ExportDocument();

                    break;
                case "RFAfile":
                    try
                    {
                        if (LicenseChecker.CurrentLicenseState == LicenseChecker.LicenseState.Resolution) break;

                        // Load the assembly.
                        string pathExec = Path.GetDirectoryName(Application.ExecutablePath);
                        // The exporter assembly is looked for beside the executable first. If it
                        // is not there, LoadFrom receives the bare file name, which resolves
                        // against the current working directory.
                        string pathDll1 = Path.Combine(pathExec, @"TALLENEX.Applications.StruWalker.RevitExporters.dll");
                        System.Reflection.Assembly assembly;
                        if (File.Exists(pathDll1))
                        {
                            assembly = System.Reflection.Assembly.LoadFrom(pathDll1);
                        }
                        else
                        {
                            assembly = System.Reflection.Assembly.LoadFrom(@"TALLENEX.Applications.StruWalker.RevitExporters.dll");
                        }

                        // The type is found by full name and built with the document as its only
                        // constructor argument. If the type or method name no longer matches,
                        // GetType or GetMethod returns null.
                        Type type = assembly.GetType("TALLENEX.Applications.StruWalker.Controls.RfaExport");

                        Object obj = Activator.CreateInstance(type, mStruWalkerControl.StruWalkerDocument);

                        // Get the info for the method to call.
                        System.Reflection.MethodInfo myDocument = type.GetMethod("ExportDocument");

                        // Call the method with no arguments.
                        myDocument.Invoke(obj, new Object[] { });
                    }
                    catch (MyFileLoadException lastExceptionNeeded)
                    {
                        // Only MyFileLoadException is caught. Its full text and then its Result
                        // code are shown in two message boxes.
                        MessageBox.Show(lastExceptionNeeded.ToString());
                        int level = lastExceptionNeeded.Result;
                        MessageBox.Show(level.ToString());
                    }

                    break;

                case "AttributeDisplay":
                    // The attribute display form is modal and is disposed in finally.
                    AttributeDisplayForm form1 = new AttributeDisplayForm(mStruWalkerControl);
                    try
                    {
                        form1.ShowDialog(this);
                    }
                    finally
                    {
                        if (form1 != null) form1.Dispose();
                    }
                    break;

                case "SelectAssembly":
                    // With exactly one selected entity, every entity of its parent assembly is
                    // selected. With several, the same is done for each entity's parent. With
                    // none, the else branch loops over nothing.
                    var selectedEntities = mStruWalkerControl.GetSelectedEntities();

                    if (selectedEntities.Count() == 1)
                        selectedEntities.First().ParentAssembly.Entities.ToList().ForEach(entity => entity.Selected = true);
                    else
                    {
                        selectedEntities.ToList().ForEach(entity => entity.ParentAssembly.Entities.ToList().ForEach(child => child.Selected = true));
                    }
                    // The grid selection is refreshed only if the grid exists. The viewer repaints
                    // in every case.
                    if (mModelDataControl != null)
                    {
                        mModelDataControl.RefreshGridSelection();
                    }
                    mStruWalkerControl.View3DControl.Invalidate();
                    break;

                case "ResetView":
                    // If no clash panel exists yet, a clash tool is created and wired to the
                    // viewer, so the clash view can be reset before the panel is opened. The
                    // control is not docked here.
                    if (this.mClashTool == null)
                    {
                        this.mClashTool = new ClashToolControl(this.mStruWalkerControl.StruWalkerDocument.ClashJobs);
                        this.mClashTool.SetStruWalkerControl(this.StruWalkerControl);
                    }
                    if (this.mClashTool == null) 
                    {
                        break;
                    }
                    // ResetClashView receives true.
                    this.mClashTool.ResetClashView(true);
                    break;

                case "RemoveSelectedModel":
                    // The model currently selected on this form is passed to RemoveModel.
                    mStruWalkerControl.RemoveModel(this.GetSelectedModel());
                    break;

                case "GenerateEstimate":

                    // A null result from GenerateEstimateXML skips the launch. Otherwise the
                    // returned path is quoted in the /F: argument, so C:\out\est.xml gives
                    // /F:"C:\out\est.xml" /L:ENG. The executable beside the application is then
                    // started without waiting for it.
                    string xmlContentWritten = GenerateEstimateXML();
                    if (xmlContentWritten != null)
                    {
                        ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Application.StartupPath, @"ACEEstimatingLite.exe"));
                        info.Arguments = String.Format("/F:\"{0}\" /L:ENG", xmlContentWritten);
                        Process.Start(info);
                    }

                    break;

                case "SafeMode":
                    // Safe rendering is a static switch on Render, so it applies beyond this
                    // viewer. The view is invalidated only when it exists.
                    Render.SafeRenderingMode = ((StateButtonTool)e.Tool).Checked;
                    if (this.StruWalkerControl.View3DControl != null) StruWalkerControl.View3DControl.Invalidate();
                    break;

                case "Assembly Welding":
                    // Each welding key below calls one helper on this form. OpenWeldingEnvironment
                    // receives null here.
                    OpenWeldingEnvironment(null);
                    break;

                case "Close Welding":
                    CloseWeldingEnvironment();
                    break;

                case "Create Weld":
                    OnCreateWeldTool();
                    break;
                
                case "Delete All":
                    DeleteAllWeldsInAssembly();
                    break;
                
                case "Delete Selected":
                    DeleteSelectedWelds();
                    break;
                
                case "Fix Welding":
                    FixWelding();
                    break;
                
                case "Check Welding":
                    CheckWelding();
                    break;
                
                case "Display Entity Placement":
                    StateButtonTool tool = e.Tool as StateButtonTool;
                    // The toggle keys in this group pass the clicked button's checked state to
                    // their helper.
                    DisplayEntityPlacement(tool.Checked);
                    break;
                
                case "Export AWS":
                    ExportAWSFile();
                    break;
                
                case "Export Weld Marking":
                    ExportWeldMarkingFile();
                    break;

                case "ShowWeldPanel":
                    ShowWeldPanel(((StateButtonTool)e.Tool).Checked);
                    break;

                case "Undo Welding":
                    UndoWelding();
                    break;

                case "Redo Welding":
                    RedoWelding();
                    break;
                
                case "Part Order":
                    DoPartOrder(((StateButtonTool)e.Tool).Checked);
                    break;
                
                case "PrintDrawing":
                    // PrintDrawing and PrintAssembly print the selected drawings of one type each:
                    // fabrication or assembly.
                    mStruWalkerControl.PrintSelectedDrawings(StruWalkerControl.DrawingType.Fabrication);
                    break;

                case "PrintAssembly":
                    mStruWalkerControl.PrintSelectedDrawings(StruWalkerControl.DrawingType.Assembly);
                    break;

                case "Label by Attribute":
                    //set the models to label by attribute so that correct attributes are show when redrawn
                    PopupGalleryTool galleryTool = (PopupGalleryTool)mToolbarsManager.Tools["Label by Attribute"];
                    // Unchecking clears each model's label-by-attribute selection and hides the
                    // labels. Checking sets it and shows them. Enable states are updated after
                    // either branch.
                    if (galleryTool.Checked == false)
                    {
                        foreach (var model in StruWalkerControl.StruWalkerDocument.Models)
                        {
                            model.ClearSelectedModelsForLabelByAttribute();
                        }
                        HideLabelAttributesOnSelected();
                    }
                    else
                    {
                        foreach (var model in StruWalkerControl.StruWalkerDocument.Models)
                        {
                            model.SetSelectedModelsForLabelByAttribute();
                        }
                        ShowLabelAttributesOnSelected();
                    }
                    UpdateLabelByAttributeEnableStates();
                    break;
                
                case "About":
                    // About and Help are ignored in Demo mode, Exit closes the form only in
                    // Presentation mode, and Options always opens.
                    if (StruWalkerControl.Mode != StruWalkerControl.StruWalkerMode.Demo) ShowAbout();
                    break;
                
                case "Options":
                    ShowOptionsForm();
                    break;
                
                case "Exit":
                    if (StruWalkerControl.Mode == StruWalkerControl.StruWalkerMode.Presentation) this.Close();
                    break;
                
                case "Help":
                    if (StruWalkerControl.Mode != StruWalkerControl.StruWalkerMode.Demo) ShowHelp(90001);
                    break;
                
                case "LoadStruWalkerModel":
                    // The plain model load is also ignored in Demo mode.
                    if (StruWalkerControl.Mode != StruWalkerControl.StruWalkerMode.Demo) LoadDocument(false, false, "", false);
                    break;
                case "LabelByAttributeKey":
                    //Make the callout checkbox invis if the label by attributes checkbox is off
                    StateButtonTool attributeKey = (StateButtonTool)e.Tool;
                    // The legend is visible only when both this key button and the Label by
                    // Attribute gallery are checked.
                    if (attributeKey.Checked == false)
                    {
                        this.SetAttributeLabelLegendVisibility(false);
                    }
                    else if (((PopupGalleryTool)mToolbarsManager.Tools["Label by Attribute"]).Checked)
                    {
                        this.SetAttributeLabelLegendVisibility(true);
                    }
                    else
                    {
                        this.SetAttributeLabelLegendVisibility(false);
                    }


                    // Labels on the selection are shown again after every click, whatever the
                    // legend state.
                    ShowLabelAttributesOnSelected();
                    break;
                //key for hiding annotations of measurements
                case "HideMeasurements":
                    StruWalkerControl.StruWalkerDocument.HideMeasurements = ((StateButtonTool)e.Tool).Checked;
                    // The whole form and its children are invalidated, not only the 3D control.
                    this.Invalidate(true);
                    break;
                case "BIMShareTool":
                    // The BIM share control's visibility follows the button's checked state.
                    SetBIMShareControlVisibility(((StateButtonTool)e.Tool).Checked);
                    break;
                case "Create Colour By Attribute Template":
                    
                    // The template item for all attributes is built before the form opens.
                    createAttributeTemplateItemAll();

                    ColourByAttributeTemplateForm templateForm = new ColourByAttributeTemplateForm(StruWalkerControl.StruWalkerDocument);
                    try
                    {
                        // ApplyClicked is hooked before ShowDialog, so applies made while the
                        // dialog is open are handled.
                        templateForm.ApplyClicked += ColourByAttributeTemplateForm_ApplyClicked;
                        templateForm.ShowDialog();
                        // After the modal dialog closes, every file in the user template folder
                        // under common application data is read. The full list is then passed on,
                        // so the colour-by-attribute list includes templates saved in the dialog.
                        string templatesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\AttributeTemplates\User");
                        List<AttributeTemplate> users = new List<AttributeTemplate>();

                        // List the files in the user templates directory (the directory should always exist)
                        foreach (string s in Directory.GetFiles(templatesPath))
                        {
                            AttributeTemplate aTemp = new AttributeTemplate();
                            aTemp.Read(s);
                            users.Add(aTemp);
                        }
                        AttributeTemplates_ColourByAttributeListChanged(users);  
                    }
                    finally
                    {
                        // The form is disposed even if reading a template throws.
                        if (templateForm != null) templateForm.Dispose();
                    }
                    break;

                case "Mark":
                    {
                        List<Assembly> selectedAssemblies = mStruWalkerControl.GetSelectedAssemblies().ToList();
                        // With a selection, only the selected assemblies are marked. With none,
                        // every assembly from the viewer is marked.
                        List<Assembly> markAssemblies = selectedAssemblies.Any() ? selectedAssemblies : mStruWalkerControl.GetAllAssemblies().ToList();
                        bool weldMarking = ((StateButtonTool)mToolbarsManager.Tools["WeldMarking"]).Checked;

                        // Group the assemblies by assembly number, only the first of each number gets exported
                        Dictionary<string, List<Assembly>> duplicateAssemblies = new Dictionary<string, List<Assembly>>();
                        Dictionary<string, Assembly> uniqueAssemblies = new Dictionary<string, Assembly>();
                        // Assemblies without an Assembly Number attribute are skipped. The first
                        // assembly seen for each number goes into uniqueAssemblies and later ones
                        // into duplicateAssemblies; for example, numbers A1, A2, A1 give unique
                        // {A1, A2} and one duplicate under A1.
                        foreach (Assembly markAssembly in markAssemblies)
                        {
                            string assemblyNumber;
                            if (!markAssembly.GetAttribute<string>("Assembly Number", out assemblyNumber)) continue;

                            if (!uniqueAssemblies.ContainsKey(assemblyNumber))
                            {
                                uniqueAssemblies.Add(assemblyNumber, markAssembly);
                            }
                            else if (!duplicateAssemblies.ContainsKey(assemblyNumber))
                            {
                                duplicateAssemblies[assemblyNumber] = new List<Assembly>() { markAssembly };
                            }
                            else
                            {
                                duplicateAssemblies[assemblyNumber].Add(markAssembly);
                            }
                        }

                        // The grouping always runs, but when WeldMarking is unchecked the case
                        // ends here, before any folder is asked for.
                        if (!weldMarking) break;

                        using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
                        {
                            // Cancelling the folder dialog leaves the case. The using block still
                            // disposes the dialog.
                            if (folderDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) break;

                            Dictionary<TALLENEX.Applications.StruWalker.Controls.Welding.Weld.WeldTypeEnum, double> excludeWeldSizes = null;
                            // Results are held in sorted dictionaries keyed by assembly number, so
                            // each log section lists assemblies in key order.
                            SortedDictionary<string, Tuple<string, string, int>> exportResults = new SortedDictionary<string, Tuple<string, string, int>>();
                            SortedDictionary<string, int> failedMarks = new SortedDictionary<string, int>();
                            SortedDictionary<string, bool> missingNcFiles = new SortedDictionary<string, bool>();
                            SortedDictionary<string, int> bendFlags = new SortedDictionary<string, int>();

                            foreach (KeyValuePair<string, Assembly> pair in uniqueAssemblies)
                            {
                                // duplicateCount is the number of extra instances, which is 0 for
                                // a unique number. The log later adds one to get the instance
                                // count.
                                int duplicateCount = duplicateAssemblies.ContainsKey(pair.Key) ? duplicateAssemblies[pair.Key].Count : 0;
                                WeldMarkingDSTVExport exporter = new WeldMarkingDSTVExport();
                                // The file name uses the assembly's Assembly Number attribute,
                                // read through the model's attribute definition; for example, B12
                                // gives B12_WeldMarked.nc1 in the chosen folder.
                                string numberText = pair.Value.Attributes[pair.Value.ParentModel.GetAttributeDefinitionByName("Assembly Number")].ToString();
                                string outputFile = Path.Combine(folderDialog.SelectedPath, string.Format("{0}_WeldMarked.nc1", numberText));
                                // One file is written per unique number, using the viewer's units
                                // and imperial precision. Duplicate assemblies are never exported.
                                exporter.ExportWeldAndLayoutMarking(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision, pair.Value, outputFile);
                                exportResults.Add(pair.Key, new Tuple<string, string, int>(outputFile, exporter.ResultsLog, duplicateCount));

                                // Failed-weld counts are recorded only when they are non-zero. A
                                // missing CAM file name is recorded with a placeholder value of
                                // false.
                                if (exporter.NumFailedWelds != 0) failedMarks.Add(pair.Key, exporter.NumFailedWelds);
                                if (exporter.CamFilenameNullOrEmpty) missingNcFiles.Add(pair.Key, false);

                                // Bend flags: 1 means bends only in the main part's DSTV data, 2
                                // only in secondary parts, 3 in both. No entry is added when there
                                // are no bends.
                                if (exporter.HasBendsInMainPartDstv && !exporter.HasBendsInSecondaryPartDstv)
                                {
                                    bendFlags.Add(pair.Key, 1);
                                }
                                else if (!exporter.HasBendsInMainPartDstv && exporter.HasBendsInSecondaryPartDstv)
                                {
                                    bendFlags.Add(pair.Key, 2);
                                }
                                else if (exporter.HasBendsInMainPartDstv && exporter.HasBendsInSecondaryPartDstv)
                                {
                                    bendFlags.Add(pair.Key, 3);
                                }

                                // The exclude weld sizes are taken from the first exporter only.
                                if (excludeWeldSizes == null) excludeWeldSizes = exporter.ExcludeWeldSizes;
                            }

                            // The log is written only when at least one assembly was exported.
                            // That also means markAssemblies[0] exists and the loop has run to
                            // assign excludeWeldSizes.
                            if (exportResults.Count > 0)
                            {
                                string starLine = "******************************************************************************************************************************************";
                                string dashLine = "------------------------------------------------------------------------------------------------------------------------------------------";
                                StringBuilder log = new StringBuilder();

                                log.AppendLine(starLine);
                                log.AppendLine("BRIVORIX DSTV WELD MARK EXPORT LOG");

                                // A fresh exporter is created only to read its tolerance and
                                // filter settings for the log header.
                                WeldMarkingDSTVExport settings = new WeldMarkingDSTVExport();
                                log.AppendLine(dashLine);
                                log.AppendLine("TOLERENCES");
                                log.Append("Min Distance To Edge....................... ").Append(settings.MinimumDistanceToEdge).AppendLine();
                                log.Append("Min Distance To Hole....................... ").Append(settings.MinimumDistanceToHole).AppendLine();
                                log.Append("Min text Height............................ ").Append(settings.MinimumTextHeight).AppendLine();
                                log.Append("Preferred Text Height...................... ").Append(settings.PreferredTextHeight).AppendLine();
                                log.Append("Tool Diameter.............................. ").Append(settings.ToolDiameter).AppendLine();
                                log.Append("Tool Safety Margin......................... ").Append(settings.ToolSafetyMargin).AppendLine();
                                log.AppendLine();

                                log.AppendLine(dashLine);
                                log.AppendLine("EXCLUDE FILTERS");
                                log.Append("Exclude Filters Enabled.................... ").Append(settings.ExcludeFiltersEnabled).AppendLine();
                                log.Append("Exclude Weld Types......................... ").Append(settings.ExcludeWeldTypes).AppendLine();
                                foreach (KeyValuePair<TALLENEX.Applications.StruWalker.Controls.Welding.Weld.WeldTypeEnum, double> excludeSize in excludeWeldSizes)
                                {
                                    // Each weld type name is padded to 40 characters and every
                                    // space becomes a dot; for example, a 6-letter name is
                                    // followed by 34 dots.
                                    string weldTypeName = excludeSize.Key.ToString().PadRight(40).Replace(" ", ".");
                                    // A size of -1 means the weld type is excluded at every size.
                                    // Any other value excludes it only at that size.
                                    string sizeText = excludeSize.Value != -1d ? "Exclude If Size=" + excludeSize.Value.ToString() : "Exclude All";
                                    log.Append(weldTypeName).Append("... ").Append(sizeText).AppendLine();
                                }

                                log.AppendLine(dashLine);
                                log.AppendLine("INPUT FILE(S):");
                                // Only the parent model name of the first marked assembly is
                                // logged as the input.
                                log.AppendLine(markAssemblies[0].ParentModel.Name);

                                log.AppendLine(dashLine);
                                log.AppendLine("OUTPUT FILE(S):");
                                foreach (KeyValuePair<string, Tuple<string, string, int>> exportResult in exportResults)
                                {
                                    // instances counts the original plus its duplicates, so
                                    // duplicateCount 2 gives 3 and a note that only one file was
                                    // written. A unique assembly gets no note.
                                    int instances = exportResult.Value.Item3 + 1;
                                    string note = instances == 1 ? "" : "  (Note: There are " + instances + " instances of this assembly. Only one has been written out)";
                                    log.Append(("Assembly: " + exportResult.Key).PadRight(20)).Append("Output File: ").Append(exportResult.Value.Item1).Append(note).AppendLine();
                                }

                                log.AppendLine(dashLine);
                                log.AppendLine("SUMMARY OF ASSEMBLIES CONTAINING FAILED MARKS:");
                                foreach (KeyValuePair<string, int> failed in failedMarks)
                                {
                                    // "Assembly: B12" is padded to 20 characters, then "has 3
                                    // failed marks" is added. The whole line is padded to 40
                                    // before any bend note is appended.
                                    string line = (("Assembly: " + failed.Key).PadRight(20) + "has " + failed.Value + " failed marks").PadRight(40);
                                    int bends;
                                    if (bendFlags.TryGetValue(failed.Key, out bends))
                                    {
                                        if (bends == 1)
                                        {
                                            line += " [Has KA bends within DSTV data of main part]";
                                        }
                                        else if (bends == 2)
                                        {
                                            line += " [Has KA bends within DSTV data of one or more secondary parts]";
                                        }
                                        else if (bends == 3)
                                        {
                                            line += " [Has KA bends within DSTV data of main part and one or more secondary parts]";
                                        }
                                    }
                                    log.AppendLine(line);
                                }
                                log.AppendLine(dashLine);

                                log.AppendLine(dashLine);
                                log.AppendLine("SUMMARY OF ASSEMBLIES WITH MISSING NC FILES:");
                                foreach (KeyValuePair<string, bool> missing in missingNcFiles)
                                {
                                    // Each assembly whose exporter reported an empty CAM file name
                                    // gets one line.
                                    log.AppendLine(("Assembly: " + missing.Key).PadRight(20) + "has no nc file");
                                }
                                log.AppendLine(dashLine);

                                // Each exporter's own results log follows in the same sorted
                                // order, framed by star lines and separated by three blank lines.
                                foreach (KeyValuePair<string, Tuple<string, string, int>> exportResult in exportResults)
                                {
                                    log.AppendLine();
                                    log.AppendLine();
                                    log.AppendLine();
                                    log.AppendLine(starLine);
                                    log.Append(exportResult.Value.Item2);
                                    log.AppendLine(starLine);
                                }

                                // The log is written into the chosen folder as an underscore, the
                                // first model's name and ".WeldMarkLog.txt". WriteAllText
                                // overwrites any earlier log with that name.
                                string logFile = Path.Combine(folderDialog.SelectedPath, "_" + markAssemblies[0].ParentModel.Name + ".WeldMarkLog.txt");
                                File.WriteAllText(logFile, log.ToString());
                            }
                        }
                    }
                    break;

                case "MarkingOptions":
                    IShellInterface shellMarkOpts = ShellForm as IShellInterface;
                    if (shellMarkOpts != null)
                    {
                        // The options form opens at the weld marking group when WeldMarking is
                        // checked and at the layout marking group otherwise. Nothing opens when
                        // the shell lacks IShellInterface.
                        bool showWeldMarkingOptions = ((StateButtonTool)mToolbarsManager.Tools["WeldMarking"]).Checked;
                        shellMarkOpts.ShowOptionsForm(showWeldMarkingOptions ? "WeldMarkingOptionsGroup" : "LayoutMarkingOptionsGroup");
                    }
                    break;
                
            }
        }
    }
  
}
