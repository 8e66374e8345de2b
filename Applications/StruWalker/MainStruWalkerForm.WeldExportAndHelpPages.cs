/*
 * Static lookup tables for the main form sit here beside its welding handlers: help page numbers
 * per tool key, two tool-key lists and a few shared constants. The handlers work off
 * mAssemblyWelding, which is null whenever no welding environment is open, so most of them check
 * it first. Two draw callbacks hook into the 3D view's DrawEvent, two exports write the current
 * assembly to an XML or NC file, and two docked panels are built lazily and then reused. A
 * ribbon-tab guard closes the welding or comparison environment before another tab is chosen. Two
 * small types finish the file: an exception exposing its HResult and event args carrying a print
 * document.
 */
namespace TALLENEX.Applications.StruWalker
{
    using TALLENEX.Applications.StruWalker.Controls;
    using TALLENEX.Applications.StruWalker.Controls.AWS;
    using TALLENEX.Applications.StruWalker.Controls.Welding;
    using TALLENEX.Shared.Controls.Forms;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Graphics3D;
    using TALLENEX.Shared.StruCad;
    using TALLENEX.Shared.Utility;
    using Infragistics.Win.Printing;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinToolbars;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
    {
        /// <summary>
        /// Maps a ribbon tool key to its help page number. The collection initializer calls Add, so
        /// a repeated key would throw when the type is first used. Keys such as "Help" or
        /// "MostRecentList" have no entry, so lookups must use TryGetValue or ContainsKey to avoid
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, int> HelpPageLookups = new Dictionary<string, int>
        {
            { "RotateView", 90002 },
            { "PanView", 90003 },
            { "Zoom", 90004 },
            { "FitView", 90005 },
            { "CentreView", 90006 },
            { "WindowZoom", 90007 },
            { "SnapsPopupMenu", 90008 },
            { "IsoView", 90009 },
            { "Iso2View", 90010 },
            { "Iso3View", 90011 },
            { "Iso4View", 90012 },
            { "PlanView", 90013 },
            { "FrontView", 90014 },
            { "BackView", 90015 },
            { "LeftView", 90016 },
            { "RightView", 90017 },
            { "ViewModeMenu", 90018 },
            { "Orthographic", 90019 },
            { "Perspective", 90020 },
            { "Fly", 90021 },
            { "Select", 90022 },
            { "CrossSelect", 90023 },
            { "WindowSelect", 90024 },
            { "Annotate", 90025 },
            { "Measure", 90026 },
            { "Clip", 90027 },
            { "MoveModel", 90028 },
            { "Materials", 9000029 },
            { "Lights", 90030 },
            { "CameraPath", 90031 },
            { "MarkUp", 900217 },
            { "Enquire", 90032 },
            { "Screenshots", 90033 },
            { "TakeScreenshot", 90034 },
            { "EmailScreenshot", 90035 },
            { "FullScreen", 90036 },
            { "ShowAll", 90037 },
            { "AllEdges", 90038 },
            { "AllFaces", 90039 },
            { "AllEdgesandFaces", 90040 },
            { "AllHidden", 90041 },
            { "Transparency", 90042 },
            { "DisplayAxes", 90043 },
            { "DisplayClashes", 90044 },
            { "DisplayCoG", 90045 },
            { "AxesColour", 90046 },
            { "EdgeColour", 90047 },
            { "HighlightColour", 90048 },
            { "FontList", 90049 },
            { "FontSize", 90050 },
            { "DefaultFont", 90051 },
            { "Imperial", 90052 },
            { "DisplayWeight", 90053 },
            { "Denominator", 90054 },
            { "DisplayShadows", 90055 },
            { "BackgroundType", 90056 },
            { "SolidBackground", 90057 },
            { "GraduatedBackground", 90058 },
            { "TexturedBackground", 90059 },
            { "BackgroundColourPicker", 90060 },
            { "TopColourPicker", 90061 },
            { "BottomColourPicker", 90062 },
            { "BackgroundGallery", 90063 },
            { "GroundPlaneType", 90064 },
            { "NoGround", 90065 },
            { "DisplayGroundPlane", 90066 },
            { "DisplayTerrain", 90067 },
            { "GroundPlaneElevation", 90068 },
            { "GroundPlaneColour", 90069 },
            { "RegenerateTerrain", 90070 },
            { "DisplayReflections", 90071 },
            { "ShowGridPanel", 90072 },
            { "SelectedModel", 90073 },
            { "DisplayGrid", 90074 },
            { "GridLevel", 90075 },
            { "GridColour", 90076 },
            { "SequenceAttribute", 90077 },
            { "ErectionSequence", 90078 },
            { "PauseErectionSequence", 90079 },
            { "AnimationSpeed", 90080 },
            { "ColorByAttribute", 90081 },
            { "ColorLegend", 90082 },
            { "ColorGradient", 90083 },
            { "RestoreColors", 90084 },
            { "FindByAttribute", 90085 },
            { "EnquireAttributes", 90086 },
            { "UserAttributes", 90087 },
            { "ImportStruWalkerModel", 90100 },
            { "SaveStruWalkerModelToFile", 90101 },
            { "PrintStruWalkerModel", 90102 },
            { "QuickPrintStruWalkerModel", 90103 },
            { "PrintPreviewStruWalkerModel", 90104 },
            { "Load", 90105 },
            { "LoadStruWalkerModel", 90106 },
            { "LoadDrawing", 90107 },
            { "About", 90095 },
            { "Options", 90108 },
            { "Exit", 90109 },
            { "BuyNow", 90110 },
            { "Activate", 90111 },
            { "FitViewToSelection", 90200 },
            { "Isolate", 90201 },
            { "HighlightShopFittings", 90202 },
            { "ShowCentresOfGravity", 90203 },
            { "Visibility", 90204 },
            { "SelectionEdges", 90205 },
            { "SelectionFaces", 90206 },
            { "SelectionEdgesandFaces", 90207 },
            { "SelectionHidden", 90208 },
            { "EntityTransparency", 90209 },
            { "SelectedDisplayColour", 90210 },
            { "ShowShaftDrawings", 90211 },
            { "ShowDrawings", 90212 },
            { "ShowFittingDrawings", 90213 },
            { "ShowAssemblyDrawings", 90214 },
            { "FileAttachments", 90215 },
            { "EditAttributes", 90216 },
        };

	/// <summary>
	/// Attribute key names kept as shared static strings so every caller uses the same spelling.
	/// </summary>
	public static readonly string StruMISAssemblyIDKey = "StruMISAssemblyID";
	public static readonly string StruMISMarkIDKey = "StruMISMarkID";
	public static readonly string StruMISMarkItemIDKey = "StruMISMarkItemID";

	public static readonly int ComboButtonSpaceWidth = 24;
	
	/// <summary>
	/// Default size, 300 by 300, for docked tool panes.
	/// </summary>
	private static readonly Size DefaultToolPanelDockSize = new Size(300, 300);

	/// <summary>
	/// Public, static and not readonly, so a single value is shared by every form instance and can
	/// be switched at runtime.
	/// </summary>
	public static bool DeveloperMode = false;

	/// <summary>
	/// Membership list of tool keys, checked by key string; order has no effect on a Contains
	/// check.
	/// </summary>
	private static readonly List<string> FreeToolKeys = new List<string>
	{
		"SaveStruWalkerModelToFile",
		"PrintPreviewStruWalkerModel",
		"PrintStruWalkerModel",
		"FitView",
		"IsoView",
		"Iso2View",
		"Iso3View",
		"Iso4View",
		"PlanView",
		"FrontView",
		"LeftView",
		"BackView",
		"RightView",
		"Enquire",
		"RotateView",
		"Zoom",
		"PanView",
		"Select",
		"WindowSelect",
		"CrossSelect",
		"Measure",
		"CentreView",
		"WindowZoom",
		"Orthographic",
		"Perspective",
		"Fly",
		"SelectionHidden",
		"SelectionEdges",
		"SelectionFaces",
		"SelectionEdgesandFaces",
		"SelectedDisplayColour",
		"Isolate",
		"FitViewToSelection",
		"ShowDrawings",
		"ShowShaftDrawings",
	    "ShowFittingDrawings",
	    "ShowAssemblyDrawings",
		"ShowCamFile",
		"DisplayGrid",
		"DisplayAxes",
		"DisplayClashes",
		"SolidBackground",
		"GraduatedBackground",
		"AllEdges",
		"AllFaces",
		"AllEdgesandFaces",
		"AllHidden",
		"NoGround",
		"HighlightShopFittings",
		"DefaultFont",
		"Imperial",
		"MostRecentList",
		"HidePlanes",
		"EnquireEntities",
		"SelectAssembly",
		"ResetView",
		"Help",
		"SnapsPopupMenu",
		"ViewModeMenu",
		"ShowAll",
		"BackgroundType",
		"GroundPlaneType",
		"PrintMenu",
		"Visibility",
		"FindMenu",
		"DisplayWeight",
		"Denominator",
		"SelectedModel",
		"BackgroundColourPicker",
		"TopColourPicker",
		"BottomColourPicker",
		"HighlightColour",
		"EdgeColour",
		"SelectedDisplayColour",
		"GridColour",
		"AxesColour",
		"FontColour",
		"Transparency",
		"EdgeTransparency",
		"EntityTransparency",
		"EntityEdgeTransparency",
        "FindByAttribute",
	};

    /// <summary>
    /// Some keys, for example "DisplayClashes", appear both here and in FreeToolKeys, so a key can
    /// belong to both lists and code testing them must choose which test wins.
    /// </summary>
    private static readonly List<string> LiteToolKeys = new List<string>
    {
        "BIMShare",
        "Lights",
        "Materials",
        "Clash",
        "DisplayClashes",
        "DisplayShadows",
        "TexturedBackground",
        "DisplayTerrain",
        "DisplayReflections",
        "ShowGanttChartPanel",
        "BIMShareTool",
    };

    private static readonly int MaxSubMenuItems = 20;

    /// <summary>
    /// Draws an axis triad at every template part of the open welding assembly: origin from the
    /// entity transform's translation, axes from its 3x3 matrix. With no welding environment
    /// nothing extra is drawn. Returning DoDefaultDraw lets the normal scene draw as well.
    /// </summary>
    private View3DControl.DrawResult DrawAssemblyPlacements(View3DControl view3DControl)
    {
        if (mAssemblyWelding != null)
        {
            // Reverse depth testing is switched off so the triads show through model geometry
            // instead of being hidden by it.
            Render.Impl.DisableDepthStencilState(RenderConst.DepthStencilState.REVERSE_DEPTH_TEST);

            foreach (Entity assEntity in mAssemblyWelding.GetTemplateAssemblyParts())
            {
                CoordinateSystem cs = new CoordinateSystem();
                cs.Origin = assEntity.EntityTransform.Translation;
                cs.Axes = assEntity.EntityTransform.Matrix3;

                Render.Impl.DrawCoordinateSystem(cs);
            }

            // Switched back on after the loop so later drawing in the same frame is depth-tested
            // again.
            Render.Impl.EnableDepthStencilState(RenderConst.DepthStencilState.REVERSE_DEPTH_TEST);
        }

        return View3DControl.DrawResult.DoDefaultDraw;
    }

    /// <summary>
    /// Each call with true adds one more DrawEvent subscription and each false removes one, so two
    /// true calls draw the vectors twice per frame. Invalidate forces a redraw so the change shows
    /// at once instead of on the next repaint.
    /// </summary>
    private void DisplayWeldApproachVectors(bool display)
    {
        if (display)
        {
            mStruWalkerControl.View3DControl.DrawEvent += DrawAssemblyWeldApproachVectors;
        }
        else
        {
            mStruWalkerControl.View3DControl.DrawEvent -= DrawAssemblyWeldApproachVectors;
        }

        mStruWalkerControl.View3DControl.Invalidate();
    }

    /// <summary>
    /// Draws the leg, approach and profile vectors of each visible weld in the current assembly.
    /// Hidden welds and all other entity types are skipped.
    /// </summary>
    private View3DControl.DrawResult DrawAssemblyWeldApproachVectors(View3DControl view3DControl)
    {
        if (mAssemblyWelding != null && mAssemblyWelding.CurrentAssembly != null && mAssemblyWelding.CurrentAssembly.Entities != null)
        {
            // True when anything at all is selected in the view, not only welds.
            bool AssemblySelected = mStruWalkerControl.GetSelectedEntities().Count() > 0;

            foreach (Entity entity in mAssemblyWelding.CurrentAssembly.Entities)
            {
                if (entity.Type == Entity.ElementType.ET_Weld && !entity.Hidden)
                {
                    // The cast relies on every entity whose type is ET_Weld being a Weld object.
                    Weld weld = entity as Weld;
                    weld.DrawLegApproachAndProfileVectors(AssemblySelected);
                }
            }
        }

        return View3DControl.DrawResult.DoDefaultDraw;
    }

    /// <summary>
    /// Asks for a target file and writes the current welding assembly as AWS XML. Cancelling the
    /// dialog writes nothing.
    /// </summary>
    private void ExportAWSFile()
    {
        using (SaveFileDialog saveFileDialog = new SaveFileDialog())
        {
            saveFileDialog.Filter = "AWS-XML File (*.xml)|*.xml";

            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                AwsExport awsExport = new AwsExport();
                // Units are fixed to millimetres here, while the weld-marking export uses the
                // control's current units and imperial precision.
                awsExport.Export(UnitsOfMeasurement.Millimetres, mAssemblyWelding.CurrentAssembly, mAssemblyWelding, saveFileDialog.FileName);
            }
        }
    }

