using System;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Common;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Properties;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Controls.TextEdit;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Graphics3D.Render;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.StruCad;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Shared.Geometry;


namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// Main StruWalker interface
    /// </summary>
    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
    {
        #region Private Methods

        /// <summary>
        /// Updates the state of the main user interface and the main 3D view control in response
        /// to events from the toolbar and ribbon.
        /// </summary>
        private void UpdateSelectedToolFromRibbon()
        {
            // A call that arrives while a switch is already running is ignored, so the tool
            // changes and checked-state updates made below cannot restart this method part way
            // through.
            if(mUserToolChanging)
                return;

            // This flag stays set until the panes have been updated at the end of this method, so
            // re-entry is blocked for the whole switch, pane work included.
            mUserToolChanging = true;
            // Enquire is turned off up front and turned back on only in the Enquire branch, so
            // every other tool leaves it disabled.
            mStruWalkerControl.EnquireEnabled = false;

            // NOTE: At this point, only the CapturingUserTool should be selected. Even if we select
            // the same tool as is currently selected, doing so will put us into an inconsistent state!
            // Make sure you call SelectUserTool() on View3DControl or call the appropriate convenience
            // methods to activate built-in tools (e.g. SelectCameraTool())

            if(((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked)
            {
                // A new MeasureTool is built on each switch, and the panel and legend are pointed
                // at this instance so they never keep the one being replaced.
                MeasureTool measureTool = new MeasureTool(mStruWalkerControl);
                mStruWalkerControl.View3DControl.SelectUserTool(measureTool);

                // The panel and legend are created on demand, so either may still be null here;
                // UpdatePaneVisibility links the panel again once it exists.
                if(mMeasureToolControl != null)
                    mMeasureToolControl.MeasureTool = measureTool;
                if(mMeasurementLegend != null)
                    mMeasurementLegend.MeasureTool = measureTool;
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Annotate"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new AnnotateTool(mStruWalkerControl));
            else if(((StateButtonTool)mToolbarsManager.Tools["MarkUp"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new MarkUpTool(mStruWalkerControl));
            else if(((StateButtonTool)mToolbarsManager.Tools["MoveModel"]).Checked)
            {
                // UpdatePaneVisibility reads this tool back from CurrentUserTool and casts it to
                // MoveTool, so this branch must select a MoveTool.
                MoveTool moveTool = new MoveTool(mStruWalkerControl);
                mStruWalkerControl.View3DControl.SelectUserTool(moveTool);
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Sectioning"]).Checked)
            {
                // UpdatePaneVisibility casts CurrentUserTool to SectioningTool, so the selected
                // tool must be of that type.
                SectioningTool tool = new SectioningTool(mStruWalkerControl);
                mStruWalkerControl.View3DControl.SelectUserTool(tool);
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["RotateView"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new RotateTool(mStruWalkerControl.View3DControl));
			else if(((StateButtonTool)mToolbarsManager.Tools["Zoom"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new ZoomTool(mStruWalkerControl.View3DControl));
            else if(((StateButtonTool)mToolbarsManager.Tools["PanView"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new PanTool(mStruWalkerControl.View3DControl));
            else if(((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked)
                mStruWalkerControl.View3DControl.SelectMultiPurposeSelectTool();
            else if(((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked)
            {
                // The Clip panel reads this tool back from CurrentUserTool as a ClipPlaneTool.
                ClipPlaneTool tool = new ClipPlaneTool(mStruWalkerControl.View3DControl);
                mStruWalkerControl.View3DControl.SelectUserTool(tool);
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["CameraPath"]).Checked)
            {
                // The CameraPath panel is linked to this instance through CurrentUserTool.
                var tool = new CameraPathTool(mStruWalkerControl.View3DControl);
                mStruWalkerControl.View3DControl.SelectUserTool(tool);
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Lights"]).Checked)
            {
                // UpdatePaneVisibility casts CurrentUserTool to LightTool to give it the model
                // bounding box, so this branch must select a LightTool.
                LightTool tool = new LightTool(mStruWalkerControl.View3DControl);
                mStruWalkerControl.View3DControl.SelectUserTool(tool);
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Materials"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new TALLENEX.Applications.StruWalker.Controls.UserTools.MaterialsTool(mStruWalkerControl.View3DControl));
            else if(((StateButtonTool)mToolbarsManager.Tools["BIMConnect"]).Checked)
                mStruWalkerControl.View3DControl.SelectUserTool(new TALLENEX.Applications.StruWalker.Controls.UserTools.BIMConnectionTool(mStruWalkerControl.View3DControl));
            else if(((StateButtonTool)mToolbarsManager.Tools["CrossSelect"]).Checked)
                mStruWalkerControl.View3DControl.SelectCrossSelectTool();
            else if(((StateButtonTool)mToolbarsManager.Tools["WindowSelect"]).Checked)
                mStruWalkerControl.View3DControl.SelectWindowSelectTool();
            else if(((StateButtonTool)mToolbarsManager.Tools["CentreView"]).Checked)
                mStruWalkerControl.View3DControl.SelectTargetTool();
            else if(((StateButtonTool)mToolbarsManager.Tools["WindowZoom"]).Checked)
                mStruWalkerControl.View3DControl.SelectWindowInTool();
            else if(((StateButtonTool)mToolbarsManager.Tools["Enquire"]).Checked)
            {
                // Enquire is the only branch that turns enquiry back on; it shares the
                // multi-purpose select tool and differs only in this flag.
                mStruWalkerControl.EnquireEnabled = true;
                mStruWalkerControl.View3DControl.SelectMultiPurposeSelectTool();
            }
            else
            {
                // Unknown state. We'll just put ourselves into rotate mode in response to this.
                ((StateButtonTool) mToolbarsManager.Tools["RotateView"]).Checked = true;
                // When no ribbon tool is checked, Rotate is checked and selected so the ribbon and
                // the view agree again.
                mStruWalkerControl.View3DControl.SelectUserTool(new RotateTool(mStruWalkerControl.View3DControl));
            }

            // Panes are updated only after the new tool is selected, because several branches
            // there read CurrentUserTool and cast it to the type chosen above.
            UpdatePaneVisibility();

            // Cleared last, so the pane updates above still count as part of this switch.
            mUserToolChanging = false;
        }

        /// <summary>
        /// Updates the visibility of the right-hand pane, as appropriate
        /// </summary>
        private void UpdatePaneVisibility()
        {
            // We just will update all the panes - either creating them on demand if they are now needed, or simply
            // hide them if they are not going to be needed.

            // First, remove any references between the controls and their respective user tools. If we don't do this, the
            // Tool will not be garbage collected later (we have an event handler that will also need removing)
            if(mMeasureToolControl != null)
            {
                // Document transparency is reset only when the Measure pane is showing and still
                // holds a tool, so a hidden pane leaves the document as it is.
                if (mDockManager.PaneFromControl(mMeasureToolControl).IsVisible && mMeasureToolControl != null && mMeasureToolControl.MeasureTool != null)
                {
                    mMeasureToolControl.MeasureTool.ResetDocumentTransparency();
                }
               
                // Unlinking the tool also drops the panel's hold on it, so the old tool can be
                // freed once a new one replaces it.
                mMeasureToolControl.MeasureTool = null;

                // Hide the tool panel
                mDockManager.PaneFromControl(mMeasureToolControl).Close();
                
                // The Measure visibility is cleared here and set again only when Measure is the
                // checked tool.
                SetMeasureToolVisibility(false);
            }

            if(mMoveToolControl != null)
            {
                // Every tool panel is unlinked and closed first; only the panel for the checked
                // tool is reopened below, so at most one tool pane ends up showing.
                mMoveToolControl.MoveTool = null;

                // Hide the tool panel
                mDockManager.PaneFromControl(mMoveToolControl).Close();
            }

            if(mSectioningToolControl != null)
            {
                mSectioningToolControl.SectioningTool = null;

                // Hide the tool panel
                mDockManager.PaneFromControl(mSectioningToolControl).Close();
            }

            if(mClipPlaneToolControl != null)
            {
                mClipPlaneToolControl.ClipPlaneTool = null;

                // Hide the tool panel
                mDockManager.PaneFromControl(mClipPlaneToolControl).Close();
            }
            if (mCameraPathToolControl != null)
            {
                mCameraPathToolControl.CameraPathTool = null;
                mDockManager.PaneFromControl(mCameraPathToolControl).Close();
            }
            if(mLightsToolControl != null)
            {
                // Hide the tool panel
                mDockManager.PaneFromControl(mLightsToolControl).Close();
            }
            if (mMaterialsToolControl != null)
            {
                // Hide the tool panel
                mDockManager.PaneFromControl(mMaterialsToolControl).Close();
            }
            
            if (mAnnotationToolControl != null)
            {
                // Hide the tool panel
                mDockManager.PaneFromControl(mAnnotationToolControl).Close();
            }
            if (mMarkUpToolControl != null)
            {
                mDockManager.PaneFromControl(mMarkUpToolControl).Close();
            }
            if (mBIMConnectToolControl != null)
            {
                mDockManager.PaneFromControl(mBIMConnectToolControl).Close();
            }
         
            // Next, create/update the tool panel for the active tool, if any (otherwise, we just leave the panes hidden)

            if (((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked)
            {
                // The Measure tool panel has not yet been created; do so
                if(mMeasureToolControl == null)
                {
                    mMeasureToolControl = new MeasureToolControl();

                    // Each panel is docked only once, on first use; later switches just show the
                    // same pane again by its control.
                    DockToolPanel(mMeasureToolControl, DockedLocation.DockedRight, "Measure", StruCadSystemStrings.MeasureCaption);
                    
                }
                // Visibility is set before the tool is linked, which reverses the clear made
                // during the teardown above.
                SetMeasureToolVisibility(true);

                // Link the control to its user tool
                mMeasureToolControl.MeasureTool = (MeasureTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                // The panel listens for changes to the measure groups on each newly created tool,
                // which the teardown does not reach.
                mMeasureToolControl.MeasureTool.MeasureGroupsChanged += MeasurementTool_ItemSaved;

                // Ensure the state of the UI is as it should be
                mMeasureToolControl.UpdateCheckboxEnabledStates();
                
                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mMeasureToolControl).Show();
                mMeasureToolControl.Focus();

                // The panel is reset on every activation, so state from an earlier measure session
                // does not carry over.
                mMeasureToolControl.Reset();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Annotate"]).Checked)
            {
                //AnnotationTool Control
                if (mAnnotationToolControl == null)
                {
                    mAnnotationToolControl = new AnnotationToolControl();
                    DockToolPanel(mAnnotationToolControl, DockedLocation.DockedRight, "Annotate", StruCadSystemStrings.AnnotateCaption); 
                }
                //Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mAnnotationToolControl).Show();
                mAnnotationToolControl.Focus();

            }
            else if (((StateButtonTool)mToolbarsManager.Tools["MarkUp"]).Checked)
            {
                //Markup Control
                if (mMarkUpToolControl == null)
                {
                    // The MarkUp panel is bound to the MarkUps of the document loaded when it is
                    // first created, and is not rebound on later switches.
                    mMarkUpToolControl = new MarkUpToolControl(mStruWalkerControl.StruWalkerDocument.MarkUps);
                    DockToolPanel(mMarkUpToolControl, DockedLocation.DockedRight, "MarkUp", StruCadSystemStrings.MarkUpCaption);
                }
                //Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mMarkUpToolControl).Show();
                mMarkUpToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["MoveModel"]).Checked)
            {
                // The Move Model tool panel has not yet been created; do so
                if(mMoveToolControl == null)
                {
                    mMoveToolControl = new MoveToolControl();

                    DockToolPanel(mMoveToolControl, DockedLocation.DockedRight, "Move", StruCadSystemStrings.MoveCaption);
                }

                // The cast matches the MoveTool selected in UpdateSelectedToolFromRibbon; both
                // branches are keyed on the same ribbon button.
                mMoveToolControl.MoveTool = (MoveTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mMoveToolControl).Show();
                mMoveToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Sectioning"]).Checked)
            {
                // The Sectioning tool panel has not yet been created; do so
                if(mSectioningToolControl == null)
                {
                    mSectioningToolControl = new SectioningToolControl();

                    DockToolPanel(mSectioningToolControl, DockedLocation.DockedRight, "Sectioning", StruCadSystemStrings.SectioningCaption);
                }

                // We must do this even if the ClipPlaneControl *is* newly shown, because our state changes every
                // time the tool changes (since every tool has its own SelectingClipPlaneTool active, linking to
                // a different clip plane).
                mSectioningToolControl.SectioningTool = (SectioningTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mSectioningToolControl).Show();
                mSectioningToolControl.Focus();
            }
            else if(((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked)
            {                // The Clip Plane tool panel has not yet been created; do so
                if(mClipPlaneToolControl == null)
                {
                    mClipPlaneToolControl = new ClipPlaneToolControl();
                    // On first creation the tool is linked before docking; on later switches it is
                    // linked in the else branch, so each activation links the current tool.
                    mClipPlaneToolControl.ClipPlaneTool = (ClipPlaneTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                    DockToolPanel(mClipPlaneToolControl, DockedLocation.DockedRight, "Clip", StruCadSystemStrings.ClipCaption);
                }
                else
                {
                    // We must do this even if the ClipPlaneControl *is* newly shown, because our state changes every
                    // time the tool changes (since every tool has its own SelectingClipPlaneTool active, linking to
                    // a different clip plane).
                    mClipPlaneToolControl.ClipPlaneTool = (ClipPlaneTool) mStruWalkerControl.View3DControl.CurrentUserTool;
                }

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mClipPlaneToolControl).Show();
                mClipPlaneToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["CameraPath"]).Checked)
            {
                if (mCameraPathToolControl == null)
                {
                    mCameraPathToolControl = new CameraPathToolControl();
                    mCameraPathToolControl.CameraPathTool = new CameraPathTool(mStruWalkerControl.View3DControl);

                    DockToolPanel(mCameraPathToolControl, DockedLocation.DockedRight, "CameraPath", StruCadSystemStrings.CameraPathCaption);
                }
                // The panel is always linked to the tool that is currently selected, whatever it
                // was linked to when it was created.
                mCameraPathToolControl.CameraPathTool = (CameraPathTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mCameraPathToolControl).Show();
                mCameraPathToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Lights"]).Checked)
            {
                // The Lights tool panel has not yet been created; do so
                if(mLightsToolControl == null)
                {
                    mLightsToolControl = new LightsToolControl();

                    DockToolPanel(mLightsToolControl, DockedLocation.DockedRight, "Lights", StruCadSystemStrings.LightsCaption);
                }

                // Update Model Bounding Box in the selecting light tool
                var box = mStruWalkerControl.StruWalkerDocument.BoundingBox;
                ((LightTool)mStruWalkerControl.View3DControl.CurrentUserTool).ModelBoundingBox = box;

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mLightsToolControl).Show();
                // The tool is linked after the pane is shown; the bounding box has already been
                // set on it above.
                mLightsToolControl.LightTool = (LightTool) mStruWalkerControl.View3DControl.CurrentUserTool;
                mLightsToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["Materials"]).Checked)
            {
                if(mMaterialsToolControl == null)
                {
                    mMaterialsToolControl = new MaterialsToolControl();

                    DockToolPanel(mMaterialsToolControl, DockedLocation.DockedRight, "Materials", StruCadSystemStrings.MaterialsCaption);
                    // The material list is filled only once, right after the panel is created; the
                    // property grid is refreshed on every activation.
                    mMaterialsToolControl.PopulateMaterialCombo();
                }

                mMaterialsToolControl.UpdatePropertyGrid();

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mMaterialsToolControl).Show();
                mMaterialsToolControl.Focus();
            }
            else if(((StateButtonTool)mToolbarsManager.Tools["BIMConnect"]).Checked)
            {
                if(mBIMConnectToolControl == null)
                {
                    mBIMConnectToolControl = new BIMConnectToolControl((TALLENEX.Applications.StruWalker.Controls.UserTools.BIMConnectionTool) mStruWalkerControl.View3DControl.CurrentUserTool);

                    DockToolPanel(mBIMConnectToolControl, DockedLocation.DockedRight, "BIMConnect", BIMConnect.BIMConnectionStrings.BIMConnectCaption);
                }
                // The panel is linked to the tool selected now, as the other panels are.
                mBIMConnectToolControl.UserTool = (TALLENEX.Applications.StruWalker.Controls.UserTools.BIMConnectionTool) mStruWalkerControl.View3DControl.CurrentUserTool;

                // Make sure the tool panel is visible and in focus
                mDockManager.PaneFromControl(mBIMConnectToolControl).Show();
                mBIMConnectToolControl.Focus();
            }
        }

        #endregion

        #region IStruWalkerFormInterface Members

        public void ShowViewPointsTool()
        {
            // The ViewPoints panel is docked only when the dock manager has no pane for it yet, so
            // it is never docked twice.
            if(mDockManager.PaneFromControl(mViewPointTool) == null)
                DockToolPanel(mViewPointTool, DockedLocation.DockedRight, "ViewPoints", StruCadSystemStrings.ViewPointsCaption); ;


            // Make sure the tool panel is visible and in focus
            mDockManager.PaneFromControl(mViewPointTool).Show();
            mViewPointTool.Focus();
        }

        public void DockToolPanel(Control toolPanel, DockedLocation location, string paneKey, string paneCaption)
        {
            // An existing dock area at the same location is reused, so all right-docked tool
            // panels share one area.
            DockAreaPane dockArea = StruWalkerBusinessLogic.FindExistingDockArea(mDockManager, location);

            // A new area is keyed as the location name plus "Area" and always takes its size and
            // position from the ViewPoints settings, whichever panel causes it to be created.
            if(dockArea == null)
                dockArea = StruWalkerBusinessLogic.CreateDockAreaPane(mDockManager, location.ToString() + "Area", location, StruWalkerSettings.Default.ViewPointsDockSize, StruWalkerSettings.Default.ViewPointsDockPosition);

            StruWalkerBusinessLogic.DockRuntimeControl(toolPanel, dockArea, paneKey, paneCaption, string.Empty);
        }

        public void UndockToolPanel(DockedLocation location, string paneKey)
        {
            DockAreaPane dockArea = StruWalkerBusinessLogic.FindExistingDockArea(mDockManager, location);

            // The dock area is passed by reference, so the helper may replace or clear it.
            StruWalkerBusinessLogic.UndockRuntimeControl(ref dockArea, paneKey);
        }

        private void ShowToolPanel(Control toolPanel, DockedLocation location, string paneKey, string paneCaption)
        {
            // The panel is docked on first use and only shown on later calls.
            if(mDockManager.PaneFromControl(toolPanel) == null)
                DockToolPanel(toolPanel, location, paneKey, paneCaption);

            // Make sure the tool panel is visible and in focus
            mDockManager.PaneFromControl(toolPanel).Show();
            toolPanel.Focus();

        }

        public void ActivateViewPoint(ViewPoint viewPoint, bool bNew)
        {
            // Calls to the view point and clash members do nothing while their controls are null.
            if(mViewPointTool != null)
                mViewPointTool.ActivateViewPoint(viewPoint, bNew);
        }
        public void EnableViewPointTool(bool bEnable)
        {
            // The Checked state is set only when the tool is a StateButtonTool; any other tool
            // type is left as it is.
            if(this.mToolbarsManager.Tools["Viewpoints"] is StateButtonTool)
            {
                ((StateButtonTool)this.mToolbarsManager.Tools["Viewpoints"]).Checked = bEnable;
            }
        }
        public void ViewViewPoint(ViewPoint viewPoint)
        {
            if(mViewPointTool != null)
                mViewPointTool.ViewViewPoint(viewPoint);
        }
        public void ResetIsolateClashResult()
        {
            if (mClashTool != null)
            {
                mClashTool.IsolateClashResultActive = false;
            }
        }
        public void RefreshResultGridRowsAfterDelete(string identifier)
        {
            if (mClashTool != null)
            {
                mClashTool.MissingViewPoint(identifier, false);
            }
        }
        #endregion

        private void UpdateMouseHoverState()
        {
            StateButtonTool tool = (StateButtonTool)this.mToolbarsManager.Tools["Enquire"];

            // Mouse hover follows the Enquire button, so hover picking is active only while
            // Enquire is checked.
            this.mStruWalkerControl.View3DControl.MouseHoverEnabled = tool.Checked;

            // ensure tooltip disappears when the enquire tool is deactivated
            this.mStruWalkerControl.HideToolTip();
          
        }

        private void PopulateFontSizeCombo()
        {
            ComboBoxTool tool = this.mToolbarsManager.Tools["FontSize"] as ComboBoxTool;

            // Sizes run from the minimum upwards in steps of 2; with a minimum of 8 and a maximum
            // of 13, for example, the list would be 8, 10, 12.
            for(float size = Render.MinimumFontSize; size <= Render.MaximumFontSize; size += 2.0f)
            {
                tool.ValueList.ValueListItems.Add(new ValueListItem(size.ToString()));
            }
        }

        private void PopulateFontSettingsFromView3DControl()
        {
            ComboBoxTool fontSizeCombo = this.mToolbarsManager.Tools["FontSize"] as ComboBoxTool;
            FontListTool fontList = this.mToolbarsManager.Tools["FontList"] as FontListTool;

            // Temporarily disable the event handlers to prevent
            // infinite recursion
            fontList.ToolValueChanged -= new ToolEventHandler(FontTool_ToolValueChanged);
            fontSizeCombo.ToolValueChanged -= new ToolEventHandler(FontSizeCombo_ToolValueChanged);

            // When the view's current font family is not in the list, FirstOrDefault returns null
            // and nothing is selected.
            fontList.SelectedItem = fontList.ValueList.ValueListItems.Cast<ValueListItem>().FirstOrDefault(x => (string)x.DataValue == this.mStruWalkerControl.View3DControl.CurrentFontFamily);
            fontSizeCombo.Value = this.mStruWalkerControl.View3DControl.CurrentFontSize;

            // enable event handlers again
            fontList.ToolValueChanged += new ToolEventHandler(FontTool_ToolValueChanged);
            fontSizeCombo.ToolValueChanged += new ToolEventHandler(FontSizeCombo_ToolValueChanged);
        }

        private void EnableClipPlane(string key)
        {
            StateButtonTool clipPlaneCheckButton = this.mToolbarsManager.Tools[key] as StateButtonTool;
            // With no clip planes the button is forced off, so it cannot show a plane that does
            // not exist.
            if(this.mStruWalkerControl.StruWalkerDocument.ClipPlanes.Count != 0)
            {
                // The plane index is the position of the key in mClipPlaneNames, so that list must
                // match the order of the document's ClipPlanes.
                if(!clipPlaneCheckButton.Checked && this.mStruWalkerControl.StruWalkerDocument.ClipPlanes[this.mClipPlaneNames.IndexOf(key)].Active)
                {
                    this.mStruWalkerControl.StruWalkerDocument.ClipPlanes[this.mClipPlaneNames.IndexOf(key)].Enabled = true;
                }
                else
                {
                    this.mStruWalkerControl.StruWalkerDocument.ClipPlanes[this.mClipPlaneNames.IndexOf(key)].Enabled = clipPlaneCheckButton.Checked;
                }

                // The view is redrawn so the change in clipping shows at once.
                this.mStruWalkerControl.View3DControl.Invalidate();
            }
            else
            {
                clipPlaneCheckButton.Checked = false;
            }

        }

        

        /// <summary>
        /// Loads the selected file into the StruWalker control, importing or not importing the data to the existing one depending on the settings.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="importToExistingDocument"></param>
        /// <param name="waitUntilFinished"></param>
        public void LoadDocument(string filename, bool importToExistingDocument, bool waitUntilFinished)
        {
            this.LoadDocument(filename, importToExistingDocument, waitUntilFinished, null);
        }

        /// <summary>
        /// Loads the selected file into the StruWalker control, importing or not importing the data to the existing one depending on the settings.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="importToExistingDocument"></param>
        /// <param name="waitUntilFinished"></param>
        /// <param name="autoSave"></param>
        /// <param name="autoSaveFilename"></param>
        public void LoadDocument(string filename, bool importToExistingDocument, bool waitUntilFinished, bool autoSave, string autoSaveFilename)
        {
            this.LoadDocument(filename, importToExistingDocument, waitUntilFinished, autoSave, autoSaveFilename, null);
        }

        /// <summary>
        /// Loads the selected file into the StruWalker control, importing or not importing the data to the existing one depending on the settings.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="importToExistingDocument"></param>
        /// <param name="waitUntilFinished"></param>
        /// <param name="autoSave"></param>
        /// <param name="autoSaveFilename"></param>
        /// <param name="selectionResult"></param>
        public void LoadDocument(string filename, bool importToExistingDocument, bool waitUntilFinished, bool autoSave, string autoSaveFilename, ImportSelectionResult? selectionResult)
        {
            // Auto-save settings are applied only when auto-save is requested with a non-empty
            // file name; otherwise the control keeps its current settings.
            if(autoSave && autoSaveFilename != string.Empty)
            {
                this.mStruWalkerControl.AutoSave = autoSave;
                this.mStruWalkerControl.AutoSaveFileName = autoSaveFilename;
            }

            this.LoadDocument(filename, importToExistingDocument, waitUntilFinished, selectionResult);
        }
        
        /// <summary>
        /// Loads the data from the specified file, if it is a supported type of document.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="importToExistingDocument"></param>
        /// <param name="waitUntilFinished"></param>
        /// <param name="selectionResult"></param>
        public void LoadDocument(string filename, bool importToExistingDocument, bool waitUntilFinished, ImportSelectionResult? selectionResult)
        {
            // The control is handed the import selection only when one was given, and in both
            // cases the fourth argument is false.
            if(selectionResult.HasValue)
                this.mStruWalkerControl.LoadDocument(filename, importToExistingDocument, waitUntilFinished, false, selectionResult.Value);
            else
                this.mStruWalkerControl.LoadDocument(filename, importToExistingDocument, waitUntilFinished, false);
        }

        /// <summary>
        /// Loads documents from a known list of file names.
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="importToExistingDocument"></param>
        /// <param name="waitUntilFinished"></param>
        public void LoadDocuments(string[] filenames, bool importToExistingDocument, bool waitUntilFinished)
        {
            // All files are handed to the control in one call with the same import and wait
            // options; the fourth argument is false, as in LoadDocument.
            this.mStruWalkerControl.LoadDocuments(filenames, importToExistingDocument, waitUntilFinished, false);
        }
    }
}
