/*
 * Lets the user edit the materials of the selected model. A combo lists the model's materials, a
 * property grid edits the chosen one, a picture box previews its texture, and toolbar buttons add,
 * delete, apply or reset materials on the selected entities. On load, a popup gallery is filled
 * from the category subfolders of the Materials folder under the textures path, and each loadable
 * image becomes a preset material. The combo's selected index is the shared key into
 * model.Materials. After any change to the list, PopulateMaterialCombo must run before that index
 * is used again. Every handler then invalidates the 3D view and sets ChangesMade.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;


namespace TALLENEX.Applications.StruWalker.Controls
{
	/// <summary>
	/// Summary description for Materials Tool Control.
	/// </summary>
	public class MaterialsToolControl : BaseToolControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Tools are found by the key strings "AddMaterial", "DeleteMaterial", "ApplyMaterial",
		/// "RemoveMaterial" and "PresetMaterials", and each lookup is cast to a concrete tool type.
		/// Renaming a key in the designer breaks these lookups and casts at run time.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mUltraToolbarsManager;
		private System.Windows.Forms.Panel BaseControlFillPanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;

        internal ACPropertyGrid mMaterialsPropertyGrid;
        private ACUltraLabel mCurrentMaterialLabel;
        /// <summary>
        /// Each item's DataValue is a Material, with one item per entry of the selected model's
        /// Materials list in the same order. The index-based code below depends on that order.
        /// </summary>
        private ACUltraComboEditor mCurrentMaterialCombo;
        /// <summary>
        /// Shows the texture of the material selected in the combo, or nothing when that material
        /// has no texture.
        /// </summary>
        private UltraPictureBox mMaterialPreview;
		#endregion
		/// <summary>
		/// The delete, apply and reset buttons start disabled until a material is selected.
		/// </summary>
		public MaterialsToolControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = false;
			((ButtonTool)mUltraToolbarsManager.Tools["ApplyMaterial"]).SharedProps.Enabled = false;
			((ButtonTool)mUltraToolbarsManager.Tools["RemoveMaterial"]).SharedProps.Enabled = false;
		}

        /// <summary>
        /// Subscriptions are made here rather than in the constructor, so they depend on
        /// DesignMode, which is already known at load time.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

			// The designer must not subscribe to application events or read the textures folder.
			if (!this.DesignMode)
			{
                // A model change rebuilds the combo and selects its first material.
                StruWalkerControl.ModelChanged += new EventHandler(StruWalkerControl_ModelChanged);

                mCurrentMaterialCombo.SelectionChanged += new EventHandler(CurrentMaterialCombo_SelectionChanged);
                mCurrentMaterialCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(CurrentMaterialCombo_BeforeDropDown);
                
                mMaterialsPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(MaterialsPropertyGrid_PropertyValueChanged);

                // The gallery is built first, so every preset item exists before its click handler
                // is attached.
                this.PopulatePresetMaterialGallery();

                PopupGalleryTool MaterialGallery = (PopupGalleryTool)this.mUltraToolbarsManager.Tools["PresetMaterials"];
                MaterialGallery.GalleryToolItemClick += new GalleryToolItemEventHandler(MaterialGallery_GalleryToolItemClick);
			}
		}

		#region Public Methods
        public void UpdatePropertyGrid()
        {
            // Reads the combo index, so it must run after PopulateMaterialCombo when the list has
            // changed.
            int materialIndex = mCurrentMaterialCombo.SelectedIndex;
            StruWalkerModel model = GetSelectedModel();

            // SelectedIndex is -1 with no selection, and the list may have changed since the combo
            // was filled.
            if ((model != null) && (materialIndex < model.Materials.Count) && (materialIndex >= 0))
                mMaterialsPropertyGrid.SelectedObject = model.Materials[materialIndex];
            else
                mMaterialsPropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Expects GetSelectedModel to return a model. Only the material list and entity
        /// assignments change here, and the combo is rebuilt by the caller.
        /// </summary>
        public void DeleteMaterial(Material deletedMaterial)
        {
            // The search only decides whether Remove is called. The entity loop below runs either
            // way.
            bool materialFound = false;
            StruWalkerModel model = GetSelectedModel();

            foreach (Material material in model.Materials)
            {
                if (material == deletedMaterial)
                {
                    materialFound = true;
                    break;
                }
            }

            if (materialFound)
            {
                // Remove takes out only the first occurrence, so a Material that is listed twice
                // keeps one entry.
                model.Materials.Remove(deletedMaterial);
            }

            // Entities that used the deleted material fall back to the default material, even when
            // it was not in the model's list.
            foreach (Entity entity in model.Entities)
            {
                if (entity.Material == deletedMaterial)
                {
                    entity.Material = Material.DefaultMaterial;
                }
            }
        }

        public void ApplyMaterial(Material newMaterial)
        {
            // Works on all selected entities, not only those of GetSelectedModel.
            List<Entity> selectedEntities = StruWalkerControl.GetSelectedEntities();

            foreach (Entity entity in selectedEntities)
            {
                // Selected entities may belong to different models, so the material is added to
                // each entity's own model, at most once per model.
                if (!entity.ParentModel.Materials.Contains(newMaterial))
                {
                    entity.ParentModel.Materials.Add(newMaterial);
                }
                // The assignment is made even when the model already listed the material.
                entity.Material = newMaterial;
            }
        }

        public void PopulateMaterialCombo()
		{
            // Counts every material, default or not, so the suffix below is the entry's position
            // in model.Materials rather than a count of defaults.
            int i = 0;
            // Clearing the items drops the selection, which is why callers save and restore
            // SelectedIndex around this call.
            mCurrentMaterialCombo.Items.Clear();
            StruWalkerModel model = GetSelectedModel();

            // With no selected model the combo stays empty.
            if (model != null)
            {
                foreach (Material material in model.Materials)
                {

                    if (material.MaterialName != Material.DefaultMaterialName)
                    {
                        mCurrentMaterialCombo.Items.Add(material, material.MaterialName);
                    }
                    else
                    {
                        // Default materials are listed with their position appended, so several of
                        // them stay distinguishable, e.g. the third entry shows the default name
                        // followed by 2.
                        mCurrentMaterialCombo.Items.Add(material, Material.DefaultMaterialName + i);
                    }
                    i++;
                }
            }

			// The grid and preview are refreshed against the new items, using whatever index the
			// combo now reports.
			UpdatePropertyGrid();
            UpdatePictureBox();
		}

        /// <summary>
        /// With a null model the preview is left as it was. With a texture whose file is missing
        /// and whose Image is null, the previous image also stays shown.
        /// </summary>
        private void UpdatePictureBox()
        {
            int materialIndex = mCurrentMaterialCombo.SelectedIndex;
            StruWalkerModel model = GetSelectedModel();

            if (model != null)
            {
                // -1 means nothing is selected, so the preview is cleared.
                if (materialIndex != -1)
                {
                    // A texture file on disk is loaded before the texture's in-memory Image is
                    // considered.
                    if (model.Materials[materialIndex].Texture != null)
                    {
                        // The combo holds one item per material in model order, so a combo index
                        // also indexes model.Materials directly.
                        if (System.IO.File.Exists(model.Materials[materialIndex].Texture.Filename))
                        {
                            // A fresh Bitmap is read from disk on every call, so the preview picks
                            // up changes to the file.
                            Image image = new Bitmap(model.Materials[materialIndex].Texture.Filename);
                            mMaterialPreview.Image = image;
                        }
                        else if (model.Materials[materialIndex].Texture.Image != null)
                        {
                            mMaterialPreview.Image = model.Materials[materialIndex].Texture.Image;
                        }
                    }
                    else
                    {
                        mMaterialPreview.Image = null;
                    }
                }
                else
                {
                    mMaterialPreview.Image = null;
                }
            }           
        }

        private void PopulatePresetMaterialGallery()
        {
            View3DControl.GetTexturesPath();
            // Only subfolders of this folder are scanned, so image files placed directly in
            // Materials are not read.
            string matPath = Path.Combine(View3DControl.GetTexturesPath(), "Materials");

            PopupGalleryTool MaterialGallery = (PopupGalleryTool)this.mUltraToolbarsManager.Tools["PresetMaterials"];
            // This filter is created before the folder check. It therefore exists even when the
            // gallery is hidden.
            GalleryToolItemGroupFilter AllMaterialsFilter = MaterialGallery.GroupFilters.Add(StruCadSystemStrings.AllMaterialsCaption);

            // Without a Materials folder the gallery button is hidden, but the all-materials
            // filter has already been added.
            if (Directory.Exists(matPath) == false)
            {
                MaterialGallery.SharedProps.Visible = false;
                return;
            }

            // A running item key shared by all categories. For example, two images in the first
            // folder and one in the second get keys 0, 1 and 2.
            int iter = 0;
            string CategoryKey;
            string CategoryString;
            string CategoryName;

            // Each subfolder becomes one gallery group and one filter of its own.
            foreach (string CategoryPath in Directory.GetDirectories(matPath))
            {
                CategoryKey = Path.GetFileName(CategoryPath);
                // Category captions are looked up as "MaterialCategory" + folder name + "Caption",
                // e.g. folder Wood gives MaterialCategoryWoodCaption; otherwise the folder name is
                // shown.
                CategoryString = "MaterialCategory" + CategoryKey + "Caption";

                if (SystemStringHandler.StringExists(CategoryString))
                {
                    CategoryName = SystemStringHandler.GetString(CategoryString);
                }
                else
                {
                    CategoryName = CategoryKey;
                }

                // The group key is the folder name, while the caption may come from the string
                // table.
                GalleryToolItemGroup CategoryGroup = new GalleryToolItemGroup(CategoryKey, CategoryName);
                MaterialGallery.Groups.Add(CategoryGroup);

                GalleryToolItemGroupFilter CategoryFilter = MaterialGallery.GroupFilters.Add(CategoryName);
                // Each category group joins both the all-materials filter and its own filter.
                AllMaterialsFilter.Groups.Add(CategoryGroup.Key);
                CategoryFilter.Groups.Add(CategoryGroup.Key);

                // Every file is attempted. Whether it becomes an item is decided by the bitmap
                // load below.
                foreach (string MaterialPath in Directory.GetFiles(CategoryPath))
                {
                    // Keys come from a running counter that only advances after an item is added,
                    // so keys stay unique across all categories. The text is empty because the
                    // item shows only its thumbnail, and the name goes in the tooltip.
                    GalleryToolItem MaterialItem = new GalleryToolItem(iter.ToString(), string.Empty);

                    // Each gallery item owns its own Material, which is stored in the item's Tag.
                    Material NewMaterial = new Material();
                    NewMaterial.BlendTextureWithColor = false;

                    // Get Texture Name and save it as MaterialName
                    string MaterialKey = Path.GetFileNameWithoutExtension(MaterialPath);
                    // Reuses CategoryString for the preset caption key. For example, a file
                    // Oak.jpg gives PresetMaterialOakCaption, and without that string the name is
                    // Oak.
                    CategoryString = "PresetMaterial" + MaterialKey + "Caption";

                    if (SystemStringHandler.StringExists(CategoryString))
                    {
                        NewMaterial.MaterialName = SystemStringHandler.GetString(CategoryString);
                    }
                    else
                    {
                        NewMaterial.MaterialName = MaterialKey;
                    }

                    // The texture is created before the bitmap test, so it is also created for
                    // files that the catch below skips.
                    NewMaterial.Texture = Render.Factory.CreateTexture(MaterialPath,false);

                    // A file that cannot be loaded as a bitmap is skipped silently, so non-image
                    // files in a category folder never reach the gallery.
                    try
                    {
                        Bitmap bmp1 = new Bitmap(MaterialPath);
                        // Produces a 64 by 64 thumbnail. The abort callback always returns false,
                        // and the callback data is IntPtr.Zero.
                        Image imageThumbnail = bmp1.GetThumbnailImage(64, 64, new Image.GetThumbnailImageAbort(delegate { return false; }), IntPtr.Zero);

                        MaterialItem.Settings.Appearance.Image = imageThumbnail;
                        MaterialItem.ToolTipText = NewMaterial.MaterialName;
                        MaterialItem.Tag = NewMaterial;

                        // The thumbnail is a separate image, so the source bitmap can be disposed
                        // here, which releases the file.
                        bmp1.Dispose();

                        // The item joins the gallery and its group only after the thumbnail
                        // succeeds, so a failed file never advances iter.
                        MaterialGallery.Items.Add(MaterialItem);
                        CategoryGroup.Items.Add(MaterialItem.Key);
                        iter++;
                    }
                    catch (Exception)
                    {
                    }

                }
            }

            // Set after all items are added, so the drop-down opens at least four thumbnails wide.
            MaterialGallery.MinDropDownColumns = 4;
        }
		#endregion

		#region Event Handlers

		/// <summary>
		/// Wired in InitializeComponent and dispatched on the clicked tool's key. Every action
		/// except ApplyMaterial and RemoveMaterial needs a selected model.
		/// </summary>
		private void UltraToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
            StruWalkerModel model = GetSelectedModel();

            if (model != null)
            {
                switch (e.Tool.Key)
                {
                    case "AddMaterial":
                       
                        // A new default-constructed Material is appended to the end of the
                        // selected model's list.
                        model.Materials.Add(new Material());
                        this.PopulateMaterialCombo();

                        // New materials are appended last, so the last combo item is the one just
                        // added. With an empty combo this sets -1 and the button stays disabled.
                        this.mCurrentMaterialCombo.SelectedIndex = this.mCurrentMaterialCombo.Items.Count - 1;
                        if (mCurrentMaterialCombo.SelectedIndex >= 0)
                        {
                            ((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = true;
                        }
                        break;

                    case "DeleteMaterial":
                        // SelectedItem is null when nothing is chosen, and the type check guards
                        // the cast below.
                        ValueListItem valueItemToDelete = mCurrentMaterialCombo.SelectedItem;

                        if (valueItemToDelete != null && valueItemToDelete.DataValue is Material)
                        {
                            // DeleteMaterial needs a model, which the enclosing null check
                            // guarantees.
                            this.DeleteMaterial((Material)valueItemToDelete.DataValue);
                            this.PopulateMaterialCombo();

                            // After a delete the last remaining material is selected. When none
                            // remain the index is -1 and all material buttons are disabled.
                            mCurrentMaterialCombo.SelectedIndex = this.mCurrentMaterialCombo.Items.Count - 1;
                            if (mCurrentMaterialCombo.SelectedIndex < 0)
                            {
                                ((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = false;
                                ((ButtonTool)mUltraToolbarsManager.Tools["ApplyMaterial"]).SharedProps.Enabled = false;
                                ((ButtonTool)mUltraToolbarsManager.Tools["RemoveMaterial"]).SharedProps.Enabled = false;
                            }
                        }
                        break;

                    case "ApplyMaterial":
                        ValueListItem valueItemToApply = mCurrentMaterialCombo.SelectedItem;
                        if (valueItemToApply != null && valueItemToApply.DataValue is Material)
                        {
                            // Applies to the selected entities of any model and adds the material
                            // to each of their models as needed.
                            this.ApplyMaterial((Material)valueItemToApply.DataValue);
                        }
                        break;

                    case "RemoveMaterial":
                        {
                            // Resetting applies the default material like any other, which lists
                            // it in each affected model.
                            ApplyMaterial(Material.DefaultMaterial);
                        }
                        break;
                }
            }

            // The view is redrawn and the model marked changed after every tool click, even when
            // no model is selected.
            this.StruWalkerControl.View3DControl.Invalidate();
            // Redraws the grid so it shows any value the action changed.
            mMaterialsPropertyGrid.Refresh();

			// Marks the document as modified for every tool key, including keys that match no
			// case.
			this.StruWalkerControl.ChangesMade = true;
		}

		/// <summary>
		/// Reacts to edits in the grid. Texture and string changes can alter the combo captions, so
		/// only those types rebuild the combo.
		/// </summary>
		private void MaterialsPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
            // Compares the property's declared type, so any Texture-typed property of the material
            // triggers the rename.
            if (e.ChangedItem.PropertyDescriptor.PropertyType == typeof(Texture))
            {
                ValueListItem valueItem = mCurrentMaterialCombo.SelectedItem;
                // The grid shows only the material selected in the combo, so the selected item is
                // expected to hold it.
                Material selectedMaterial = valueItem.DataValue as Material;

                // Picking a texture renames the material after the texture file, minus its
                // extension, and the combo is rebuilt to show the new name.
                selectedMaterial.MaterialName = Path.GetFileNameWithoutExtension(((Texture)e.ChangedItem.Value).Filename);

                // The index is read before repopulating because PopulateMaterialCombo clears the
                // items and drops the selection; it is restored afterwards.
                int materialIndex = this.mCurrentMaterialCombo.SelectedIndex;

                this.PopulateMaterialCombo();
                // Restores the saved position. For example, editing the third material saves 2 and
                // selects index 2 again after the rebuild.
                this.mCurrentMaterialCombo.SelectedIndex = materialIndex;
            }
            else if (e.ChangedItem.PropertyDescriptor.PropertyType == typeof(string))
            {
                // A string property may be the material name, so the combo captions are rebuilt
                // and the selection restored.
                int materialIndex = this.mCurrentMaterialCombo.SelectedIndex;

                this.PopulateMaterialCombo();
                this.mCurrentMaterialCombo.SelectedIndex = materialIndex;
            }

            // The 3D view is redrawn for every property change, because material edits affect
            // rendering.
            this.StruWalkerControl.View3DControl.Invalidate();
            mMaterialsPropertyGrid.Refresh();

            this.StruWalkerControl.ChangesMade = true;
		}

        /// <summary>
        /// Runs whenever the combo selection moves. It refreshes the grid and preview from the new
        /// index before updating the buttons.
        /// </summary>
        private void CurrentMaterialCombo_SelectionChanged(object sender, EventArgs e)
        {
            this.UpdatePropertyGrid();
            this.UpdatePictureBox();

            // The buttons are only enabled here, and clearing the selection does not disable them.
            if (mCurrentMaterialCombo.SelectedIndex > -1)
            {
                ((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = true;
                ((ButtonTool)mUltraToolbarsManager.Tools["ApplyMaterial"]).SharedProps.Enabled = true;
                ((ButtonTool)mUltraToolbarsManager.Tools["RemoveMaterial"]).SharedProps.Enabled = true;
            }
        }

        /// <summary>
        /// Adds the clicked preset to the selected model and selects it. Without a model the click
        /// does nothing.
        /// </summary>
        private void MaterialGallery_GalleryToolItemClick(object sender, GalleryToolItemEventArgs e)
        {
            StruWalkerModel model = GetSelectedModel();

            if (model != null)
            {
                // The gallery item's own Material instance is added, so it is shared between the
                // gallery and the model.
                Material PreMat = e.Item.Tag as Material;
                // Edits made to this material in the grid also change the object that this gallery
                // item adds on later clicks.
                model.Materials.Add(PreMat);
                
                this.PopulateMaterialCombo();

                // The preset was appended last, so the last combo item is the one just added.
                this.mCurrentMaterialCombo.SelectedIndex = this.mCurrentMaterialCombo.Items.Count - 1;
                if (mCurrentMaterialCombo.SelectedIndex >= 0)
                {
                    ((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = true;
                } 
            }
        }

        /// <summary>
        /// A new model selects its first material and enables the material buttons.
        /// </summary>
        private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            // Rebuilds the combo from the newly selected model. With no model, or a model with no
            // materials, the combo stays empty and the buttons keep their current state.
            this.PopulateMaterialCombo();

            if (mCurrentMaterialCombo.Items.Count > 0)
            {
                // Selects the first material of the new model, so the grid and preview show it.
                mCurrentMaterialCombo.SelectedIndex = 0;

                ((ButtonTool)mUltraToolbarsManager.Tools["DeleteMaterial"]).SharedProps.Enabled = true;
                ((ButtonTool)mUltraToolbarsManager.Tools["ApplyMaterial"]).SharedProps.Enabled = true;
                ((ButtonTool)mUltraToolbarsManager.Tools["RemoveMaterial"]).SharedProps.Enabled = true;
            }
        }

        /// <summary>
        /// Without a model there are no materials to list, so the drop-down is not opened.
        /// </summary>
        private void CurrentMaterialCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Checked on every drop-down attempt, so the combo cannot open while no model is
            // selected.
            StruWalkerModel model = GetSelectedModel();

            if (model == null)
            {
                e.Cancel = true;
            }
        }

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The components container owns the toolbars manager and property grid created with it, so
		/// disposing the container releases both.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// Always called, so the base control also disposes its child controls when disposing
			// is false.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialsToolControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar mMaterialToolsToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mMaterialToolsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool AddMaterialButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddMaterial");
            Infragistics.Win.UltraWinToolbars.ButtonTool RemoveMaterialButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteMaterial");
            Infragistics.Win.UltraWinToolbars.ButtonTool ApplyMaterialButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyMaterial");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveMaterial");
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("PresetMaterials");
            Infragistics.Win.UltraWinToolbars.ButtonTool AddMaterialButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddMaterial");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool RemoveMaterialButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteMaterial");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ApplyMaterialButton2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyMaterial");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("PresetMaterials");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveMaterial");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.BaseControlFillPanel = new System.Windows.Forms.Panel();
            this.mMaterialPreview = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.mCurrentMaterialLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mCurrentMaterialCombo = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mMaterialsPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mUltraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.BaseControlFillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentMaterialCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // BaseControlFillPanel
            // 
            this.BaseControlFillPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.BaseControlFillPanel, "BaseControlFillPanel");
            this.BaseControlFillPanel.Controls.Add(this.mMaterialPreview);
            this.BaseControlFillPanel.Controls.Add(this.mCurrentMaterialLabel);
            this.BaseControlFillPanel.Controls.Add(this.mCurrentMaterialCombo);
            this.BaseControlFillPanel.Controls.Add(this.mMaterialsPropertyGrid);
            this.BaseControlFillPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BaseControlFillPanel.Name = "BaseControlFillPanel";
            // 
            // mMaterialPreview
            // 
            resources.ApplyResources(this.mMaterialPreview, "mMaterialPreview");
            this.mMaterialPreview.BackColor = System.Drawing.Color.Transparent;
            this.mMaterialPreview.BorderShadowColor = System.Drawing.Color.Empty;
            this.mMaterialPreview.Name = "mMaterialPreview";
            this.mMaterialPreview.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCurrentMaterialLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mCurrentMaterialLabel.Appearance = appearance1;
            resources.ApplyResources(this.mCurrentMaterialLabel, "mCurrentMaterialLabel");
            this.mCurrentMaterialLabel.Name = "mCurrentMaterialLabel";
            // 
            // mCurrentMaterialCombo
            // 
            resources.ApplyResources(this.mCurrentMaterialCombo, "mCurrentMaterialCombo");
            this.mCurrentMaterialCombo.BindingColumnName = null;
            this.mCurrentMaterialCombo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mCurrentMaterialCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mCurrentMaterialCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mCurrentMaterialCombo.Name = "mCurrentMaterialCombo";
            // 
            // mMaterialsPropertyGrid
            // 
            resources.ApplyResources(this.mMaterialsPropertyGrid, "mMaterialsPropertyGrid");
            this.mMaterialsPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.mMaterialsPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
            this.mMaterialsPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.mMaterialsPropertyGrid.Name = "mMaterialsPropertyGrid";
            this.mMaterialsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.mMaterialsPropertyGrid.ToolbarVisible = false;
            // 
            // _BaseControl_Toolbars_Dock_Area_Left
            // 
            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Left, "_BaseControl_Toolbars_Dock_Area_Left");
            this._BaseControl_Toolbars_Dock_Area_Left.Name = "_BaseControl_Toolbars_Dock_Area_Left";
            this._BaseControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // mUltraToolbarsManager
            // 
            this.mUltraToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            this.mUltraToolbarsManager.DesignerFlags = 1;
            this.mUltraToolbarsManager.DockWithinContainer = this;
            this.mUltraToolbarsManager.ImageSizeLarge = new System.Drawing.Size(24, 24);
            this.mUltraToolbarsManager.LockToolbars = true;
            this.mUltraToolbarsManager.ShowFullMenusDelay = 500;
            this.mUltraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            mMaterialToolsToolbar.DockedColumn = 0;
            mMaterialToolsToolbar.DockedRow = 0;
            resources.ApplyResources(AddMaterialButton.SharedProps, "AddButton.SharedProps");
            AddMaterialButton.ForceApplyResources = "SharedProps";
            resources.ApplyResources(RemoveMaterialButton.SharedProps, "RemoveButton.SharedProps");
            RemoveMaterialButton.ForceApplyResources = "SharedProps";
            resources.ApplyResources(ApplyMaterialButton.SharedProps, "ApplyButton.SharedProps");
            ApplyMaterialButton.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool1.SharedProps, "buttonTool1.SharedProps");
            buttonTool1.ForceApplyResources = "SharedProps";
            resources.ApplyResources(popupGalleryTool1.SharedProps, "popupGalleryTool1.SharedProps");
            popupGalleryTool1.ForceApplyResources = "SharedProps";
            mMaterialToolsToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AddMaterialButton,
            RemoveMaterialButton,
            ApplyMaterialButton,
            buttonTool1,
            popupGalleryTool1});
            mMaterialToolsToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            mMaterialToolsToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.True;
            mMaterialToolsToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            mMaterialToolsToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            mMaterialToolsToolbar.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            mMaterialToolsToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            mMaterialToolsToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            mMaterialToolsToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            mMaterialToolsToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.NotPresent;
            mMaterialToolsToolbar.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(mMaterialToolsToolbar, "ultraToolbar1");
            this.mUltraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            mMaterialToolsToolbar});
            appearance13.Image = resources.GetObject("appearance13.Image");
            resources.ApplyResources(appearance13.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance13, "appearance13");
            appearance13.ForceApplyResources = "FontData|";
            AddMaterialButton2.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance12.Image = resources.GetObject("appearance12.Image");
            resources.ApplyResources(appearance12.FontData, "appearance12.FontData");
            resources.ApplyResources(appearance12, "appearance12");
            appearance12.ForceApplyResources = "FontData|";
            AddMaterialButton2.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(AddMaterialButton2.SharedPropsInternal, "AddMaterialButton.SharedPropsInternal");
            resources.ApplyResources(AddMaterialButton2.SharedProps, "AddMaterialButton.SharedProps");
            AddMaterialButton2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance14.Image = resources.GetObject("appearance14.Image");
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance14, "appearance14");
            appearance14.ForceApplyResources = "FontData|";
            RemoveMaterialButton2.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            appearance15.Image = resources.GetObject("appearance15.Image");
            resources.ApplyResources(appearance15.FontData, "appearance15.FontData");
            resources.ApplyResources(appearance15, "appearance15");
            appearance15.ForceApplyResources = "FontData|";
            RemoveMaterialButton2.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            resources.ApplyResources(RemoveMaterialButton2.SharedPropsInternal, "RemoveMaterialButton.SharedPropsInternal");
            resources.ApplyResources(RemoveMaterialButton2.SharedProps, "RemoveMaterialButton.SharedProps");
            RemoveMaterialButton2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance17.Image = resources.GetObject("appearance17.Image");
            resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
            resources.ApplyResources(appearance17, "appearance17");
            appearance17.ForceApplyResources = "FontData|";
            ApplyMaterialButton2.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance16.Image = resources.GetObject("appearance16.Image");
            resources.ApplyResources(appearance16.FontData, "appearance16.FontData");
            resources.ApplyResources(appearance16, "appearance16");
            appearance16.ForceApplyResources = "FontData|";
            ApplyMaterialButton2.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(ApplyMaterialButton2.SharedPropsInternal, "ApplyMaterialButton.SharedPropsInternal");
            resources.ApplyResources(ApplyMaterialButton2.SharedProps, "ApplyMaterialButton.SharedProps");
            ApplyMaterialButton2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            popupGalleryTool2.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
            popupGalleryTool2.GroupSettings.ShowHeader = Infragistics.Win.DefaultableBoolean.True;
            popupGalleryTool2.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance18.Image = resources.GetObject("appearance18.Image");
            resources.ApplyResources(appearance18.FontData, "appearance18.FontData");
            resources.ApplyResources(appearance18, "appearance18");
            appearance18.ForceApplyResources = "FontData|";
            popupGalleryTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = resources.GetObject("appearance19.Image");
            resources.ApplyResources(appearance19.FontData, "appearance19.FontData");
            resources.ApplyResources(appearance19, "appearance19");
            appearance19.ForceApplyResources = "FontData|";
            popupGalleryTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            resources.ApplyResources(popupGalleryTool2.SharedPropsInternal, "popupGalleryTool2.SharedPropsInternal");
            popupGalleryTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            resources.ApplyResources(popupGalleryTool2.SharedProps, "popupGalleryTool2.SharedProps");
            popupGalleryTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance21.Image = resources.GetObject("appearance21.Image");
            resources.ApplyResources(appearance21.FontData, "appearance21.FontData");
            resources.ApplyResources(appearance21, "appearance21");
            appearance21.ForceApplyResources = "FontData|";
            buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance20.Image = resources.GetObject("appearance20.Image");
            resources.ApplyResources(appearance20.FontData, "appearance20.FontData");
            resources.ApplyResources(appearance20, "appearance20");
            appearance20.ForceApplyResources = "FontData|";
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            this.mUltraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AddMaterialButton2,
            RemoveMaterialButton2,
            ApplyMaterialButton2,
            popupGalleryTool2,
            buttonTool2});
            this.mUltraToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.mUltraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
            // 
            // _BaseControl_Toolbars_Dock_Area_Right
            // 
            this._BaseControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Right, "_BaseControl_Toolbars_Dock_Area_Right");
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Top
            // 
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Top, "_BaseControl_Toolbars_Dock_Area_Top");
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Bottom, "_BaseControl_Toolbars_Dock_Area_Bottom");
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // MaterialsToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.BaseControlFillPanel);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Name = "MaterialsToolControl";
            this.BaseControlFillPanel.ResumeLayout(false);
            this.BaseControlFillPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentMaterialCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
