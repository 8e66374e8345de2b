namespace BIMReviewAdvanceSteelAddin
{
    partial class AttributeMapForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeMapForm));
            this.mInstructionLabel = new System.Windows.Forms.Label();
            this.mAttributeGridView = new System.Windows.Forms.DataGridView();
            this.mASAttributeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mBRAttributeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mContinueButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // mInstructionLabel
            // 
            this.mInstructionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mInstructionLabel.Location = new System.Drawing.Point(0, 0);
            this.mInstructionLabel.Name = "mInstructionLabel";
            this.mInstructionLabel.Size = new System.Drawing.Size(474, 13);
            this.mInstructionLabel.TabIndex = 0;
            this.mInstructionLabel.Text = "Use the table below to map BIMReview attributes to Advance Steel attributes";
            // 
            // mAttributeGridView
            // 
            this.mAttributeGridView.AllowUserToAddRows = false;
            this.mAttributeGridView.AllowUserToDeleteRows = false;
            this.mAttributeGridView.AllowUserToResizeRows = false;
            this.mAttributeGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mAttributeGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mAttributeGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mASAttributeColumn,
            this.mBRAttributeColumn});
            this.mAttributeGridView.Location = new System.Drawing.Point(0, 13);
            this.mAttributeGridView.Name = "mAttributeGridView";
            this.mAttributeGridView.RowHeadersWidth = 18;
            this.mAttributeGridView.Size = new System.Drawing.Size(474, 387);
            this.mAttributeGridView.TabIndex = 1;
            // 
            // mASAttributeColumn
            // 
            this.mASAttributeColumn.HeaderText = "Advance Steel Attribute";
            this.mASAttributeColumn.Name = "mASAttributeColumn";
            this.mASAttributeColumn.ReadOnly = true;
            this.mASAttributeColumn.Width = 215;
            // 
            // mBRAttributeColumn
            // 
            this.mBRAttributeColumn.HeaderText = "BIMReview Attribute";
            this.mBRAttributeColumn.Name = "mBRAttributeColumn";
            this.mBRAttributeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.mBRAttributeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.mBRAttributeColumn.Width = 215;
            // 
            // mContinueButton
            // 
            this.mContinueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mContinueButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mContinueButton.Location = new System.Drawing.Point(377, 406);
            this.mContinueButton.Name = "mContinueButton";
            this.mContinueButton.Size = new System.Drawing.Size(85, 23);
            this.mContinueButton.TabIndex = 2;
            this.mContinueButton.Text = "Continue";
            this.mContinueButton.UseVisualStyleBackColor = true;
            // 
            // AttributeMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 441);
            this.Controls.Add(this.mContinueButton);
            this.Controls.Add(this.mAttributeGridView);
            this.Controls.Add(this.mInstructionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(490, 480);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 480);
            this.Name = "AttributeMapForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attribute Map";
            ((System.ComponentModel.ISupportInitialize)(this.mAttributeGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label mInstructionLabel;
        private System.Windows.Forms.DataGridView mAttributeGridView;
        private System.Windows.Forms.Button mContinueButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn mASAttributeColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn mBRAttributeColumn;
    }
}
