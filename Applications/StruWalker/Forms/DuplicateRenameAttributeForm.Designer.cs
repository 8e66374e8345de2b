namespace TALLENEX.Applications.StruWalker.Forms
{
	partial class DuplicateRenameAttributeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateRenameAttributeForm));
            this.acUltraComboEditor1 = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.ButtonOK = new TALLENEX.Shared.Controls.ACUltraButton();
            this.ButtonCancel = new TALLENEX.Shared.Controls.ACUltraButton();
            this.acUltraTextBox1 = new TALLENEX.Shared.Controls.ACUltraTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.acUltraComboEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.acUltraTextBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // acUltraComboEditor1
            // 
            this.acUltraComboEditor1.BindingColumnName = null;
            this.acUltraComboEditor1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.acUltraComboEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorder3D;
            this.acUltraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.acUltraComboEditor1.Location = new System.Drawing.Point(4, 4);
            this.acUltraComboEditor1.Name = "acUltraComboEditor1";
            this.acUltraComboEditor1.Size = new System.Drawing.Size(274, 20);
            this.acUltraComboEditor1.TabIndex = 0;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonOK.Location = new System.Drawing.Point(402, 30);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonCancel.Location = new System.Drawing.Point(483, 30);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // acUltraTextBox1
            // 
            this.acUltraTextBox1.BindingColumnName = "";
            this.acUltraTextBox1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.acUltraTextBox1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorder3D;
            this.acUltraTextBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.acUltraTextBox1.IsEmailAddress = false;
            this.acUltraTextBox1.Location = new System.Drawing.Point(284, 4);
            this.acUltraTextBox1.Name = "acUltraTextBox1";
            this.acUltraTextBox1.Size = new System.Drawing.Size(274, 20);
            this.acUltraTextBox1.TabIndex = 1;
            this.acUltraTextBox1.Watermark = "";
            this.acUltraTextBox1.WatermarkColor = System.Drawing.Color.Silver;
            this.acUltraTextBox1.WatermarkItalic = false;
            // 
            // DuplicateRenameAttributeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 57);
            this.Controls.Add(this.acUltraTextBox1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.acUltraComboEditor1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(581, 96);
            this.MinimumSize = new System.Drawing.Size(581, 96);
            this.Name = "DuplicateRenameAttributeForm";
            this.Text = "Duplicate and Rename Attribute";
            ((System.ComponentModel.ISupportInitialize)(this.acUltraComboEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.acUltraTextBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private TALLENEX.Shared.Controls.ACUltraComboEditor acUltraComboEditor1;
        private TALLENEX.Shared.Controls.ACUltraButton ButtonOK;
        private TALLENEX.Shared.Controls.ACUltraButton ButtonCancel;
        private TALLENEX.Shared.Controls.ACUltraTextBox acUltraTextBox1;
	}
}
