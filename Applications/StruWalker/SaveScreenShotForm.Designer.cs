using System.Collections.Generic;
using System.Drawing;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Graphics3D.Render;
using TALLENEX.Shared.StruCad;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace TALLENEX.Applications.StruWalker
{
  public class SaveScreenShotForm : BaseForm
  {
    System.ComponentModel.IContainer components;

    ACUltraTextBox mFilenameTextBox;
    ACUltraLabel mFilenameUltraLabel;
    ACUltraNumericEditor mWidthNumericEditor;
    ACUltraNumericEditor mHeightNumericEditor;
    ACUltraLabel mWidthLabel;
    ACUltraLabel mHeightLabel;
    ACUltraButton mSaveButton;
    ACUltraButton mCancelButton;
    ACUltraCheckBox mFrontBufferCaptureCheckbox;

    private List<View3DControl> mView3DControls = new List<View3DControl>();


    public SaveScreenShotForm(View3DControl view3DControl)
    {
      InitializeComponent();
      mView3DControls.Add(view3DControl);
    }

    public SaveScreenShotForm(View3DControl view3DControlOne, View3DControl view3DControlTwo, View3DControl view3DControlThree, View3DControl view3DControlFour)
    {
      InitializeComponent();
      mView3DControls.Add(view3DControlOne);
      mView3DControls.Add(view3DControlTwo);
      mView3DControls.Add(view3DControlThree);
      mView3DControls.Add(view3DControlFour);
    }

    public string FileName
    {
      get { return mFilenameTextBox.Text; }
      set { mFilenameTextBox.Text = value; }
    }

    public int ScreenshotWidth
    {
      get { return (int)mWidthNumericEditor.Value; }
    }

    public int ScreenshotHeight
    {
      get { return (int)mHeightNumericEditor.Value; }
    }

    public bool FrontBufferCapture
    {
      get { return mFrontBufferCaptureCheckbox.Checked; }
    }

    /// <summary> Determines whether Frame Buffer Objects are supported with a usable size. </summary>
    protected bool CanUseFBO()
    {
      if (Impl.IsFrameBufferObjectSupported())
      {
        Size size = Impl.MaxFrameBufferObjectSize;

        if (size.Width > 0)
          return (Impl.MaxFrameBufferObjectSize.Height > 0);
      }
      return false;
    }

    /// <summary> Determines whether Pixel Buffer Objects are supported with a usable size. </summary>
    protected bool CanUsePBO()
    {
      if (Impl.IsPixelBufferSupported())
      {
        Size size = Impl.MaxPixelBufferObjectSize;

        if (size.Width > 0)
          return (Impl.MaxPixelBufferObjectSize.Height > 0);
      }

      return false;
    }

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);

      if (mView3DControls.Count == 1)
      {
        if (CanUseFBO())
        {
          mWidthNumericEditor.MaxValue  = Impl.MaxFrameBufferObjectSize.Width;
          mHeightNumericEditor.MaxValue = Impl.MaxFrameBufferObjectSize.Height;
        }
        else
        {
          mWidthNumericEditor.MaxValue  = Impl.MaxPixelBufferObjectSize.Width;
          mHeightNumericEditor.MaxValue = Impl.MaxPixelBufferObjectSize.Height;
        }
      }
      else if (mView3DControls.Count == 4)
      {
        if (CanUseFBO())
        {
          mWidthNumericEditor.MaxValue  = Impl.MaxFrameBufferObjectSize.Width / 2;
          mHeightNumericEditor.MaxValue = Impl.MaxFrameBufferObjectSize.Height / 2;
        }
        else
        {
          mWidthNumericEditor.MaxValue  = Impl.MaxPixelBufferObjectSize.Width / 2;
          mHeightNumericEditor.MaxValue = Impl.MaxPixelBufferObjectSize.Height / 2;
        }
      }

      if (!CanUseFBO() && !CanUsePBO())
      {
        mFrontBufferCaptureCheckbox.Checked = true;
        mFrontBufferCaptureCheckbox.Enabled = false;
      }
    }

    /// <summary>
    /// Opens a save dialog and puts the chosen file name into the mFilenameTextBox. 
    /// Returns the result of the dialog. 
    /// </summary>
    private DialogResult OpenFileDialog()
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();

      saveFileDialog.Filter = "Bitmap (*.bmp)|*.bmp|Jpeg (*.jpeg)|*.jpeg|GIF (*.gif)|*.gif|TIFF (*.tiff)|*.tiff|PNG (*.png)|*.png";
      saveFileDialog.FilterIndex = 5;
      saveFileDialog.FileName = StruCadSystemStrings.DefaultScreenshotFilename;
      saveFileDialog.OverwritePrompt = false;


      DialogResult result = saveFileDialog.ShowDialog(this);
      if (result == DialogResult.OK)
      {
        mFilenameTextBox.Text = saveFileDialog.FileName;
      }

      return result;
    }

    public void TakeScreenshot()
    {
      try
      {
        if (!string.IsNullOrEmpty(FileName))
        {
          if (FrontBufferCapture || (!CanUseFBO() && !CanUsePBO()))
          {
            //Reads from the front buffer. Size will be smaller than desired, but 
            //at least the image will be prettier.

            if (mView3DControls.Count == 1)
            {
              mView3DControls[0].SaveScreenshot(FileName);
            }
            else if (mView3DControls.Count == 4)
            {
              CompileAndSaveFourPortScreenshot(FileName);
            }
          }
          else
          {
            if (mView3DControls.Count == 1)
            {
              mView3DControls[0].SaveScreenshot(FileName, ScreenshotWidth, ScreenshotHeight);
            }
            else if (mView3DControls.Count == 4)
            {
              CompileAndSaveFourPortScreenshot(FileName);
            }
          }
        }
      }
      catch (System.ArgumentException argex)
      {
        MessageBox.Show(argex.Message);
      }
    }

    private void CompileAndSaveFourPortScreenshot(string filename)
    {
      //the borders will be at least the width of the one white pixel we will draw in between images
      int borderWidth = 2;
      Bitmap finalImage;
      Point ImageSize;

      //take four screenshots, and arrange them in a two-by-two pattern
      if (FrontBufferCapture || (!CanUseFBO() && !CanUsePBO()))
      {
        ImageSize = new Point(mView3DControls[0].Width, mView3DControls[0].Height);

        finalImage = new Bitmap(mView3DControls[0].Width + mView3DControls[1].Width, mView3DControls[0].Height + mView3DControls[2].Height);
      }
      else
      {
        ImageSize = new Point(ScreenshotWidth, ScreenshotHeight);

        finalImage = new Bitmap(ScreenshotWidth * 2, ScreenshotHeight * 2);

      }
      using (Graphics finalImageGraphicsObject = Graphics.FromImage(finalImage))
      {
        using (Bitmap topLeft = (FrontBufferCapture) ? mView3DControls[0].GetScreenshot() : mView3DControls[0].GetScreenshot(ScreenshotWidth, ScreenshotHeight))
        {
          topLeft.RotateFlip(RotateFlipType.Rotate180FlipX);
          finalImageGraphicsObject.DrawImage(topLeft, new Rectangle(0, 0, topLeft.Width, topLeft.Height));
        }
        using (Bitmap topRight = (FrontBufferCapture) ? mView3DControls[1].GetScreenshot() : mView3DControls[1].GetScreenshot(ScreenshotWidth, ScreenshotHeight))
        {
          topRight.RotateFlip(RotateFlipType.Rotate180FlipX);
          finalImageGraphicsObject.DrawImage(topRight, new Rectangle(ImageSize.X, 0, topRight.Width, topRight.Height));
        }
        using (Bitmap bottomLeft = (FrontBufferCapture) ? mView3DControls[2].GetScreenshot() : mView3DControls[2].GetScreenshot(ScreenshotWidth, ScreenshotHeight))
        {
          bottomLeft.RotateFlip(RotateFlipType.Rotate180FlipX);
          finalImageGraphicsObject.DrawImage(bottomLeft, new Rectangle(0, ImageSize.Y, bottomLeft.Width, bottomLeft.Height));
        }
        using (Bitmap bottomRight = (FrontBufferCapture) ? mView3DControls[3].GetScreenshot() : mView3DControls[3].GetScreenshot(ScreenshotWidth, ScreenshotHeight))
        {
          bottomRight.RotateFlip(RotateFlipType.Rotate180FlipX);
          finalImageGraphicsObject.DrawImage(bottomRight, new Rectangle(ImageSize.X, ImageSize.Y, bottomRight.Width, bottomRight.Height));
        }

        //scale the borders to the images. the images are equal, as is the border on each image.
        borderWidth *= finalImage.Width / (mView3DControls[0].Width + mView3DControls[1].Width);

        //draw the white borders
        finalImageGraphicsObject.FillRectangle(Brushes.White, new Rectangle(ImageSize.X - (borderWidth / 2), 0, borderWidth, finalImage.Height));
        finalImageGraphicsObject.FillRectangle(Brushes.White, new Rectangle(0, ImageSize.Y - (borderWidth / 2), finalImage.Width, borderWidth));
      }

      //save the compiled bitmap as an image
      System.Drawing.Imaging.ImageCodecInfo[] myEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
      int EncoderIndex;
      //set the correct index
      switch (System.IO.Path.GetExtension(filename))
      {
        case ".bmp":
        case ".dib":
          EncoderIndex = 0;
          break;
        case ".jpg":
        case ".jpeg":
          EncoderIndex = 1;
          break;
        case ".gif":
          EncoderIndex = 2;
          break;
        case ".tif":
        case ".tiff":
          EncoderIndex = 3;
          break;
        case ".png":
          EncoderIndex = 4;
          break;
        default:
          EncoderIndex = 4;
          break;
      }
      finalImage.Save(filename, myEncoders[EncoderIndex], null);

      finalImage.Dispose();
    }



    #region Event Handlers

    private void FilenameTextBox_EditorButtonClick(object sender, EditorButtonEventArgs e)
    {
      OpenFileDialog();
    }

    private void FrontBufferCaptureCheckbox_CheckedChanged(object sender, System.EventArgs e)
    {
      //disable dimensions if using FrontBufferCapture
      if (((ACUltraCheckBox)sender).Checked)
      {
        mWidthNumericEditor.Enabled = false;
        mHeightNumericEditor.Enabled = false;
      }
      else
      {
        //enable dimensions if not using FrontBufferCapture
        mWidthNumericEditor.Enabled = true;
        mHeightNumericEditor.Enabled = true;
      }
    }


    private void SaveButton_Click(object sender, System.EventArgs e)
    {
      //a size is needed unless capturing from the front buffer
      if (!FrontBufferCapture &&
          (mWidthNumericEditor.Value == null || mWidthNumericEditor.Value is System.DBNull ||
           mHeightNumericEditor.Value == null || mHeightNumericEditor.Value is System.DBNull))
        return;

      if (FileName == string.Empty)
      {
        if (OpenFileDialog() != DialogResult.OK)
          return;
      }

      if (System.IO.File.Exists(FileName))
      {
        //need overwrite if file already exists.
        string msg = System.IO.Path.GetFileName(FileName) + " " + StruCadSystemStrings.OverwritePromptCaption;
        if (MessageBox.Show(this, msg, StruCadSystemStrings.ConfirmSaveAsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
          return;
      }

      //validate that the directory still exists, and the filename is valid
      if (PathValidator.ValidateSavePath(FileName))
        DialogResult = DialogResult.OK;
    }

    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveScreenShotForm));
      Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new EditorButton();
      Infragistics.Win.Appearance appearance1                     = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2                     = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3                     = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4                     = new Infragistics.Win.Appearance();
      this.mFilenameTextBox            = new ACUltraTextBox();
      this.mFilenameUltraLabel         = new ACUltraLabel();
      this.mWidthNumericEditor         = new ACUltraNumericEditor();
      this.mHeightNumericEditor        = new ACUltraNumericEditor();
      this.mWidthLabel                 = new ACUltraLabel();
      this.mHeightLabel                = new ACUltraLabel();
      this.mSaveButton                 = new ACUltraButton();
      this.mCancelButton               = new ACUltraButton();
      this.mFrontBufferCaptureCheckbox = new ACUltraCheckBox();

      ((System.ComponentModel.ISupportInitialize)(this.mFilenameTextBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mWidthNumericEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mHeightNumericEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mFrontBufferCaptureCheckbox)).BeginInit();
      this.SuspendLayout();
      // 
      // mFilenameTextBox
      // 
      resources.ApplyResources(this.mFilenameTextBox, "mFilenameTextBox");
      this.mFilenameTextBox.BindingColumnName                                                     = "";
      ((Infragistics.Win.UltraWinEditors.TextEditorControlBase)(this.mFilenameTextBox)).BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      resources.ApplyResources(appearance4, "appearance4");
      resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
      appearance4.ForceApplyResources                                                = "FontData|";
      ((Infragistics.Win.UltraWinEditors.EditorButtonBase)(editorButton2)).Appearance = appearance4;
      resources.ApplyResources(editorButton2, "editorButton1");
      ((Infragistics.Win.UltraWinEditors.EditorButtonControlBase)(this.mFilenameTextBox)).ButtonsRight.Add(editorButton2);
      ((Infragistics.Win.UltraWinEditors.TextEditorControlBase)(this.mFilenameTextBox)).DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      this.mFilenameTextBox.IsEmailAddress = false;
      this.mFilenameTextBox.Name           = "mFilenameTextBox";
      ((Infragistics.Win.UltraWinEditors.TextEditorControlBase)(this.mFilenameTextBox)).ReadOnly = true;
      this.mFilenameTextBox.Watermark                                                            = "";
      this.mFilenameTextBox.WatermarkColor                                                       = Color.Silver;
      this.mFilenameTextBox.WatermarkItalic                                                      = false;
      ((Infragistics.Win.UltraWinEditors.EditorButtonControlBase)(this.mFilenameTextBox)).EditorButtonClick += FilenameTextBox_EditorButtonClick;
      // 
      // mFilenameUltraLabel
      // 
      appearance3.BackColor = Color.Transparent;
      resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
      resources.ApplyResources(appearance3, "appearance3");
      appearance3.ForceApplyResources                                 = "FontData|";
      ((Infragistics.Win.Misc.ControlBase)(this.mFilenameUltraLabel)).Appearance = appearance3;
      resources.ApplyResources(this.mFilenameUltraLabel, "mFilenameUltraLabel");
      this.mFilenameUltraLabel.Name = "mFilenameUltraLabel";
      // 
      // mWidthNumericEditor
      // 
      this.mWidthNumericEditor.BindingColumnName                                                 = "";
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mWidthNumericEditor)).BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mWidthNumericEditor)).DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      resources.ApplyResources(this.mWidthNumericEditor, "mWidthNumericEditor");
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mWidthNumericEditor)).MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mWidthNumericEditor)).MaxValue            = 4096;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mWidthNumericEditor)).MinValue            = 1;
      this.mWidthNumericEditor.Name                                                                         = "mWidthNumericEditor";
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mWidthNumericEditor)).Nullable            = true;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mWidthNumericEditor)).SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mWidthNumericEditor)).Value                      = 1024;
      // 
      // mHeightNumericEditor
      // 
      this.mHeightNumericEditor.BindingColumnName                                                 = "";
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mHeightNumericEditor)).BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mHeightNumericEditor)).DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
      resources.ApplyResources(this.mHeightNumericEditor, "mHeightNumericEditor");
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mHeightNumericEditor)).MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mHeightNumericEditor)).MaxValue            = 4096;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mHeightNumericEditor)).MinValue            = 1;
      this.mHeightNumericEditor.Name                                                                         = "mHeightNumericEditor";
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mHeightNumericEditor)).Nullable            = true;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditorBase)(this.mHeightNumericEditor)).SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
      ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)(this.mHeightNumericEditor)).Value                      = 768;
      // 
      // mWidthLabel
      // 
      appearance2.BackColor = Color.Transparent;
      resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
      resources.ApplyResources(appearance2, "appearance2");
      appearance2.ForceApplyResources                         = "FontData|";
      ((Infragistics.Win.Misc.ControlBase)(this.mWidthLabel)).Appearance = appearance2;
      resources.ApplyResources(this.mWidthLabel, "mWidthLabel");
      this.mWidthLabel.Name = "mWidthLabel";
      // 
      // mHeightLabel
      // 
      appearance1.BackColor = Color.Transparent;
      resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
      resources.ApplyResources(appearance1, "appearance1");
      appearance1.ForceApplyResources                          = "FontData|";
      ((Infragistics.Win.Misc.ControlBase)(this.mHeightLabel)).Appearance = appearance1;
      resources.ApplyResources(this.mHeightLabel, "mHeightLabel");
      this.mHeightLabel.Name = "mHeightLabel";
      // 
      // mSaveButton
      // 
      resources.ApplyResources(this.mSaveButton, "mSaveButton");
      this.mSaveButton.Name                                    = "mSaveButton";
      ((Infragistics.Win.Misc.ControlBase)(this.mSaveButton)).UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      this.mSaveButton.Click += SaveButton_Click;
      // 
      // mCancelButton
      // 
      resources.ApplyResources(this.mCancelButton, "mCancelButton");
      ((Infragistics.Win.Misc.UltraButtonBase)(this.mCancelButton)).DialogResult = DialogResult.Cancel;
      this.mCancelButton.Name                                    = "mCancelButton";
      ((Infragistics.Win.Misc.ControlBase)(this.mCancelButton)).UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
      // 
      // mFrontBufferCaptureCheckbox
      // 
      this.mFrontBufferCaptureCheckbox.BackColor = Color.Transparent;
      ((Infragistics.Win.UltraWinEditors.UltraCheckEditor)(this.mFrontBufferCaptureCheckbox)).BackColorInternal = Color.Transparent;
      this.mFrontBufferCaptureCheckbox.BindingColumnName = "";
      resources.ApplyResources(this.mFrontBufferCaptureCheckbox, "mFrontBufferCaptureCheckbox");
      this.mFrontBufferCaptureCheckbox.Name = "mFrontBufferCaptureCheckbox";
      ((Infragistics.Win.UltraWinEditors.UltraCheckEditor)(this.mFrontBufferCaptureCheckbox)).CheckedChanged += FrontBufferCaptureCheckbox_CheckedChanged;
      // 
      // SaveScreenShotForm
      // 
      this.AcceptButton = this.mSaveButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton  = this.mCancelButton;
      this.Controls.Add(this.mFrontBufferCaptureCheckbox);
      this.Controls.Add(this.mCancelButton);
      this.Controls.Add(this.mSaveButton);
      this.Controls.Add(this.mHeightLabel);
      this.Controls.Add(this.mWidthLabel);
      this.Controls.Add(this.mHeightNumericEditor);
      this.Controls.Add(this.mWidthNumericEditor);
      this.Controls.Add(this.mFilenameUltraLabel);
      this.Controls.Add(this.mFilenameTextBox);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name            = "SaveScreenShotForm";
      this.ShowInTaskbar   = true;
      this.SizeGripStyle   = SizeGripStyle.Hide;
      ((System.ComponentModel.ISupportInitialize)(this.mFilenameTextBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mWidthNumericEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mHeightNumericEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mFrontBufferCaptureCheckbox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
