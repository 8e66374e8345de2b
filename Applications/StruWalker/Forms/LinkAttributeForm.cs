/*
 * Lets the user type or browse to a file path and turns that text into a LinkAttribute. Each text
 * change rebuilds the attribute, which the Link property exposes. The OK and Cancel buttons close
 * the dialog with the matching DialogResult through AcceptButton and CancelButton.
 */
using Infragistics.Win.UltraWinEditors;
using System;
namespace TALLENEX.Applications.StruWalker.Forms
{
    using TALLENEX.Applications.StruWalker.Controls;
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Controls.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class LinkAttributeForm : BaseFormLite
    {
        private IContainer components;
        private LinkAttribute mLink;
        private ACUltraButton mOKButton;
        private ACUltraButton mCancelButton;
        private ACUltraLabel mLinkLabel;
        private ACUltraTextBox mLinkTextBox;

        public LinkAttributeForm()
        {
            this.InitializeComponent();
        }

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
            Infragistics.Win.UltraWinEditors.EditorButton browseButton = new EditorButton("Browse");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkAttributeForm));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.mLinkTextBox = new ACUltraTextBox();
            this.mLinkLabel = new ACUltraLabel();
            this.mOKButton = new ACUltraButton();
            this.mCancelButton = new ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.mLinkTextBox)).BeginInit();
            base.SuspendLayout();
            // 
            // mLinkTextBox
            // 
            this.mLinkTextBox.BindingColumnName = "";
            this.mLinkTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            resources.ApplyResources(appearance2, "appearance1");
            browseButton.Appearance = appearance2;
            browseButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            browseButton.Key = "Browse";
            resources.ApplyResources(browseButton, "editorButton1");
            this.mLinkTextBox.ButtonsRight.Add(browseButton);
            this.mLinkTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.mLinkTextBox, "mLinkTextBox");
            this.mLinkTextBox.IsEmailAddress = false;
            this.mLinkTextBox.Name = "mLinkTextBox";
            this.mLinkTextBox.Watermark = "";
            this.mLinkTextBox.WatermarkColor = Color.Silver;
            this.mLinkTextBox.WatermarkItalic = false;
            this.mLinkTextBox.ValueChanged += new System.EventHandler(this.LinkTextBox_ValueChanged);
            this.mLinkTextBox.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.LinkTextBox_EditorButtonClick);
            // 
            // mLinkLabel
            // 
            appearance3.BackColor = Color.Transparent;
            this.mLinkLabel.Appearance = appearance3;
            resources.ApplyResources(this.mLinkLabel, "mLinkLabel");
            this.mLinkLabel.Name = "mLinkLabel";
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.mOKButton, "mOKButton");
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // LinkAttributeForm
            // 
            base.AcceptButton = this.mOKButton;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.mCancelButton;
            base.Controls.Add(this.mCancelButton);
            base.Controls.Add(this.mOKButton);
            base.Controls.Add(this.mLinkLabel);
            base.Controls.Add(this.mLinkTextBox);
            base.Name = "LinkAttributeForm";
            ((System.ComponentModel.ISupportInitialize)(this.mLinkTextBox)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Returns null until the text box value has changed at least once.
        /// </summary>
        public LinkAttribute Link
        {
            get
            {
                return this.mLink;
            }
        }

        private void LinkTextBox_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // Handles only the "Browse" key, which is the one editor button added in
            // InitializeComponent.
            if (e.Button.Key == "Browse")
            {
                OpenFileDialog dialog = new OpenFileDialog();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    dialog.DereferenceLinks = true;
                    // Setting Text raises ValueChanged, so mLink is rebuilt from the chosen file
                    // path.
                    this.mLinkTextBox.Text = dialog.FileName;
                }
            }
        }

        private void LinkTextBox_ValueChanged(object sender, EventArgs e)
        {
            // A new LinkAttribute is made on every edit, so Link always matches the latest text,
            // even when that text is empty.
            this.mLink = new LinkAttribute(this.mLinkTextBox.Text);
        }
    }
}
