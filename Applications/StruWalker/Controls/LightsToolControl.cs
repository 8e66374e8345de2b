/*
 * Keeps a side panel's light combo, light-type combo and property grid in step with a LightTool's
 * current light and with the document's list of lights. Choosing a light in the first combo syncs
 * the type combo, the grid and LightTool.CurrentLight. Choosing a type builds a fresh factory
 * light, copies the old light's colours and placement into it, and writes it back into the
 * document list at the same index. Toolbar clicks add, remove, isolate or re-enable lights, and
 * host events for model and unit changes rebuild the list or reapply units. The handlers read the
 * document through the host control and the current light through LightTool, so both must be
 * available before the combos are used.
 */
namespace TALLENEX.Applications.StruWalker.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using TALLENEX.Shared.StruCad;
    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Graphics3D;
    using TALLENEX.Shared.Graphics3D.Render;
    using ACUltraCombo = TALLENEX.Shared.Controls.ACUltraComboEditor;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win;

    /// <summary>
    /// Side panel listing the document's lights, with add, remove, type change, property editing
    /// and single/all-lights toggling.
    /// </summary>
    public class LightsToolControl : BaseToolControl
    {
        #region Fields

        /// <summary>
        /// Its CurrentLight is the light the grid edits and the one SingleLightButton keeps
        /// enabled, and its LightMoved event drives the grid and view refreshes.
        /// </summary>
        LightTool mLightTool;

        /// <summary>
        /// These fields persist between type changes. A point light has no direction, so turning it
        /// into a spot uses the last stored direction, or the Z axis if none was stored yet.
        /// </summary>
        Vector3 mPreserveDirection = Vector3.ZAxis;
        /// <summary>
        /// Holds the last captured position. A directional light never writes it, so the first
        /// conversion from a directional light places the new point or spot light at the origin.
        /// </summary>
        Vector3 mPreservePosition  = Vector3.Zero;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// The handlers are wired before the type items are added. If a type SelectionChanged fires
        /// at this point, its handler returns at once, because the light combo has no selected item
        /// yet.
        /// </summary>
        public LightsToolControl()
        {
            this.InitializeComponent();
            this.mCurrentLightCombo.SelectionChanged += new EventHandler(CurrentLightCombo_SelectionChanged);
            this.mCurrentLightTypeCombo.SelectionChanged += new EventHandler(CurrentLightTypeCombo_SelectionChanged);
            this.mLightPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(LightPropertyGrid_PropertyValueChanged);
            this.mUltraToolbarsManager.ToolClick += new ToolClickEventHandler(UltraToolbarsManager_ToolClick);

            // Each item's data value is the enum member and its display text is the caption.
            // CurrentLightTypeCombo_SelectionChanged casts DataValue back to Light.LightType.
            mCurrentLightTypeCombo.Items.Clear();
            mCurrentLightTypeCombo.Items.Add(Light.LightType.Directional, StruCadSystemStrings.DirectionalCaption);
            mCurrentLightTypeCombo.Items.Add(Light.LightType.Point, StruCadSystemStrings.PointCaption);
            mCurrentLightTypeCombo.Items.Add(Light.LightType.Spot, StruCadSystemStrings.SpotCaption);
        }
        #endregion

        #region Properties

        public LightTool LightTool
        {
            get
            {
                return this.mLightTool;
            }
            set
            {
                // The field is assigned before populating, because the selection handler does
                // nothing while mLightTool is null.
                mLightTool = value;
                if (mLightTool != null)
                {
                    // Once hooked, moving a light through the tool refreshes the grid and the view
                    // and marks the document changed.
                    mLightTool.LightMoved += new EventHandler(LightTool_LightMoved);

                    // Populating reads the host control's document. It selects the first light,
                    // which through the selection handler becomes the tool's current light.
                    this.PopulateLightSettings();
                }
            }
        }
        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Host events are hooked only at run time, not in the designer.
            if (!this.DesignMode)
            {
                this.StruWalkerControl.ModelChanged += new EventHandler(StruWalkerControl_ModelChanged);
                // The lambda ignores its sender and arguments and reapplies units to every light.
                this.StruWalkerControl.UnitsChanged += (x, y) =>
                {
                    this.UpdateUnits();
                };
            }
        }

        /// <summary>
        /// Rebuilds the light combo from the document, captioning each light by its list position
        /// starting at 0. If any light exists, the first one is selected.
        /// </summary>
        private void PopulateLightSettings()
        {
            // Clearing the items also drops the previous selection, so the selection handler runs
            // again when an index is set below.
            mCurrentLightCombo.Items.Clear();
            int index = 0;
            foreach (Light light in this.StruWalkerControl.StruWalkerDocument.Lights)
            {
                // Each item carries the Light object itself as its data value, and items are added
                // in list order, so a combo index equals the document list index. For example, the
                // third light is captioned with index 2.
                mCurrentLightCombo.Items.Add(light, StruCadSystemStrings.LightCaption + " " + index.ToString());
                index++;
            }
            if (mCurrentLightCombo.Items.Count > 0)
            {
                // Setting the index fires CurrentLightCombo_SelectionChanged, which makes this
                // light current and syncs the type combo.
                mCurrentLightCombo.SelectedIndex = 0;
            }
            // The grid is set from the tool's current light in both cases, after any selection
            // change above has updated it.
            this.mLightPropertyGrid.SelectedObject = this.mLightTool.CurrentLight;
        }

        /// <summary>
        /// Copies the view's units and precision onto every light, skipping null entries, then
        /// redraws the grid.
        /// </summary>
        private void UpdateUnits()
        {
            // Both references are checked, since a units change can arrive before the light tool
            // is assigned.
            if (this.mLightTool != null && this.StruWalkerControl != null)
            {
                foreach (Light light in this.StruWalkerControl.StruWalkerDocument.Lights)
                {
                    if (light != null)
                    {
                        light.Units = this.StruWalkerControl.Units;
                        light.UnitsOfMass = this.StruWalkerControl.UnitsOfMass;
                        light.ImperialPrecision = this.StruWalkerControl.ImperialPrecision;
                    }
                }
                this.mLightPropertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Makes the selected light current and shows it in the grid. With no selection, the
        /// current light and the grid are cleared.
        /// </summary>
        void CurrentLightCombo_SelectionChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.mCurrentLightCombo.SelectedIndex;
            if (this.mLightTool != null)
            {
                if (selectedIndex != -1)
                {
                    // Detach the type handler while syncing the type combo to the selected light.
                    // Otherwise setting the index would fire a type change, which replaces the
                    // light with a new factory light.
                    this.mCurrentLightTypeCombo.SelectionChanged -= new EventHandler(CurrentLightTypeCombo_SelectionChanged);
                    // The light type's numeric value is used as the combo index. Keep the item
                    // order in the constructor (Directional, Point, Spot) matching the enum's
                    // values.
                    this.mCurrentLightTypeCombo.SelectedIndex = (int)this.StruWalkerControl.StruWalkerDocument.Lights[selectedIndex].Type;
                    this.mCurrentLightTypeCombo.SelectionChanged += new EventHandler(CurrentLightTypeCombo_SelectionChanged);

                    this.mLightPropertyGrid.SelectedObject = this.StruWalkerControl.StruWalkerDocument.Lights[selectedIndex];

                    this.mLightTool.CurrentLight = this.StruWalkerControl.StruWalkerDocument.Lights[selectedIndex];
                    // Units are reapplied so the grid shows the selected light in the view's
                    // units.
                    UpdateUnits();
                }
                else
                {
                    this.mLightTool.CurrentLight = null;
                    this.mLightPropertyGrid.SelectedObject = null;
                }
                // The repaint is queued in both branches, so the view draws the new current light,
                // or none.
                this.StruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void LightPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Any grid edit redraws the view and marks the document changed.
            this.StruWalkerControl.View3DControl.Invalidate();
            this.StruWalkerControl.ChangesMade = true;
        }

        private void LightTool_LightMoved(object sender, EventArgs e)
        {
            this.mLightPropertyGrid.Refresh();
            // Refresh repaints at once instead of queuing like Invalidate, so the view follows the
            // light while it moves.
            this.StruWalkerControl.View3DControl.Refresh();
            // A move through the tool counts as an edit to the document.
            this.StruWalkerControl.ChangesMade = true;

        }

        /// <summary>
        /// Replaces the selected light with a new light of the chosen type, carrying over colours
        /// and placement.
        /// </summary>
        private void CurrentLightTypeCombo_SelectionChanged(object sender, EventArgs e)
        {
            // This path assumes CurrentLight is set whenever a light is selected in the combo.
            if (this.mCurrentLightCombo.SelectedItem != null)
            {
                // The index is taken before the light is replaced, because the replacement goes
                // into the document at this same position.
                int selectedIndex = this.mCurrentLightCombo.SelectedIndex;
                // Colours and placement are captured before the light is replaced, so a type
                // change keeps them.
                Color preserveDiffuseColour = this.mLightTool.CurrentLight.DiffuseColor;
                Color preserveSpecularColour = this.mLightTool.CurrentLight.SpecularColor;

                // Values are read from the old light through its Type, and each case casts to the
                // matching subclass. A point light leaves the stored direction alone, so it still
                // carries the last spot or directional direction.
                switch (this.LightTool.CurrentLight.Type)
                {
                    case Light.LightType.Point:
                        PointLight p = this.LightTool.CurrentLight as PointLight;
                        mPreservePosition = p.Position;
                        break;
                    case Light.LightType.Spot:
                        SpotLight s = this.LightTool.CurrentLight as SpotLight;
                        mPreservePosition = s.Position;
                        mPreserveDirection = s.Direction;
                        break;
                    case Light.LightType.Directional:
                        DirectionalLight d = this.LightTool.CurrentLight as DirectionalLight;
                        // A directional light's direction is stored negated and negated back on
                        // restore. For example, Direction (0,0,-1) is stored as (0,0,1), given to
                        // a spot as (0,0,1), and returns as (0,0,-1) if converted back.
                        mPreserveDirection = d.Direction * -1;
                        break;
                }
                // With no type chosen, only the repaint below happens, and the captured values
                // stay in the fields for the next change.
                if (this.mCurrentLightTypeCombo.SelectedItem != null)
                {
                    // DataValue holds the enum member added in the constructor.
                    Light.LightType lightType = (Light.LightType)this.mCurrentLightTypeCombo.SelectedItem.DataValue;
                    switch (lightType)
                    {
                        case Light.LightType.Directional:
                            mLightTool.CurrentLight = Factory.CreateDirectionalLight();
                            break;
                        case Light.LightType.Point:
                            mLightTool.CurrentLight = Factory.CreatePointLight();
                            break;
                        case Light.LightType.Spot:
                            mLightTool.CurrentLight = Factory.CreateSpotLight();
                            break;
                    }
                    this.mLightPropertyGrid.SelectedObject = this.mLightTool.CurrentLight;
                    // Writing at the stored index replaces the old object in the document list, so
                    // the document and the tool hold the same new light.
                    this.StruWalkerControl.StruWalkerDocument.Lights[selectedIndex] = this.mLightTool.CurrentLight;
                    this.StruWalkerControl.ChangesMade = true;

                    // Colours go onto the new light after it is in the document and the grid. The
                    // grid is redrawn by UpdateUnits below.
                    this.mLightTool.CurrentLight.DiffuseColor = preserveDiffuseColour;
                    this.mLightTool.CurrentLight.SpecularColor = preserveSpecularColour;

                    // Example: a spot at (1,2,3) turned into a point light keeps position (1,2,3).
                    // Turning that point light back into a spot restores both that position and
                    // the direction still held from the original spot.
                    switch (this.LightTool.CurrentLight.Type)
                    {
                        case Light.LightType.Point:
                            PointLight p = this.LightTool.CurrentLight as PointLight;
                            p.Position = mPreservePosition;
                            break;
                        case Light.LightType.Spot:
                            SpotLight s = this.LightTool.CurrentLight as SpotLight;
                            s.Position = mPreservePosition;
                            s.Direction = mPreserveDirection;
                            break;
                        case Light.LightType.Directional:
                            DirectionalLight d = this.LightTool.CurrentLight as DirectionalLight;
                            d.Direction = mPreserveDirection * -1;
                            break;
                    }
                    // This runs after colours and placement are restored, so the stored settings
                    // are the preserved values rather than the factory defaults.
                    mLightTool.StoreLightOriginalSettings();
                    // The new light gets the view's current units so the grid shows them
                    // consistently.
                    this.UpdateUnits();
                }
                // The repaint runs whether or not a type was chosen.
                this.StruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The keys match the ButtonTool keys created in InitializeComponent. Any other key
            // reaches only the ChangesMade line below.
            switch (e.Tool.Key)
            {
                case "AddLightButton":
                    // At most eight lights; further Add clicks are ignored.
                    if (this.StruWalkerControl.StruWalkerDocument.Lights.Count < 8)
                    {
                        this.StruWalkerControl.StruWalkerDocument.Lights.Add(Factory.CreateDirectionalLight());
                        // The tool's current light is set directly here, and the combo selection
                        // below sets it again to the same light.
                        this.mLightTool.CurrentLight = this.StruWalkerControl.StruWalkerDocument.Lights.Last();
                        // The caption uses Count - 1, the new light's list index, matching the
                        // numbering in PopulateLightSettings. For example, with 3 lights before
                        // the add, the new one is captioned with index 3.
                        ValueListItem item = new ValueListItem(
                                this.StruWalkerControl.StruWalkerDocument.Lights.Last(),
                                StruCadSystemStrings.LightCaption + " " + (this.StruWalkerControl.StruWalkerDocument.Lights.Count - 1));
                        this.mCurrentLightCombo.Items.Add(item);
                        // Selecting the item runs CurrentLight_SelectionChanged, which syncs the
                        // type combo and the grid.
                        this.mCurrentLightCombo.SelectedItem = item;
                    }
                    break;
                case "RemoveLightButton":
                    if (this.StruWalkerControl.StruWalkerDocument.Lights.Count > 0)
                    {
                        // The combo index is used as the document index, which relies on the two
                        // lists having the same order.
                        int selectedIndex = this.mCurrentLightCombo.SelectedIndex;
                        if (selectedIndex > -1)
                        {
                            this.StruWalkerControl.StruWalkerDocument.Lights.RemoveAt(selectedIndex);
                            // Repopulating renumbers the captions so they stay equal to list
                            // positions after the removal.
                            this.PopulateLightSettings();
                            // PopulateLightSettings already selected index 0, and this moves the
                            // selection on to the last item. For example, removing one of four
                            // lights leaves three and selects the one captioned 2.
                            if (this.mCurrentLightCombo.Items.Count > 0)
                            {
                                // After a removal, the last remaining light becomes selected.
                                this.mCurrentLightCombo.SelectedIndex = this.mCurrentLightCombo.Items.Count - 1;
                            }
                            else
                            {
                                // No light remains to show, so the grid is cleared.
                                this.mLightPropertyGrid.SelectedObject = null;
                            }
                        }
                    }
                    break;
                case "SingleLightButton":
                    // Each light is compared by reference against the tool's current light.
                    foreach (Light light in this.StruWalkerControl.StruWalkerDocument.Lights)
                    {
                        light.Enabled = false;
                        // Only the current light stays enabled. If there is no current light, all
                        // lights end up disabled.
                        if (light == this.mLightTool.CurrentLight)
                        {
                            light.Enabled = true;
                        }
                    }
                    this.StruWalkerControl.View3DControl.Invalidate();
                    break;
                case "AllLightsButton":
                    // Re-enables every light in the document, which undoes SingleLightButton.
                    foreach (Light light in this.StruWalkerControl.StruWalkerDocument.Lights)
                    {
                        light.Enabled = true;
                    }
                    this.StruWalkerControl.View3DControl.Invalidate();
                    break;
            }
            // Any toolbar click marks the document changed, including clicks that change nothing.
            this.StruWalkerControl.ChangesMade = true;
        }

        /// <summary>
        /// Does nothing until a light tool is assigned. After that, each model change rebuilds the
        /// list and selects the first light.
        /// </summary>
        void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            if (this.mLightTool != null)
            {
                this.PopulateLightSettings();
                // The light tool is given the new model's bounds after the list is rebuilt.
                this.mLightTool.ModelBoundingBox = this.StruWalkerControl.StruWalkerDocument.BoundingBox;
            }
        }

        /// <summary>
        /// Wired to ValueChanged in InitializeComponent, separately from the SelectionChanged
        /// handler wired in the constructor. It rebinds the grid to the tool's current light, or to
        /// null when no tool is set, then expands every grid item.
        /// </summary>
        private void mCurrentLightTypeCombo_ValueChanged(object sender, EventArgs e)
        {
            this.mLightPropertyGrid.SelectedObject = this.mLightTool != null ? this.mLightTool.CurrentLight : null;
            this.mLightPropertyGrid.ExpandAllGridItems();

        }

        #endregion

        #region Visual Designer

        /// <summary>
        /// Owns the property grid and the toolbars manager, which are created with it, and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TALLENEX.Shared.Controls.ACUltraLabel mCurrentLightLabel;
        /// <summary>
        /// Lists the document's lights, each item carrying its Light object as the data value.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraComboEditor mCurrentLightCombo;
        /// <summary>
        /// Shows and edits the current light. Edits raise PropertyValueChanged, which repaints the
        /// view and marks the document changed.
        /// </summary>
        private TALLENEX.Shared.Controls.ACPropertyGrid mLightPropertyGrid;
        /// <summary>
        /// Holds the three light types in enum order. Its selection is set in code while the
        /// handler is detached, and user changes rebuild the current light.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraComboEditor mCurrentLightTypeCombo;
        private TALLENEX.Shared.Controls.ACUltraLabel mCurrentLightTypeLabel;
        /// <summary>
        /// Raises ToolClick for the four light buttons, keyed by the strings handled in
        /// UltraToolbarsManager_ToolClick.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mUltraToolbarsManager;
        private System.Windows.Forms.Panel BaseControlFillPanel;
        /// <summary>
        /// The four dock areas give the toolbars manager edges of this control to dock into. The
        /// toolbar allows docking only at the top or bottom.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseControl_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// Disposing the container also disposes the grid and the toolbars manager it owns, before
        /// the base control disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, the toolbar and its buttons, and applies localized layout and
        /// images from resources. The four toolbar buttons are placed on the toolbar and also
        /// registered with the manager under the same keys, with large and small images attached
        /// there. The combos, the toolbars manager and the layout are held in an initializing or
        /// suspended state until all settings are applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LightsToolControl));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mLightToolsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddLightButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveLightButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SingleLightButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AllLightsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddLightButton");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveLightButton");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SingleLightButton");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AllLightsButton");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.mCurrentLightLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mCurrentLightCombo = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mLightPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
            this.mCurrentLightTypeCombo = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mCurrentLightTypeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mUltraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.BaseControlFillPanel = new System.Windows.Forms.Panel();
            this._BaseControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentLightCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentLightTypeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).BeginInit();
            this.BaseControlFillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mCurrentLightLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.mCurrentLightLabel.Appearance = appearance1;
            resources.ApplyResources(this.mCurrentLightLabel, "mCurrentLightLabel");
            this.mCurrentLightLabel.Name = "mCurrentLightLabel";
            // 
            // mCurrentLightCombo
            // 
            resources.ApplyResources(this.mCurrentLightCombo, "mCurrentLightCombo");
            this.mCurrentLightCombo.BindingColumnName = null;
            this.mCurrentLightCombo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mCurrentLightCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mCurrentLightCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mCurrentLightCombo.Name = "mCurrentLightCombo";
            // 
            // mLightPropertyGrid
            // 
            resources.ApplyResources(this.mLightPropertyGrid, "mLightPropertyGrid");
            this.mLightPropertyGrid.BackColor = System.Drawing.Color.FromArgb(190, 219, 255);
            this.mLightPropertyGrid.CommandsDisabledLinkColor = System.Drawing.Color.FromArgb(143, 167, 190);
            this.mLightPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
            this.mLightPropertyGrid.LineColor = System.Drawing.Color.FromArgb(221, 231, 238);
            this.mLightPropertyGrid.Name = "mLightPropertyGrid";
            this.mLightPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.mLightPropertyGrid.ToolbarVisible = false;
            // 
            // mCurrentLightTypeCombo
            // 
            resources.ApplyResources(this.mCurrentLightTypeCombo, "mCurrentLightTypeCombo");
            this.mCurrentLightTypeCombo.BindingColumnName = null;
            this.mCurrentLightTypeCombo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mCurrentLightTypeCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mCurrentLightTypeCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.mCurrentLightTypeCombo.Name = "mCurrentLightTypeCombo";
            this.mCurrentLightTypeCombo.ValueChanged += new System.EventHandler(this.mCurrentLightTypeCombo_ValueChanged);
            // 
            // mCurrentLightTypeLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.mCurrentLightTypeLabel.Appearance = appearance2;
            resources.ApplyResources(this.mCurrentLightTypeLabel, "mCurrentLightTypeLabel");
            this.mCurrentLightTypeLabel.Name = "mCurrentLightTypeLabel";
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
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingSize = new System.Drawing.Size(107, 24);
            resources.ApplyResources(buttonTool5.SharedProps, "buttonTool5.SharedProps");
            buttonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool6.SharedProps, "buttonTool6.SharedProps");
            buttonTool6.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool7.SharedProps, "buttonTool7.SharedProps");
            buttonTool7.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps";
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            this.mUltraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance3.Image = resources.GetObject("appearance3.Image");
            buttonTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = resources.GetObject("appearance4.Image");
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(buttonTool1.SharedPropsInternal, "buttonTool1.SharedPropsInternal");
            resources.ApplyResources(buttonTool1.SharedProps, "buttonTool1.SharedProps");
            buttonTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(buttonTool2.SharedPropsInternal, "buttonTool2.SharedPropsInternal");
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = resources.GetObject("appearance8.Image");
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(buttonTool3.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
            resources.ApplyResources(buttonTool3.SharedProps, "buttonTool3.SharedProps");
            buttonTool3.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance9.Image = resources.GetObject("appearance9.Image");
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            resources.ApplyResources(buttonTool4.SharedProps, "buttonTool4.SharedProps");
            buttonTool4.ForceApplyResources = "SharedProps|SharedPropsInternal";
            this.mUltraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
            this.mUltraToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // BaseControlFillPanel
            // 
            this.BaseControlFillPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.BaseControlFillPanel, "BaseControlFillPanel");
            this.BaseControlFillPanel.Controls.Add(this.mCurrentLightTypeLabel);
            this.BaseControlFillPanel.Controls.Add(this.mCurrentLightTypeCombo);
            this.BaseControlFillPanel.Controls.Add(this.mLightPropertyGrid);
            this.BaseControlFillPanel.Controls.Add(this.mCurrentLightCombo);
            this.BaseControlFillPanel.Controls.Add(this.mCurrentLightLabel);
            this.BaseControlFillPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BaseControlFillPanel.Name = "BaseControlFillPanel";
            // 
            // _BaseControl_Toolbars_Dock_Area_Left
            // 
            this._BaseControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._BaseControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Left, "_BaseControl_Toolbars_Dock_Area_Left");
            this._BaseControl_Toolbars_Dock_Area_Left.Name = "_BaseControl_Toolbars_Dock_Area_Left";
            this._BaseControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Right
            // 
            this._BaseControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._BaseControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Right, "_BaseControl_Toolbars_Dock_Area_Right");
            this._BaseControl_Toolbars_Dock_Area_Right.Name = "_BaseControl_Toolbars_Dock_Area_Right";
            this._BaseControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Top
            // 
            this._BaseControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._BaseControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Top, "_BaseControl_Toolbars_Dock_Area_Top");
            this._BaseControl_Toolbars_Dock_Area_Top.Name = "_BaseControl_Toolbars_Dock_Area_Top";
            this._BaseControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // _BaseControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._BaseControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseControl_Toolbars_Dock_Area_Bottom, "_BaseControl_Toolbars_Dock_Area_Bottom");
            this._BaseControl_Toolbars_Dock_Area_Bottom.Name = "_BaseControl_Toolbars_Dock_Area_Bottom";
            this._BaseControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mUltraToolbarsManager;
            // 
            // LightsToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseControlFillPanel);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseControl_Toolbars_Dock_Area_Top);
            this.Name = "LightsToolControl";
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentLightCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCurrentLightTypeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraToolbarsManager)).EndInit();
            this.BaseControlFillPanel.ResumeLayout(false);
            this.BaseControlFillPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
