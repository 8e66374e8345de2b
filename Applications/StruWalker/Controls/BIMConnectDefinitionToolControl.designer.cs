namespace TALLENEX.Applications.StruWalker.Controls
{
    partial class BIMConnectDefinitionToolControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BIMConnectDefinitionToolControl));
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode8 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode9 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode10 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode11 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode12 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode13 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode14 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode15 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode16 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode17 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
            Infragistics.Win.UltraWinTabControl.UltraTab mTabSelection = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab mTabValidation = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab mTabFinalStep = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ulvTemplatesTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraPanelSecondaryBeams = new Infragistics.Win.Misc.UltraPanel();
            this.grpBoxNumberOfBeams = new System.Windows.Forms.GroupBox();
            this.rbtnRightBeam = new System.Windows.Forms.RadioButton();
            this.rbtnLeftBeam = new System.Windows.Forms.RadioButton();
            this.rbtnTwoBeams = new System.Windows.Forms.RadioButton();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.txtPrompt = new System.Windows.Forms.TextBox();
            this.mUltraTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mUltraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ulvTemplatesTree)).BeginInit();
            this.ultraPanelSecondaryBeams.ClientArea.SuspendLayout();
            this.ultraPanelSecondaryBeams.SuspendLayout();
            this.grpBoxNumberOfBeams.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).BeginInit();
            this.mUltraTabControl.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ulvTemplatesTree);
            this.ultraTabPageControl1.Controls.Add(this.ultraPanelSecondaryBeams);
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel1);
            this.ultraTabPageControl1.Controls.Add(this.txtPrompt);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // ulvTemplatesTree
            // 
            this.ulvTemplatesTree.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ulvTemplatesTree, "ulvTemplatesTree");
            this.ulvTemplatesTree.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ulvTemplatesTree.Name = "ulvTemplatesTree";
            this.ulvTemplatesTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(ultraTreeNode9, "ultraTreeNode12");
            ultraTreeNode9.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode10, "ultraTreeNode13");
            ultraTreeNode10.ForceApplyResources = "";
            ultraTreeNode8.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode9,
            ultraTreeNode10});
            resources.ApplyResources(ultraTreeNode8, "ultraTreeNode11");
            ultraTreeNode8.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode12, "ultraTreeNode15");
            ultraTreeNode12.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode13, "ultraTreeNode16");
            ultraTreeNode13.ForceApplyResources = "";
            ultraTreeNode11.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode12,
            ultraTreeNode13});
            resources.ApplyResources(ultraTreeNode11, "ultraTreeNode14");
            ultraTreeNode11.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode15, "ultraTreeNode18");
            ultraTreeNode15.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode16, "ultraTreeNode19");
            ultraTreeNode16.ForceApplyResources = "";
            resources.ApplyResources(ultraTreeNode17, "ultraTreeNode20");
            ultraTreeNode17.ForceApplyResources = "";
            ultraTreeNode14.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode15,
            ultraTreeNode16,
            ultraTreeNode17});
            resources.ApplyResources(ultraTreeNode14, "ultraTreeNode17");
            ultraTreeNode14.ForceApplyResources = "";
            this.ulvTemplatesTree.Nodes.AddRange(new Infragistics.Win.UltraWinTree.UltraTreeNode[] {
            ultraTreeNode8,
            ultraTreeNode11,
            ultraTreeNode14});
            this.ulvTemplatesTree.ShowRootLines = false;
            this.ulvTemplatesTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ulvTemplatesTree_AfterSelect);
            // 
            // ultraPanelSecondaryBeams
            // 
            // 
            // ultraPanelSecondaryBeams.ClientArea
            // 
            this.ultraPanelSecondaryBeams.ClientArea.Controls.Add(this.grpBoxNumberOfBeams);
            resources.ApplyResources(this.ultraPanelSecondaryBeams, "ultraPanelSecondaryBeams");
            this.ultraPanelSecondaryBeams.Name = "ultraPanelSecondaryBeams";
            // 
            // grpBoxNumberOfBeams
            // 
            this.grpBoxNumberOfBeams.Controls.Add(this.rbtnRightBeam);
            this.grpBoxNumberOfBeams.Controls.Add(this.rbtnLeftBeam);
            this.grpBoxNumberOfBeams.Controls.Add(this.rbtnTwoBeams);
            resources.ApplyResources(this.grpBoxNumberOfBeams, "grpBoxNumberOfBeams");
            this.grpBoxNumberOfBeams.Name = "grpBoxNumberOfBeams";
            this.grpBoxNumberOfBeams.TabStop = false;
            // 
            // rbtnRightBeam
            // 
            resources.ApplyResources(this.rbtnRightBeam, "rbtnRightBeam");
            this.rbtnRightBeam.Name = "rbtnRightBeam";
            this.rbtnRightBeam.UseVisualStyleBackColor = true;
            this.rbtnRightBeam.CheckedChanged += new System.EventHandler(this.rbtnSecondaryBeams_CheckedChanged);
            // 
            // rbtnLeftBeam
            // 
            resources.ApplyResources(this.rbtnLeftBeam, "rbtnLeftBeam");
            this.rbtnLeftBeam.Name = "rbtnLeftBeam";
            this.rbtnLeftBeam.UseVisualStyleBackColor = true;
            this.rbtnLeftBeam.CheckedChanged += new System.EventHandler(this.rbtnSecondaryBeams_CheckedChanged);
            // 
            // rbtnTwoBeams
            // 
            resources.ApplyResources(this.rbtnTwoBeams, "rbtnTwoBeams");
            this.rbtnTwoBeams.Checked = true;
            this.rbtnTwoBeams.Name = "rbtnTwoBeams";
            this.rbtnTwoBeams.TabStop = true;
            this.rbtnTwoBeams.UseVisualStyleBackColor = true;
            this.rbtnTwoBeams.CheckedChanged += new System.EventHandler(this.rbtnSecondaryBeams_CheckedChanged);
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnNext);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnPrevious);
            resources.ApplyResources(this.ultraPanel1, "ultraPanel1");
            this.ultraPanel1.Name = "ultraPanel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // txtPrompt
            // 
            resources.ApplyResources(this.txtPrompt, "txtPrompt");
            this.txtPrompt.Name = "txtPrompt";
            // 
            // mUltraTabPageControl
            // 
            resources.ApplyResources(this.mUltraTabPageControl, "mUltraTabPageControl");
            this.mUltraTabPageControl.Name = "mUltraTabPageControl";
            // 
            // ultraTabPageControl2
            // 
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // mUltraTabControl
            // 
            this.mUltraTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mUltraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mUltraTabControl.Controls.Add(this.mUltraTabPageControl);
            this.mUltraTabControl.Controls.Add(this.ultraTabPageControl2);
            resources.ApplyResources(this.mUltraTabControl, "mUltraTabControl");
            this.mUltraTabControl.Name = "mUltraTabControl";
            this.mUltraTabControl.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.ultraPanel1,
            this.txtPrompt});
            this.mUltraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mUltraTabControl.ShowButtonSeparators = true;
            this.mUltraTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VS2010;
            mTabSelection.Key = "SelectionTab";
            mTabSelection.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(mTabSelection, "ultraTab1");
            mTabSelection.ForceApplyResources = "";
            mTabValidation.Key = "ValidationTab";
            mTabValidation.TabPage = this.mUltraTabPageControl;
            resources.ApplyResources(mTabValidation, "ultraTab2");
            mTabValidation.ForceApplyResources = "";
            mTabFinalStep.Key = "FinalStep";
            mTabFinalStep.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(mTabFinalStep, "ultraTab3");
            mTabFinalStep.ForceApplyResources = "";
            this.mUltraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            mTabSelection,
            mTabValidation,
            mTabFinalStep});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.ultraPanel1);
            this.ultraTabSharedControlsPage1.Controls.Add(this.txtPrompt);
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // BIMConnectDefinitionToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mUltraTabControl);
            this.Name = "BIMConnectDefinitionToolControl";
            this.Load += new System.EventHandler(this.BIMConnectDefinitionToolControl_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ulvTemplatesTree)).EndInit();
            this.ultraPanelSecondaryBeams.ClientArea.ResumeLayout(false);
            this.ultraPanelSecondaryBeams.ResumeLayout(false);
            this.grpBoxNumberOfBeams.ResumeLayout(false);
            this.grpBoxNumberOfBeams.PerformLayout();
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).EndInit();
            this.mUltraTabControl.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.UltraWinTabControl.UltraTabControl mUltraTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.TextBox txtPrompt;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mUltraTabPageControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraPanel ultraPanelSecondaryBeams;
        private System.Windows.Forms.GroupBox grpBoxNumberOfBeams;
        private System.Windows.Forms.RadioButton rbtnRightBeam;
        private System.Windows.Forms.RadioButton rbtnLeftBeam;
        private System.Windows.Forms.RadioButton rbtnTwoBeams;
        private Infragistics.Win.UltraWinTree.UltraTree ulvTemplatesTree;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
    }
}
