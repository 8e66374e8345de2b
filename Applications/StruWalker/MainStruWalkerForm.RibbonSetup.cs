/*
 * Sets up the ribbon for the main form and applies attribute templates that recolour model
 * elements. InitialiseRibbonTools must run once the viewer control and its document exist. It sets
 * images on the ribbon groups, connects handlers to the tools, builds two transparency sliders and
 * creates the legend and share panels. Choosing a template in the ribbon combo goes through
 * box_ToolValueChanged to ApplyTemplate. ApplyTemplate narrows the document's entities and
 * assemblies condition by condition, writes each component's colour and transparency onto the
 * entities that match, and then asks the 3D view to redraw. The measurement callbacks pass saves
 * and legend clicks on to the measure tool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Linq.Expressions;

using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.AttributeTemplates;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Applications.DrawingViewer;
namespace TALLENEX.Applications.StruWalker
{
    public  partial class MainStruWalkerForm: BaseRibbonForm, IStruWalkerFormInterface
    {
        #region init
        /// <summary>
        /// Wires every ribbon tool to its handler and fills the combos, so it must run before the
        /// user can touch the ribbon. The document must already exist on StruWalkerControl, because
        /// the legends and the share control take it in their constructors. Tools are looked up by
        /// key and cast directly, so a missing key or a tool of another type throws here rather
        /// than failing later. One ColorPicker_ToolValueChanged handler serves all nine colour
        /// pickers, the font colour picker included, so it gets every colour change whichever
        /// picker raised it.
        /// </summary>
        private void InitialiseRibbonTools()
        {
            // Tabs are addressed by position, so the first and second ribbon tabs must hold groups
            // with exactly these keys. A collapsed group shows its image in place of its tools
            // when the ribbon is too narrow to show them in full.
            mToolbarsManager.Ribbon.Tabs[0].Groups["ViewManipulation"].Settings.CollapsedAppearance.Image = StruCadImages.VIEW16;
            mToolbarsManager.Ribbon.Tabs[0].Groups["Tools"].Settings.CollapsedAppearance.Image = StruCadImages.TOOLBOX16;
            mToolbarsManager.Ribbon.Tabs[0].Groups["Display"].Settings.CollapsedAppearance.Image =StruCadImages.COLOUR16;
            mToolbarsManager.Ribbon.Tabs[0].Groups["Attributes"].Settings.CollapsedAppearance.Image = StruCadImages.ENQUIREELEMENT16;
            mToolbarsManager.Ribbon.Tabs[1].Groups["Entity"].Settings.CollapsedAppearance.Image = StruCadImages.CUBEBLUE16;
            mToolbarsManager.Ribbon.Tabs[1].Groups["Scene"].Settings.CollapsedAppearance.Image = StruCadImages.LANDSCAPE16;         
            mToolbarsManager.Ribbon.Tabs[1].Groups["Misc"].Settings.CollapsedAppearance.Image = StruCadImages.FONT16;
          
            ((PopupMenuTool)mToolbarsManager.Tools["ViewModeMenu"]).BeforeToolDropdown += new BeforeToolDropdownEventHandler(ViewModePopupMenu_BeforeToolDropdown);

            ((PopupMenuTool)mToolbarsManager.Tools["Imperial"]).Checked = (mStruWalkerControl.Units == UnitsOfMeasurement.Imperial);

            ((ComboBoxTool)mToolbarsManager.Tools["Denominator"]).ToolValueChanged +=new ToolEventHandler(DenominatorCombo_ToolValueChanged);
            ((ComboBoxTool)mToolbarsManager.Tools["DisplayWeight"]).ToolValueChanged += new ToolEventHandler(UnitsOfMassCombo_ToolValueChanged);
        
            ((PopupColorPickerTool)mToolbarsManager.Tools["GridColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["AxesColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["HighlightColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["EdgeColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["TopColourPicker"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["BottomColourPicker"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["BackgroundColourPicker"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            ((PopupColorPickerTool)mToolbarsManager.Tools["GroundPlaneColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);
            
            ((TextBoxTool)mToolbarsManager.Tools["GroundPlaneElevation"]).ToolValueChanged += new ToolEventHandler(GroundElevationTextBox_ToolValueChanged);
            
            ((ComboBoxTool)mToolbarsManager.Tools["SelectedModel"]).ToolValueChanged += new ToolEventHandler(SelectedModelCombo_ToolValueChanged);
            ((ComboBoxTool)mToolbarsManager.Tools["SelectedModel"]).AfterToolCloseup += new ToolDropdownEventHandler(SelectedModelCombo_AfterToolCloseup);
            ((PopupGalleryTool)mToolbarsManager.Tools["GridLevel"]).GalleryToolItemClick += new GalleryToolItemEventHandler(MainStruWalkerForm_GalleryToolItemClick);
          
            ((PopupGalleryTool)mToolbarsManager.Tools["BackgroundGallery"]).GalleryToolItemClick += new GalleryToolItemEventHandler(BackgroundGallery_GalleryToolItemClick);
            ((PopupGalleryTool)mToolbarsManager.Tools["BackgroundGallery"]).GalleryToolActiveItemChange += new GalleryToolItemEventHandler(BackgroundGallery_GalleryToolActiveItemChange);

            ((PopupColorPickerTool)mToolbarsManager.Tools["FontColour"]).BeforeToolDropdown += new BeforeToolDropdownEventHandler(ColorPicker_BeforeToolDropdown);
            ((PopupColorPickerTool)mToolbarsManager.Tools["FontColour"]).ToolValueChanged += new ToolEventHandler(ColorPicker_ToolValueChanged);

            // The "as" cast yields null if the "Transparency" tool is not a popup control
            // container, and the next lines would then throw. The ribbon must therefore define it
            // as that type.
            PopupControlContainerTool transparencyInputControl = mToolbarsManager.Tools["Transparency"] as PopupControlContainerTool;
            UltraTrackBar transparencyTrackbar = new UltraTrackBar();
            transparencyTrackbar.Name = "TransparencyTrackbar";
            // The range 0 to 255 matches an 8-bit alpha value. The slider starts at 255, the top
            // of the range, and each arrow key moves it by 10, so 255 becomes 245.
            transparencyTrackbar.MinValue = 0;
            transparencyTrackbar.MaxValue = 255;
            transparencyTrackbar.ViewStyle = TrackBarViewStyle.Flat;
            transparencyTrackbar.SmallChange = 10;
            transparencyTrackbar.Value = 255;
            // Clicking the track jumps the thumb straight to the click point instead of stepping
            // toward it.
            transparencyTrackbar.TrackClickAction = TrackClickAction.SnapToDropPosition;
            // Hosting the slider inside the popup tool makes it appear when the ribbon button
            // drops down.
            transparencyInputControl.Control = transparencyTrackbar;
            transparencyTrackbar.ValueChanged += new EventHandler(TransparencyTrackbar_ValueChanged);
            // The same dropdown handler is used for the edge slider too, so it runs for either
            // popup.
            transparencyInputControl.BeforeToolDropdown += new BeforeToolDropdownEventHandler(TransparencyContainer_BeforeToolDropdown);
            
            // Built the same way as the face transparency slider, with the same range, step and
            // start value. It has its own name and its own value-changed handler.
            PopupControlContainerTool edgetransparencyInputControl = mToolbarsManager.Tools["EdgeTransparency"] as PopupControlContainerTool;
            UltraTrackBar edgetransparencyTrackbar = new UltraTrackBar();
            edgetransparencyTrackbar.Name = "EdgeTransparencyTrackbar";
            edgetransparencyTrackbar.MinValue = 0;
            edgetransparencyTrackbar.MaxValue = 255;
            edgetransparencyTrackbar.ViewStyle = TrackBarViewStyle.Flat;
            edgetransparencyTrackbar.SmallChange = 10;
            edgetransparencyTrackbar.Value = 255;
            edgetransparencyTrackbar.TrackClickAction = TrackClickAction.SnapToDropPosition;
            edgetransparencyInputControl.Control = edgetransparencyTrackbar;
            edgetransparencyTrackbar.ValueChanged += new EventHandler(EdgeTransparencyTrackbar_ValueChanged);
            // Shares the dropdown handler with the face transparency popup.
            edgetransparencyInputControl.BeforeToolDropdown += new BeforeToolDropdownEventHandler(TransparencyContainer_BeforeToolDropdown);

            // Disable clash detections
            mToolbarsManager.Tools["DisplayClashes"].SharedProps.Enabled = false;


            // Get the captions from the capability strings
            (mToolbarsManager.Tools["Imperial"] as PopupMenuTool).SharedProps.Caption = StruCadSystemStrings.MetricCaption;

            ((ComboBoxTool)mToolbarsManager.Tools["SelectedModel"]).BeforeToolDropdown += new BeforeToolDropdownEventHandler(ModelComboBox_BeforeToolDropdown);

            // Fills the unit, mass and font combos and reads the current font settings from the 3D
            // view. The handlers for these tools were connected above, before this point.
            PopulateImperialPrecision();
            PopulateUnitsOfMass();
            PopulateFontSizeCombo();
            PopulateFontSettingsFromView3DControl();

            // The legends are created here rather than in the constructor because they need the
            // loaded document. mAttributeLabelLegend is the exception: its constructor takes no
            // arguments.
            mAttributeLabelLegend = new AttributeLabelLegend();
            mMeasurementLegend = new MeasurementLegend(StruWalkerControl.StruWalkerDocument);
            // Clicks in the measurement legend come back through MeasurementLegend_ItemSelect,
            // which forwards them to the measure tool.
            mMeasurementLegend.OnItemSelect += new MeasurementLegend.OnClickDelegate(MeasurementLegend_ItemSelect);
            mBIMShareControl = new BIMShareControl(StruWalkerControl.StruWalkerDocument);

            // Connects key selection in the attribute label legend to
            // AttributeLabelLegend_KeySelected.
            this.mAttributeLabelLegend.KeySelected+=new AttributeLabelLegend.AttributeLegendClickDelegate(AttributeLabelLegend_KeySelected);

            // A choice in this combo reaches ApplyTemplate through box_ToolValueChanged.
            ComboBoxTool attribTemplCombo = ((ComboBoxTool)mToolbarsManager.Tools["ApplyExistingTemplate"]);
            attribTemplCombo.ToolValueChanged += new ToolEventHandler(box_ToolValueChanged);
        }

        /// <summary>
        /// Builds an attribute template item named "All" and passes it to Write.
        /// </summary>
        private void createAttributeTemplateItemAll()
        {
            // Builds a path under the machine-wide application data folder.
            string CommonFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string UserFolderPath = Path.Combine(CommonFolderPath, "BrivoRix Ltd\\BIMReview\\AttributeTemplateItems\\User");

            AttributeTemplateItem all = new AttributeTemplateItem();
            all.ItemName = "All";
      
            // Adds one condition per model, and every condition is the same, so a document with
            // three models gives the item three identical conditions.
            foreach (StruWalkerModel model in StruWalkerControl.StruWalkerDocument.Models)
            {
                AttributeTemplateItemCondition cond = new AttributeTemplateItemCondition();
                cond.Item = "Entity";
                AttributeDefinition def = new AttributeDefinition();
                def.Key = "Model";
                def.Name = "Model";
                def.DataType = typeof(string);
                def.VisibleInToolTip = true;
                def.PropagateToChildren = true;
                cond.Attribute = (def);
                // NotEqual against an empty string passes any non-empty "Model" value. For
                // example, "Frame".Equals("") is false, so the item matches. Matching an item
                // still needs the "Model" value to be readable and non-null.
                cond.Condition = ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotEqual;
                cond.Value = string.Empty;
                all.ItemConditions.Add(cond);
            }
            all.Write();   
        }

        /// <summary>
        /// Runs when the template combo's value changes. The selected list item's DataValue is cast
        /// to AttributeTemplate, so every entry in the list must carry a template as its data.
        /// </summary>
        void box_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool tool = (ComboBoxTool)e.Tool;
            // No selected item, for example after the text is cleared or typed freely, means there
            // is nothing to apply, so the handler returns without changing any colours.
            if (tool.ValueList.SelectedItem == null)
            {
                 return;
            }
            AttributeTemplate temp = (AttributeTemplate)tool.ValueList.SelectedItem.DataValue;
            this.ApplyTemplate(temp);  
        }

        /// <summary>
        /// Applies each component of the template in order. For each component, every condition
        /// narrows its candidate list, and the survivors are given the component's colour and
        /// transparency. A later component overwrites the colours set by an earlier one on any
        /// entity they both match. A null template changes nothing, but the view is still
        /// invalidated.
        /// </summary>
        public void ApplyTemplate(AttributeTemplate temp)
        {
            if (temp != null)
            {
                foreach (AttributeTemplateComponent comp in temp.ListOfComponents)
                {
                    // These flags record whether the component had any entity or assembly
                    // conditions. A component with no conditions leaves both false and so colours
                    // nothing.
                    bool entity=false;
                    bool assembly=false;
                    // The flat lists of every entity and every assembly across all models are
                    // rebuilt for each component. Each component therefore starts from the full
                    // document, not from what an earlier component left behind.
                    List<Entity> listofItems = this.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities).ToList();
                    List<Assembly> listofAssemblyItems = this.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Assemblies).ToList();

                    // The conditions combine as AND. Each condition filters the list left by the
                    // one before it. An Item of "Entity" filters entities, and any other Item text
                    // filters assemblies.
                    foreach (AttributeTemplateItemCondition condition in comp.AttributeTemplateItem.ItemConditions)
                    {
                        // The comparison is exact and case-sensitive, so only the text "Entity"
                        // selects the entity branch.
                        if (condition.Item == "Entity")
                        {
                            entity = true;
                            List<Entity> matchedEntities = new List<Entity>();
                            foreach (Entity item in listofItems)
                            {
                                // Bit annoying - to have to get attribute def from model
                                if (item.ParentModel.AttributeDefinitions.Contains(condition.Attribute))
                                {
                                    // An entity is dropped when its model does not define the
                                    // attribute, when GetAttribute returns false, or when the
                                    // value is null. This holds even for NotEqual and NotContains,
                                    // so a missing attribute never counts as "not equal".
                                    object value = null;

                                    if (item.GetAttribute<object>(condition.Attribute.Key, out value))
                                    {
                                        if (value != null)
                                        {
                                            bool match = false;
                                            // The cast runs before the switch whatever the
                                            // condition, so the attribute value must implement
                                            // IComparable even for the text conditions.
                                            IComparable valueComparable = (IComparable)value;
                                            switch (condition.Condition)
                                            {
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Equal:
                                                    // Object.Equals depends on the value's type: a boxed
                                                    // integer 5 does not equal the string "5", so the
                                                    // condition value must have the same type as the
                                                    // attribute.
                                                    if (value.Equals(condition.Value))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.LessThan:
                                                    // CompareTo receives the condition value as object.
                                                    // Built-in types such as int or double expect an
                                                    // argument of their own type, so the types must
                                                    // agree here as well.
                                                    if (valueComparable.CompareTo(condition.Value) < 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.LessThanOrEqual:
                                                    if (valueComparable.CompareTo(condition.Value) <= 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.GreaterThan:
                                                    if (valueComparable.CompareTo(condition.Value) > 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.GreaterThanOrEqual:
                                                    if (valueComparable.CompareTo(condition.Value) >= 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Begins:
                                                    // The text conditions compare ToString forms and
                                                    // ignore case. For example, "UB305" Begins "ub"
                                                    // matches, and "UB305" NotContains "30" does not.
                                                    if (value.ToString().StartsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Ends:
                                                    if (value.ToString().EndsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Contains:
                                                    // This Contains overload with a StringComparison
                                                    // argument needs a framework that provides it.
                                                    if (value.ToString().Contains(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotBegins:
                                                    if (!value.ToString().StartsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotEnds:
                                                    if (!value.ToString().EndsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotContains:
                                                    if (!value.ToString().Contains(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotEqual:
                                                    if (!value.Equals(condition.Value))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                            }
                                            if (match)
                                            {
                                                matchedEntities.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                            // Replacing the list makes the next entity condition filter only these
                            // matches. For example, Material Begins "S" followed by Weight
                            // GreaterThan 100 keeps only S-material entities heavier than 100.
                            listofItems = matchedEntities;
                        }
                        else
                        {
                            // Assembly conditions follow the same matching rules as entity
                            // conditions, but they test the assembly's own attributes.
                            assembly = true;
                            List<Assembly> matchedAssemblies = new List<Assembly>();
                            foreach (Assembly item in listofAssemblyItems)
                            {
                                // Bit annoying - to have to get attribute def from model
                                if (item.ParentModel.AttributeDefinitions.Contains(condition.Attribute))
                                {
                                    object value = null;

                                    if (item.GetAttribute<object>(condition.Attribute.Key, out value))
                                    {
                                        if (value != null)
                                        {
                                            bool match = false;
                                            IComparable valueComparable = (IComparable)value;
                                            switch (condition.Condition)
                                            {
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Equal:
                                                    if (value.Equals(condition.Value))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.LessThan:
                                                    if (valueComparable.CompareTo(condition.Value) < 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.LessThanOrEqual:
                                                    if (valueComparable.CompareTo(condition.Value) <= 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.GreaterThan:
                                                    if (valueComparable.CompareTo(condition.Value) > 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.GreaterThanOrEqual:
                                                    if (valueComparable.CompareTo(condition.Value) >= 0)
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Begins:
                                                    if (value.ToString().StartsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Ends:
                                                    if (value.ToString().EndsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.Contains:
                                                    if (value.ToString().Contains(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotBegins:
                                                    if (!value.ToString().StartsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotEnds:
                                                    if (!value.ToString().EndsWith(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotContains:
                                                    if (!value.ToString().Contains(condition.Value.ToString(), StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                                case ColourByAttributeTemplateItem.ComparisonCondtionEnum.NotEqual:
                                                    if (!value.Equals(condition.Value))
                                                    {
                                                        match = true;
                                                    }
                                                    break;
                                            }
                                            if (match)
                                            {
                                                matchedAssemblies.Add(item);
                                            }
                                        }
                                    }
                                }
                            }
                            // As on the entity side, the next assembly condition filters only the
                            // assemblies that survived this one.
                            listofAssemblyItems = matchedAssemblies;
                        }
                    }
                    // Face and edge take the same colour, and both transparencies take the one
                    // component value, so a template cannot style edges separately.
                    if (entity)
                    {
                        foreach (Entity item in listofItems)
                        {
                            item.DisplayColor = comp.Colour;
                            item.EdgeDisplayColor = comp.Colour;
                            item.Transparency = comp.Transparency;
                            item.EdgeTransparency = comp.Transparency;
                        }
                    }
                    // Assembly matches are applied after entity matches. An entity that is both a
                    // matched entity and part of a matched assembly gets the same component values
                    // either way, so the order does not change the result.
                    if (assembly)
                    {
                        foreach (Assembly assem in listofAssemblyItems)
                        {
                            foreach (Entity item in assem.Entities)
                            {
                                item.DisplayColor = comp.Colour;
                                item.EdgeDisplayColor = comp.Colour;
                                item.Transparency = comp.Transparency;
                                item.EdgeTransparency = comp.Transparency;
                            }
                        }
                    }

                }
            }
            // Entity properties change without redrawing the view, so the view is invalidated to
            // show the new colours. This runs even when no template was given.
            this.mStruWalkerControl.View3DControl.Invalidate();
        }

        /// <summary>
        /// Called after a measurement is saved. The measurement tools are shown only while the
        /// document holds at least one measurement, and a count of zero hides them.
        /// </summary>
        private void MeasurementTool_ItemSaved (object o)
        {
            if(StruWalkerControl.StruWalkerDocument.MeasurementCount>0)
            {
                SetMeasureToolVisibility(true);
            }
            else
            {
                SetMeasureToolVisibility(false);
            }
        }

        /// <summary>
        /// A measurement index of -1 selects the whole group named by groupindex. Any other index
        /// selects that one measurement in the group. In both cases the measure toolbar is then
        /// disabled while the selection is shown.
        /// </summary>
        private void MeasurementLegend_ItemSelect(string groupindex, int measurementindex)
        {
            if (measurementindex == -1)
            {
                mMeasureToolControl.MeasureTool.MeasureSelectRequest(groupindex);
                mMeasureToolControl.DisableToolBar();
            }
            else
            {
                mMeasureToolControl.MeasureTool.MeasureSelectRequest(groupindex, measurementindex);
                mMeasureToolControl.DisableToolBar();
            }
        }
        #endregion
    }
}
