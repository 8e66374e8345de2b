/*
 * A dialog for restyling model entities by attribute value. The control constructor gathers
 * attribute definitions from every loaded model into the attribute combo and preselects one from
 * the first model's source. Choosing an attribute fills the list view with that attribute's
 * distinct values, grouped by display text. Selecting values or changing the checked entity types
 * builds mActiveEntities and then mirrors the settings those entities share into the colour
 * button, visibility button and trackbars. The toolbar, colour picker and trackbar handlers then
 * write to every active entity and repaint the 3D view. The three private collections carry state
 * from one step to the next, so values must be listed before any selection can resolve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinEditors;
using Body = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel.Body;

namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// Dialog that picks an attribute and its values, narrows by part type, and applies colour,
    /// visibility and transparency to the matching entities across all loaded models.
    /// </summary>
    public class AttributeDisplayForm : BaseForm
    {
        #region Display Mode Enumeration...
        #region Display Mode Constants...
        /// <summary>
        /// Visibility modes read by UpdateEntityAppearance. Only 1, 2 and 3 turn anything on, so 0
        /// or any other number ends with both edges and faces off.
        /// </summary>
        private const int Hidden = 0;
        private const int ShowEdges = 1;
        private const int ShowFaces = 2;
        private const int ShowEdgesAndFaces = 3;
        #endregion // Display Mode Constants...
        #endregion // Display Mode Enumeration...

        #region Attribute Key Constants...
        /// <summary>
        /// Keys used in two places: to preselect an attribute per model source, and to single out
        /// the layer attributes of BSW and BSWX models for inclusion and for a localised caption.
        /// </summary>
        private const string BswLayerAttributeKey = "Layer";
        private const string BswxLayerAttributeKey = "LayerName";
        private const string CisTwoFunctionAttributeKey = "Function";
        private const string MbsKindLayerAttributeKey = "Kind";
        private const string RevitFamilyAttributeKey = "Family";
        #endregion // Attribute Key Constants...

        #region Private Fields...
        /// <summary>
        /// Gives access to the document models, the unit settings used to format values, and the 3D
        /// view that is invalidated after each change. Only the control constructor assigns it.
        /// </summary>
        private StruWalkerControl mStruWalkerControl;
        /// <summary>
        /// Maps display text to every raw attribute value shown under it. The keys equal the list
        /// view item keys.
        /// </summary>
        private Dictionary<string, List<object>> mDisplayTextValueMap = new Dictionary<string, List<object>>();
        /// <summary>
        /// Stays null until a non-empty value selection is made. Every handler checks for null
        /// before applying settings.
        /// </summary>
        private IEnumerable<Entity> mActiveEntities;
        /// <summary>
        /// Holds the DataValue strings of the checked type items, such as "All", "Member" or "Dummy
        /// Fitting".
        /// </summary>
        private HashSet<string> mSelectedEntityTypes;
        #endregion // Private Fields...
        
        #region Contructor(s)...
        /// <summary>
        /// Builds the controls only. mStruWalkerControl stays null and no attributes are listed.
        /// </summary>
        public AttributeDisplayForm()
        {
            // Creates the controls and wires the handlers for the list view, the attribute combo,
            // the type combo, the trackbars and the toolbar clicks.
            InitializeComponent();
        }

        /// <summary>
        /// The control must be assigned before PopulateAttributes, which reads its document models.
        /// The colour picker handler is wired here, not in the designer.
        /// </summary>
        public AttributeDisplayForm(StruWalkerControl control) : this()
        {
            mStruWalkerControl = control;
            // Fills the attribute combo and sets its Value. That can reach
            // AttributeComboEditor_SelectionChanged, because InitializeComponent has already wired
            // it.
            PopulateAttributes();

            // The "as" cast yields null if the tool is missing or of another type. In that case no
            // handler is attached and picking a colour changes nothing.
            PopupColorPickerTool colorPicker = mToolbarsManager.Tools["ColorPicker"] as PopupColorPickerTool;
            if (colorPicker != null)
            {
                colorPicker.ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            }
        }
        #endregion // Contructor(s)...

        #region Private Methods... 
        #region Populating Values...
        /// <summary>
        /// Runs in three steps: gather the definitions, fill the combo, then preselect one. Calling
        /// it again replaces the combo items rather than adding to them.
        /// </summary>
        private void PopulateAttributes()
        {
            #region Create List Of Distinct Attribute Definitions From Available Models...
            // Duplicates across models are removed by AttributeDefinition's own equality and hash
            // code.
            HashSet<AttributeDefinition> definitions = new HashSet<AttributeDefinition>();

            foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
            {
                foreach (AttributeDefinition definition in model.AttributeDefinitions)
                {
                    // && binds tighter than ||, so this adds every definition from non-BSW/BSWX
                    // models. From BSW and BSWX models it adds only definitions whose key is null
                    // or starts with "EUA".
                    if (model.Source != StruWalkerModel.ModelSource.BswModel && model.Source != StruWalkerModel.ModelSource.BswxModel || (definition.Key == null || (definition.Key != null && definition.Key.StartsWith("EUA", StringComparison.Ordinal))))
                    {
                        definitions.Add(definition);
                    }

                    // Layer Names Are Special...
                    if (model.Source == StruWalkerModel.ModelSource.BswModel && definition.Key == BswLayerAttributeKey ||
                        model.Source == StruWalkerModel.ModelSource.BswxModel && definition.Key == BswxLayerAttributeKey)
                    {
                        // Layer definitions don't start with "EUA" but are still offered. The hash
                        // set keeps a definition added by both checks only once.
                        definitions.Add(definition);
                    }
                }
            }
            #endregion // Create List Of Distinct Attribute Definitions From Available Models...

            #region Add Attribute Definitions To Attribute Combo Editor...
            // Clearing first means a repeat call does not leave duplicate items in the combo.
            mAttributeComboEditor.Items.Clear();

            foreach (AttributeDefinition definition in definitions)
            {
                if (definition.Key == BswLayerAttributeKey ||
                    definition.Key == BswxLayerAttributeKey)
                {
                    // Layer attributes take a localised caption whose resource key is the
                    // attribute key plus "Caption", for example "LayerCaption".
                    mAttributeComboEditor.Items.Add(definition, SystemStringHandler.GetString(definition.Key + "Caption"));
                }
                else
                {
                    // All other definitions are captioned by their Name, unchanged.
                    mAttributeComboEditor.Items.Add(definition, definition.Name);
                }
            }
            #endregion // Add Attribute Definitions To Attribute Combo Editor...

            #region Initialize To The First Attribute...
            // Preselects the attribute that suits the first model's source. The other models do
            // not affect this choice.
            if (mStruWalkerControl.StruWalkerDocument.Models.Count > 0)
            {
                StruWalkerModel model = mStruWalkerControl.StruWalkerDocument.Models[0];
                // An unlisted source passes an empty key, so the result is whatever the model
                // returns for it. For example, a CisTwoXmlModel first model looks up "Function".
                AttributeDefinition definition = model.GetAttributeDefinition(GetAttributeKeyForSource(model.Source));
                // The value is assigned even when the lookup found nothing.
                mAttributeComboEditor.Value = definition;
            }
            #endregion // Initialize To The First Attribute...
        }

        /// <summary>
        /// Maps a model source to the attribute preselected for it. Unlisted sources yield an empty
        /// key.
        /// </summary>
        private string GetAttributeKeyForSource(StruWalkerModel.ModelSource source)
        {
            // Only five sources have a preferred attribute. Every other source falls through to
            // default.
            switch (source)
            {
                case StruWalkerModel.ModelSource.BswModel:
                    return BswLayerAttributeKey;

                case StruWalkerModel.ModelSource.BswxModel:
                    return BswxLayerAttributeKey;

                case StruWalkerModel.ModelSource.CisTwoXmlModel:
                    return CisTwoFunctionAttributeKey;

                case StruWalkerModel.ModelSource.MbsModel:
                    return MbsKindLayerAttributeKey;

                case StruWalkerModel.ModelSource.RevitIfcModel:
                    return RevitFamilyAttributeKey;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds mDisplayTextValueMap and the list view items together, so each list item key
        /// always has a map entry. PopulateActiveEntities depends on that when it expands the
        /// selected items.
        /// </summary>
        private void PopulateAttributeValues(AttributeDefinition definition)
        {
            #region Create List Of Distinct Attribute Values From Available Models...
            // Boxed values are deduplicated by their own Equals and GetHashCode, so two equal
            // lengths from different models count once.
            HashSet<object> distinctValues = new HashSet<object>();

            foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
            {
                // Models are matched by definition name, not key, so any model with a same-named
                // definition contributes values.
                if (model.GetAttributeDefinitionByName(definition.Name) != null)
                {
                    foreach (Entity entity in model.Entities)
                    {
                        object value = null;

                        // An entity that lacks the attribute adds nothing.
                        if (entity.GetAttributeRecursive<object>(definition, out value))
                        {
                            distinctValues.Add(value);
                        }
                    }
                }
            }
            #endregion // Create List Of Distinct Attribute Values From Available Models...

            #region Build List Of Display Text For Attribute Values...
            mDisplayTextValueMap.Clear();
            mAttributeListView.Items.Clear();

            foreach (object value in distinctValues)
            {
                // Default text for any type not handled below. Each branch that follows overwrites
                // it.
                string displayText = value.ToString();

                if (value is Length)
                {
                    // Lengths follow the control's units and imperial precision. Areas, volumes
                    // and masses use their matching unit settings, so the same values can list
                    // differently when those settings change.
                    displayText = ((Length)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.ImperialPrecision);
                }
                else if (value is Area)
                {
                    displayText = ((Area)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfArea);
                }
                else if (value is Volume)
                {
                    displayText = ((Volume)value).ToString(mStruWalkerControl.Units, mStruWalkerControl.UnitsOfVolume);
                }
                else if (value is Mass)
                {
                    displayText = ((Mass)value).ToString(mStruWalkerControl.UnitsOfMass);
                }
                else
                {
                    displayText = value.ToString();
                }

                // Values are grouped by their display text. Two distinct values that format alike,
                // such as lengths differing below the display precision, share one list item, and
                // selecting it matches both.
                if (mDisplayTextValueMap.ContainsKey(displayText))
                {
                    mDisplayTextValueMap[displayText].Add(value);
                }
                else
                {
                    // The display text is used as both the item key and the item text. An item is
                    // added only on the first occurrence of a text, which keeps the keys unique.
                    mAttributeListView.Items.Add(displayText, displayText);
                    mDisplayTextValueMap.Add(displayText, new List<object>() { value });
                }
            }
            #endregion // Build List Of Display Text For Attribute Values...
        }
        #endregion // Populating Values...

        #region Updating Entity Settings...
        #region Set Entity Attributes...
        /// <summary>
        /// Sets one appearance property chosen by the column key. Unknown keys change nothing.
        /// Transparency values must be boxed ints, because unboxing a boxed byte through (int)
        /// throws InvalidCastException.
        /// </summary>
        private void UpdateEntityAppearance(Entity entity, string columnKey, object value)
        {
            switch (columnKey)
            {
                case "Visibility":
                    {
                        // For example, mode 1 gives edges on and faces off, mode 3 turns both on,
                        // and mode 0 turns both off.
                        int mode = (int)value;
                        
                        if (mode == ShowEdgesAndFaces)
                        {
                            entity.ShowEdges = true;
                            entity.ShowFaces = true;
                        }
                        else
                        {
                            entity.ShowEdges = (mode == ShowEdges);
                            entity.ShowFaces = (mode == ShowFaces);
                        }
                    }
                    break;

                case "Color":
                    entity.DisplayColor = (Color)value;
                    break;

                case "FaceTransparency":
                    // The cast from int to byte keeps only the low eight bits in an unchecked
                    // context. For example, 300 becomes 44.
                    entity.Transparency = (byte)(int)value;
                    break;

                case "EdgeTransparency":
                    entity.EdgeTransparency = (byte)(int)value;
                    break;
            }
        }
        #endregion // Set Entity Attributes...

        #region Retrieve Entities With Matching Criteria...
        /// <summary>
        /// 'type' is a BodyType name. Dummy members count under "Dummy Member", and dummy plates
        /// and cleats under "Dummy Fitting". Bolts and welds ignore the dummy flag, and any other
        /// type counts as "Other".
        /// </summary>
        private bool EntityMatchesTypes(Entity entity, string type)
        {
            // Only the cases below set this. Every path assigns it exactly once.
            bool matches = false;

            bool isDummy = false;
            switch (type)
            {
                case "Member":
                    entity.Body.GetAttribute<bool>("IsDummy", out isDummy);
                    // && binds tighter than ||. A non-dummy member passes when "Member" is
                    // checked, and a dummy member passes only when "Dummy Member" is checked,
                    // whatever the "Member" state.
                    matches = !isDummy && mSelectedEntityTypes.Contains(type) || isDummy && mSelectedEntityTypes.Contains("Dummy Member");
                    break;

                case "Plate":
                    entity.Body.GetAttribute<bool>("IsDummy", out isDummy);
                    // Dummy plates follow the "Dummy Fitting" check instead of "Plate".
                    matches = !isDummy && mSelectedEntityTypes.Contains(type) || isDummy && mSelectedEntityTypes.Contains("Dummy Fitting");
                    break;

                case "Cleat":
                    entity.Body.GetAttribute<bool>("IsDummy", out isDummy);
                    matches = !isDummy && mSelectedEntityTypes.Contains(type) || isDummy && mSelectedEntityTypes.Contains("Dummy Fitting");
                    break;

                case "Bolt":
                case "Weld":
                    // Bolts and welds are matched on their own name only.
                    matches = mSelectedEntityTypes.Contains(type);
                    break;

                default:
                    // Covers Undefined and every body type not listed above.
                    matches = mSelectedEntityTypes.Contains("Other");
                    break;
            }

            return matches;
        }
        #endregion // Retrieve Entities With Matching Criteria...

        #region Populating Entity Settings...
        /// <summary>
        /// Called after every value or type change. It leaves mActiveEntities either null or set to
        /// a fresh query, and in the second case refreshes the controls.
        /// </summary>
        private void PopulateActiveEntities()
        {
            #region Retrieve Selected Attribute Values...
            AttributeDefinition definition = (AttributeDefinition)mAttributeComboEditor.Value;
            // Item keys are the display texts used as keys in mDisplayTextValueMap, so each
            // selected item expands to every raw value shown under that text.
            var values = mAttributeListView.SelectedItems.SelectMany(item => mDisplayTextValueMap[item.Key]);

            // With nothing selected this clears mActiveEntities and returns early.
            if (values.Count() == 0)
            {
                // The handlers test for null, so later trackbar, colour and visibility changes do
                // nothing until values are selected again.
                mActiveEntities = null;
                return;
            }
            #endregion // Retrieve Selected Attribute Values...

            #region Set Up Entity Types...
            // Filled from the checked items on first use. EntityTypeComboEditor_ValueChanged
            // rebuilds it on every later change.
            if (mSelectedEntityTypes == null)
            {
                mSelectedEntityTypes = new HashSet<string>(mEntityTypeComboEditor.CheckedItems.Select(item => item.DataValue.ToString()));
            }
            #endregion // Set Up Entity Types...

            #region Narrow Down By Entity Types...
            // Flattens the entities of all models into one lazy sequence. Nothing is read until
            // the query is enumerated.
            var entities = mStruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities);

            // A checked "All" bypasses the type filter entirely, whatever else is checked.
            if (!mSelectedEntityTypes.Contains("All"))
            {
                // Starts as Undefined, which EntityMatchesTypes sends to the "Other" check.
                var type = Body.BodyType.Undefined;

                // The BodyType is read from the entity first and then from its body. An entity
                // with neither is tested only when "Other" is checked. 'type' is one captured
                // variable, written by each read in turn.
                entities = entities.Where(entity => 
                    entity.GetAttribute("BodyType", out type) || entity.Body.GetAttribute("BodyType", out type) || mSelectedEntityTypes.Contains("Other") ? EntityMatchesTypes(entity, type.ToString()) : false);
            }
            #endregion // Narrow Down By Entity Types...

            #region Retrieve Entities With Matching Attributes...
            // mActiveEntities holds a deferred query, not a list. Every foreach over it re-runs
            // the type and attribute filters against the models. It reads mSelectedEntityTypes as
            // it stands at that moment, so the trackbar, colour and visibility handlers act on
            // whatever currently matches.
            mActiveEntities = GetEntitiesWithAttribute(entities, definition, values);
            // This is the first enumeration of the new query. The dialog controls update
            // immediately to match the selection.
            CheckForCommonSettings();
            #endregion // Retrieve Entities With Matching Attributes...
        }

        /// <summary>
        /// An iterator, so nothing runs until a caller enumerates it. selectedValues is the lazy
        /// SelectMany over the list view's SelectedItems, so each enumeration also reads the list
        /// selection as it is at that moment. The cost is the number of entities times the number
        /// of selected values.
        /// </summary>
        private IEnumerable<Entity> GetEntitiesWithAttribute(IEnumerable<Entity> entities, AttributeDefinition definition, IEnumerable<object> selectedValues)
        {
            object value = null;

            foreach (Entity entity in entities)
            {
                // Matching uses the default equality of the boxed attribute values against the
                // selected raw values.
                if (entity.GetAttributeRecursive<object>(definition, out value) && selectedValues.Contains(value))
                {
                    // Entities come out in model order and then entity order, each at most once.
                    yield return entity;
                }
            }
        }

        /// <summary>
        /// Compares colour, edge/face visibility and both transparencies across the active
        /// entities. Only the properties shared by all of them are pushed to the controls. With no
        /// active entities the loop never runs and every flag stays true: the colour button shows
        /// Color.Transparent, the visibility image is cleared and both trackbars go to 100.
        /// </summary>
        private void CheckForCommonSettings()
        {
            // Each flag starts true and only ever turns false after the first entity.
            bool colourIsCommon = true;
            bool displayModeIsCommon = true;
            bool edgesTransparencyIsCommon = true;
            bool facesTransparencyIsCommon = true;
            
            // Initialize to first one...
            Color colour = Color.Transparent;
            bool showEdges = false;
            bool showFaces = false;
            // Stands for fully opaque at 255. With no active entities this value reaches the
            // trackbars as 100.
            byte edgesTransparency = 255;
            byte facesTransparency = 255;

            // The query is materialised once here for indexed access.
            var entities = mActiveEntities.ToList();

            // Count() runs the whole query a second time. The loop relies on it matching the
            // length of the materialised list.
            for (int index = 0, count = mActiveEntities.Count(); index < count; index++)
            {
                Entity entity = entities[index];

                // The first entity sets the reference values. Every later entity is compared
                // against those values, not against the entity before it.
                if (index == 0)
                {
                    colour = entity.DisplayColor;
                    showEdges = entity.ShowEdges;
                    showFaces = entity.ShowFaces;
                    edgesTransparency = entity.EdgeTransparency;
                    facesTransparency = entity.Transparency;
                }
                else
                {
                    if (colourIsCommon)
                    {
                        colourIsCommon = colour == entity.DisplayColor;
                    }

                    if (displayModeIsCommon)
                    {
                        // Edges and faces are compared as a pair, because the visibility button
                        // shows one combined mode.
                        displayModeIsCommon = showEdges == entity.ShowEdges && showFaces == entity.ShowFaces;
                    }

                    if (edgesTransparencyIsCommon)
                    {
                        edgesTransparencyIsCommon = edgesTransparency == entity.EdgeTransparency;
                    }

                    if (facesTransparencyIsCommon)
                    {
                        facesTransparencyIsCommon = facesTransparency == entity.Transparency;
                    }

                    // Once no property is common, further entities cannot change the outcome.
                    if (!colourIsCommon && !displayModeIsCommon && !edgesTransparencyIsCommon && !facesTransparencyIsCommon)
                    {
                        break;
                    }
                }
            }

            // With no active entities the flag stays true, so a transparent swatch is drawn.
            if (colourIsCommon)
            {
                AssignColourButtonImage(colour);
            }
            else
            {
                // Mixed colours clear the image. Tag keeps whatever colour was last drawn.
                mColourDropDownButton.Appearance.Image = null;
            }

            // When edge/face visibility differs between entities, the visibility button keeps its
            // previous image.
            if (displayModeIsCommon)
            {
                // Uses the first entity's pair, which every other entity matches when this branch
                // runs.
                AssignVisibilityButtonImage(showEdges, showFaces);
            }

            if (edgesTransparencyIsCommon)
            {
                // Byte 0..255 maps to trackbar 0..100 with truncation. For example, 200 / 255 =
                // 0.784, which gives 78.
                float percentage = (edgesTransparency / 255.0f);
                mEdgeTrackBar.Value = (int)(percentage * 100);
            }

            if (facesTransparencyIsCommon)
            {
                float percentage = (facesTransparency / 255.0f);
                // Uses the same mapping as the edge trackbar. For example, 255 gives 100 and 0
                // gives 0.
                mFaceTrackBar.Value = (int)(percentage * 100);
            }
        }
        #endregion // Populating Entity Settings...
        #endregion // Updating Entity Settings...

        #region Image Assignment...
        /// <summary>
        /// Draws a new 16x16 swatch on every call and makes it the button image.
        /// </summary>
        private void AssignColourButtonImage(Color colour)
        {
            Bitmap bitmap = new Bitmap(16, 16);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The border spans 0..15 so that its one-pixel outline stays inside the 16x16
                // bitmap.
                graphics.FillRectangle(new SolidBrush(colour), 0, 0, 16, 16);
                graphics.DrawRectangle(new Pen(Color.Black), 0, 0, 15, 15);

                // Tag keeps the colour the swatch was drawn with.
                mColourDropDownButton.Tag = colour;
                // Replaces the previous image without disposing it.
                mColourDropDownButton.Appearance.Image = bitmap;
            }
        }

        /// <summary>
        /// Image list indices follow the designer keys: 0 edges, 1 edges and faces, 2 faces. Hidden
        /// shows no image.
        /// </summary>
        private void AssignVisibilityButtonImage(bool showEdges, bool showFaces)
        {
            if (showEdges && showFaces)
            {
                // Index 1 is the image keyed "EDGESANDFACES16.png" in InitializeComponent.
                mVisibiltyDropDownButton.Appearance.Image = mVisibilityImageList.Images[1];
            }
            else if (showFaces)
            {
                mVisibiltyDropDownButton.Appearance.Image = mVisibilityImageList.Images[2];
            }
            else if (showEdges)
            {
                mVisibiltyDropDownButton.Appearance.Image = mVisibilityImageList.Images[0];
            }
            else
            {
                // Neither flag set means Hidden, so the button shows no image.
                mVisibiltyDropDownButton.Appearance.Image = null;
            }
        }
        #endregion // Image Assignment...
        #endregion // Private Methods...

        #region Event Handlers...
        #region Dialog Related Events...
        private void AttributeComboEditor_SelectionChanged(object sender, EventArgs e)
        {
            // Changing the attribute lists new values. mActiveEntities stays as it was until the
            // list selection changes.
            PopulateAttributeValues((AttributeDefinition)mAttributeComboEditor.Value);
        }

        private void AttributeListView_ItemSelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e)
        {
            // Any change in selection, adding or removing items, rebuilds the whole active query.
            PopulateActiveEntities();
        }

        private void EntityTypeComboEditor_ValueChanged(object sender, EventArgs e)
        {
            // Rebuilds the set before PopulateActiveEntities runs, so the query it builds filters
            // by the new checks. Every earlier query also reads this field, because it is replaced
            // rather than changed in place.
            mSelectedEntityTypes = new HashSet<string>(mEntityTypeComboEditor.CheckedItems.Select(item => item.DataValue.ToString()));
            PopulateActiveEntities();
        }
        #endregion // Dialog Related Events...

        #region Control Button Events...
        /// <summary>
        /// Only a tool becoming checked changes anything. EdgesandFaces, FacesOnly, EdgesOnly and
        /// Hidden share the "Visibility" option set, so checking one unchecks the others.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (mActiveEntities != null)
            {
                // Checked is read after the click, so it holds the tool's new state.
                bool show = ((StateButtonTool)e.Tool).Checked;

                if (show)
                {
                    // The tool key picks the mode. Each case writes both flags to every active
                    // entity and then sets the button image to match.
                    switch (e.Tool.Key)
                    {
                        case "EdgesandFaces":
                            foreach (Entity entity in mActiveEntities)
                            {
                                entity.ShowEdges = show;
                                // show is true in this branch, so both flags are set on.
                                entity.ShowFaces = show;
                            }
                            AssignVisibilityButtonImage(show, show);
                            break;

                        case "FacesOnly":
                            foreach (Entity entity in mActiveEntities)
                            {
                                // !show is false here, which leaves faces only.
                                entity.ShowEdges = !show;
                                entity.ShowFaces = show;
                            }
                            AssignVisibilityButtonImage(!show, show);
                            break;

                        case "EdgesOnly":
                            foreach (Entity entity in mActiveEntities)
                            {
                                entity.ShowEdges = show;
                                // Edges on and faces off.
                                entity.ShowFaces = !show;
                            }
                            AssignVisibilityButtonImage(show, !show);
                            break;

                        case "Hidden":
                            foreach (Entity entity in mActiveEntities)
                            {
                                entity.ShowEdges = !show;
                                entity.ShowFaces = !show;
                            }
                            // Both flags are false, so the visibility button image is cleared.
                            AssignVisibilityButtonImage(!show, !show);
                            break;
                    }

                    // The entity changes only appear after the 3D view repaints.
                    mStruWalkerControl.View3DControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads the colour from the tool in the toolbars manager, not from the event arguments.
        /// </summary>
        private void ColorPicker_ToolValueChanged(object sender, ToolEventArgs e)
        {
            Color colour = ((PopupColorPickerTool)mToolbarsManager.Tools["ColorPicker"]).SelectedColor;

            if (mActiveEntities != null)
            {
                foreach (Entity entity in mActiveEntities)
                {
                    // Every entity the query currently matches gets the same colour. The query
                    // runs in full once per change.
                    entity.DisplayColor = colour;
                }

                mStruWalkerControl.View3DControl.Invalidate();
            }

            // The button image follows the picked colour even when no entities are active.
            AssignColourButtonImage(colour);
        }

        private void FaceTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (mActiveEntities != null)
            {
                // Trackbar 0..100 maps back to a byte with truncation. For example, 50 gives 255 *
                // 0.5 = 127.5, stored as 127, and 100 gives 255.
                double percentage = (mFaceTrackBar.Value / 100d);
                
                foreach (Entity entity in mActiveEntities)
                {
                    // Applies the same byte to every active entity.
                    entity.Transparency = (byte)(255 * percentage);
                }

                mStruWalkerControl.View3DControl.Invalidate();
            }
        }

        /// <summary>
        /// Works like FaceTrackBar_ValueChanged but sets EdgeTransparency.
        /// </summary>
        private void EdgeTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (mActiveEntities != null)
            {
                // For example, 78 gives 255 * 0.78 = 198.9, stored as 198. A value read in as 200
                // therefore comes back as 198 after a move to the same position.
                double percentage = (mEdgeTrackBar.Value / 100d);

                foreach (Entity entity in mActiveEntities)
                {
                    // The query runs again on each trackbar change, so entities that newly match
                    // the current selection are included.
                    entity.EdgeTransparency = (byte)(255 * percentage);
                }

                mStruWalkerControl.View3DControl.Invalidate();
            }
        }
        #endregion // Control Button Events...
        #endregion // Event Handlers...

        #region Auto Generted Code...
        /// <summary>
        /// The container created first in InitializeComponent. It is passed to the toolbars manager
        /// and the image list, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TALLENEX.Shared.Controls.ACUltraGroupBox mAttributeGroupBox;
        private TALLENEX.Shared.Controls.ACUltraButton mOKButton;
        private TALLENEX.Shared.Controls.ACUltraListView mAttributeListView;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mAttributeComboEditor;
        private TALLENEX.Shared.Controls.ACUltraGroupBox mSettingsGroupBox;
        private TALLENEX.Shared.Controls.ACUltraLabel mEntityTypeLabel;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mEntityTypeComboEditor;
        private TALLENEX.Shared.Controls.ACUltraDropDownButton mColourDropDownButton;
        private TALLENEX.Shared.Controls.ACUltraDropDownButton mVisibiltyDropDownButton;
        private TALLENEX.Shared.Controls.ACUltraGroupBox mTransparencyGroupBox;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar mEdgeTrackBar;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar mFaceTrackBar;
        private TALLENEX.Shared.Controls.ACUltraLabel mEdgeLabel;
        private TALLENEX.Shared.Controls.ACUltraLabel mFaceLabel;
        /// <summary>
        /// Provides the colour picker, the visibility popup menu and the state buttons that the two
        /// drop-down buttons open through PopupItemKey.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
        /// <summary>
        /// The four dock areas let the toolbars manager dock tools inside this form.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Holds the three visibility icons that AssignVisibilityButtonImage picks by index.
        /// </summary>
        private System.Windows.Forms.ImageList mVisibilityImageList;

        /// <summary>
        /// Disposes the container's components only when disposing is true, then always defers to
        /// BaseForm.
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
        /// Designer-built layout. Every entity type item, including "All", starts checked, so the
        /// first filter lets every type through. Both trackbars start at 100 with a maximum of 100.
        /// The visibility state buttons share the "Visibility" option set, and the colour and
        /// visibility buttons open the "ColorPicker" and "PopupMenu" tools.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeDisplayForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Visibility");
            Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool1 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("ColorPicker");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EdgesandFaces", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FacesOnly", "Visibility");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EdgesOnly", "Visibility");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Hidden", "Visibility");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EdgesandFaces", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FacesOnly", "Visibility");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EdgesOnly", "Visibility");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Hidden", "Visibility");
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.mAttributeGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
            this.mAttributeListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this.mAttributeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mSettingsGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
            this.mTransparencyGroupBox = new TALLENEX.Shared.Controls.ACUltraGroupBox();
            this.mEdgeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mFaceLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mEdgeTrackBar = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.mFaceTrackBar = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.mColourDropDownButton = new TALLENEX.Shared.Controls.ACUltraDropDownButton();
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.mVisibiltyDropDownButton = new TALLENEX.Shared.Controls.ACUltraDropDownButton();
            this.mEntityTypeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mEntityTypeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this._BaseForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.mVisibilityImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeGroupBox)).BeginInit();
            this.mAttributeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSettingsGroupBox)).BeginInit();
            this.mSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mTransparencyGroupBox)).BeginInit();
            this.mTransparencyGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mEdgeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFaceTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mEntityTypeComboEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mAttributeGroupBox
            // 
            resources.ApplyResources(this.mAttributeGroupBox, "mAttributeGroupBox");
            this.mAttributeGroupBox.Controls.Add(this.mAttributeListView);
            this.mAttributeGroupBox.Controls.Add(this.mAttributeComboEditor);
            this.mAttributeGroupBox.Name = "mAttributeGroupBox";
            this.mAttributeGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // mAttributeListView
            // 
            resources.ApplyResources(this.mAttributeListView, "mAttributeListView");
            this.mAttributeListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.mAttributeListView.ItemSettings.HideSelection = false;
            this.mAttributeListView.ItemSettings.LassoSelectMode = Infragistics.Win.UltraWinListView.LassoSelectMode.Advanced;
            this.mAttributeListView.Name = "mAttributeListView";
            this.mAttributeListView.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2010;
            this.mAttributeListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.mAttributeListView.ViewSettingsDetails.AllowColumnMoving = false;
            this.mAttributeListView.ViewSettingsDetails.AllowColumnSizing = false;
            this.mAttributeListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.mAttributeListView.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(0, 0);
            this.mAttributeListView.ViewSettingsDetails.FullRowSelect = true;
            this.mAttributeListView.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.mAttributeListView.ViewSettingsDetails.SubItemColumnsVisibleByDefault = false;
            this.mAttributeListView.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            this.mAttributeListView.ViewSettingsList.MultiColumn = false;
            this.mAttributeListView.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.AttributeListView_ItemSelectionChanged);
            // 
            // mAttributeComboEditor
            // 
            resources.ApplyResources(this.mAttributeComboEditor, "mAttributeComboEditor");
            this.mAttributeComboEditor.BindingColumnName = null;
            this.mAttributeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mAttributeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.mAttributeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.mAttributeComboEditor.Name = "mAttributeComboEditor";
            this.mAttributeComboEditor.SelectionChanged += new System.EventHandler(this.AttributeComboEditor_SelectionChanged);
            // 
            // mOKButton
            // 
            resources.ApplyResources(this.mOKButton, "mOKButton");
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mSettingsGroupBox
            // 
            resources.ApplyResources(this.mSettingsGroupBox, "mSettingsGroupBox");
            this.mSettingsGroupBox.Controls.Add(this.mTransparencyGroupBox);
            this.mSettingsGroupBox.Controls.Add(this.mColourDropDownButton);
            this.mSettingsGroupBox.Controls.Add(this.mVisibiltyDropDownButton);
            this.mSettingsGroupBox.Controls.Add(this.mEntityTypeComboEditor);
            this.mSettingsGroupBox.Controls.Add(this.mEntityTypeLabel);
            this.mSettingsGroupBox.Name = "mSettingsGroupBox";
            this.mSettingsGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // mTransparencyGroupBox
            // 
            resources.ApplyResources(this.mTransparencyGroupBox, "mTransparencyGroupBox");
            this.mTransparencyGroupBox.Controls.Add(this.mEdgeLabel);
            this.mTransparencyGroupBox.Controls.Add(this.mFaceLabel);
            this.mTransparencyGroupBox.Controls.Add(this.mEdgeTrackBar);
            this.mTransparencyGroupBox.Controls.Add(this.mFaceTrackBar);
            this.mTransparencyGroupBox.Name = "mTransparencyGroupBox";
            this.mTransparencyGroupBox.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // mEdgeLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.mEdgeLabel.Appearance = appearance1;
            resources.ApplyResources(this.mEdgeLabel, "mEdgeLabel");
            this.mEdgeLabel.Name = "mEdgeLabel";
            // 
            // mFaceLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.mFaceLabel.Appearance = appearance2;
            resources.ApplyResources(this.mFaceLabel, "mFaceLabel");
            this.mFaceLabel.Name = "mFaceLabel";
            // 
            // mEdgeTrackBar
            // 
            resources.ApplyResources(this.mEdgeTrackBar, "mEdgeTrackBar");
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.mEdgeTrackBar.Appearance = appearance3;
            this.mEdgeTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.mEdgeTrackBar.BackColorInternal = System.Drawing.Color.Transparent;
            this.mEdgeTrackBar.MaxValue = 100;
            this.mEdgeTrackBar.MidpointSettings.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.mEdgeTrackBar.Name = "mEdgeTrackBar";
            this.mEdgeTrackBar.TickmarkSettingsMinor.Frequency = 10;
            this.mEdgeTrackBar.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.mEdgeTrackBar.TrackClickAction = Infragistics.Win.UltraWinEditors.TrackClickAction.LargeIncrement;
            this.mEdgeTrackBar.Value = 100;
            this.mEdgeTrackBar.ValueObject = ((object)(100));
            this.mEdgeTrackBar.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Office2010;
            this.mEdgeTrackBar.ValueChanged += new System.EventHandler(this.EdgeTrackBar_ValueChanged);
            // 
            // mFaceTrackBar
            // 
            resources.ApplyResources(this.mFaceTrackBar, "mFaceTrackBar");
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.mFaceTrackBar.Appearance = appearance4;
            this.mFaceTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.mFaceTrackBar.BackColorInternal = System.Drawing.Color.Transparent;
            this.mFaceTrackBar.MaxValue = 100;
            this.mFaceTrackBar.MidpointSettings.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.mFaceTrackBar.Name = "mFaceTrackBar";
            this.mFaceTrackBar.TickmarkSettingsMinor.Frequency = 10;
            this.mFaceTrackBar.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.mFaceTrackBar.TrackClickAction = Infragistics.Win.UltraWinEditors.TrackClickAction.LargeIncrement;
            this.mFaceTrackBar.Value = 100;
            this.mFaceTrackBar.ValueObject = ((object)(100));
            this.mFaceTrackBar.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Office2010;
            this.mFaceTrackBar.ValueChanged += new System.EventHandler(this.FaceTrackBar_ValueChanged);
            // 
            // mColourDropDownButton
            // 
            resources.ApplyResources(this.mColourDropDownButton, "mColourDropDownButton");
            this.mColourDropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.mColourDropDownButton.Name = "mColourDropDownButton";
            this.mColourDropDownButton.PopupItemKey = "ColorPicker";
            this.mColourDropDownButton.PopupItemProvider = this.mToolbarsManager;
            this.mColourDropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.mColourDropDownButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.DesignerFlags = 1;
            this.mToolbarsManager.DockWithinContainer = this;
            this.mToolbarsManager.DockWithinContainerBaseType = typeof(TALLENEX.Shared.Controls.Forms.BaseForm);
            this.mToolbarsManager.OptionSets.Add(optionSet1);
            this.mToolbarsManager.ShowFullMenusDelay = 500;
            this.mToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.WindowsXP;
            popupColorPickerTool1.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.SeparateDropDown;
            resources.ApplyResources(popupColorPickerTool1.SharedPropsInternal, "popupColorPickerTool1.SharedPropsInternal");
            popupColorPickerTool1.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4});
            popupMenuTool1.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool5.OptionSetKey = "Visibility";
            resources.ApplyResources(stateButtonTool5.SharedPropsInternal, "stateButtonTool1.SharedPropsInternal");
            stateButtonTool5.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool6.OptionSetKey = "Visibility";
            resources.ApplyResources(stateButtonTool6.SharedPropsInternal, "stateButtonTool2.SharedPropsInternal");
            stateButtonTool6.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool7.OptionSetKey = "Visibility";
            resources.ApplyResources(stateButtonTool7.SharedPropsInternal, "stateButtonTool3.SharedPropsInternal");
            stateButtonTool7.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool8.OptionSetKey = "Visibility";
            resources.ApplyResources(stateButtonTool8.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            stateButtonTool8.ForceApplyResources = "SharedPropsInternal";
            this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupColorPickerTool1,
            popupMenuTool1,
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8});
            this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            // 
            // mVisibiltyDropDownButton
            // 
            this.mVisibiltyDropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            resources.ApplyResources(this.mVisibiltyDropDownButton, "mVisibiltyDropDownButton");
            this.mVisibiltyDropDownButton.Name = "mVisibiltyDropDownButton";
            this.mVisibiltyDropDownButton.PopupItemKey = "PopupMenu";
            this.mVisibiltyDropDownButton.PopupItemProvider = this.mToolbarsManager;
            this.mVisibiltyDropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.mVisibiltyDropDownButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // mEntityTypeComboEditor
            // 
            resources.ApplyResources(this.mEntityTypeComboEditor, "mEntityTypeComboEditor");
            this.mEntityTypeComboEditor.BindingColumnName = null;
            this.mEntityTypeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mEntityTypeComboEditor.CheckedListSettings.CheckBoxStyle = Infragistics.Win.CheckStyle.CheckBox;
            this.mEntityTypeComboEditor.CheckedListSettings.EditorValueSource = Infragistics.Win.EditorWithComboValueSource.CheckedItems;
            this.mEntityTypeComboEditor.CheckedListSettings.ItemCheckArea = Infragistics.Win.ItemCheckArea.Item;
            this.mEntityTypeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.mEntityTypeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem10.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem10.DataValue = "All";
            resources.ApplyResources(valueListItem10, "valueListItem14");
            valueListItem10.ForceApplyResources = "";
            valueListItem11.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem11.DataValue = "Member";
            resources.ApplyResources(valueListItem11, "valueListItem15");
            valueListItem11.ForceApplyResources = "";
            valueListItem12.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem12.DataValue = "Plate";
            resources.ApplyResources(valueListItem12, "valueListItem16");
            valueListItem12.ForceApplyResources = "";
            valueListItem13.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem13.DataValue = "Cleat";
            resources.ApplyResources(valueListItem13, "valueListItem17");
            valueListItem13.ForceApplyResources = "";
            valueListItem14.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem14.DataValue = "Bolt";
            resources.ApplyResources(valueListItem14, "valueListItem18");
            valueListItem14.ForceApplyResources = "";
            valueListItem15.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem15.DataValue = "Weld";
            resources.ApplyResources(valueListItem15, "valueListItem19");
            valueListItem15.ForceApplyResources = "";
            valueListItem16.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem16.DataValue = "Dummy Member";
            resources.ApplyResources(valueListItem16, "valueListItem20");
            valueListItem16.ForceApplyResources = "";
            valueListItem17.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem17.DataValue = "Dummy Fitting";
            resources.ApplyResources(valueListItem17, "valueListItem21");
            valueListItem17.ForceApplyResources = "";
            valueListItem18.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem18.DataValue = "Other";
            resources.ApplyResources(valueListItem18, "valueListItem22");
            valueListItem18.ForceApplyResources = "";
            this.mEntityTypeComboEditor.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10,
            valueListItem11,
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16,
            valueListItem17,
            valueListItem18});
            this.mEntityTypeComboEditor.MaxDropDownItems = 10;
            this.mEntityTypeComboEditor.Name = "mEntityTypeComboEditor";
            this.mEntityTypeComboEditor.ValueChanged += new System.EventHandler(this.EntityTypeComboEditor_ValueChanged);
            // 
            // mEntityTypeLabel
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.mEntityTypeLabel.Appearance = appearance5;
            resources.ApplyResources(this.mEntityTypeLabel, "mEntityTypeLabel");
            this.mEntityTypeLabel.Name = "mEntityTypeLabel";
            // 
            // _BaseForm_Toolbars_Dock_Area_Left
            // 
            this._BaseForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Left, "_BaseForm_Toolbars_Dock_Area_Left");
            this._BaseForm_Toolbars_Dock_Area_Left.Name = "_BaseForm_Toolbars_Dock_Area_Left";
            this._BaseForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseForm_Toolbars_Dock_Area_Right
            // 
            this._BaseForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Right, "_BaseForm_Toolbars_Dock_Area_Right");
            this._BaseForm_Toolbars_Dock_Area_Right.Name = "_BaseForm_Toolbars_Dock_Area_Right";
            this._BaseForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseForm_Toolbars_Dock_Area_Top
            // 
            this._BaseForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Top, "_BaseForm_Toolbars_Dock_Area_Top");
            this._BaseForm_Toolbars_Dock_Area_Top.Name = "_BaseForm_Toolbars_Dock_Area_Top";
            this._BaseForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseForm_Toolbars_Dock_Area_Bottom
            // 
            this._BaseForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseForm_Toolbars_Dock_Area_Bottom, "_BaseForm_Toolbars_Dock_Area_Bottom");
            this._BaseForm_Toolbars_Dock_Area_Bottom.Name = "_BaseForm_Toolbars_Dock_Area_Bottom";
            this._BaseForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            // 
            // mVisibilityImageList
            // 
            this.mVisibilityImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mVisibilityImageList.ImageStream")));
            this.mVisibilityImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mVisibilityImageList.Images.SetKeyName(0, "EDGES16.png");
            this.mVisibilityImageList.Images.SetKeyName(1, "EDGESANDFACES16.png");
            this.mVisibilityImageList.Images.SetKeyName(2, "FACES16.png");
            // 
            // AttributeDisplayForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSettingsGroupBox);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mAttributeGroupBox);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Top);
            this.Name = "AttributeDisplayForm";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeGroupBox)).EndInit();
            this.mAttributeGroupBox.ResumeLayout(false);
            this.mAttributeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSettingsGroupBox)).EndInit();
            this.mSettingsGroupBox.ResumeLayout(false);
            this.mSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mTransparencyGroupBox)).EndInit();
            this.mTransparencyGroupBox.ResumeLayout(false);
            this.mTransparencyGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mEdgeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFaceTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mEntityTypeComboEditor)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion // Auto Generted Code...

    }
}
