namespace TALLENEX.Applications.StruWalker
{
    partial class StruWalkerShellForm
    {
        private System.ComponentModel.IContainer components = null;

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
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.Ribbon.Visible = true;
            // 
            // StruWalkerShellForm
            // 
            this.ClientSize = new System.Drawing.Size(1280, 900);
            this.IsMdiContainer = true;
            this.Name = "StruWalkerShellForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.Text = "StruWalker";
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
