using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.Misc;
using TALLENEX.Shared.Graphics3D;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker
{
    public class RecordVideoForm : TALLENEX.Shared.Controls.Forms.BaseForm
    {
        /// <summary>
        /// Video file types and their extensions we support
        /// </summary>
        public readonly static List<TALLENEX.Shared.Utility.Pair<String, String>> FileTypes =
        new List<TALLENEX.Shared.Utility.Pair<String, String>>()
        {
            new TALLENEX.Shared.Utility.Pair<String, String>(TALLENEX.Shared.StruCad.StruCadSystemStrings.WmvCaption, ".wmv"),
            new TALLENEX.Shared.Utility.Pair<String, String>(TALLENEX.Shared.StruCad.StruCadSystemStrings.AviCaption, ".avi"),
        };
        
        private View3DControl mView3DControl;

        private System.ComponentModel.IContainer components;
        
        private ACUltraCheckBox mFrontBufferCaptureCheckbox;
        private ACUltraButton mCancelButton;
        private ACUltraButton mSaveButton;
        private ACUltraLabel mHeightLabel;
        private ACUltraLabel mWidthLabel;
        private ACUltraNumericEditor mHeightNumericEditor;
        private ACUltraNumericEditor mWidthNumericEditor;
        private ACUltraLabel mFilenameUltraLabel;
        private ACUltraTextBox mFilenameTextBox;
        private ACUltraLabel mFrameRateLabel;
        private ACUltraNumericEditor mFrameRateNumericEditor;
        private ACUltraNumericEditor mBitRateNumericEditor;
        private ACUltraLabel mBitRateLabel;
        private ACUltraCheckBox mCompressVideoCheckBox;

        public RecordVideoForm(View3DControl view3DControl)
        {
            InitializeComponent();

            mView3DControl = view3DControl;
            // disable the compress video feature when the compressor is missing:
            if (!File.Exists(TALLENEX.Shared.Utility.VideoCompressor.CompressVideoExecutablePath))
            {
                mCompressVideoCheckBox.Checked = false;
                mCompressVideoCheckBox.Enabled = false;
            }
        }

        public string FileName { get { return mFilenameTextBox.Text; } }

        public int VideoWidth { get { return (int)mWidthNumericEditor.Value; } }

        public int VideoHeight { get { return (int)mHeightNumericEditor.Value; } }

        public int FrameRate { get { return (int)mFrameRateNumericEditor.Value; } }

        public bool FrontBufferCapture { get { return mFrontBufferCaptureCheckbox.Checked; } }

        public bool CompressVideo { get { return mCompressVideoCheckBox.Checked; } }

        public int BitRate { get { return (int)mBitRateNumericEditor.Value; } }

        private DialogResult OpenFileDialog()
        {
            SaveFileDialog aVideoFileDialog = new SaveFileDialog();
            String aVideoFileFilter = String.Empty;
            String aFileExtension;
            foreach (TALLENEX.Shared.Utility.Pair<String, String> aPair in FileTypes)
            {
                aFileExtension = String.Empty;
                if (CompressVideo)
                {
                    aFileExtension = aPair.First + " (*" + aPair.Second + ")|*" + aPair.Second;
                    if (aVideoFileFilter != String.Empty)
                    {
                        aVideoFileFilter += "|";
                    }
                }
                else if (aPair.Second == ".avi")
                {
                    aFileExtension = aPair.First + " (*" + aPair.Second + ")|*" + aPair.Second;
                }
                aVideoFileFilter += aFileExtension;
            }

            aVideoFileDialog.Filter += aVideoFileFilter;
            aVideoFileDialog.OverwritePrompt = false;

            DialogResult result = aVideoFileDialog.ShowDialog(this);

            //check the result of the dialog and reflect it in the file name
            if (result == DialogResult.OK)
            {
                mFilenameTextBox.Text = aVideoFileDialog.FileName;
            }

            return result;
        }

        private void FilenameTextBox_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            OpenFileDialog();
        }

        private void FrontBufferCaptureCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            //disable the width and the height fields
            if (CanUseFBO() || CanUsePBO())
            {
                if (((ACUltraCheckBox)sender).Checked)
                {
                    mWidthNumericEditor.Enabled = false;
                    mHeightNumericEditor.Enabled = false;
                }
                else
                {
                    mWidthNumericEditor.Enabled = true;
                    mHeightNumericEditor.Enabled = true;
                }
            }
            else
            {
                ((ACUltraCheckBox)sender).Checked = true;
                mWidthNumericEditor.Enabled = false;
                mHeightNumericEditor.Enabled = false;
            }
        }

        private void CompressVideoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //disable the bit rate
            if (((ACUltraCheckBox)sender).Checked)
            {
                mBitRateNumericEditor.Enabled = true;
            }
            else
            {
                mBitRateNumericEditor.Enabled = false;
                //change the name from wmv to avi
                mFilenameTextBox.Text = Path.ChangeExtension(mFilenameTextBox.Text, ".avi");
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            //a size is needed unless capturing from the front buffer
            if (!FrontBufferCapture &&
                (mWidthNumericEditor.Value == null || mWidthNumericEditor.Value == DBNull.Value ||
                 mHeightNumericEditor.Value == null || mHeightNumericEditor.Value == DBNull.Value))
                return;

            // in case the user didn't select anything: show the file picker again
            if (FileName == String.Empty && OpenFileDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // the path
            String aFilePath = Path.GetFullPath(FileName);

            //the extension
            String aFileExtension = Path.GetExtension(aFilePath);
            if (aFileExtension == String.Empty)
            {
                //default to wmv
                aFilePath += ".wmv";
            }
            else // user types the extension by himself. Check the validity of the extension.
            {
                bool aFound = false;
                foreach(TALLENEX.Shared.Utility.Pair<String, String> aPair in FileTypes)
                {
                    if (aPair.Second == aFileExtension)
                    {
                        aFound = true;
                        break;
                    }
                }

                if (!aFound)
                {
                    if (MessageBox.Show(this, String.Format(TALLENEX.Shared.StruCad.StruCadSystemStrings.VideoExtensionNotSupportedCaption, aFileExtension),
                        TALLENEX.Shared.StruCad.StruCadSystemStrings.UnsupportedExtensionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }

            // show overwrite warning
            if (File.Exists(aFilePath))
            {
                // if the user prefer to overwrite the file give him an extra warning
                String aWarningMessage = Path.GetFileName(aFilePath) + " " + TALLENEX.Shared.StruCad.StruCadSystemStrings.OverwritePromptCaption;
                if (MessageBox.Show(this, aWarningMessage, TALLENEX.Shared.StruCad.StruCadSystemStrings.ConfirmSaveAsCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
                    return;
            }

            // Validate the directory
            if (TALLENEX.Shared.StruCad.PathValidator.ValidateSavePath(aFilePath))
            {
                //store the filename
                mFilenameTextBox.Text = aFilePath;
                //return OK
                this.DialogResult = DialogResult.OK;
            }
        }
        
        protected bool CanUseFBO()
        {
            if (TALLENEX.Shared.Graphics3D.Render.Impl.IsFrameBufferObjectSupported())
            {
                Size aMaxFboSize =
                    TALLENEX.Shared.Graphics3D.Render.Impl.MaxFrameBufferObjectSize;
                return aMaxFboSize.Width > 0 && aMaxFboSize.Height > 0;
            }
            return false;
        }

        protected bool CanUsePBO()
        {
            if (TALLENEX.Shared.Graphics3D.Render.Impl.IsPixelBufferSupported())
            {
                Size aPboSize = TALLENEX.Shared.Graphics3D.Render.Impl.MaxPixelBufferObjectSize;
                return aPboSize.Width > 0 && aPboSize.Height > 0;
            }
            return false;
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (CanUseFBO())
            {
                mWidthNumericEditor.MaxValue = TALLENEX.Shared.Graphics3D.Render.Impl.MaxFrameBufferObjectSize.Width;
                mHeightNumericEditor.MaxValue = TALLENEX.Shared.Graphics3D.Render.Impl.MaxFrameBufferObjectSize.Height;
            }
            else
            {
                mWidthNumericEditor.MaxValue = TALLENEX.Shared.Graphics3D.Render.Impl.MaxPixelBufferObjectSize.Width;
                mHeightNumericEditor.MaxValue = TALLENEX.Shared.Graphics3D.Render.Impl.MaxPixelBufferObjectSize.Height;
            }

            if (!CanUseFBO() && !CanUsePBO())
            {
                mFrontBufferCaptureCheckbox.Checked = true;
                mFrontBufferCaptureCheckbox.Enabled = false;
            }  
        }

        private void WidthNumericEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ACUltraNumericEditor aNumericEditor = sender as ACUltraNumericEditor;
            if (aNumericEditor != null)
            {
                if (aNumericEditor.Value == null || aNumericEditor.Value == DBNull.Value)
                {
                    return;
                }
                int aModulResult = (int)aNumericEditor.Value % 4;
                if (aModulResult > 0)
                {
                    aNumericEditor.Value = (int)aNumericEditor.Value - aModulResult;
                }
            }
        }

        private void HeightNumericEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ACUltraNumericEditor aNumericEditor = sender as ACUltraNumericEditor;
            if (aNumericEditor != null)
            {
                if (aNumericEditor.Value == null || aNumericEditor.Value == DBNull.Value)
                {
                    return;
                }
                int aModulResult = (int)aNumericEditor.Value % 4;
                if (aModulResult > 0)
                {
                    aNumericEditor.Value = (int)aNumericEditor.Value - aModulResult;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordVideoForm));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            EditorButton editorButton1 = new EditorButton();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.mFrontBufferCaptureCheckbox = new ACUltraCheckBox();
            this.mCancelButton = new ACUltraButton();
            this.mSaveButton = new ACUltraButton();
            this.mHeightLabel = new ACUltraLabel();
            this.mWidthLabel = new ACUltraLabel();
            this.mHeightNumericEditor = new ACUltraNumericEditor();
            this.mWidthNumericEditor = new ACUltraNumericEditor();
            this.mFilenameUltraLabel = new ACUltraLabel();
            this.mFilenameTextBox = new ACUltraTextBox();
            this.mFrameRateLabel = new ACUltraLabel();
            this.mFrameRateNumericEditor = new ACUltraNumericEditor();
            this.mBitRateNumericEditor = new ACUltraNumericEditor();
            this.mBitRateLabel = new ACUltraLabel();
            this.mCompressVideoCheckBox = new ACUltraCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.mFrontBufferCaptureCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mHeightNumericEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mWidthNumericEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFilenameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFrameRateNumericEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBitRateNumericEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCompressVideoCheckBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mFrontBufferCaptureCheckbox
            // 
            this.mFrontBufferCaptureCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.mFrontBufferCaptureCheckbox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mFrontBufferCaptureCheckbox.BindingColumnName = "";
            resources.ApplyResources(this.mFrontBufferCaptureCheckbox, "mFrontBufferCaptureCheckbox");
            this.mFrontBufferCaptureCheckbox.Name = "mFrontBufferCaptureCheckbox";
            this.mFrontBufferCaptureCheckbox.CheckedChanged += new System.EventHandler(this.FrontBufferCaptureCheckbox_CheckedChanged);
            // 
            // mCancelButton
            // 
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = DefaultableBoolean.True;
            // 
            // mSaveButton
            // 
            resources.ApplyResources(this.mSaveButton, "mSaveButton");
            this.mSaveButton.Name = "mSaveButton";
            this.mSaveButton.UseHotTracking = DefaultableBoolean.True;
            this.mSaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // mHeightLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mHeightLabel.Appearance = appearance1;
            resources.ApplyResources(this.mHeightLabel, "mHeightLabel");
            this.mHeightLabel.Name = "mHeightLabel";
            // 
            // mWidthLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.mWidthLabel.Appearance = appearance2;
            resources.ApplyResources(this.mWidthLabel, "mWidthLabel");
            this.mWidthLabel.Name = "mWidthLabel";
            // 
            // mHeightNumericEditor
            // 
            this.mHeightNumericEditor.BindingColumnName = "";
            this.mHeightNumericEditor.BorderStyle = UIElementBorderStyle.Solid;
            this.mHeightNumericEditor.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            resources.ApplyResources(this.mHeightNumericEditor, "mHeightNumericEditor");
            this.mHeightNumericEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.mHeightNumericEditor.MaxValue = 4096;
            this.mHeightNumericEditor.MinValue = 1;
            this.mHeightNumericEditor.Name = "mHeightNumericEditor";
            this.mHeightNumericEditor.Nullable = true;
            this.mHeightNumericEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
            this.mHeightNumericEditor.Value = 600;
            this.mHeightNumericEditor.Validating += new System.ComponentModel.CancelEventHandler(this.HeightNumericEditor_Validating);
            // 
            // mWidthNumericEditor
            // 
            this.mWidthNumericEditor.BindingColumnName = "";
            this.mWidthNumericEditor.BorderStyle = UIElementBorderStyle.Solid;
            this.mWidthNumericEditor.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            resources.ApplyResources(this.mWidthNumericEditor, "mWidthNumericEditor");
            this.mWidthNumericEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.mWidthNumericEditor.MaxValue = 4096;
            this.mWidthNumericEditor.MinValue = 1;
            this.mWidthNumericEditor.Name = "mWidthNumericEditor";
            this.mWidthNumericEditor.Nullable = true;
            this.mWidthNumericEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
            this.mWidthNumericEditor.Value = 800;
            this.mWidthNumericEditor.Validating += new System.ComponentModel.CancelEventHandler(this.WidthNumericEditor_Validating);
            // 
            // mFilenameUltraLabel
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.mFilenameUltraLabel.Appearance = appearance3;
            resources.ApplyResources(this.mFilenameUltraLabel, "mFilenameUltraLabel");
            this.mFilenameUltraLabel.Name = "mFilenameUltraLabel";
            // 
            // mFilenameTextBox
            // 
            resources.ApplyResources(this.mFilenameTextBox, "mFilenameTextBox");
            this.mFilenameTextBox.BindingColumnName = "";
            this.mFilenameTextBox.BorderStyle = UIElementBorderStyle.Solid;
            resources.ApplyResources(appearance4, "appearance4");
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            appearance4.ForceApplyResources = "FontData|";
            editorButton1.Appearance = appearance4;
            resources.ApplyResources(editorButton1, "editorButton1");
            this.mFilenameTextBox.ButtonsRight.Add(editorButton1);
            this.mFilenameTextBox.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mFilenameTextBox.IsEmailAddress = false;
            this.mFilenameTextBox.Name = "mFilenameTextBox";
            this.mFilenameTextBox.ReadOnly = true;
            this.mFilenameTextBox.Watermark = "";
            this.mFilenameTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mFilenameTextBox.WatermarkItalic = false;
            this.mFilenameTextBox.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.FilenameTextBox_EditorButtonClick);
            // 
            // mFrameRateLabel
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.mFrameRateLabel.Appearance = appearance6;
            resources.ApplyResources(this.mFrameRateLabel, "mFrameRateLabel");
            this.mFrameRateLabel.Name = "mFrameRateLabel";
            // 
            // mFrameRateNumericEditor
            // 
            this.mFrameRateNumericEditor.BindingColumnName = "";
            this.mFrameRateNumericEditor.BorderStyle = UIElementBorderStyle.Solid;
            this.mFrameRateNumericEditor.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            resources.ApplyResources(this.mFrameRateNumericEditor, "mFrameRateNumericEditor");
            this.mFrameRateNumericEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.mFrameRateNumericEditor.MaxValue = 100;
            this.mFrameRateNumericEditor.MinValue = 1;
            this.mFrameRateNumericEditor.Name = "mFrameRateNumericEditor";
            this.mFrameRateNumericEditor.Nullable = true;
            this.mFrameRateNumericEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
            this.mFrameRateNumericEditor.Value = 24;
            // 
            // mBitRateNumericEditor
            // 
            this.mBitRateNumericEditor.BindingColumnName = "";
            this.mBitRateNumericEditor.BorderStyle = UIElementBorderStyle.Solid;
            this.mBitRateNumericEditor.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            resources.ApplyResources(this.mBitRateNumericEditor, "mBitRateNumericEditor");
            this.mBitRateNumericEditor.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            this.mBitRateNumericEditor.MinValue = 0;
            this.mBitRateNumericEditor.Name = "mBitRateNumericEditor";
            this.mBitRateNumericEditor.Nullable = true;
            this.mBitRateNumericEditor.SpinButtonDisplayStyle = ButtonDisplayStyle.Always;
            this.mBitRateNumericEditor.Value = 8000;
            // 
            // mBitRateLabel
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance5, "appearance5");
            appearance5.ForceApplyResources = "FontData|";
            this.mBitRateLabel.Appearance = appearance5;
            resources.ApplyResources(this.mBitRateLabel, "mBitRateLabel");
            this.mBitRateLabel.Name = "mBitRateLabel";
            // 
            // mCompressVideoCheckBox
            // 
            this.mCompressVideoCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mCompressVideoCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mCompressVideoCheckBox.BindingColumnName = "";
            this.mCompressVideoCheckBox.Checked = true;
            this.mCompressVideoCheckBox.CheckState = CheckState.Checked;
            resources.ApplyResources(this.mCompressVideoCheckBox, "mCompressVideoCheckBox");
            this.mCompressVideoCheckBox.Name = "mCompressVideoCheckBox";
            this.mCompressVideoCheckBox.CheckedChanged += new EventHandler(this.CompressVideoCheckBox_CheckedChanged);
            // 
            // RecordVideoForm
            // 
            this.AcceptButton = this.mSaveButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.Controls.Add(this.mCompressVideoCheckBox);
            this.Controls.Add(this.mBitRateLabel);
            this.Controls.Add(this.mBitRateNumericEditor);
            this.Controls.Add(this.mFrameRateNumericEditor);
            this.Controls.Add(this.mFrameRateLabel);
            this.Controls.Add(this.mFrontBufferCaptureCheckbox);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mSaveButton);
            this.Controls.Add(this.mHeightLabel);
            this.Controls.Add(this.mWidthLabel);
            this.Controls.Add(this.mHeightNumericEditor);
            this.Controls.Add(this.mWidthNumericEditor);
            this.Controls.Add(this.mFilenameUltraLabel);
            this.Controls.Add(this.mFilenameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RecordVideoForm";
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.mFrontBufferCaptureCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mHeightNumericEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mWidthNumericEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFilenameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFrameRateNumericEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBitRateNumericEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCompressVideoCheckBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
