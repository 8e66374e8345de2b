namespace TALLENEX.Applications.Cam.Controls {
    partial class HoleEditControl {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private TALLENEX.Shared.Controls.ACPropertyGrid mPropertyGrid;
        private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
        private TALLENEX.Shared.Controls.ACUltraButton mOKButton;
        private TALLENEX.Shared.Controls.ACRichTextBox mSelectLocationTextBox;
        private TALLENEX.Shared.Controls.ACUltraButton mResetArraysButton;
        private TALLENEX.Shared.Controls.ACUltraButton mXFlipArraysButton;
        private TALLENEX.Shared.Controls.ACUltraButton mYFlipArraysButton;
        private TALLENEX.Shared.Controls.ACUltraButton mRotateArraysButton;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private TALLENEX.Shared.Controls.ACUltraButton mAddArrayButton;
        private TALLENEX.Shared.Controls.ACUltraButton mCloneButton;
        private TALLENEX.Shared.Controls.ACUltraButton mFlipXInPieceButton;
        private TALLENEX.Shared.Controls.ACUltraButton mFlipYInPieceButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
            this.mSelectLocationTextBox = new TALLENEX.Shared.Controls.ACRichTextBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.mFlipXInPieceButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCloneButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mAddArrayButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mXFlipArraysButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mFlipYInPieceButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mResetArraysButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mRotateArraysButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mYFlipArraysButton = new TALLENEX.Shared.Controls.ACUltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mSelectLocationTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.mPropertyGrid);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Panel2MinSize = 160;
            this.splitContainer1.Size = new System.Drawing.Size(286, 580);
            this.splitContainer1.SplitterDistance = 420;
            this.splitContainer1.TabIndex = 0;
            // 
            // mPropertyGrid
            // 
            this.mPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.mPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.mPropertyGrid.EnableTabStops = false;
            this.mPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
            this.mPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.mPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this.mPropertyGrid.Name = "mPropertyGrid";
            this.mPropertyGrid.ProcessCommandKeyEventHook = null;
            this.mPropertyGrid.Size = new System.Drawing.Size(280, 414);
            this.mPropertyGrid.TabIndex = 0;
            this.mPropertyGrid.ToolbarVisible = false;
            // 
            // mSelectLocationTextBox
            // 
            this.mSelectLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mSelectLocationTextBox.BindingColumnName = "";
            this.mSelectLocationTextBox.Cursor = System.Windows.Forms.Cursors.No;
            this.mSelectLocationTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.mSelectLocationTextBox.Location = new System.Drawing.Point(3, 7);
            this.mSelectLocationTextBox.Name = "mSelectLocationTextBox";
            this.mSelectLocationTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.mSelectLocationTextBox.Size = new System.Drawing.Size(280, 410);
            this.mSelectLocationTextBox.TabIndex = 1;
            this.mSelectLocationTextBox.Text = "";
            this.mSelectLocationTextBox.Transparent = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(0, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.mFlipXInPieceButton);
            this.splitContainer2.Panel1.Controls.Add(this.mCloneButton);
            this.splitContainer2.Panel1.Controls.Add(this.mAddArrayButton);
            this.splitContainer2.Panel1.Controls.Add(this.mXFlipArraysButton);
            this.splitContainer2.Panel1.Controls.Add(this.mOKButton);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.mFlipYInPieceButton);
            this.splitContainer2.Panel2.Controls.Add(this.mResetArraysButton);
            this.splitContainer2.Panel2.Controls.Add(this.mRotateArraysButton);
            this.splitContainer2.Panel2.Controls.Add(this.mCancelButton);
            this.splitContainer2.Panel2.Controls.Add(this.mYFlipArraysButton);
            this.splitContainer2.Size = new System.Drawing.Size(283, 150);
            this.splitContainer2.SplitterDistance = 143;
            this.splitContainer2.TabIndex = 8;
            // 
            // mFlipXInPieceButton
            // 
            this.mFlipXInPieceButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mFlipXInPieceButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFlipXInPieceButton.Location = new System.Drawing.Point(5, 61);
            this.mFlipXInPieceButton.Name = "mFlipXInPieceButton";
            this.mFlipXInPieceButton.Size = new System.Drawing.Size(135, 23);
            this.mFlipXInPieceButton.TabIndex = 9;
            this.mFlipXInPieceButton.Text = "X Flip In Piece";
            this.mFlipXInPieceButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mFlipXInPieceButton.Click += new System.EventHandler(this.mFlipXInPieceButton_Click);
            // 
            // mCloneButton
            // 
            this.mCloneButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCloneButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mCloneButton.Location = new System.Drawing.Point(5, 90);
            this.mCloneButton.Name = "mCloneButton";
            this.mCloneButton.Size = new System.Drawing.Size(135, 23);
            this.mCloneButton.TabIndex = 11;
            this.mCloneButton.Text = "Clone";
            this.mCloneButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mCloneButton.Click += new System.EventHandler(this.mCloneButton_Click);
            // 
            // mAddArrayButton
            // 
            this.mAddArrayButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mAddArrayButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mAddArrayButton.Location = new System.Drawing.Point(5, 3);
            this.mAddArrayButton.Name = "mAddArrayButton";
            this.mAddArrayButton.Size = new System.Drawing.Size(135, 23);
            this.mAddArrayButton.TabIndex = 10;
            this.mAddArrayButton.Text = "Add Array";
            this.mAddArrayButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mAddArrayButton.Click += new System.EventHandler(this.mAddArrayButton_Click);
            // 
            // mXFlipArraysButton
            // 
            this.mXFlipArraysButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mXFlipArraysButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mXFlipArraysButton.Location = new System.Drawing.Point(5, 32);
            this.mXFlipArraysButton.Name = "mXFlipArraysButton";
            this.mXFlipArraysButton.Size = new System.Drawing.Size(135, 23);
            this.mXFlipArraysButton.TabIndex = 6;
            this.mXFlipArraysButton.Text = "X Flip Arrays";
            this.mXFlipArraysButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mXFlipArraysButton.Click += new System.EventHandler(this.mXFlipArraysButton_Click);
            // 
            // mOKButton
            // 
            this.mOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mOKButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mOKButton.Location = new System.Drawing.Point(5, 119);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(135, 23);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "OK";
            this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mFlipYInPieceButton
            // 
            this.mFlipYInPieceButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mFlipYInPieceButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFlipYInPieceButton.Location = new System.Drawing.Point(3, 61);
            this.mFlipYInPieceButton.Name = "mFlipYInPieceButton";
            this.mFlipYInPieceButton.Size = new System.Drawing.Size(128, 23);
            this.mFlipYInPieceButton.TabIndex = 9;
            this.mFlipYInPieceButton.Text = "Y Flip In Piece";
            this.mFlipYInPieceButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mFlipYInPieceButton.Click += new System.EventHandler(this.mFlipYInPieceButton_Click);
            // 
            // mResetArraysButton
            // 
            this.mResetArraysButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mResetArraysButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mResetArraysButton.Location = new System.Drawing.Point(3, 91);
            this.mResetArraysButton.Name = "mResetArraysButton";
            this.mResetArraysButton.Size = new System.Drawing.Size(128, 23);
            this.mResetArraysButton.TabIndex = 4;
            this.mResetArraysButton.Text = "Reset Arrays";
            this.mResetArraysButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mResetArraysButton.Click += new System.EventHandler(this.mResetArraysButton_Click);
            // 
            // mRotateArraysButton
            // 
            this.mRotateArraysButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mRotateArraysButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mRotateArraysButton.Location = new System.Drawing.Point(3, 3);
            this.mRotateArraysButton.Name = "mRotateArraysButton";
            this.mRotateArraysButton.Size = new System.Drawing.Size(128, 23);
            this.mRotateArraysButton.TabIndex = 7;
            this.mRotateArraysButton.Text = "Rotate Arrays";
            this.mRotateArraysButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mRotateArraysButton.Click += new System.EventHandler(this.mRotateArraysButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancelButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mCancelButton.Location = new System.Drawing.Point(3, 119);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(128, 23);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mYFlipArraysButton
            // 
            this.mYFlipArraysButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mYFlipArraysButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mYFlipArraysButton.Location = new System.Drawing.Point(3, 32);
            this.mYFlipArraysButton.Name = "mYFlipArraysButton";
            this.mYFlipArraysButton.Size = new System.Drawing.Size(128, 23);
            this.mYFlipArraysButton.TabIndex = 5;
            this.mYFlipArraysButton.Text = "Y Flip Arrays";
            this.mYFlipArraysButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.mYFlipArraysButton.Click += new System.EventHandler(this.mYFlipArraysButton_Click);
            // 
            // HoleEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "HoleEditControl";
            this.Size = new System.Drawing.Size(286, 580);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
