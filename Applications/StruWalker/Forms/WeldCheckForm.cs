/*
 * A settings dialog for the weld check, backed by public static fields that outlive any one form
 * instance. The constructor copies those statics into the controls. OnClosing copies the checkbox
 * states back, whichever button closed the dialog. The maximum opening is written back sooner,
 * each time its text box leaves edit mode. CreateChecker reads only the statics, so it can build a
 * WeldChecker without opening the form and reflects whatever was last saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;

using TALLENEX.Shared;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Applications.StruWalker.Forms
{
	public class WeldCheckForm : BaseForm
	{
	    private StruWalkerControl mStruWalkerControl;

		private System.ComponentModel.IContainer components;
		private ACUltraCheckBox overlapCheckBox;
		private ACUltraCheckBox clashCheckBox;
		private ACUltraCheckBox openingCheckBox;
		private ACUltraLabel maximumGapLabel;
		private ACUltraTextBox maxmimumOpeningTextBox;
		private ACUltraButton okButton;
		private ACUltraButton cancelButton;

		/// <summary>
		/// These static defaults are shared by every WeldCheckForm and by CreateChecker, and keep
		/// their values for the life of the process.
		/// </summary>
		public static bool _MissingSecondaryCheck = true;
		public static bool _IncompleteCheck = true;

		public static bool _OverlapCheck = true;
		public static bool _ClashCheck = true;
		public static bool _OpeningCheck = true;
		public static Length _MaximumOpening = (Length)1.0;
		public static bool _FlangeWebSizeCheck = true;

		private ACUltraCheckBox missingCheckBox;
		private ACUltraCheckBox incompleteCheckBox;
		private ACUltraCheckBox mFlangeWebCheckBox;
		private ACUltraLabel mInformationLabel;

		public WeldCheckForm(StruWalkerControl struWalkerControl)
		{
			InitializeComponent();

            mStruWalkerControl = struWalkerControl;

            overlapCheckBox.Checked = _OverlapCheck;
            clashCheckBox.Checked = _ClashCheck;
            openingCheckBox.Checked = _OpeningCheck;
            // Shows the stored opening length formatted through the StruWalker control, the same
            // way it is restored after bad input.
            maxmimumOpeningTextBox.Text = _MaximumOpening.ToString(mStruWalkerControl, "M#.#", System.Globalization.NumberFormatInfo.CurrentInfo);
            missingCheckBox.Checked = _MissingSecondaryCheck;
            incompleteCheckBox.Checked = _IncompleteCheck;
		    mFlangeWebCheckBox.Checked = _FlangeWebSizeCheck;

            mInformationLabel.Text = StruCadSystemStrings.WeldCheckFixToolsInformationCaption;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Copies back after the base handler runs, even when e.Cancel has been set or Cancel
			// was pressed.
			_OverlapCheck = overlapCheckBox.Checked;
			_ClashCheck = clashCheckBox.Checked;
			_OpeningCheck = openingCheckBox.Checked;
            _MissingSecondaryCheck = missingCheckBox.Checked;
			_IncompleteCheck = incompleteCheckBox.Checked;
            _FlangeWebSizeCheck = mFlangeWebCheckBox.Checked;
		}

        public static WeldChecker CreateChecker()
        {
            WeldChecker checker = new WeldChecker(_OverlapCheck, _ClashCheck, _OpeningCheck, _MissingSecondaryCheck, _IncompleteCheck, _FlangeWebSizeCheck);

            // MaximumOpening is passed only when the opening check is on; otherwise the checker
            // keeps whatever value it was constructed with.
            if (_OpeningCheck)
            {
                checker.MaximumOpening = _MaximumOpening;
            }

            return checker;
        }
		private void MaxmimumOpeningTextBox_AfterExitEditMode(object sender, EventArgs e)
		{
            Length newLength;

            // Parsing goes through the StruWalker control, the same one used to format the value;
            // on success the new length is stored at once rather than on closing.
            if (Length.TryParse(maxmimumOpeningTextBox.Text, mStruWalkerControl, out newLength))
            {
                _MaximumOpening = newLength;
            }
            else
            {
                // On a failed parse the text is reset to the last accepted length, so the box
                // never keeps a value the statics don't hold.
                maxmimumOpeningTextBox.Text = _MaximumOpening.ToString(mStruWalkerControl, "M#.#", System.Globalization.NumberFormatInfo.CurrentInfo);
            }
		}

		private void OpeningCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The label and text box follow the opening checkbox, so the limit can only be edited
			// while that check is selected.
			maxmimumOpeningTextBox.Enabled = openingCheckBox.Checked;
			maximumGapLabel.Enabled = openingCheckBox.Checked;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeldCheckForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.overlapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.clashCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.openingCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.maximumGapLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.maxmimumOpeningTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
			this.okButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.cancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.missingCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.incompleteCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.mFlangeWebCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
			this.mInformationLabel = new TALLENEX.Shared.Controls.ACUltraLabel();

			((System.ComponentModel.ISupportInitialize)(this.overlapCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clashCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.openingCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maxmimumOpeningTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.missingCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.incompleteCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mFlangeWebCheckBox)).BeginInit();
			this.SuspendLayout();
			// 
			// overlapCheckBox
			// 
			resources.ApplyResources(this.overlapCheckBox, "overlapCheckBox");
			this.overlapCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.overlapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.overlapCheckBox.BindingColumnName = "";
			this.overlapCheckBox.Name = "overlapCheckBox";
            // 
			// clashCheckBox
			// 
			resources.ApplyResources(this.clashCheckBox, "clashCheckBox");
			this.clashCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.clashCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.clashCheckBox.BindingColumnName = "";
			this.clashCheckBox.Name = "clashCheckBox";
			// 
			// openingCheckBox
			// 
			resources.ApplyResources(this.openingCheckBox, "openingCheckBox");
			this.openingCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.openingCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.openingCheckBox.BindingColumnName = "";
			this.openingCheckBox.Name = "openingCheckBox";
			this.openingCheckBox.CheckedChanged += new System.EventHandler(this.OpeningCheckBox_CheckedChanged);
			// 
			// maximumGapLabel
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			this.maximumGapLabel.Appearance = appearance1;
			resources.ApplyResources(this.maximumGapLabel, "maximumGapLabel");
			this.maximumGapLabel.Name = "maximumGapLabel";
			// 
			// maxmimumOpeningTextBox
			// 
			this.maxmimumOpeningTextBox.BindingColumnName = "";
			this.maxmimumOpeningTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
			this.maxmimumOpeningTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
			resources.ApplyResources(this.maxmimumOpeningTextBox, "maxmimumOpeningTextBox");
			this.maxmimumOpeningTextBox.IsEmailAddress = false;
			this.maxmimumOpeningTextBox.Name = "maxmimumOpeningTextBox";
			this.maxmimumOpeningTextBox.Watermark = "";
			this.maxmimumOpeningTextBox.WatermarkColor = System.Drawing.Color.Silver;
			this.maxmimumOpeningTextBox.WatermarkItalic = false;
			this.maxmimumOpeningTextBox.AfterExitEditMode += new System.EventHandler(this.MaxmimumOpeningTextBox_AfterExitEditMode);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// missingCheckBox
			// 
			this.missingCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.missingCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.missingCheckBox.BindingColumnName = "";
			resources.ApplyResources(this.missingCheckBox, "missingCheckBox");
			this.missingCheckBox.Name = "missingCheckBox";
			// 
			// incompleteCheckBox
			// 
			this.incompleteCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.incompleteCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.incompleteCheckBox.BindingColumnName = "";
			resources.ApplyResources(this.incompleteCheckBox, "incompleteCheckBox");
			this.incompleteCheckBox.Name = "incompleteCheckBox";
			// 
			// mFlangeWebCheckBox
			// 
			this.mFlangeWebCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.mFlangeWebCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
			this.mFlangeWebCheckBox.BindingColumnName = "";
			resources.ApplyResources(this.mFlangeWebCheckBox, "mFlangeWebCheckBox");
			this.mFlangeWebCheckBox.Name = "mFlangeWebCheckBox";
			// 
			// mInformationLabel
			// 
			appearance2.BackColor = System.Drawing.Color.LemonChiffon;
			appearance2.BorderColor = System.Drawing.Color.Black;
			this.mInformationLabel.Appearance = appearance2;
			this.mInformationLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mInformationLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
			resources.ApplyResources(this.mInformationLabel, "mInformationLabel");
			this.mInformationLabel.Name = "mInformationLabel";
			// 
			// WeldCheckForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.mInformationLabel);
			this.Controls.Add(this.incompleteCheckBox);
			this.Controls.Add(this.missingCheckBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.maxmimumOpeningTextBox);
			this.Controls.Add(this.maximumGapLabel);
			this.Controls.Add(this.openingCheckBox);
			this.Controls.Add(this.mFlangeWebCheckBox);
			this.Controls.Add(this.clashCheckBox);
			this.Controls.Add(this.overlapCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WeldCheckForm";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.overlapCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clashCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.openingCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maxmimumOpeningTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.missingCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.incompleteCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mFlangeWebCheckBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
