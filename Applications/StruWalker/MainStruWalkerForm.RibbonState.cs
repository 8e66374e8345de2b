/*
 * Keeps the ribbon's tool states in step with the 3D walker control in both directions.
 * UpdatedRibbonStatesFromControl copies display flags, colours, ground elevation, units,
 * background and camera mode from the control onto the ribbon tools, and it calls
 * UpdateUnitsRibbonStatesFromControl for the units part. SetViewMode works the other way: it
 * changes the camera from a ribbon key and sets the view-mode icon to match. OnUserToolChange and
 * UpdateSelectedToolOnRibbon share the mUserToolChanging flag, so a call to either one returns at
 * once while either is already running. OnUserToolChange ends by handing off to
 * UpdateSelectedToolFromRibbon.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker
{
	public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface
	{
		/// <summary>
		/// Reads each display option from mStruWalkerControl and writes it onto the ribbon tool
		/// under the matching key. Every tool is cast to a fixed type, so a tool of any other type
		/// under that key throws InvalidCastException. NoGround is derived rather than read: it is
		/// checked only when both the ground plane and the terrain are off. The clash-label buttons
		/// are enabled only while clashes are displayed.
		/// </summary>
		private void UpdatedRibbonStatesFromControl()
		{
			// Update the Display settings.
			((PopupMenuTool)mToolbarsManager.Tools["DisplayGrid"]).Checked = mStruWalkerControl.DisplayGrid;
			((PopupMenuTool)mToolbarsManager.Tools["DisplayAxes"]).Checked = mStruWalkerControl.DisplayAxes;
			((StateButtonTool)mToolbarsManager.Tools["DisplayClashes"]).Checked = mStruWalkerControl.DisplayClashes;
			((StateButtonTool)mToolbarsManager.Tools["DisplayCoG"]).Checked = mStruWalkerControl.DisplayCentreOfGravity;
			((StateButtonTool)mToolbarsManager.Tools["DisplayShadows"]).Checked = mStruWalkerControl.DisplayShadows;

			((StateButtonTool)mToolbarsManager.Tools["DisplayGroundPlane"]).Checked = mStruWalkerControl.DisplayGroundPlane;
			((StateButtonTool)mToolbarsManager.Tools["DisplayTerrain"]).Checked = mStruWalkerControl.DisplayTerrain;
			((StateButtonTool)mToolbarsManager.Tools["NoGround"]).Checked = (!mStruWalkerControl.DisplayGroundPlane) && (!mStruWalkerControl.DisplayTerrain);
			((StateButtonTool)mToolbarsManager.Tools["DisplayReflections"]).Checked = mStruWalkerControl.DisplayReflections;
			((StateButtonTool)mToolbarsManager.Tools["HidePlanes"]).Checked = mStruWalkerControl.DisplayPlanes;

			((PopupColorPickerTool)mToolbarsManager.Tools["GroundPlaneColour"]).SelectedColor = mStruWalkerControl.GroundPlaneColor;
			((PopupColorPickerTool)mToolbarsManager.Tools["GridColour"]).SelectedColor = mStruWalkerControl.GridColor;
			((PopupColorPickerTool)mToolbarsManager.Tools["AxesColour"]).SelectedColor = mStruWalkerControl.AxesColor;
			((PopupColorPickerTool)mToolbarsManager.Tools["HighlightColour"]).SelectedColor = mStruWalkerControl.HighlightColor;
			((PopupColorPickerTool)mToolbarsManager.Tools["EdgeColour"]).SelectedColor = mStruWalkerControl.EdgeColor;
			((TextBoxTool)mToolbarsManager.Tools["GroundPlaneElevation"]).Text = ((Length)(double)mStruWalkerControl.StruWalkerDocument.GroundPlane.Elevation).ToString((mStruWalkerControl as IUnitsProvider));

			// Update the Ribbon States for the units options choices
			UpdateUnitsRibbonStatesFromControl();

			// Update the Clash Result States
			((StateButtonTool)mToolbarsManager.Tools["DisplayResultLabels"]).Checked = mStruWalkerControl.DisplayClashResultLabels;
			((StateButtonTool)mToolbarsManager.Tools["ResultsAlwaysonTop"]).Checked = mStruWalkerControl.ClashResultsAlwaysOnTop;

			((StateButtonTool)mToolbarsManager.Tools["DisplayResultLabels"]).SharedProps.Enabled = mStruWalkerControl.DisplayClashes;
			((StateButtonTool)mToolbarsManager.Tools["ResultsAlwaysonTop"]).SharedProps.Enabled = mStruWalkerControl.DisplayClashes;

			// Check whether we're displaying imperial stuff or not. If we are rename the menu captions so that they make more sense.
			if (((PopupMenuTool)mToolbarsManager.Tools["Imperial"]).Checked)
			{
				// UpdateUnitsRibbonStatesFromControl has just set Imperial's Checked state, so
				// this test reflects the control's current units. When units are not imperial, the
				// caption is left unchanged.
				mToolbarsManager.Tools["Imperial"].SharedProps.Caption = StruCadSystemStrings.ImperialCaption;
			}

			// Update the background state
			if (mStruWalkerControl.Background is SolidBackground)
			{
				// Solid and graduated backgrounds also push their colours into the pickers. Any
				// other background type is shown as textured, and no colour is updated.
				SolidBackground background = mStruWalkerControl.Background as SolidBackground;
				((StateButtonTool)mToolbarsManager.Tools["SolidBackground"]).Checked = true;
				((PopupColorPickerTool)mToolbarsManager.Tools["BackgroundColourPicker"]).SelectedColor = background.BackgroundColour;
			}
			else if (mStruWalkerControl.Background is GraduatedBackground)
			{
				GraduatedBackground background = mStruWalkerControl.Background as GraduatedBackground;
				((StateButtonTool)mToolbarsManager.Tools["GraduatedBackground"]).Checked = true;
				((PopupColorPickerTool)mToolbarsManager.Tools["TopColourPicker"]).SelectedColor = background.TopBackgroundColour;
				((PopupColorPickerTool)mToolbarsManager.Tools["BottomColourPicker"]).SelectedColor = background.BottomBackgroundColour;
			}
			else
			{
				((StateButtonTool)mToolbarsManager.Tools["TexturedBackground"]).Checked = true;
			}

			// Update the rendering mode.
			if (mStruWalkerControl.View3DControl.Camera != null)
			{
				// Reached only when a camera exists; with none, the view-mode buttons and icon
				// keep their previous state. Every non-perspective camera counts as orthographic.
				// A perspective camera is Fly when in flythrough mode and Perspective otherwise,
				// and the icons match those SetViewMode sets for the same key.
				if (mStruWalkerControl.View3DControl.Camera.IsPerspective)
				{
					if (mStruWalkerControl.View3DControl.Camera.CameraMode == Camera.ControlMode.Flythrough)
					{
						((StateButtonTool)mToolbarsManager.Tools["Fly"]).Checked = true;
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Flythrough16");
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Flythrough24");
					}
					else
					{
						((StateButtonTool)mToolbarsManager.Tools["Perspective"]).Checked = true;
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Perspective16");
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Perspective24");
					}
				}
				else
				{
					((StateButtonTool)mToolbarsManager.Tools["Orthographic"]).Checked = true;
					mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Orthographic16");
					mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Orthographic24");
				}
			}

			// Check to see if the displaying of clashes option should be enabled.
			mToolbarsManager.Tools["DisplayClashes"].SharedProps.Enabled = false;
			// DisplayClashes starts disabled and is enabled when any model has its own clashes or
			// its parent document's clash jobs hold at least one result. With no models it stays
			// disabled. For example, a model with zero clashes whose document has one job with two
			// results enables it. The loop continues after a match, but that changes nothing more.
			foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
			{
				if (model.Clashes.Count > 0 || model.ParentDocument.ClashJobs.SelectMany(job => job.Results).Count() > 0)
				{
					mToolbarsManager.Tools["DisplayClashes"].SharedProps.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Pushes only the units choices, and UpdatedRibbonStatesFromControl relies on it to set
		/// Imperial before reading it.
		/// </summary>
		private void UpdateUnitsRibbonStatesFromControl()
		{
			// Update the units norms
			((PopupMenuTool)mToolbarsManager.Tools["Imperial"]).Checked = mStruWalkerControl.Units == UnitsOfMeasurement.Imperial;
			// Denominator can only be edited for imperial units, but its value and the weight unit
			// are written in every case.
			mToolbarsManager.Tools["Denominator"].SharedProps.Enabled = mStruWalkerControl.Units == UnitsOfMeasurement.Imperial;

			((ComboBoxTool)mToolbarsManager.Tools["Denominator"]).Value = mStruWalkerControl.ImperialPrecision;
			((ComboBoxTool)mToolbarsManager.Tools["DisplayWeight"]).Value = mStruWalkerControl.UnitsOfMass;
		}

		private void SetViewMode(string toolName)
		{
			// A key other than the three cases falls through and changes nothing.
			switch (toolName)
			{
				case "Orthographic":
					{
						// Each case sets the camera control mode before the field of view. Fly
						// switches to flythrough mode but keeps a perspective projection, just as
						// Perspective does.
						mStruWalkerControl.View3DControl.SetCameraMode(Camera.ControlMode.Standard);
						mStruWalkerControl.View3DControl.SetOrthographicFieldOfView(StruWalkerControl.AnimateViews);

						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Orthographic16");
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Orthographic24");
					}
					break;
				case "Perspective":
					{
						mStruWalkerControl.View3DControl.SetCameraMode(Camera.ControlMode.Standard);
						mStruWalkerControl.View3DControl.SetPerspectiveFieldOfView(StruWalkerControl.AnimateViews);

						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Perspective16");
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Perspective24");
					}
					break;
				case "Fly":
					{
						mStruWalkerControl.View3DControl.SetCameraMode(Camera.ControlMode.Flythrough);
						mStruWalkerControl.View3DControl.SetPerspectiveFieldOfView(StruWalkerControl.AnimateViews);

						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesSmall.Appearance.Image = SystemImageHandler.GetImage("Flythrough16");
						mToolbarsManager.Tools["ViewModeMenu"].SharedProps.AppearancesLarge.Appearance.Image = SystemImageHandler.GetImage("Flythrough24");
					}
					break;
			}
		}

		/// <summary>
		/// Keeps Select, Clip, Measure and the UserToolsSet option set mutually exclusive when the
		/// user picks a tool, then passes the choice on to the view.
		/// </summary>
		private void OnUserToolChange(string selectedKey)
		{
			// Changing Checked below may raise ribbon events that call back into this method or
			// UpdateSelectedToolOnRibbon. The shared flag makes those nested calls return at once.
			if (mUserToolChanging)
			{
				return;
			}

			mUserToolChanging = true;

			// Nothing is cleared unless one of the three popups is checked. The chosen key keeps
			// its state, and the other two popups plus any checked option-set button are
			// unchecked. For example, selectedKey "Clip" with Select checked unchecks Select,
			// Measure and the current option-set tool. Any other key unchecks all three popups and
			// leaves the option set alone.
			if (((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked || ((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked
				|| ((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked)
			{
				if (selectedKey == "Select")
				{
					// SelectedTool is null when no option-set button is checked, which is why it
					// is tested before use.
					StateButtonTool selectedTool = mToolbarsManager.OptionSets["UserToolsSet"].SelectedTool;
					if (selectedTool != null)
					{
						selectedTool.Checked = false;
					}

					((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked = false;
					((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked = false;
				}
				else if (selectedKey == "Clip")
				{
					StateButtonTool selectedTool = mToolbarsManager.OptionSets["UserToolsSet"].SelectedTool;
					if (selectedTool != null)
					{
						selectedTool.Checked = false;
					}

					((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked = false;
					((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked = false;
				}
				else if (selectedKey == "Measure")
				{
					StateButtonTool selectedTool = mToolbarsManager.OptionSets["UserToolsSet"].SelectedTool;
					if (selectedTool != null)
					{
						selectedTool.Checked = false;
					}

					((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked = false;
					((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked = false;
				}
				else
				{
					((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked = false;
					((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked = false;
					((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked = false;
				}
			}

			// The flag is cleared before UpdateSelectedToolFromRibbon, so that update and any
			// ribbon changes it triggers are not blocked by the guard.
			mUserToolChanging = false;

			UpdateSelectedToolFromRibbon();
		}

		/// <summary>
		/// Works the reverse way from OnUserToolChange: it reads the view's current user tool and
		/// checks the matching ribbon button. It runs under the same guard flag.
		/// </summary>
		private void UpdateSelectedToolOnRibbon()
		{
			if (mUserToolChanging)
			{
				return;
			}

			mUserToolChanging = true;

			((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked = false;
			((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked = false;

			// Matching uses exact types, so a subclass of a listed tool falls through to the final
			// else and shows RotateView. CurrentUserTool must be non-null, or GetType throws.
			Type toolType = mStruWalkerControl.View3DControl.CurrentUserTool.GetType();
			if (toolType == typeof(MeasureTool))
			{
				((PopupGalleryTool)mToolbarsManager.Tools["Measure"]).Checked = true;
			}
			else if (toolType == typeof(AnnotateTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["Annotate"]).Checked = true;
			}
			else if (toolType == typeof(MarkUpTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["MarkUp"]).Checked = true;
			}
			else if (toolType == typeof(MoveTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["MoveModel"]).Checked = true;
			}
			else if (toolType == typeof(SectioningTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["Sectioning"]).Checked = true;
			}
			else if (toolType == typeof(RotateTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["RotateView"]).Checked = true;
			}
			else if (toolType == typeof(ZoomTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["Zoom"]).Checked = true;
			}
			else if (toolType == typeof(PanTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["PanView"]).Checked = true;
			}
			else if (toolType == typeof(SelectionMultiPurpose))
			{
				// The multipurpose selection tool maps to Enquire when EnquireEnabled is set and
				// to Select otherwise. After that, the option set's selected button is unchecked.
				if (mStruWalkerControl.EnquireEnabled)
				{
					((StateButtonTool)mToolbarsManager.Tools["Enquire"]).Checked = true;
				}
				else
				{
					((PopupMenuTool)mToolbarsManager.Tools["Select"]).Checked = true;
				}

				StateButtonTool selectedTool = mToolbarsManager.OptionSets["UserToolsSet"].SelectedTool;
				if (selectedTool != null)
				{
					selectedTool.Checked = false;
				}
			}
			else if (toolType == typeof(TargetCameraTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["CentreView"]).Checked = true;
			}
			else if (toolType == typeof(WindowInTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["WindowZoom"]).Checked = true;
			}
			else if (toolType == typeof(ClipPlaneTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["CrossSelect"]).Checked = false;
				((StateButtonTool)mToolbarsManager.Tools["WindowSelect"]).Checked = false;
				((PopupMenuTool)mToolbarsManager.Tools["Clip"]).Checked = true;
			}
			else if (toolType == typeof(CameraPathTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["CameraPath"]).Checked = true;
			}
			else if (toolType == typeof(LightTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["Lights"]).Checked = true;
			}
			else if (toolType == typeof(Controls.UserTools.MaterialsTool))
			{
				((StateButtonTool)mToolbarsManager.Tools["Materials"]).Checked = true;
			}
			else if (toolType == typeof(Controls.UserTools.BIMConnectionTool))
			{
			}
			else if (toolType == typeof(SelectionWindowTool))
			{
				// This cast cannot yield null, because the type was just matched exactly.
				SelectionWindowTool tool = mStruWalkerControl.View3DControl.CurrentUserTool as SelectionWindowTool;

				if (tool.SelectType == UserTool.Selection.Crossing)
				{
					((StateButtonTool)mToolbarsManager.Tools["CrossSelect"]).Checked = true;
				}
				else
				{
					((StateButtonTool)mToolbarsManager.Tools["WindowSelect"]).Checked = true;
				}
			}
			else
			{
				((StateButtonTool)mToolbarsManager.Tools["RotateView"]).Checked = true;
			}

			((StateButtonTool)mToolbarsManager.Tools["Create Weld"]).Checked = toolType == typeof(TALLENEX.Applications.StruWalker.Controls.Welding.WeldTool);

			// Create Weld was set on every pass above and is checked only for the weld tool. Pane
			// visibility is refreshed while the flag is still set, so any call back into the
			// guarded methods returns early.
			UpdatePaneVisibility();

			mUserToolChanging = false;
		}
	}
}
