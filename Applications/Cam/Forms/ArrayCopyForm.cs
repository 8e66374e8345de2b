/*
 * A dialog that collects the settings for an array copy: how many rows and columns, and the
 * spacing between them. The counts come from integer editors, and ToCount falls back to each
 * editor's minimum when a field has been cleared. The spacings are read as text and converted to
 * millimetres by GetDistance. That parsing, and the editor masks set in the second constructor,
 * both depend on the units provider; when none is given, the form is treated as metric. The OK and
 * Cancel buttons carry their DialogResult values.
 */
using System;
using System.Windows.Forms;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam.Forms
{
    public class ArrayCopyForm : BaseForm
    {
        /// <summary>
        /// Leaves mUnitsProvider unset, so the spacing properties read the text as metric.
        /// </summary>
        public ArrayCopyForm()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        /// <summary>
        /// unitsProvider must not be null, because its Units are read right after
        /// InitializeComponent.
        /// </summary>
        public ArrayCopyForm(IUnitsProvider unitsProvider)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            mUnitsProvider = unitsProvider;

            // Metric keeps the designer's decimal editors. Imperial switches them to a feet,
            // inches and fraction mask whose denominator is ImperialPrecision; a precision of 16
            // starts the field at 0' 0 0/16".
            if (mUnitsProvider.Units == UnitsOfMeasurement.Imperial)
            {
                // This overrides the Raw and DecimalNumber settings that InitializeComponent gave
                // this editor, so it has to run after that call.
                mRowSpacingNumericEditor.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                mRowSpacingNumericEditor.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.StandardLength;
                mRowSpacingNumericEditor.InputMask = string.Format("-nnnnn' nn nn/{0}\"", mUnitsProvider.ImperialPrecision);
                mRowSpacingNumericEditor.Text = string.Format("0' 0 0/{0}\"", mUnitsProvider.ImperialPrecision);

                mColumnSpacingNumericEditor.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                mColumnSpacingNumericEditor.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.StandardLength;
                mColumnSpacingNumericEditor.InputMask = string.Format("-nnnnn' nn nn/{0}\"", mUnitsProvider.ImperialPrecision);
                mColumnSpacingNumericEditor.Text = string.Format("0' 0 0/{0}\"", mUnitsProvider.ImperialPrecision);
            }
        }

        /// <summary>
        /// The count editors start at 1 and have a minimum of 1.
        /// </summary>
        public int NumColumns
        {
            get { return ToCount(mNumColumnsNumericEditor); }
        }

        public int NumRows
        {
            get { return ToCount(mNumRowsNumericEditor); }
        }

        /// <summary>
        /// The count editors are Nullable, so a cleared field yields null or DBNull. That case
        /// returns MinValue, which is 1 for both counts.
        /// </summary>
        private static int ToCount(ACUltraNumericEditor editor)
        {
            object value = editor.Value;
            if (value == null || value is DBNull)
            {
                return Convert.ToInt32(editor.MinValue);
            }
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// In millimetres, whatever the display units.
        /// </summary>
        public double ColumnSpacing
        {
            get { return GetDistance(mColumnSpacingNumericEditor); }
        }

        public double RowSpacing
        {
            get { return GetDistance(mRowSpacingNumericEditor); }
        }

        /// <summary>
        /// Returns the spacing in millimetres, or 0 when the text parses neither as a plain number
        /// nor as a Length.
        /// </summary>
        public double GetDistance(ACUltraMaskedEdit editor)
        {
            // If both parses fail, this 0 is what gets returned.
            double value = 0.0;
            Length distance = new Length();

            // In metric a plain number is returned as typed. Imperial units skip that step, so
            // feet-and-inches text always goes through Length.TryParse.
            if ((mUnitsProvider != null && mUnitsProvider.Units != UnitsOfMeasurement.Metric) || !Double.TryParse(editor.Text, out value))
            {
                // mUnitsProvider is passed as is, so it is null when the parameterless constructor
                // was used.
                if (Length.TryParse(editor.Text, mUnitsProvider, out distance))
                {
                    value = distance.Millimeters;
                }
            }

            return value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from Dispose rather than
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArrayCopyForm));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.mNumRowsLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mNumColumnsLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mNumRowsNumericEditor = new TALLENEX.Shared.Controls.ACUltraNumericEditor();
            this.mNumColumnsNumericEditor = new TALLENEX.Shared.Controls.ACUltraNumericEditor();
            this.mRowSpacingLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mColumnSpacingLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mOkButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mRowSpacingNumericEditor = new TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit();
            this.mColumnSpacingNumericEditor = new TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit();
            ((System.ComponentModel.ISupportInitialize)(this.mNumRowsNumericEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNumColumnsNumericEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // mNumRowsLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.mNumRowsLabel.Appearance = appearance2;
            resources.ApplyResources(this.mNumRowsLabel, "mNumRowsLabel");
            this.mNumRowsLabel.Name = "mNumRowsLabel";
            // 
            // mNumColumnsLabel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.mNumColumnsLabel.Appearance = appearance4;
            resources.ApplyResources(this.mNumColumnsLabel, "mNumColumnsLabel");
            this.mNumColumnsLabel.Name = "mNumColumnsLabel";
            // 
            // mNumRowsNumericEditor
            // 
            this.mNumRowsNumericEditor.BindingColumnName = "";
            this.mNumRowsNumericEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
            this.mNumRowsNumericEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            resources.ApplyResources(this.mNumRowsNumericEditor, "mNumRowsNumericEditor");
            this.mNumRowsNumericEditor.MinValue = 1;
            this.mNumRowsNumericEditor.Name = "mNumRowsNumericEditor";
            this.mNumRowsNumericEditor.Nullable = true;
            this.mNumRowsNumericEditor.Value = 1;
            // 
            // mNumColumnsNumericEditor
            // 
            this.mNumColumnsNumericEditor.BindingColumnName = "";
            this.mNumColumnsNumericEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
            this.mNumColumnsNumericEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            resources.ApplyResources(this.mNumColumnsNumericEditor, "mNumColumnsNumericEditor");
            this.mNumColumnsNumericEditor.MinValue = 1;
            this.mNumColumnsNumericEditor.Name = "mNumColumnsNumericEditor";
            this.mNumColumnsNumericEditor.Nullable = true;
            this.mNumColumnsNumericEditor.Value = 1;
            // 
            // mRowSpacingLabel
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.mRowSpacingLabel.Appearance = appearance3;
            resources.ApplyResources(this.mRowSpacingLabel, "mRowSpacingLabel");
            this.mRowSpacingLabel.Name = "mRowSpacingLabel";
            // 
            // mColumnSpacingLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mColumnSpacingLabel.Appearance = appearance1;
            resources.ApplyResources(this.mColumnSpacingLabel, "mColumnSpacingLabel");
            this.mColumnSpacingLabel.Name = "mColumnSpacingLabel";
            // 
            // mOkButton
            // 
            this.mOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.mOkButton, "mOkButton");
            this.mOkButton.Name = "mOkButton";
            this.mOkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mRowSpacingNumericEditor
            // 
            resources.ApplyResources(this.mRowSpacingNumericEditor, "mRowSpacingNumericEditor");
            resources.ApplyResources(appearance5, "appearance5");
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            appearance5.ForceApplyResources = "|FontData";
            this.mRowSpacingNumericEditor.Appearance = appearance5;
            this.mRowSpacingNumericEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
            this.mRowSpacingNumericEditor.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.mRowSpacingNumericEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            this.mRowSpacingNumericEditor.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.DecimalNumber;
            this.mRowSpacingNumericEditor.MaxValue = 999999999;
            this.mRowSpacingNumericEditor.MinValue = -999999999;
            this.mRowSpacingNumericEditor.Name = "mRowSpacingNumericEditor";
            // 
            // mColumnSpacingNumericEditor
            // 
            resources.ApplyResources(this.mColumnSpacingNumericEditor, "mColumnSpacingNumericEditor");
            resources.ApplyResources(appearance6, "appearance6");
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            appearance6.ForceApplyResources = "|FontData";
            this.mColumnSpacingNumericEditor.Appearance = appearance6;
            this.mColumnSpacingNumericEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
            this.mColumnSpacingNumericEditor.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.mColumnSpacingNumericEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            this.mColumnSpacingNumericEditor.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.DecimalNumber;
            this.mColumnSpacingNumericEditor.MaxValue = 999999999;
            this.mColumnSpacingNumericEditor.MinValue = -999999999;
            this.mColumnSpacingNumericEditor.Name = "mColumnSpacingNumericEditor";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mColumnSpacingNumericEditor);
            this.Controls.Add(this.mRowSpacingNumericEditor);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mOkButton);
            this.Controls.Add(this.mColumnSpacingLabel);
            this.Controls.Add(this.mRowSpacingLabel);
            this.Controls.Add(this.mNumColumnsNumericEditor);
            this.Controls.Add(this.mNumRowsNumericEditor);
            this.Controls.Add(this.mNumColumnsLabel);
            this.Controls.Add(this.mNumRowsLabel);
            this.Name = "ArrayCopyForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.mNumRowsNumericEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNumColumnsNumericEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// This is set only by the second constructor, and both that constructor and GetDistance
        /// read it.
        /// </summary>
        private IUnitsProvider mUnitsProvider;
        private System.ComponentModel.IContainer components = null;
        private TALLENEX.Shared.Controls.ACUltraLabel mNumRowsLabel;
        private TALLENEX.Shared.Controls.ACUltraLabel mNumColumnsLabel;
        private TALLENEX.Shared.Controls.ACUltraNumericEditor mNumRowsNumericEditor;
        private TALLENEX.Shared.Controls.ACUltraNumericEditor mNumColumnsNumericEditor;
        private TALLENEX.Shared.Controls.ACUltraLabel mRowSpacingLabel;
        private TALLENEX.Shared.Controls.ACUltraLabel mColumnSpacingLabel;
        private TALLENEX.Shared.Controls.ACUltraButton mOkButton;
        private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
        /// <summary>
        /// Despite the "NumericEditor" name, this is a masked edit, and GetDistance reads its Text
        /// rather than a typed Value.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit mRowSpacingNumericEditor;
        private TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit mColumnSpacingNumericEditor;
    }
}
