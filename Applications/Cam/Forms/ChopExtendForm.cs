/*
 * Dialog that reads a signed distance and a direction from a masked text box and a two-item option
 * set. The constructors give the box a plain double mask or, for imperial units, a feet, inches
 * and fraction mask. They enable the direction choice only when isAPlate is true. TryGetDistance
 * parses the text into a distance and casts the checked option index to ChopExtendDirection.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Applications.Cam.Forms
{
	public class ChopExtendForm : TALLENEX.Shared.Controls.Forms.BaseForm
	{
		/// <summary>
		/// Stays null with the one-argument constructor, which sends TryGetDistance straight to the
		/// metric parse.
		/// </summary>
		private IUnitsProvider mUnitsProvider = null;

		public ChopExtendForm(bool isAPlate)
		{
			this.InitializeComponent();

			this.mOptionSet.CheckedIndex = 0;
			// When disabled, the option stays at index 0, so TryGetDistance reports the first
			// direction.
			this.mOptionSet.Enabled = isAPlate;
		}
		/// <summary>
		/// unitsProvider must be non-null, since its Units is read right after initialization.
		/// </summary>
		public ChopExtendForm(bool isAPlate, IUnitsProvider unitsProvider)
		{
			this.InitializeComponent();

			this.mOptionSet.CheckedIndex = 0;
			this.mOptionSet.Enabled = isAPlate;

			this.mUnitsProvider = unitsProvider;
			// Imperial entry uses a feet, inches and fraction mask whose denominator is the
			// provider's precision; the starting text is that mask filled with zeros.
			if(this.mUnitsProvider.Units == UnitsOfMeasurement.Imperial)
			{
                // Literals are included in the text later handed to Length.TryParse.
                this.mTextBox.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                this.mTextBox.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.SignedInteger;
				this.mTextBox.InputMask = string.Format("-nnnnn' nn nn/{0}\"", mUnitsProvider.ImperialPrecision);
                this.mTextBox.Text = string.Format("0' 0 0/{0}\"", mUnitsProvider.ImperialPrecision);
			}
		}

		public bool TryGetDistance(out double distance, out ChopExtendDirection direction)
		{
			Length value = new Length();
			// Option items are in ChopExtendDirection order, with index 0 as the default.
			direction = (ChopExtendDirection)this.mOptionSet.CheckedIndex;

			// Metric text is taken as typed; text that fails this parse still goes on to
			// Length.TryParse.
			if((mUnitsProvider == null || mUnitsProvider.Units == UnitsOfMeasurement.Metric) && double.TryParse(this.mTextBox.Text, out distance))
			{
				return true;
			}

			if(Length.TryParse(this.mTextBox.Text, mUnitsProvider, out value))
			{
				// Imperial text, and metric text that double.TryParse rejects, is converted
				// through Length into millimetres.
				distance = value.Millimeters;
				return true;
			}

			// Direction is set even on failure, so callers must check the return value before
			// using either output.
			distance = 0d;
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChopExtendForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.mLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.mOkButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.mOptionSet = new TALLENEX.Shared.Controls.ACUltraOptionSet();
			this.mTextBox = new TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit();
			((System.ComponentModel.ISupportInitialize)(this.mOptionSet)).BeginInit();
			this.SuspendLayout();
			// 
			// mLabel
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
			resources.ApplyResources(appearance1, "appearance1");
			appearance1.ForceApplyResources = "FontData|";
			this.mLabel.Appearance = appearance1;
			resources.ApplyResources(this.mLabel, "mLabel");
			this.mLabel.Name = "mLabel";
			// 
			// mOkButton
			// 
			resources.ApplyResources(this.mOkButton, "mOkButton");
			this.mOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOkButton.Name = "mOkButton";
			this.mOkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// mCancelButton
			// 
			resources.ApplyResources(this.mCancelButton, "mCancelButton");
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// mOptionSet
			// 
			appearance3.BackColorDisabled = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
			resources.ApplyResources(appearance3, "appearance3");
			appearance3.ForceApplyResources = "FontData|";
			this.mOptionSet.Appearance = appearance3;
			this.mOptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			resources.ApplyResources(this.mOptionSet, "mOptionSet");
			valueListItem1.DataValue = 0;
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem1.ForceApplyResources = "";
			valueListItem2.DataValue = 1;
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem2.ForceApplyResources = "";
			this.mOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
			this.mOptionSet.Name = "mOptionSet";
			// 
			// mTextBox
			// 
			resources.ApplyResources(appearance2, "appearance2");
			resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
			appearance2.ForceApplyResources = "|FontData";
			this.mTextBox.Appearance = appearance2;
			this.mTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mTextBox.DataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			this.mTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.mTextBox.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.SignedDouble;
			this.mTextBox.InputMask = "{double:-9.4}";
			resources.ApplyResources(this.mTextBox, "mTextBox");
			this.mTextBox.MaxValue = 999999999;
			this.mTextBox.MinValue = -999999999;
			this.mTextBox.Name = "mTextBox";
			// 
			// ChopExtendForm
			// 
			this.AcceptButton = this.mOkButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.Controls.Add(this.mTextBox);
			this.Controls.Add(this.mOptionSet);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkButton);
			this.Controls.Add(this.mLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ChopExtendForm";
			((System.ComponentModel.ISupportInitialize)(this.mOptionSet)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;

		private TALLENEX.Shared.Controls.ACUltraLabel mLabel;
		private TALLENEX.Shared.Controls.ACUltraButton mOkButton;
		private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
		private TALLENEX.Shared.Controls.ACUltraOptionSet mOptionSet;
		private TALLENEX.Shared.Controls.ACUltraMaskedNumericEdit mTextBox;
	}
}
