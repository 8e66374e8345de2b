/*
 * Sets up and refreshes the ribbon tools of the walker's main form. It hooks handlers onto the
 * context menu tools and builds two transparency track bars inside popup containers. It assigns
 * icons, fills galleries and combo boxes from the walker control's document and current settings,
 * and shows or hides the background and ground plane sub-tools. Every method looks its tools up by
 * string key in mToolbarsManager and casts them to the expected tool type. UpdateBackgroundGroup
 * calls PopulateBackgroundGallery for the sky box and textured choices, so that gallery is rebuilt
 * each time one of them is chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using IGResources = TALLENEX.Shared.StruCad.StruCadSystemStrings;

namespace TALLENEX.Applications.StruWalker {
	/// <summary>
	///   Main form of the model walker application.
	/// </summary>
	public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface {
		#region private methods
		/// <summary>
		///   Add event handlers to context sensitive menu items and add icons for each menu item.
		/// </summary>
		private void InitialiseContextSensitiveMenu() {
			// Add images to the Selection Hide tool
			mToolbarsManager.Tools["SelectionHidden"].SharedProps.AppearancesSmall.Appearance.Image =
						SystemImageHandler.GetImage("Hide");
			// The large appearance uses the separate "Hide24" image, while the small one uses
			// "Hide".
			mToolbarsManager.Tools["SelectionHidden"].SharedProps.AppearancesLarge.Appearance.Image =
						SystemImageHandler.GetImage("Hide24");

			// Set the event handler on the colour picker
			((PopupColorPickerTool)mToolbarsManager.Tools["SelectedDisplayColour"]).ToolValueChanged +=
				ColorPicker_ToolValueChanged;
			((PopupColorPickerTool)mToolbarsManager.Tools["SelectedDisplayColour"]).BeforeToolDropdown +=
				ColorPicker_BeforeToolDropdown;

			// Set the event handlers on the attachment containers
			((PopupControlContainerTool)mToolbarsManager.Tools["FileAttachments"]).BeforeToolDropdown +=
				FileAttachmentsContainer_BeforeToolDropdown;

			((PopupControlContainerTool)mToolbarsManager.Tools["LinkAttachments"]).BeforeToolDropdown +=
				LinkAttachmentsContainer_BeforeToolDropdown;

			PopupControlContainerTool entityTransparencyContainer =
					(PopupControlContainerTool)mToolbarsManager.Tools[
					"EntityTransparency"];

			// The track bar is created here and hosted as the popup container's control, so it
			// appears when the "EntityTransparency" tool drops down.
			UltraTrackBar entityTransparencyTrackbar = new UltraTrackBar();
			entityTransparencyContainer.Control = entityTransparencyTrackbar;

			entityTransparencyTrackbar.Name = "EntityTransparencyTrackbar";
			// The range is 0 to 255 and the start value is the maximum, 255.
			entityTransparencyTrackbar.MinValue = 0;
			entityTransparencyTrackbar.MaxValue = 255;
			entityTransparencyTrackbar.ViewStyle = TrackBarViewStyle.ExtendedColor;
			entityTransparencyTrackbar.TickmarkSettingsMinor.Visible = DefaultableBoolean.False;
			entityTransparencyTrackbar.Value = 255;
			// JumpToDrop makes a click on the track move the thumb straight to the clicked point
			// instead of stepping towards it.
			entityTransparencyTrackbar.TrackClickAction = TrackClickAction.JumpToDrop;

			entityTransparencyTrackbar.ValueChanged += EntityTransparencyTrackbar_ValueChanged;
			entityTransparencyContainer.BeforeToolDropdown += EntityTransparencyContainer_BeforeToolDropdown;

			PopupControlContainerTool entityEdgeTransparencyContainer =
					mToolbarsManager.Tools["EntityEdgeTransparency"] as PopupControlContainerTool;
			UltraTrackBar entityEdgeTransparencyTrackbar = new UltraTrackBar();
			entityEdgeTransparencyContainer.Control = entityEdgeTransparencyTrackbar;

			entityEdgeTransparencyTrackbar.Name = "EntityEdgeTransparencyTrackbar";
			entityEdgeTransparencyTrackbar.MinValue = 0;
			entityEdgeTransparencyTrackbar.MaxValue = 255;
			entityEdgeTransparencyTrackbar.ViewStyle = TrackBarViewStyle.ExtendedColor;
			// Only this track bar sets SmallChange; with 10 per step, the 0 to 255 range takes
			// about 26 steps. The entity track bar keeps its default step.
			entityEdgeTransparencyTrackbar.SmallChange = 10;
			entityEdgeTransparencyTrackbar.Value = 255;
			entityEdgeTransparencyTrackbar.TrackClickAction = TrackClickAction.JumpToDrop;

			entityEdgeTransparencyTrackbar.ValueChanged += EntityEdgeTransparencyTrackbar_ValueChanged;
			// Both transparency containers share one BeforeToolDropdown handler, so it runs before
			// either popup opens.
			entityEdgeTransparencyContainer.BeforeToolDropdown += EntityTransparencyContainer_BeforeToolDropdown;
		}

		/// <summary>
		/// Assigns an icon image to specified tools.
		/// </summary>
		private void AssignButtonIcons() {
			try {
				// Each entry maps a tool key to two image base names, read through the small and
				// large icon index constants. Here "ResetView" uses "Monitor" for both sizes.
				Dictionary<string, string[]> buttonImageDictionary = new Dictionary<string, string[]> {
					{
						"ResetView",
						new[] {
							"Monitor", "Monitor"
						}
					},
				};

				foreach (KeyValuePair<string, string[]> keyValuePair in buttonImageDictionary) {
					ToolBase tool = mToolbarsManager.Tools[keyValuePair.Key];
					if (tool != null) {
						tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
						// The image name is the base name plus the SmallImage suffix; the large
						// appearance below uses the MediumImage suffix instead.
						tool.SharedProps.AppearancesSmall.Appearance.Image =
							SystemImageHandler.GetImage(keyValuePair.Value[(int)Constants.UserInterface.IconMappingSmallImageIndex] +
														SystemImageHandler.SmallImage);

						tool.SharedProps.AppearancesLarge.Appearance.Image =
							SystemImageHandler.GetImage(keyValuePair.Value[(int)Constants.UserInterface.IconMappingLargeImageIndex] +
														SystemImageHandler.MediumImage);
					} else {
						// The tool key becomes the exception message, so the log line ends with
						// the key, e.g. "...with ResetView". Exceptions thrown by GetImage reach
						// the same catch. The loop stops at the first failure, so later entries
						// are not processed.
						throw new Exception(keyValuePair.Key);
					}
				}
			} catch (Exception ex) {
				EventLog.LogError(this, "Unable to find tool or image with " + ex.Message);
			}
		}

		/// <summary>
		///   Populate grid levels with model references.
		/// </summary>
		private void PopulateGridLevels() {
			PopupGalleryTool gridLevelSelector = (PopupGalleryTool)mToolbarsManager.Tools["GridLevel"];
			// Items and groups are both cleared, so each call rebuilds the gallery from the
			// current document models.
			gridLevelSelector.Items.Clear();
			gridLevelSelector.Groups.Clear();

			GalleryToolItem gridLevelTool = null;
			foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models) {
				// A model whose Identifier is already a group key is skipped, so only the first
				// model with a given identifier contributes grid levels.
				if (
					gridLevelSelector.Groups.Where(existingGroup => existingGroup.Key == model.Identifier).Count() > 0) continue;

				GalleryToolItemGroup group = gridLevelSelector.Groups.Add(model.Identifier);
				group.Text = model.Name;
				// The group's Tag holds the model inside the utility WeakReference wrapper rather
				// than as a plain reference.
				group.Tag = new TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>(model);

				foreach (KeyValuePair<string, double> gridLevel in model.Grid.GridLevels) {
					// The item key is the group key joined to the level name, e.g. model "M1" with
					// level "L2" gives "M1L2". This keeps keys apart across models. The level's
					// double value is stored in Tag.
					gridLevelTool = gridLevelSelector.Items.Add(group.Key + gridLevel.Key);
					gridLevelTool.Title = gridLevel.Key;
					gridLevelTool.Tag = gridLevel.Value;
					group.Items.Add(gridLevelTool.Key);
				}
			}
		}

		/// <summary>
		///   Populate the denominator combo.
		/// </summary>
		private void PopulateImperialPrecision() {
			ComboBoxTool tool = (ComboBoxTool)mToolbarsManager.Tools["Denominator"];
			tool.ValueList.ValueListItems.Clear();
			// Each ImperialDenominators value is added as its integer value, so the list holds
			// numbers, not names.
			foreach (int x in Enum.GetValues(typeof(ImperialDenominators))) {
				tool.ValueList.ValueListItems.Add(x);
			}
			tool.Value = mStruWalkerControl.ImperialPrecision;

			// The list is filled even for metric units; the tool is only enabled when the units
			// are imperial.
			tool.SharedProps.Enabled = mStruWalkerControl.Units == UnitsOfMeasurement.Imperial;
		}

		/// <summary>
		///   Populate the Units of Mass combo.
		/// </summary>
		private void PopulateUnitsOfMass() {
			ComboBoxTool tool = (ComboBoxTool)mToolbarsManager.Tools["DisplayWeight"];
			tool.ValueList.ValueListItems.Clear();
			// Items appear in this fixed order, each with a localised caption, and the current
			// unit is then selected.
			tool.ValueList.ValueListItems.Add(UnitsOfMass.Kilograms, StruCadSystemStrings.KilogramsCaption);
			tool.ValueList.ValueListItems.Add(UnitsOfMass.MetricTons, StruCadSystemStrings.MetricTonsCaption);
			tool.ValueList.ValueListItems.Add(UnitsOfMass.Pounds, StruCadSystemStrings.PoundsCaption);
			tool.ValueList.ValueListItems.Add(UnitsOfMass.ShortTons, StruCadSystemStrings.ShortTonsCaption);
			tool.ValueList.ValueListItems.Add(UnitsOfMass.LongTons, StruCadSystemStrings.LongTonsCaption);
			tool.Value = mStruWalkerControl.UnitsOfMass;
		}

		/// <summary>
		///   Populate the background gallery.
		/// </summary>
		private void PopulateBackgroundGallery() {
			View3DControl.GetTexturesPath();

			PopupGalleryTool tool = (PopupGalleryTool)mToolbarsManager.Tools["BackgroundGallery"];
			tool.Items.Clear();
			tool.Groups.Clear();

			GalleryToolItemGroup texturesGroup = new GalleryToolItemGroup("texture",
				StruCadSystemStrings.StaticTexturesCaption);
			GalleryToolItemGroup skyBoxGroup = new GalleryToolItemGroup("skyboxes",
				StruCadSystemStrings.SkyBoxesCaption);

			tool.Groups.Add(texturesGroup);
			tool.Groups.Add(skyBoxGroup);


			// The index is the item key and rises for every predefined setting, even a failed one,
			// so keys match the settings' positions. If the second setting fails, the keys in use
			// are 0 and 2.
			Int32 index = 0;
			foreach (SceneSettings settings in SceneSettings.PredefinedSceneSettings) {
				try {
					// The item is added to the tool before its bitmap is loaded, so on failure it
					// stays in Items with no group, image or Tag.
					GalleryToolItem item = new GalleryToolItem(index.ToString(), string.Empty);
					tool.Items.Add(item);

					System.Drawing.Bitmap bitmap;
					// A sky box uses its front texture as the thumbnail source; a textured
					// background uses its single texture.
					if (settings.Background is SkyBoxBackground) {
						String filename = ((SkyBoxBackground)settings.Background).FrontTexture.Filename;
						bitmap = new System.Drawing.Bitmap(filename);
						skyBoxGroup.Items.Add(item.Key);
					} else if (settings.Background is TexturedBackground) {
						String filename = ((TexturedBackground)settings.Background).BackgroundTexture.Filename;
						bitmap = new System.Drawing.Bitmap(filename);
						texturesGroup.Items.Add(item.Key);
					} else {
						// Any other background type raises here and is swallowed below, leaving
						// that item ungrouped.
						throw new NotSupportedException();
					}

					// Each thumbnail is 64 by 64. It is a separate image, so the source bitmap can
					// be disposed once the item has it.
					System.Drawing.Image image = bitmap.GetThumbnailImage(64, 64, () => false, IntPtr.Zero);
					item.Settings.Appearance.Image = image;
					item.Tag = settings;
					bitmap.Dispose();
				} catch (Exception) {
					// squash the exception
				}
				index++;
			}

			// A group with no items is removed, so the gallery never shows an empty heading.
			Boolean hasStaticTextures = texturesGroup.Items.Count > 0;
			Boolean hasSkyBoxes = skyBoxGroup.Items.Count > 0;

			if (!hasStaticTextures) {
				tool.Groups.Remove(texturesGroup);
			}
			if (!hasSkyBoxes) {
				tool.Groups.Remove(skyBoxGroup);
			}

			tool.GroupFilters.Clear();

			// The "all textures" filter comes first and holds whichever groups exist. A filter for
			// a single group is only added when that group has items. If neither group has items,
			// only an empty "all textures" filter remains.
			GalleryToolItemGroupFilter filter = tool.GroupFilters.Add(StruCadSystemStrings.AllTexturesCaption);

			if (hasStaticTextures) {
				filter.Groups.Add(texturesGroup.Key);
			}

			if (hasSkyBoxes) {
				filter.Groups.Add(skyBoxGroup.Key);
			}

			if (hasStaticTextures) {
				filter = tool.GroupFilters.Add(StruCadSystemStrings.StaticTexturesCaption);
				filter.Groups.Add(texturesGroup.Key);
			}

			if (hasSkyBoxes) {
				filter = tool.GroupFilters.Add(StruCadSystemStrings.SkyBoxesCaption);
				filter.Groups.Add(skyBoxGroup.Key);
			}
		}

		/// <summary>
		/// Update the background settings to have specified selection visible.
		/// </summary>
		/// <param name="toolKey">The key of the sub-tool to set as visible.</param>
		private void UpdateBackgroundGroup(string toolKey) {
			// All four background sub-tools are hidden first; the switch then shows only those for
			// the chosen style.
			mToolbarsManager.Tools["TopColourPicker"].SharedProps.Visible = false;
			mToolbarsManager.Tools["BottomColourPicker"].SharedProps.Visible = false;
			mToolbarsManager.Tools["BackgroundColourPicker"].SharedProps.Visible = false;
			mToolbarsManager.Tools["BackgroundGallery"].SharedProps.Visible = false;

			// The `as` cast yields the state button whose Checked flag drives the visibility
			// below.
			StateButtonTool tool = mToolbarsManager.Tools[toolKey] as StateButtonTool;

			switch (toolKey) {
				case "SolidBackground":
					// Visibility follows the button's checked state, but the background is set
					// from the picker's current colour either way.
					mToolbarsManager.Tools["BackgroundColourPicker"].SharedProps.Visible = tool.Checked;
					PopupColorPickerTool colorPicker = mToolbarsManager.Tools["BackgroundColourPicker"] as PopupColorPickerTool;
					mStruWalkerControl.Background = new SolidBackground(colorPicker.SelectedColor);
					break;
				case "GraduatedBackground":
					mToolbarsManager.Tools["TopColourPicker"].SharedProps.Visible = tool.Checked;
					mToolbarsManager.Tools["BottomColourPicker"].SharedProps.Visible = tool.Checked;
					// The graduated background takes the top and bottom pickers' current colours
					// in that order.
					Color topColor = ((PopupColorPickerTool)mToolbarsManager.Tools["TopColourPicker"]).SelectedColor;
					Color bottomColor = ((PopupColorPickerTool)mToolbarsManager.Tools["BottomColourPicker"]).SelectedColor;
					mStruWalkerControl.Background = new GraduatedBackground(topColor, bottomColor);
					break;
				case "SkyBoxBackground":
				case "TexturedBackground":
					// Sky box and textured styles share one gallery; the background itself is not
					// changed here.
					mToolbarsManager.Tools["BackgroundGallery"].SharedProps.Visible = tool.Checked;
					PopulateBackgroundGallery();
					break;
			}
		}

		/// <summary>
		/// Update the ground plane settings to have the relevant tools visible.
		/// </summary>
		private void UpdateGroundPlaneGroup() {
			// Hide all ground plane related tools.
			mToolbarsManager.Tools["RegenerateTerrain"].SharedProps.Visible = false;
			mToolbarsManager.Tools["GroundPlaneColour"].SharedProps.Visible = false;
			mToolbarsManager.Tools["GroundPlaneElevation"].SharedProps.Visible = false;
			mToolbarsManager.Tools["DisplayReflections"].SharedProps.Visible = false;

			// Display the ones that are needed.
			if (((StateButtonTool)mToolbarsManager.Tools["DisplayGroundPlane"]).Checked) {
				// The ground plane check comes first, so when both buttons are checked only the
				// ground plane tools are shown and RegenerateTerrain stays hidden.
				mToolbarsManager.Tools["GroundPlaneElevation"].SharedProps.Visible = true;
				mToolbarsManager.Tools["GroundPlaneColour"].SharedProps.Visible = true;
				mToolbarsManager.Tools["DisplayReflections"].SharedProps.Visible = true;
			} else if (((StateButtonTool)mToolbarsManager.Tools["DisplayTerrain"]).Checked) {
				// Terrain shares the elevation tool with the ground plane but shows
				// RegenerateTerrain instead of the colour and reflection tools.
				mToolbarsManager.Tools["GroundPlaneElevation"].SharedProps.Visible = true;
				mToolbarsManager.Tools["RegenerateTerrain"].SharedProps.Visible = true;
			}
		}
		#endregion
	}
}
