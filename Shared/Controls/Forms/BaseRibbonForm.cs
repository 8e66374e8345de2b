using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Base of the programs' main forms: owns the toolbars manager (ribbon), its four dock
    /// areas and the status bar; the derived form's designer fills the ribbon.
    /// </summary>
    public class BaseRibbonForm : BaseForm
    {
        private readonly IContainer mBaseComponents;

        protected UltraToolbarsManager mToolbarsManager;
        protected UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Left;
        protected UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Right;
        protected UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Top;
        protected UltraToolbarsDockArea _BaseForm_Toolbars_Dock_Area_Bottom;
        protected RibbonStatusBar mStatusBar;

        /// <summary>
        /// Caption of the form's tab group when its ribbon is shown inside a shell.
        /// </summary>
        protected string mContextTabCaption;

        public BaseRibbonForm()
        {
            this.mBaseComponents = new Container();
            this.mToolbarsManager = new UltraToolbarsManager(this.mBaseComponents);
            this._BaseForm_Toolbars_Dock_Area_Left = CreateDockArea("_BaseForm_Toolbars_Dock_Area_Left", DockedPosition.Left);
            this._BaseForm_Toolbars_Dock_Area_Right = CreateDockArea("_BaseForm_Toolbars_Dock_Area_Right", DockedPosition.Right);
            this._BaseForm_Toolbars_Dock_Area_Top = CreateDockArea("_BaseForm_Toolbars_Dock_Area_Top", DockedPosition.Top);
            this._BaseForm_Toolbars_Dock_Area_Bottom = CreateDockArea("_BaseForm_Toolbars_Dock_Area_Bottom", DockedPosition.Bottom);
            this.mStatusBar = new RibbonStatusBar { Name = "mStatusBar" };

            ((ISupportInitialize)this.mToolbarsManager).BeginInit();
            this.SuspendLayout();
            this.mToolbarsManager.DockWithinContainer = this;
            this.mToolbarsManager.DockWithinContainerBaseType = typeof(BaseRibbonForm);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this.mStatusBar);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseForm_Toolbars_Dock_Area_Top);
            ((ISupportInitialize)this.mToolbarsManager).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The shell (MDI parent) hosting this form; null when the program runs on its own.
        /// </summary>
        [Browsable(false)]
        public Form ShellForm
        {
            get { return this.MdiParent; }
        }

        /// <summary>
        /// Cleared by a derived form to keep the form open when it is asked to close.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ClosePermitted { get; set; } = true;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!this.ClosePermitted)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.mBaseComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        private UltraToolbarsDockArea CreateDockArea(string name, DockedPosition position)
        {
            UltraToolbarsDockArea area = new UltraToolbarsDockArea();
            area.Name = name;
            area.DockedPosition = position;
            area.ToolbarsManager = this.mToolbarsManager;
            return area;
        }
    }
}
