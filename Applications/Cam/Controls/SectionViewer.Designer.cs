namespace TALLENEX.Applications.Cam.Controls
{
    partial class SectionViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionViewer));
            this.mCamControl = new CamControl();
            this.SuspendLayout();
            // 
            // mCamControl
            // 
            this.mCamControl.AllowDrop = true;
            this.mCamControl.BackColor = System.Drawing.Color.White;
            this.mCamControl.ImperialPrecision = 16;
            this.mCamControl.Location = new System.Drawing.Point(0, 0);
            this.mCamControl.Mode = DisplayMode.StruCad;
            this.mCamControl.Name = "mCamControl";
            this.mCamControl.PieceView = null;
            this.mCamControl.Size = new System.Drawing.Size(298, 268);
            this.mCamControl.TabIndex = 0;
            this.mCamControl.UndoManager = null;
            this.mCamControl.Units = TALLENEX.Shared.Utility.UnitsOfMeasurement.Metric;
            this.mCamControl.ViewOffset = ((System.Drawing.PointF)(resources.GetObject("mCamControl.ViewOffset")));
            this.mCamControl.ViewOnlyMode = false;
            this.mCamControl.ViewScale = 1F;
            // 
            // SectionViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCamControl);
            this.Name = "SectionViewer";
            this.Size = new System.Drawing.Size(298, 268);
            this.ResumeLayout(false);
        }

        #endregion

        private CamControl mCamControl;
    }
}