    /// <summary>
    /// Writes DSTV weld and layout marking for the current assembly, then opens the result in the
    /// CAM file viewer.
    /// </summary>
    private void ExportWeldMarkingFile()
    {
        using (SaveFileDialog saveFileDialog = new SaveFileDialog())
        {
            saveFileDialog.Filter = "NC File (*.nc1)|*.nc1";

            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                WeldMarkingDSTVExport weldMarkingDSTVExport = new WeldMarkingDSTVExport();
                weldMarkingDSTVExport.ExportWeldAndLayoutMarking(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision, mAssemblyWelding.CurrentAssembly, saveFileDialog.FileName);

                // The viewer is opened only when a file is present at the chosen path after the
                // export.
                if (File.Exists(saveFileDialog.FileName))
                {
                    // A parent form that does not implement the interface gives null, and then no
                    // viewer is shown.
                    IStruWalkerFormInterface stwForm = mStruWalkerControl.ParentForm as IStruWalkerFormInterface;

                    if (stwForm != null)
                    {
                        stwForm.ShowCamFile(saveFileDialog.FileName);    
                    }
                }
            }
        }
    }

    /// <summary>
    /// On show, the weld grid is built, docked at the bottom and filled only the first time; later
    /// shows reuse that control and just reopen its pane. A read-only licence state shows nothing.
    /// Hiding closes the pane but keeps the control.
    /// </summary>
    private void ShowWeldPanel(bool show)
    {
        if (show)
        {
            // Use state rather than license to remove Weld panel to avoid lockout down errors.
            if (LicenseState != LicenseChecker.LicenseState.ReadOnly)
            {
                if (mAssemblyWeldGridControl == null)
                {
                    mAssemblyWeldGridControl = new AssemblyWeldGridControl(mStruWalkerControl, mCommandManager);

                    DockToolPanel(mAssemblyWeldGridControl, DockedLocation.DockedBottom, "AssemblyWeldGrid", StruCadSystemStrings.AssembliesCaption);
                    mAssemblyWeldGridControl.PopulateDataSource();
                }

                mDockManager.PaneFromControl(mAssemblyWeldGridControl).Show();
                mAssemblyWeldGridControl.Focus();

                mAssemblyWeldGridControl.OnModelChange += new EventHandler(RefreshModelGrid);
            }
        }
        else
        {
            mDockManager.PaneFromControl(mAssemblyWeldGridControl).Close();
        }
    }

    /// <summary>
    /// Keeps the Undo Welding and Redo Welding tools in step with the welding command manager,
    /// copying its captions into the tooltips. Tooltip text is written only while a tool is
    /// enabled, so a disabled tool keeps its last text.
    /// </summary>
    private void OnCommandEvent(object sender, EventArgs e)
    {
        ToolBase undoTool = mToolbarsManager.Tools["Undo Welding"];

        if (mAssemblyWelding.CommandManager.CanUndo)
        {
            undoTool.SharedProps.Enabled = true;
            undoTool.SharedProps.ToolTipTitle = "Undo";
            undoTool.SharedProps.ToolTipText = mAssemblyWelding.CommandManager.UndoCaption;
        }
        else
        {
            undoTool.SharedProps.Enabled = false;
        }

        ToolBase redoTool = mToolbarsManager.Tools["Redo Welding"];

        if (mAssemblyWelding.CommandManager.CanRedo)
        {
            redoTool.SharedProps.Enabled = true;
            redoTool.SharedProps.ToolTipTitle = "Redo";
            redoTool.SharedProps.ToolTipText = mAssemblyWelding.CommandManager.RedoCaption;
        }
        else
        {
            redoTool.SharedProps.Enabled = false;
        }
    }
    
    private void UndoWelding()
    {
        if (mAssemblyWelding != null)
        {
             // Due to a problem with Infragistics combo box tools, it is necessary to give the focus back to
            // the 3D view so that a change is registered.
            mStruWalkerControl.View3DControl.Focus();

            mAssemblyWelding.CommandManager.Undo();
            // Cleared after each undo, so the weld control holds no input left from before the
            // undo.
            mWeldControl.WeldInputData = null;
        }
    }

    private void RedoWelding()
    {
        if (mAssemblyWelding != null)
        {
             // Due to a problem with Infragistics combo box tools, it is necessary to give the focus back to
            // the 3D view so that a change is registered.
            mStruWalkerControl.View3DControl.Focus();

            mAssemblyWelding.CommandManager.Redo();
            mWeldControl.WeldInputData = null;
        }
    }

    /// <summary>
    /// On show, the part-order panel is built and docked at the top the first time only. On every
    /// show it is reinitialised from the current welding assembly, and Create Weld is unchecked. On
    /// hide, edits are saved before the pane is closed, so closing does not lose them.
    /// </summary>
    private void DoPartOrder(bool show)
    {
        if (show)
        {
            if (mPartOrderControl == null)
            {
                mPartOrderControl = new PartOrderControl();

                DockToolPanel(mPartOrderControl, DockedLocation.DockedTop, "PartOrderControl", StruCadSystemStrings.PartOrderCaption);
            }

            DockableControlPane pane = mDockManager.PaneFromControl(mPartOrderControl);
            pane.Show();
            mPartOrderControl.Focus();

            ((StateButtonTool)mToolbarsManager.Tools["Create Weld"]).Checked = false;
            mPartOrderControl.Initialize(mAssemblyWelding);
            
            return;
        }

        mPartOrderControl.SaveChanges();
        mDockManager.PaneFromControl(mPartOrderControl).Close();
    }

	/// <summary>
	/// The branch order matters: a Welding tab is checked first, then any open welding environment,
	/// then a Compare tab. Example: on the Compare tab with mAssemblyWelding set, the second branch
	/// closes welding silently and no comparison prompt appears.
	/// </summary>
	private void MdiParentManager_BeforeRibbonTabSelected(object sender, BeforeRibbonTabSelectedEventArgs e)
	{
		// When changing from a tab for certain controls... For example the 3D Welding control or Compare control,
		// show how to change back to the Home tag. If the users clicks yes on this, then close the welding
		// environment in order to the select the tab. If No the tab should cancel and remain on the current tab.
		if (mToolbarsManager.MdiParentManager != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab.UnderlyingTab != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab.UnderlyingTab.Key == "Welding")
		{
			if (MessageBox.Show(StruCadSystemStrings.LeaveAssemblyWeldingCaption, StruCadSystemStrings.WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				if (mAssemblyWelding != null)
				{
					CloseWeldingEnvironment();
				}
			}
			else
			{
				// Cancelling the event leaves the ribbon on the current tab.
				e.Cancel = true;
			}
		}
		else if (mAssemblyWelding != null)
		{
			if (mToolbarsManager.MdiParentManager != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab != null)
			{
				CloseWeldingEnvironment();
				// Hides the tab that was selected when the event fired, after the welding
				// environment closes, then repaints the form.
				mToolbarsManager.MdiParentManager.Ribbon.SelectedTab.Visible = false;
				Refresh();
			}
		}
        else if (mToolbarsManager.MdiParentManager != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab.UnderlyingTab != null && mToolbarsManager.MdiParentManager.Ribbon.SelectedTab.UnderlyingTab.Key == "Compare")
        {
            if (MessageBox.Show(StruCadSystemStrings.LeaveComparisonModeCaption, StruCadSystemStrings.WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                CloseComparisonEnvironment();
            }
            else
            {
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Delete removes the selected welds; Handled stops other handlers from acting on the same key
    /// press.
    /// </summary>
    private void View3DOpenGLControl_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            e.Handled = true;

            DeleteSelectedWelds();
        }
    }
    }

    /// <summary>
    /// Its only constructor is private, so instances can be created only inside this class. Result
    /// exposes the protected HResult as a read-only value.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Reviewed. Suppression is OK here.")]
    internal class MyFileLoadException : FileLoadException
    {
        private MyFileLoadException()
        {
        }

        public int Result
        {
            get { return HResult; }
        }
    }

    /// <summary>
    /// Event data carrying a print document. The setter is public, so a handler can swap in a
    /// different document.
    /// </summary>
    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(UltraPrintDocument printDocument)
        {
            Document = printDocument;
        }

        public UltraPrintDocument Document { get; set; }
    }
}
