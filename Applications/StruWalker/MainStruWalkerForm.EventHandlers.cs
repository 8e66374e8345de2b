/*
 * Connects the ribbon tools, docked panels and the StruWalker control of the main form, in both
 * directions. Before a drop-down opens, its handler sets the tools from the control's current
 * state: colours, transparency, the camera mode and clip planes. Value-change and gallery handlers
 * go the other way. They look tools up by key in mToolbarsManager, write into the control, its
 * document or its entities, and then invalidate so the 3D view repaints. State kept between calls
 * includes mPreviousScene for background previews, the find-by-attribute popup that is built on
 * first use, and side panels that are docked the first time they are shown. Transparency sliders
 * run inverted against the stored entity values, so the slider's right end is opaque.
 */
namespace TALLENEX.Applications.StruWalker
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinToolbars;
    using TALLENEX.Applications.StruWalker.Controls;
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Controls.Forms;
    using TALLENEX.Shared.Controls.TextEdit;
    using TALLENEX.Shared.Graphics3D;
    using TALLENEX.Shared.Utility;

    /// <summary>The form's handlers of its ribbon tools, panels and the StruWalker control.</summary>
    public partial class MainStruWalkerForm
    {
        /// <summary>
        /// Returns this form itself, typed as Form.
        /// </summary>
        public Form Form
        {
            get { return this; }
        }

        /// <summary>
        /// Reads and writes the backing field directly, with no range check.
        /// </summary>
        internal int ComparisonToolCounter
        {
            get { return comparisonToolCounter; }
            set { comparisonToolCounter = value; }
        }

        /// <summary>Shows a CAM (DSTV) file in the Cam viewer's window.</summary>
        public void ShowCamFile(string fileName)
        {
            // Passes the name straight to the control; nothing is checked here first.
            mStruWalkerControl.ShowCamFile(fileName);
        }

        #region StruWalker control

        private void StruWalkerControl_SelectionChangedEvent(object sender, EventArgs e)
        {
            // The context menu's look depends only on whether anything is selected; an empty
            // selection passes false.
            UpdateStruWalkerControlContextMenuAppearance(mStruWalkerControl.GetSelectedEntities().Count > 0);
        }

        private void StruWalkerControl_UnitsChanged(object sender, EventArgs e)
        {
            // Refreshes the ribbon's unit tools from the control, so a units change made elsewhere
            // shows on the ribbon.
            UpdateUnitsRibbonStatesFromControl();
        }

        /// <summary>A document was opened, added to or closed: the ribbon, model list and recent files follow it.</summary>
        private void StruWalkerControl_CurrentModelChanged(object sender, EventArgs e)
        {
            // The tools are enabled first; then the model combo, the recent-file list and the
            // ribbon states are rebuilt from the new document.
            EnableRibbonTools(true);
            PopulateSelectedModelCombo();
            UpdateMostRecentList();
            UpdatedRibbonStatesFromControl();
            // The title is the caption alone when there are no models; with models A and B it
            // becomes "caption - A, B".
            Text = mStruWalkerControl.StruWalkerDocument.Models.Count == 0 ? mContextTabCaption
                : mContextTabCaption + " - " + string.Join(", ", mStruWalkerControl.StruWalkerDocument.Models.Select(model => model.Name));
        }

        private void StruWalkerSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any settings property change repaints the control together with its child controls.
            mStruWalkerControl.Invalidate(true);
        }

        #endregion

        #region Drop-downs

        private void EntityPopupMenu_AfterToolDropdown(object sender, ToolDropdownEventArgs e)
        {
            // Opening the entity menu hides the view's tooltip, so it is not left showing under
            // the menu.
            mStruWalkerControl.HideToolTip();
        }

        private void EntityPopupMenu_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Closing the menu repaints the control and its children.
            mStruWalkerControl.Invalidate(true);
        }

        /// <summary>The clip plane buttons show which planes of the document are on.</summary>
        private void Clip_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            var planes = mStruWalkerControl.StruWalkerDocument.ClipPlanes;
            // The loop stops at the shorter of the two lists: with six button names and three
            // planes, only the first three buttons are set, and the rest keep their state.
            for (int i = 0; i < mClipPlaneNames.Count && i < planes.Count; i++)
            {
                ((StateButtonTool)mToolbarsManager.Tools[mClipPlaneNames[i]]).InitializeChecked(planes[i].Enabled);
            }
        }

        private void FindByAttribute_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // The popup control is built on the first drop-down only: it is added hidden to the
            // form, bound to the StruWalker control and then handed to the container tool.
            if (mFindByAttributeControl == null)
            {
                mFindByAttributeControl = new FindByAttributeControl();
                this.Controls.Add(mFindByAttributeControl);
                mFindByAttributeControl.Visible = false;
                mFindByAttributeControl.StruWalkerControl = mStruWalkerControl;
                ((PopupControlContainerTool)mToolbarsManager.Tools["FindByAttribute"]).Control = mFindByAttributeControl;
            }
            // Attributes are refilled on every drop-down, so models added since the last opening
            // show up.
            mFindByAttributeControl.PopulateAttributes(mStruWalkerControl.StruWalkerDocument.Models);
        }

        /// <summary>The view mode buttons show the camera's current mode.</summary>
        private void ViewModePopupMenu_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            Camera camera = mStruWalkerControl.View3DControl.Camera;
            // Fly-through mode wins over projection; a camera that is not in fly-through and not
            // perspective gives "Orthographic". Only the matching button is checked here, and the
            // other buttons are not touched.
            string key = camera.CameraMode == Camera.ControlMode.Flythrough ? "Fly" : camera.IsPerspective ? "Perspective" : "Orthographic";
            ((StateButtonTool)mToolbarsManager.Tools[key]).InitializeChecked(true);
        }

        private void ModelComboBox_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // The combo is rebuilt before each opening so it lists the models the document holds
            // now.
            PopulateSelectedModelCombo();
        }

        /// <summary>Each colour picker opens on the colour it sets.</summary>
        private void ColorPicker_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            PopupColorPickerTool picker = (PopupColorPickerTool)e.Tool;
            // Pickers with other keys open on whatever colour they already hold.
            switch (picker.Key)
            {
                case "FontColour":
                    picker.SelectedColor = mStruWalkerControl.View3DControl.ForeColor;
                    break;
                case "SelectedDisplayColour":
                    // With no selection the picker shows Color.Empty; with several entities
                    // selected, it shows only the first one's colour.
                    Entity first = mStruWalkerControl.GetSelectedEntities().FirstOrDefault();
                    picker.SelectedColor = first == null ? Color.Empty : first.DisplayColor;
                    break;
            }
        }

        /// <summary>The scene transparency sliders open on the opacity of the first entity (255 opaque).</summary>
        private void TransparencyContainer_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // The scene slider reads the first of all entities; the entity slider below reads the
            // first selected one.
            SetSliderFromEntity((PopupControlContainerTool)e.Tool, mStruWalkerControl.GetAllEntities().FirstOrDefault());
        }

        private void EntityTransparencyContainer_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            SetSliderFromEntity((PopupControlContainerTool)e.Tool, mStruWalkerControl.GetSelectedEntities().FirstOrDefault());
        }

        private static void SetSliderFromEntity(PopupControlContainerTool tool, Entity entity)
        {
            // Leaves the slider unchanged when the tool holds no UltraTrackBar or there is no
            // entity.
            UltraTrackBar slider = tool.Control as UltraTrackBar;
            if (slider != null && entity != null)
            {
                // A tool key containing "Edge" reads the edge value, and any other key reads the
                // face value; a stored transparency of 55 puts the slider at 200.
                slider.Value = 255 - (tool.Key.Contains("Edge") ? entity.EdgeTransparency : entity.Transparency);
            }
        }

        private void FileAttachmentsContainer_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // With nothing selected the drop-down is cancelled, and the attachment control gets a
            // new empty list.
            e.Cancel = mStruWalkerControl.GetSelectedEntities().Count == 0;
            FileListAttribute files = null;
            // Only the first selected entity is read; when it has no "FileAttachments" attribute,
            // an empty list is shown instead.
            mFileAttributeControl.FileListAttribute = !e.Cancel && mStruWalkerControl.GetSelectedEntities()[0].GetAttribute("FileAttachments", out files) ? files : new FileListAttribute();
        }

        private void LinkAttachmentsContainer_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // Same pattern as file attachments, for the "LinkAttachments" attribute of the first
            // selected entity.
            e.Cancel = mStruWalkerControl.GetSelectedEntities().Count == 0;
            LinkListAttribute links = null;
            mLinkAttributeControl.LinkListAttribute = !e.Cancel && mStruWalkerControl.GetSelectedEntities()[0].GetAttribute("LinkAttachments", out links) ? links : new LinkListAttribute();
        }

        #endregion

        #region Galleries

        /// <summary>Animates the erection sequence by the chosen attribute.</summary>
        private void SequenceAttribute_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            // An item whose tag is not an AttributeDefinition unchecks the gallery and returns,
            // without changing the animation state here.
            AttributeDefinition attribute = e.Item.Tag as AttributeDefinition;
            PopupGalleryTool gallery = (PopupGalleryTool)mToolbarsManager.Tools["SequenceAttribute"];
            gallery.Checked = attribute != null;
            if (attribute == null)
            {
                return;
            }
            // The attribute and speed are set before the animation starts; the speed is taken from
            // the slider's current value.
            mStruWalkerControl.SetErectionSequenceAttribute(attribute);
            mStruWalkerControl.SetErectionSequenceSpeed(mErectionSpeedTrackBar.Value);
            // The pause button is reset to unchecked and made usable, and the speed tool is shown
            // along with it.
            StateButtonTool pause = (StateButtonTool)mToolbarsManager.Tools["PauseErectionSequence"];
            pause.InitializeChecked(false);
            pause.SharedProps.Enabled = true;
            pause.SharedProps.Visible = true;
            mToolbarsManager.Tools["AnimationSpeed"].SharedProps.Visible = true;
            mStruWalkerControl.StartErectionSequenceAnimation();
        }

        private void ColorByAttribute_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            ((PopupGalleryTool)mToolbarsManager.Tools["ColorByAttribute"]).Checked = true;
            SetColorByAttribute();
            UpdateColorByAttributeEnableStates();
        }

        private void LabelByAttribute_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            PopupGalleryTool gallery = (PopupGalleryTool)mToolbarsManager.Tools["Label by Attribute"];
            // The gallery is checked only when the item's tag is an AttributeDefinition, and the
            // legend shows only if the key button is also checked.
            gallery.Checked = e.Item.Tag is AttributeDefinition;
            SetAttributeLabelLegendVisibility(gallery.Checked && ((StateButtonTool)mToolbarsManager.Tools["LabelByAttributeKey"]).Checked);
            // Reads the same gallery again, so this call either applies labels or clears them.
            ShowLabelAttributesOnSelected();
        }

        /// <summary>Grid level gallery: the grid is shown at the chosen level.</summary>
        private void MainStruWalkerForm_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            ((PopupMenuTool)mToolbarsManager.Tools["DisplayGrid"]).Checked = true;
            // The clicked item is not read here; the tool is checked, the grid turned on and the
            // view repainted.
            mStruWalkerControl.DisplayGrid = true;
            mStruWalkerControl.Invalidate(true);
        }

        /// <summary>A background of the gallery becomes the scene's.</summary>
        private void BackgroundGallery_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            // Indexes that are not numbers or are out of range give null, and nothing changes.
            SceneSettings settings = SceneFromGalleryItem(e.Item);
            if (settings != null)
            {
                // Clearing the saved scene commits the choice, so the active-item handler will not
                // put the pre-preview background back when the pointer leaves.
                mPreviousScene = null;
                mStruWalkerControl.Background = settings.Background;
                // A sky box selects the "SkyBoxBackground" group; every other predefined
                // background selects "TexturedBackground".
                UpdateBackgroundGroup(settings.Background is SkyBoxBackground ? "SkyBoxBackground" : "TexturedBackground");
            }
        }

        /// <summary>Pointing at a background previews it; the scene before the preview is kept to go back to.</summary>
        private void BackgroundGallery_GalleryToolActiveItemChange(object sender, GalleryToolItemEventArgs e)
        {
            // When the pointer leaves the items, or an item maps to no scene, the background saved
            // before previewing is restored once and then forgotten.
            SceneSettings settings = e.Item == null ? null : SceneFromGalleryItem(e.Item);
            if (settings == null)
            {
                if (mPreviousScene != null)
                {
                    mStruWalkerControl.Background = mPreviousScene.Background;
                    mPreviousScene = null;
                }
                return;
            }
            // Only the first previewed item saves the background. Starting on a solid background
            // and moving over items 0 and then 2 keeps the solid one saved, and leaving the
            // gallery restores it.
            if (mPreviousScene == null)
            {
                mPreviousScene = new SceneSettings(mStruWalkerControl.Background);
            }
            mStruWalkerControl.Background = settings.Background;
        }

        private static SceneSettings SceneFromGalleryItem(GalleryToolItem item)
        {
            int index;
            List<SceneSettings> scenes = SceneSettings.PredefinedSceneSettings;
            // Item keys are indexes into the predefined list: key "3" with five scenes gives
            // scenes[3], while "-1", "7" or a non-number gives null.
            return int.TryParse(item.Key, out index) && index >= 0 && index < scenes.Count ? scenes[index] : null;
        }

        #endregion

        #region Values

        private void DenominatorCombo_ToolValueChanged(object sender, ToolEventArgs e)
        {
            object value = ((ComboBoxTool)e.Tool).Value;
            // A null value, meaning nothing is chosen, leaves the precision as it is; otherwise
            // the value must convert to an integer.
            if (value != null)
            {
                mStruWalkerControl.ImperialPrecision = Convert.ToInt32(value);
            }
        }

        private void UnitsOfMassCombo_ToolValueChanged(object sender, ToolEventArgs e)
        {
            object value = ((ComboBoxTool)e.Tool).Value;
            // The type test rejects both null and values of any other type.
            if (value is UnitsOfMass)
            {
                mStruWalkerControl.UnitsOfMass = (UnitsOfMass)value;
            }
        }

        /// <summary>Every colour picker sets the colour its key names.</summary>
        private void ColorPicker_ToolValueChanged(object sender, ToolEventArgs e)
        {
            Color colour = ((PopupColorPickerTool)e.Tool).SelectedColor;
            // Each key sets one colour; keys that match no case only cause the repaint below.
            switch (e.Tool.Key)
            {
                case "GridColour":
                    mStruWalkerControl.GridColor = colour;
                    break;
                case "AxesColour":
                    mStruWalkerControl.AxesColor = colour;
                    break;
                case "HighlightColour":
                    mStruWalkerControl.HighlightColor = colour;
                    break;
                case "EdgeColour":
                    // The edge colour is also written to every entity, which replaces any edge
                    // colour set on a single entity.
                    mStruWalkerControl.EdgeColor = colour;
                    foreach (Entity entity in mStruWalkerControl.GetAllEntities())
                    {
                        entity.EdgeDisplayColor = colour;
                    }
                    break;
                case "GroundPlaneColour":
                    mStruWalkerControl.GroundPlaneColor = colour;
                    break;
                case "FontColour":
                    mStruWalkerControl.View3DControl.ForeColor = colour;
                    break;
                case "SelectedDisplayColour":
                    mStruWalkerControl.SetSelectedDisplayColour(colour);
                    break;
                // The background pickers set no colour here; they only switch the active
                // background group by name.
                case "BackgroundColourPicker":
                    UpdateBackgroundGroup("SolidBackground");
                    break;
                case "TopColourPicker":
                case "BottomColourPicker":
                    UpdateBackgroundGroup("GraduatedBackground");
                    break;
            }
            // Repaints after every key, including keys that matched nothing.
            mStruWalkerControl.Invalidate(true);
        }

        private void GroundElevationTextBox_ToolValueChanged(object sender, ToolEventArgs e)
        {
            Length elevation;
            // The text is parsed using the control; text that does not parse leaves the elevation
            // unchanged and causes no repaint.
            if (Length.TryParse(((TextBoxTool)e.Tool).Text, mStruWalkerControl, out elevation))
            {
                mStruWalkerControl.StruWalkerDocument.GroundPlane.Elevation = elevation;
                mStruWalkerControl.Invalidate(true);
            }
        }

        private void SelectedModelCombo_ToolValueChanged(object sender, ToolEventArgs e)
        {
            OnSelectedModelChanged();
        }

        /// <summary>The ticks of the model list show and hide the models.</summary>
        private void SelectedModelCombo_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Each item's DataValue holds a weak reference to a model; items whose model has been
            // collected are skipped.
            foreach (ValueListItem item in ((ComboBoxTool)mToolbarsManager.Tools["SelectedModel"]).ValueList.ValueListItems)
            {
                StruWalkerModel model = ((TALLENEX.Shared.Utility.WeakReference<StruWalkerModel>)item.DataValue).Target;
                if (model != null)
                {
                    // Anything other than Unchecked, including the indeterminate state, makes the
                    // model visible.
                    model.Visible = item.CheckState != CheckState.Unchecked;
                }
            }
            mStruWalkerControl.Invalidate(true);
        }

        private void FontTool_ToolValueChanged(object sender, ToolEventArgs e)
        {
            // Both font tools go through ApplyFont, which reads both tools, so changing the size
            // keeps the family and changing the family keeps the size.
            ApplyFont();
        }

        private void FontSizeCombo_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ApplyFont();
        }

        private void ApplyFont()
        {
            FontListTool fontList = (FontListTool)mToolbarsManager.Tools["FontList"];
            ComboBoxTool sizeCombo = (ComboBoxTool)mToolbarsManager.Tools["FontSize"];
            View3DControl view = mStruWalkerControl.View3DControl;
            // Missing values fall back to the view's current font: with the list on "Arial", no
            // size chosen and a current size of 9, the result is Arial 9.
            string family = fontList.Value as string ?? view.CurrentFontFamily;
            float size = sizeCombo.Value == null ? view.CurrentFontSize : Convert.ToSingle(sizeCombo.Value);
            view.Font = new Font(family, size);
            view.Invalidate();
        }

        private void TransparencyTrackbar_ValueChanged(object sender, EventArgs e)
        {
            // The four slider handlers differ only in which entities they change (all or selected)
            // and which value they set (face or edge).
            SetTransparency(sender, mStruWalkerControl.GetAllEntities(), (entity, transparency) => entity.Transparency = transparency);
        }

        private void EdgeTransparencyTrackbar_ValueChanged(object sender, EventArgs e)
        {
            SetTransparency(sender, mStruWalkerControl.GetAllEntities(), (entity, transparency) => entity.EdgeTransparency = transparency);
        }

        private void EntityTransparencyTrackbar_ValueChanged(object sender, EventArgs e)
        {
            SetTransparency(sender, mStruWalkerControl.GetSelectedEntities(), (entity, transparency) => entity.Transparency = transparency);
        }

        private void EntityEdgeTransparencyTrackbar_ValueChanged(object sender, EventArgs e)
        {
            SetTransparency(sender, mStruWalkerControl.GetSelectedEntities(), (entity, transparency) => entity.EdgeTransparency = transparency);
        }

        /// <summary>Sets the entities' face or edge transparency from the track bar (its right end opaque).</summary>
        private void SetTransparency(object trackBar, IEnumerable<Entity> entities, Action<Entity, byte> set)
        {
            // Slider 200 gives a transparency of 55, and slider 255 gives 0, which is fully
            // opaque.
            byte transparency = (byte)(255 - ((UltraTrackBar)trackBar).Value);
            foreach (Entity entity in entities)
            {
                set(entity, transparency);
            }
            // One repaint is done after all entities are set, not one per entity.
            mStruWalkerControl.Invalidate(true);
        }

        private void ErectionSpeedTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The slider value is passed on unchanged as the animation speed.
            mStruWalkerControl.SetErectionSequenceSpeed(mErectionSpeedTrackBar.Value);
        }

        /// <summary>The ticked attributes are those the enquire tooltip shows.</summary>
        private void EnquireAttributesListView_ItemCheckStateChanged(object sender, ItemCheckStateChangedEventArgs e)
        {
            // Items without an AttributeDefinition tag are ignored; only the Checked state shows
            // an attribute, so indeterminate hides it.
            AttributeDefinition attribute = e.Item.Tag as AttributeDefinition;
            if (attribute != null)
            {
                attribute.VisibleInToolTip = e.Item.CheckState == CheckState.Checked;
            }
        }

        #endregion

        #region Panels

        /// <summary>A key clicked in the label legend selects the entities carrying that value.</summary>
        private void AttributeLabelLegend_KeySelected(object key)
        {
            // The attribute comes from the label gallery's selection; with none selected, the
            // click changes nothing.
            PopupGalleryTool gallery = (PopupGalleryTool)mToolbarsManager.Tools["Label by Attribute"];
            AttributeDefinition attribute = gallery.SelectedItem == null ? null : gallery.SelectedItem.Tag as AttributeDefinition;
            if (attribute == null)
            {
                return;
            }
            // Every entity's Selected flag is overwritten, so the click replaces the whole
            // selection rather than adding to it.
            foreach (Entity entity in mStruWalkerControl.GetAllEntities())
            {
                object value;
                // The static Equals compares the values, so a null key matches entities whose
                // found value is null.
                entity.Selected = entity.GetAttributeRecursive(attribute, out value) && Equals(value, key);
            }
            // Selection listeners are notified once, after all the flags are set.
            mStruWalkerControl.OnSelectionChanged();
        }

        /// <summary>Entities of a value unticked in the colour legend take their own colour again; those of a ticked value the legend's.</summary>
        private void AttributeColorLegend_CheckChanged(object sender, EventArgs e)
        {
            // The colour gallery is assumed to have a selected item whose tag is an
            // AttributeDefinition.
            AttributeDefinition attribute = (AttributeDefinition)((PopupGalleryTool)mToolbarsManager.Tools["ColorByAttribute"]).SelectedItem.Tag;
            foreach (Entity entity in mStruWalkerControl.GetAllEntities())
            {
                object value;
                Color color;
                bool ticked;
                // Entities lacking the attribute, or holding a value the legend does not list,
                // keep their current colour.
                if (entity.GetAttributeRecursive(attribute, out value) && mAttributeColorLegend.FindValue(value, out color, out ticked))
                {
                    entity.DisplayColor = ticked ? color : entity.InitialColor;
                }
            }
            // Only the 3D view is repainted, not the whole control.
            mStruWalkerControl.View3DControl.Invalidate();
        }

        private void UserAttributeControl_AttributeChangedEvent(object sender, EventArgs e)
        {
            // Marks the document changed and rebuilds the attribute galleries, so a new or renamed
            // attribute appears in them. The model data grid is refreshed only if it exists.
            mStruWalkerControl.ChangesMade = true;
            PopulateAttributeGalleries();
            mModelDataControl?.RefreshGrid();
        }

        private void FileAttributeControl_FilesChanged(object sender, EventArgs e)
        {
            // The flag passed is whether the list still has files; an empty list makes
            // StoreAttachments remove the attribute.
            StoreAttachments("FileAttachments", mFileAttributeControl.FileListAttribute, mFileAttributeControl.FileListAttribute.Files.Count > 0);
            mStruWalkerControl.ChangesMade = true;
        }

        private void LinkAttributeControl_LinksChanged(object sender, EventArgs e)
        {
            StoreAttachments("LinkAttachments", mLinkAttributeControl.LinkListAttribute, mLinkAttributeControl.LinkListAttribute.Links.Count > 0);
            mStruWalkerControl.ChangesMade = true;
        }

        /// <summary>Sets the list on each selected entity (declaring the attribute on its model); an empty list removes it.</summary>
        private void StoreAttachments(string key, object list, bool any)
        {
            // Only the selected entities are changed; with nothing selected, the loop does
            // nothing.
            foreach (Entity entity in mStruWalkerControl.GetSelectedEntities())
            {
                // The definition is added to each entity's model before either branch, including
                // when the attribute is being removed.
                entity.ParentModel.AddAttributeDefinition(key, list.GetType());
                if (any)
                {
                    entity.SetAttribute(key, list);
                }
                else
                {
                    entity.RemoveAttribute(key);
                }
            }
        }

        /// <summary>An assembly of the "Select Assembly" menu (its tag) becomes the selection.</summary>
        private void AssemblySelect_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The tag must be a weak reference to an assembly; a different tag or a collected
            // assembly returns without changing the selection.
            Assembly assembly = (e.Tool.Tag as TALLENEX.Shared.Utility.WeakReference<Assembly>)?.Target;
            if (assembly == null)
            {
                return;
            }
            // Everything is deselected first, so the assembly's entities replace the selection
            // instead of adding to it.
            mStruWalkerControl.StruWalkerDocument.DeselectAllEntities();
            // Takes the assembly's own entities plus those of the child assemblies that
            // GetChildAssemblies(true) returns.
            foreach (Entity entity in assembly.Entities.Concat(assembly.GetChildAssemblies(true).SelectMany(child => child.Entities)))
            {
                entity.Selected = true;
            }
            mStruWalkerControl.OnSelectionChanged();
        }

        /// <summary>Shares the document through a project file beside it (watched for others' changes) and shows the panel.</summary>
        private void CreateBIMShare()
        {
            StruWalkerDocument document = mStruWalkerControl.StruWalkerDocument;
            // A project is created only once and only for a saved document; "job.sws" gets the
            // project file "job.bimshare". An unsaved document still shows the panel, but with no
            // project.
            if (document.BIMShareProject == null && !string.IsNullOrEmpty(document.DocumentPath))
            {
                document.BIMShareProject = new Controls.BIMShare.BIMShareProject(document, System.IO.Path.ChangeExtension(document.DocumentPath, ".bimshare"));
                mBIMShareControl.Document = document;
            }
            // The grid and panel are refreshed and shown on every call, including when the project
            // already existed.
            mBIMShareControl.RefreshGridView();
            SetBIMShareControlVisibility(true);
            ((StateButtonTool)mToolbarsManager.Tools["BIMShareTool"]).InitializeChecked(true);
        }

        private void SetBIMShareControlVisibility(bool visible)
        {
            // Docked on the left under the key "BIMShare".
            ShowDockedPanel(mBIMShareControl, visible, DockedLocation.DockedLeft, "BIMShare", "BIM Share");
        }

        private void SetMeasureToolVisibility(bool visible)
        {
            // The legend was made for the document open at start; it lists the groups of the one open now.
            mMeasurementLegend.Document = mStruWalkerControl.StruWalkerDocument;
            // Refreshed after the document is set, so the grid lists that document's groups.
            mMeasurementLegend.RefreshGrid();
            ShowDockedPanel(mMeasurementLegend, visible, DockedLocation.DockedLeft, "MeasurementLegend", "Measurements");
        }

        private void SetAttributeLabelLegendVisibility(bool visible)
        {
            ShowDockedPanel(mAttributeLabelLegend, visible, DockedLocation.DockedLeft, "AttributeLabelLegend", "Labels");
        }

        /// <summary>Docks the panel (once) and shows it, or closes its pane.</summary>
        private void ShowDockedPanel(Control panel, bool visible, DockedLocation location, string key, string caption)
        {
            // A null panel is ignored.
            if (panel == null)
            {
                return;
            }
            // The pane is looked up from the control; on the first show the panel is docked and
            // then looked up again.
            DockableControlPane pane = mDockManager.PaneFromControl(panel);
            if (visible)
            {
                if (pane == null)
                {
                    DockToolPanel(panel, location, key, caption);
                    pane = mDockManager.PaneFromControl(panel);
                }
                // If docking still gives no pane, nothing is shown.
                pane?.Show();
            }
            else
            {
                // Hiding a panel that was never docked does nothing.
                pane?.Close();
            }
        }

        /// <summary>Labels the selected models' entities with the attribute of the label gallery.</summary>
        private void ShowLabelAttributesOnSelected()
        {
            PopupGalleryTool gallery = (PopupGalleryTool)mToolbarsManager.Tools["Label by Attribute"];
            // An unchecked gallery or a missing selection clears the labels instead.
            if (!gallery.Checked || gallery.SelectedItem == null)
            {
                HideLabelAttributesOnSelected();
                return;
            }
            // A tag that is not an AttributeDefinition sets the label attribute to null.
            mStruWalkerControl.LabelAttribute = gallery.SelectedItem.Tag as AttributeDefinition;
            foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
            {
                // Every model in the document receives the call, not only the selected ones.
                model.SetSelectedModelsForLabelByAttribute();
            }
            mStruWalkerControl.Invalidate(true);
        }

        private void HideLabelAttributesOnSelected()
        {
            foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
            {
                model.ClearSelectedModelsForLabelByAttribute();
            }
            // Repaints once, after every model is cleared.
            mStruWalkerControl.Invalidate(true);
        }

        /// <summary>The templates combo lists the user's colour templates.</summary>
        private void AttributeTemplates_ColourByAttributeListChanged(List<AttributeTemplate> templates)
        {
            ComboBoxTool combo = (ComboBoxTool)mToolbarsManager.Tools["ApplyExistingTemplate"];
            // The combo is cleared and refilled: each template object is the item's value, shown
            // by its ToString text.
            combo.ValueList.ValueListItems.Clear();
            foreach (AttributeTemplate template in templates)
            {
                combo.ValueList.ValueListItems.Add(template, template.ToString());
            }
            // Subscribers to the template-list event are told after the combo is refilled; with no
            // subscribers, nothing is raised.
            AttributeTemplateListChanged?.Invoke();
        }

        #endregion
    }
}
