using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker.Forms
{
    partial class WeldFixForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeldFixForm));
            Infragistics.Win.Appearance labelAppearance = new Infragistics.Win.Appearance();
            this.warningsCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.filletEdgeCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.overlapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.okButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.cancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.trimClashCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mergeCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.insertMissingCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.noPartContactCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mIncompleteWeldsCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mFlangeWebSizeCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mInformationLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.warningsCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filletEdgeCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.overlapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trimClashCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mergeCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.insertMissingCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noPartContactCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mIncompleteWeldsCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFlangeWebSizeCheckBox)).BeginInit();
            this.SuspendLayout();
            // 
            // warningsCheckBox
            // 
            resources.ApplyResources(this.warningsCheckBox, "warningsCheckBox");
            this.warningsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.warningsCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.warningsCheckBox.BindingColumnName = "";
            this.warningsCheckBox.Name = "warningsCheckBox";
            // 
            // filletEdgeCheckBox
            // 
            resources.ApplyResources(this.filletEdgeCheckBox, "filletEdgeCheckBox");
            this.filletEdgeCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.filletEdgeCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.filletEdgeCheckBox.BindingColumnName = "";
            this.filletEdgeCheckBox.Name = "filletEdgeCheckBox";
            // 
            // overlapCheckBox
            // 
            resources.ApplyResources(this.overlapCheckBox, "overlapCheckBox");
            this.overlapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.overlapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.overlapCheckBox.BindingColumnName = "";
            this.overlapCheckBox.Name = "overlapCheckBox";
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
            // trimClashCheckBox
            // 
            resources.ApplyResources(this.trimClashCheckBox, "trimClashCheckBox");
            this.trimClashCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.trimClashCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.trimClashCheckBox.BindingColumnName = "";
            this.trimClashCheckBox.Name = "trimClashCheckBox";
            // 
            // mergeCheckBox
            // 
            resources.ApplyResources(this.mergeCheckBox, "mergeCheckBox");
            this.mergeCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mergeCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mergeCheckBox.BindingColumnName = "";
            this.mergeCheckBox.Name = "mergeCheckBox";
            // 
            // insertMissingCheckBox
            // 
            resources.ApplyResources(this.insertMissingCheckBox, "insertMissingCheckBox");
            this.insertMissingCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.insertMissingCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.insertMissingCheckBox.BindingColumnName = "";
            this.insertMissingCheckBox.Name = "insertMissingCheckBox";
            // 
            // noPartContactCheckBox
            // 
            resources.ApplyResources(this.noPartContactCheckBox, "noPartContactCheckBox");
            this.noPartContactCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.noPartContactCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.noPartContactCheckBox.BindingColumnName = "";
            this.noPartContactCheckBox.Name = "noPartContactCheckBox";
            // 
            // mIncompleteWeldsCheckBox
            // 
            resources.ApplyResources(this.mIncompleteWeldsCheckBox, "mIncompleteWeldsCheckBox");
            this.mIncompleteWeldsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mIncompleteWeldsCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mIncompleteWeldsCheckBox.BindingColumnName = "";
            this.mIncompleteWeldsCheckBox.Name = "mIncompleteWeldsCheckBox";
            // 
            // mFlangeWebSizeCheckBox
            // 
            resources.ApplyResources(this.mFlangeWebSizeCheckBox, "mFlangeWebSizeCheckBox");
            this.mFlangeWebSizeCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mFlangeWebSizeCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mFlangeWebSizeCheckBox.BindingColumnName = "";
            this.mFlangeWebSizeCheckBox.Name = "mFlangeWebSizeCheckBox";
            // 
            // mInformationLabel
            // 
            labelAppearance.BackColor = System.Drawing.Color.LemonChiffon;
            labelAppearance.BorderColor = System.Drawing.Color.Black;
            this.mInformationLabel.Appearance = labelAppearance;
            this.mInformationLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mInformationLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.mInformationLabel, "mInformationLabel");
            this.mInformationLabel.Name = "mInformationLabel";
            // 
            // WeldFixForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mInformationLabel);
            this.Controls.Add(this.noPartContactCheckBox);
            this.Controls.Add(this.insertMissingCheckBox);
            this.Controls.Add(this.mergeCheckBox);
            this.Controls.Add(this.mIncompleteWeldsCheckBox);
            this.Controls.Add(this.mFlangeWebSizeCheckBox);
            this.Controls.Add(this.trimClashCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.overlapCheckBox);
            this.Controls.Add(this.filletEdgeCheckBox);
            this.Controls.Add(this.warningsCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WeldFixForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.warningsCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filletEdgeCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.overlapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trimClashCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mergeCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.insertMissingCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noPartContactCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mIncompleteWeldsCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFlangeWebSizeCheckBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ACUltraCheckBox warningsCheckBox;
        private ACUltraCheckBox filletEdgeCheckBox;
        private ACUltraCheckBox overlapCheckBox;
        private ACUltraCheckBox trimClashCheckBox;
        private ACUltraButton okButton;
        private ACUltraButton cancelButton;
        private ACUltraCheckBox mergeCheckBox;
        private ACUltraCheckBox insertMissingCheckBox;
        private ACUltraCheckBox noPartContactCheckBox;
        private ACUltraCheckBox mIncompleteWeldsCheckBox;
        private ACUltraCheckBox mFlangeWebSizeCheckBox;
        private ACUltraLabel mInformationLabel;
    }
}
