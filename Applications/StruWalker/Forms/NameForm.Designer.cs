namespace TALLENEX.Applications.StruWalker.Forms
{
    partial class NameForm
    {
        private System.ComponentModel.IContainer components = null;

        private TALLENEX.Shared.Controls.ACUltraLabel mNameLabel;
        private TALLENEX.Shared.Controls.ACUltraTextBox mNameTextBox;
        private TALLENEX.Shared.Controls.ACUltraButton mOKButton;
        private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameForm));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.mNameLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mNameTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.mNameTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mNameLabel
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.mNameLabel.Appearance = appearance4;
            resources.ApplyResources(this.mNameLabel, "mNameLabel");
            this.mNameLabel.Name = "mNameLabel";
            // 
            // mNameTextBox
            // 
            resources.ApplyResources(this.mNameTextBox, "mNameTextBox");
            this.mNameTextBox.BindingColumnName = "";
            this.mNameTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mNameTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mNameTextBox.IsEmailAddress = false;
            this.mNameTextBox.Name = "mNameTextBox";
            this.mNameTextBox.ShowOverflowIndicator = true;
            this.mNameTextBox.Watermark = "";
            this.mNameTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mNameTextBox.WatermarkItalic = false;
            // 
            // mOKButton
            // 
            resources.ApplyResources(this.mOKButton, "mOKButton");
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCancelButton
            // 
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // NameForm
            // 
            this.AcceptButton = this.mOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.Controls.Add(this.mNameLabel);
            this.Controls.Add(this.mNameTextBox);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.Name = "NameForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NameForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.mNameTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
