/*
 * A dialog that sets one property to one value on a batch of welds. The property combo is bound to
 * a table built by WeldBatchEditor.CreatePropertyTable, and each row carries a key, a caption, a
 * DataType and a Common flag. Choosing a property rebuilds the value editor for that type and
 * shows the welds' shared value from GetCommonValue. Apply and OK both go through ApplyChange,
 * which converts the value text, calls ChangeProperty and refreshes the assembly grid. The
 * mAllowClose flag is shared by ApplyChange, the two click handlers and OnClosing, so that OK with
 * bad input leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility.Commands;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Applications.StruWalker.Controls;
using System.Data.SqlClient;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Utility;
using System.Globalization;

namespace TALLENEX.Applications.StruWalker.Forms
{
    public class WeldBatchUpdateForm : BaseForm
    {
        /// <summary>
        /// Supplies the unit system used to parse, format and default Length values.
        /// </summary>
        StruWalkerControl mStruwalkerControl;
        /// <summary>
        /// Told which assemblies changed after each applied change.
        /// </summary>
        AssemblyWeldGridControl mAssemblyGridControl;
        private ACUltraButton okButton;
        private ACUltraButton cancelButton;
        private ACUltraLabel acUltraLabel1;
        private ACUltraComboEditor propertyComboEditor;
        private ACUltraLabel acUltraLabel2;
        private ACUltraComboEditor positionComboEditor;
        private ACUltraLabel acUltraLabel3;
        private ACUltraComboEditor valueComboEditor;
        private ACUltraButton applyButton;

        /// <summary>
        /// Holds the welds, records a command per change and tracks the assemblies it modified.
        /// </summary>
        WeldBatchEditor mBatchEditor;
        /// <summary>
        /// Rows are looked up with Rows.Find on the combo's key value, which needs the table to
        /// have a primary key matching those keys.
        /// </summary>
        DataTable mPropertyTable;

        /// <summary>
        /// Static, so every instance shares it. It starts at "Size" and afterwards holds the key
        /// last selected when a dialog closed.
        /// </summary>
        static string _Property = "Size";
        /// <summary>
        /// Assigned only in PropertyComboEditor_SelectionChanged, and ApplyChange reads it without
        /// a check, so a property row must have been selected first.
        /// </summary>
        Type mRequiredType;
        bool mAllowClose = true;
        public WeldBatchUpdateForm( IEnumerable<Weld> welds, StruWalkerControl struwalkerControl, AssemblyWeldGridControl assemblyGridControl)
        {
            mStruwalkerControl = struwalkerControl;
            mAssemblyGridControl = assemblyGridControl;

            InitializeComponent();

            // Set again after binding, where the remembered key is matched against the table's Key
            // column.
            propertyComboEditor.Value = _Property;

            // The editor and table must exist before DataSource is set, because binding and the
            // Value assignment can raise SelectionChanged, whose handler uses both.
            mBatchEditor = new WeldBatchEditor(welds);
            mPropertyTable = WeldBatchEditor.CreatePropertyTable();
            propertyComboEditor.DataSource = mPropertyTable;
            propertyComboEditor.ValueMember = "Key";
            propertyComboEditor.DisplayMember = "Caption";
            // Matched against the Key column. When it selects a row, SelectionChanged builds the
            // value editor for that property.
            propertyComboEditor.Value = _Property;
        }

        /// <summary>
        /// Commands recorded by the editor for every change applied through this dialog.
        /// </summary>
        public List<ICommand> CommandList
        {
            get
            {
                return mBatchEditor.CommandList;
            }
        }

        /// <summary>
        /// Reads the three combos, converts the value text to the property's type and applies it to
        /// every weld. When conversion fails, mAllowClose is cleared so OnClosing keeps the dialog
        /// open after OK.
        /// </summary>
        private void ApplyChange()
        {
            // Starts each attempt as closable, so an earlier failure does not carry over.
            mAllowClose = true;
            string property = propertyComboEditor.Value as string;
            object propertyValue = null;
            if (mRequiredType.IsEnum)
            {
                // The value list holds enum members as DataValue, so the selected value already
                // has the right type.
                propertyValue = valueComboEditor.Value;
            }
            else if (mRequiredType == typeof(string))
            {
                propertyValue = valueComboEditor.Value as string;
            }
            else if (mRequiredType == typeof(bool))
            {
                propertyValue = (bool)valueComboEditor.Value;
            }
            else if (mRequiredType == typeof(double))
            {
                double d = 0.0;
                // With NumberStyles.Any and an en-US culture, "1,234.5" parses to 1234.5. A null
                // text from a non-string value makes TryParse return false.
                if (double.TryParse(valueComboEditor.Value as string, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out d))
                {
                    propertyValue = d;
                }
                else
                {
                    // Text such as "abc" is rejected, while thousands separators and currency
                    // symbols are accepted because of NumberStyles.Any.
                    mAllowClose = false;
                }
            }
            else if (mRequiredType == typeof(Length))
            {
                Length length;
                if (Length.TryParse(valueComboEditor.Value as string, mStruwalkerControl, out length))
                {
                    propertyValue = length;
                }
                else
                {
                    mAllowClose = false;
                }
            }
            else
            {
                // A property type with no conversion branch is reported as an error rather than
                // applied.
                mAllowClose = false;
            }

            if (!mAllowClose)
            {
                MessageBox.Show("Cannot convert value to appropriate type", StruCadSystemStrings.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // A null value means nothing is applied. This also happens when a string property's
            // value is not a string.
            if (propertyValue != null )
            {
                string weldPosition = positionComboEditor.Value as string;
                // Built from the displayed texts, so the recorded command names the property
                // caption and value as the user saw them.
                string commandName = string.Format(StruCadSystemStrings.WeldBatchEditCaption, propertyComboEditor.Text, valueComboEditor.Text);
                // Matches the DataValue strings given to positionComboEditor's items in
                // InitializeComponent. Any other value changes nothing, but the grid is still
                // refreshed.
                switch (weldPosition)
                {
                    case "Above":
                        mBatchEditor.ChangeProperty(Weld.WeldLinePositionEnum.Above, property, propertyValue, commandName);
                        break;
                    case "Below":
                        mBatchEditor.ChangeProperty(Weld.WeldLinePositionEnum.Below, property, propertyValue, commandName);
                        break;
                    case "Both":
                        // The property combo is limited to list items, so the key is expected to
                        // be found here.
                        DataRow r = mPropertyTable.Rows.Find(propertyComboEditor.Value);
                        // Common properties are not kept per side, so a null position tells the
                        // editor to change the weld as a whole.
                        if ( r.Field<bool>("Common") )
                        {
                            mBatchEditor.ChangeProperty(null, property, propertyValue, commandName);
                        }
                        else
                        {
                            mBatchEditor.ChangeProperty(Weld.WeldLinePositionEnum.Both, property, propertyValue, commandName);
                        }
                        break;
                }

                //update display
                mAssemblyGridControl.UpdateAssemblies(mBatchEditor.ModifiedAssemblies);
            }
        }

        /// <summary>
        /// okButton has DialogResult.OK, so OK closes the form right after its Click handler. A
        /// failed conversion in that handler cancels this close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // On OK, OKButton_Click has already run ApplyChange, so this reads that attempt's
            // result.
            e.Cancel = !mAllowClose;
            // Reset so a later close, for example through Cancel, is not blocked by an earlier
            // failure.
            mAllowClose = true;
            // Saved in a static field, so the next dialog opens on the same property.
            _Property = propertyComboEditor.Value as string;
            base.OnClosing(e);
        }


        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Apply never closes the form, so a failed conversion must not leave the flag blocking
            // a later close.
            ApplyChange();
            mAllowClose = true;
        }

        /// <summary>
        /// Leaves mAllowClose as ApplyChange set it, because OnClosing reads it next.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            ApplyChange();
        }

        /// <summary>
        /// Rebuilds the value editor for the chosen property's type and fills in a default. A value
        /// shared by the welds replaces that default when GetCommonValue returns one.
        /// </summary>
        private void PropertyComboEditor_SelectionChanged(object sender, EventArgs e)
        {
            // Find returns null when Value is not a key, for example on the constructor's first
            // assignment before binding. In that case nothing happens.
            DataRow r = mPropertyTable.Rows.Find(propertyComboEditor.Value);
            if (r != null)
            {
                mRequiredType = r.Field<Type>("DataType");
                if (mRequiredType.IsEnum)
                {
                    // Enum and bool values are limited to list items, so ApplyChange can use the
                    // selected value without parsing.
                    valueComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                    // A new list replaces the one built for the previously selected property.
                    valueComboEditor.ValueList = new ValueList();
                    foreach (var v in Enum.GetValues(mRequiredType))
                    {
                        // The stored value is the enum member, and the localized text is only for
                        // display.
                        valueComboEditor.ValueList.ValueListItems.Add(v, v.GetLocalisedEnumValue());
                    }
                    // The first enum member is the default selection.
                    valueComboEditor.Value = valueComboEditor.ValueList.ValueListItems[0].DataValue;
                }
                else if (mRequiredType == typeof(bool))
                {
                    valueComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                    valueComboEditor.ValueList = new ValueList();
                    valueComboEditor.ValueList.ValueListItems.Add(true, StruCadSystemStrings.YesCaption);
                    valueComboEditor.ValueList.ValueListItems.Add(false, StruCadSystemStrings.NoCaption);
                    // Defaults to Yes.
                    valueComboEditor.Value = true;
                }
                else
                {
                    valueComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
                    // Free text entry is allowed and the fixed list is dropped, because
                    // ApplyChange parses the text for these types.
                    valueComboEditor.ValueList = null;

                    if ( mRequiredType == typeof(Length) )
                    {
                        // The default text uses the notation of the control's unit system so that
                        // Length.TryParse can read it back.
                        if (mStruwalkerControl.Units == UnitsOfMeasurement.Imperial)
                        {
                            // Zero inches in imperial notation, and a plain decimal zero
                            // otherwise.
                            valueComboEditor.Value = "0\"";
                        }
                        else
                        {
                            valueComboEditor.Value = "0.0";
                        }
                    }
                    else if ( mRequiredType == typeof(double))
                    {
                        valueComboEditor.Value = "0.0";
                    }
                    else if ( mRequiredType == typeof(string))
                    {
                        // An empty string is still non-null, so applying it clears the property on
                        // the welds.
                        valueComboEditor.Value = string.Empty;
                    }
                }

                // Common properties have no per-side value. The position is pinned to "Both" and
                // locked.
                bool isCommon = r.Field<bool>("Common");
                // Each property change resets the side to "Both". If this changes the selection,
                // PositionComboEditor_SelectionChanged runs with the same row.
                positionComboEditor.Value = "Both";
                positionComboEditor.Enabled = !isCommon;
                Weld.WeldLinePositionEnum? weldLinePosition = null;
                if ( !isCommon )
                {
                    weldLinePosition = Weld.WeldLinePositionEnum.Both;
                }
                // Common properties are queried with a null position, matching how ApplyChange
                // applies them.
                object value = mBatchEditor.GetCommonValue(propertyComboEditor.Value as string, weldLinePosition);
                if (value != null)
                {
                    if ( value is Length)
                    {
                        Length l = (Length)value;
                        // Lengths are shown as text in the control's units, because ApplyChange
                        // parses the value from text.
                        value = l.ToString(mStruwalkerControl, "M#.##");
                    }
                    else if (value is double)
                    {
                        // Formatted with the current culture so that double.TryParse in
                        // ApplyChange reads it back. For example, 2.5 becomes "2,5" under a
                        // comma-decimal culture and parses to 2.5.
                        value = ((double)value).ToString(NumberFormatInfo.CurrentInfo);
                    }

                    valueComboEditor.Value = value;
                }

            }
        }

        /// <summary>
        /// Changing the side shows the value shared by the welds on that side. When there is none,
        /// the current text stays.
        /// </summary>
        private void PositionComboEditor_SelectionChanged(object sender, EventArgs e)
        {
            DataRow r = mPropertyTable.Rows.Find(propertyComboEditor.Value);
            if (r != null)
            {
                bool isCommon = r.Field<bool>("Common");
                Weld.WeldLinePositionEnum? weldLinePosition = null;
                if ( !isCommon )
                {
                    // Maps the item strings to the editor's enum. An unmatched string leaves the
                    // position null, which queries as if the property were common.
                    switch (positionComboEditor.Value as string)
                    {
                        case "Both":
                            weldLinePosition = Weld.WeldLinePositionEnum.Both;
                            break;

                        case "Above":
                            weldLinePosition = Weld.WeldLinePositionEnum.Above;
                            break;

                        case "Below":
                            weldLinePosition = Weld.WeldLinePositionEnum.Below;
                            break;
                    }
                }

                object value = mBatchEditor.GetCommonValue(propertyComboEditor.Value as string, weldLinePosition);
                if (value != null)
                {
                    if (value is Length)
                    {
                        Length l = (Length)value;
                        value = l.ToString(mStruwalkerControl, "M#.##");
                    }
                    else if (value is double)
                    {
                        value = ((double)value).ToString(NumberFormatInfo.CurrentInfo);
                    }

                    // Shown as text or as the enum or bool item, in the same way as in
                    // PropertyComboEditor_SelectionChanged.
                    valueComboEditor.Value = value;
                }
            }
        }

        /// <summary>
        /// Releases the components container, if there is one, before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the controls, applies localized resources and wires the handlers. okButton
        /// carries DialogResult.OK and is the AcceptButton, so Enter runs OKButton_Click and then
        /// closes through OnClosing. The position items store "Above", "Below" and "Both" as data
        /// values, and their visible text comes from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeldBatchUpdateForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.okButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.cancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.acUltraLabel1 = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.propertyComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.acUltraLabel2 = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.positionComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.acUltraLabel3 = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.valueComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.applyButton = new TALLENEX.Shared.Controls.ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.propertyComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueComboEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // acUltraLabel1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.acUltraLabel1.Appearance = appearance1;
            resources.ApplyResources(this.acUltraLabel1, "acUltraLabel1");
            this.acUltraLabel1.Name = "acUltraLabel1";
            // 
            // propertyComboEditor
            // 
            resources.ApplyResources(this.propertyComboEditor, "propertyComboEditor");
            this.propertyComboEditor.BindingColumnName = null;
            this.propertyComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.propertyComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.propertyComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.propertyComboEditor.LimitToList = true;
            this.propertyComboEditor.Name = "propertyComboEditor";
            this.propertyComboEditor.SelectionChanged += new System.EventHandler(this.PropertyComboEditor_SelectionChanged);
            // 
            // acUltraLabel2
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.acUltraLabel2.Appearance = appearance11;
            resources.ApplyResources(this.acUltraLabel2, "acUltraLabel2");
            this.acUltraLabel2.Name = "acUltraLabel2";
            // 
            // positionComboEditor
            // 
            resources.ApplyResources(this.positionComboEditor, "positionComboEditor");
            this.positionComboEditor.BindingColumnName = null;
            this.positionComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.positionComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.positionComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = "Above";
            resources.ApplyResources(valueListItem1, "valueListItem4");
            valueListItem1.ForceApplyResources = "";
            valueListItem2.DataValue = "Below";
            resources.ApplyResources(valueListItem2, "valueListItem7");
            valueListItem2.ForceApplyResources = "";
            valueListItem3.DataValue = "Both";
            resources.ApplyResources(valueListItem3, "valueListItem8");
            valueListItem3.ForceApplyResources = "";
            this.positionComboEditor.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.positionComboEditor.Name = "positionComboEditor";
            this.positionComboEditor.SelectionChanged += new System.EventHandler(this.PositionComboEditor_SelectionChanged);
            // 
            // acUltraLabel3
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            this.acUltraLabel3.Appearance = appearance16;
            resources.ApplyResources(this.acUltraLabel3, "acUltraLabel3");
            this.acUltraLabel3.Name = "acUltraLabel3";
            // 
            // valueComboEditor
            // 
            resources.ApplyResources(this.valueComboEditor, "valueComboEditor");
            this.valueComboEditor.BindingColumnName = null;
            this.valueComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.valueComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.valueComboEditor.Name = "valueComboEditor";
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.applyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // WeldBatchUpdateForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.valueComboEditor);
            this.Controls.Add(this.acUltraLabel3);
            this.Controls.Add(this.positionComboEditor);
            this.Controls.Add(this.acUltraLabel2);
            this.Controls.Add(this.propertyComboEditor);
            this.Controls.Add(this.acUltraLabel1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "WeldBatchUpdateForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.propertyComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueComboEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
