/*
 * A dialog that asks for one length, with a label, a single text box and OK/Cancel buttons; Enter
 * acts as OK and Escape as Cancel. After the dialog closes, the caller reads the typed value
 * through TryGetDistance.
 */
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Shared;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Applications.Cam.Forms
{
	public partial class LengthForm : BaseForm
	{
		public LengthForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Return the length entered in real length units of millimeters.
		/// </summary>
		/// <param name="distance">The value in millimters (real length)</param>
		/// <returns>Returns True if successful in getting a valid value.  False otherwise.</returns>
		public bool TryGetDistance(out double distance)
		{
			// The text is parsed as it stands, using the current culture and with no unit
			// conversion. Empty or non-numeric text such as "abc" returns false and sets distance
			// to 0.
			return(double.TryParse(this.mTextBox.Text, out distance) == true);
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LengthForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.mLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.mTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
			this.mOkButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
			((System.ComponentModel.ISupportInitialize)(this.mTextBox)).BeginInit();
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
			// mTextBox
			// 
			this.mTextBox.BindingColumnName = "";
			this.mTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			resources.ApplyResources(this.mTextBox, "mTextBox");
			this.mTextBox.Name = "mTextBox";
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
			// LengthForm
			// 
			this.AcceptButton = this.mOkButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkButton);
			this.Controls.Add(this.mTextBox);
			this.Controls.Add(this.mLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LengthForm";
			((System.ComponentModel.ISupportInitialize)(this.mTextBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		private TALLENEX.Shared.Controls.ACUltraLabel mLabel;
		private TALLENEX.Shared.Controls.ACUltraTextBox mTextBox;
		private TALLENEX.Shared.Controls.ACUltraButton mOkButton;
		private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
	}
}
