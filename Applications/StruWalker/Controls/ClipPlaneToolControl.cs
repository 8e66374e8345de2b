/*
 * A tool panel that lets the user pick one of the StruWalker document's clip planes from a combo
 * box, load it into a ClipPlaneTool and edit that tool in a property grid. Selecting a plane
 * through the combo, or showing the panel, copies the document's plane into the tool, enables it,
 * invalidates the 3D view and writes the plane back, marking changes made. Moving the plane raises
 * ClipPlaneMoved, which writes it back and refreshes the grid and the viewer. Unit settings flow
 * from StruWalkerControl into the tool whenever the tool is assigned, the panel loads or the units
 * change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls {
	public class ClipPlaneToolControl : BaseToolControl {
		#region Class variables

		/// <summary>
		/// Null until the ClipPlaneTool property is set; the refresh and selection paths do nothing
		/// while it is null.
		/// </summary>
		private TALLENEX.Shared.Graphics3D.ClipPlaneTool mClipPlaneTool;

		private System.ComponentModel.IContainer components;

		private TALLENEX.Shared.Controls.ACUltraLabel mCurrentPlaneLabel;
		private TALLENEX.Shared.Controls.ACUltraComboEditor mCurrentPlaneCombo;
		private TALLENEX.Shared.Controls.ACPropertyGrid mClipPlanePropertyGrid;
		#endregion

		#region Constructors

		public ClipPlaneToolControl() {
			InitializeComponent();

			//if not in design mode add event handlers
			if (!DesignMode) {
				this.mCurrentPlaneCombo.ValueChanged += new System.EventHandler(this.CurrentPlaneCombo_ValueChanged);
			}
		}

		#endregion

		#region Properties

		public TALLENEX.Shared.Graphics3D.ClipPlaneTool ClipPlaneTool {
			get {return mClipPlaneTool;}
			set { mClipPlaneTool = value;
				//add event
				if (mClipPlaneTool != null) {
					// Subscribing here is what sends later plane moves back into the document
					// through ClipPlaneTool_ClipPlaneMoved.
					mClipPlaneTool.ClipPlaneMoved += new System.EventHandler(this.ClipPlaneTool_ClipPlaneMoved);
					UpdateUnits();
				}
			}
		}

		/// <summary>
		/// Is -1 while nothing is selected, for example right after a model change.
		/// </summary>
		public int SelectedPlaneIndex {
			get {return mCurrentPlaneCombo.SelectedIndex;}
		}

		#endregion

		#region Events

		#region Overrides

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// UpdateUnits is called again here because a tool assigned before StruWalkerControl
			// was available would have been skipped by its null check.
			if (!DesignMode) {
				//add event handlers
				this.StruWalkerControl.ModelChanged += new System.EventHandler(this.StruWalkerControl_ModelChanged);
				this.StruWalkerControl.UnitsChanged += new System.EventHandler(this.StruWalkerControl_UnitsChanged);

				UpdateUnits();
			}
		}

		#endregion
		#endregion

		#region Methods

		/// <summary>
		/// The combo index is used directly as an index into ClipPlanes, so it must be at least 0
		/// and below that list's count.
		/// </summary>
		private void UpdateModelClipPlane() {
			//get indexes into selected items - assume just 1 item at a time
			Int32 selectedIndex = mCurrentPlaneCombo.SelectedIndex;

			//update plane
			StruWalkerControl.StruWalkerDocument.ClipPlanes[selectedIndex] = this.mClipPlaneTool.ClipPlane;

			//update rest
			this.StruWalkerControl.ChangesMade = true;
		}

		/// <summary>
		/// Does nothing unless both the tool and StruWalkerControl exist.
		/// </summary>
		private void UpdateUnits() {
			if ((mClipPlaneTool != null) && (StruWalkerControl != null)) {
				mClipPlaneTool.Units = StruWalkerControl.Units;
				mClipPlaneTool.UnitsOfMass = StruWalkerControl.UnitsOfMass;
				mClipPlaneTool.ImperialPrecision = StruWalkerControl.ImperialPrecision;

				//refresh the grid to see the change
				this.mClipPlanePropertyGrid.Refresh();
			}
		}

		/// <summary>
		/// Repeats the combo handler's steps but has no fallback for an index of -1 and no check
		/// for an empty plane list.
		/// </summary>
		public void RefreshClipTool() {
			if (mClipPlaneTool != null) {
				//get indexes into selected items - assume just 1 item at a time
				Int32 selectedIndex = mCurrentPlaneCombo.SelectedIndex;

				//set conplanes
				mClipPlaneTool.ClipPlane = StruWalkerControl.StruWalkerDocument.ClipPlanes[selectedIndex];

				//enable plane
				StruWalkerControl.StruWalkerDocument.ClipPlanes[selectedIndex].Enabled = true;

				//refresh
				StruWalkerControl.View3DControl.Invalidate();

				// Writes back the plane just read, so ChangesMade becomes true even if nothing
				// moved.
				UpdateModelClipPlane();

				//set the property grid
				mClipPlanePropertyGrid.SelectedObject = mClipPlaneTool;
			}
		}

		#endregion

		#region Event handlers

		private void ClipPlaneTool_ClipPlaneMoved(object sender, System.EventArgs e) {
			//update the model
			this.UpdateModelClipPlane();

			//refresh the grid
			this.mClipPlanePropertyGrid.Refresh();

			//refresh the viewer
			this.StruWalkerControl.View3DControl.Refresh();

			this.StruWalkerControl.ChangesMade = true;
		}

		private void CurrentPlaneCombo_ValueChanged(object sender, System.EventArgs e) {
			//get indexes into selected items - assume just 1 item at a time
			Int32 selectedIndex;
			// A negative index falls back to plane 0. The handler is detached while the combo is
			// reset to 0, so the reset cannot run this handler a second time.
			if (mCurrentPlaneCombo.SelectedIndex < 0){
				selectedIndex = 0;	//bad. Must have clipplane on model already
				this.mCurrentPlaneCombo.ValueChanged -= new System.EventHandler(this.CurrentPlaneCombo_ValueChanged);
				this.mCurrentPlaneCombo.SelectedIndex = 0;
				this.mCurrentPlaneCombo.ValueChanged += new System.EventHandler(this.CurrentPlaneCombo_ValueChanged);
			} else
				selectedIndex = mCurrentPlaneCombo.SelectedIndex;

			//make sure we have model and manipulator
			if ((StruWalkerControl.StruWalkerDocument.ClipPlanes.Count > 0) && (mClipPlaneTool != null)) {
				//set conplanes
				mClipPlaneTool.ClipPlane = StruWalkerControl.StruWalkerDocument.ClipPlanes[selectedIndex];

				//enable plane
				StruWalkerControl.StruWalkerDocument.ClipPlanes[selectedIndex].Enabled = true;

				//refresh
				StruWalkerControl.View3DControl.Invalidate();

				UpdateModelClipPlane();

				//set the property grid
				mClipPlanePropertyGrid.SelectedObject = mClipPlaneTool;
			}
		}

		protected override void OnVisibleChanged(System.EventArgs e) {
			//when visble, emulate user changing the inde of combos
			if (Visible && !DesignMode) {
				// Calling the handler directly reloads the selected plane each time the panel is
				// shown.
				CurrentPlaneCombo_ValueChanged(this, new EventArgs());
			}
			base.OnVisibleChanged (e);
		}

		private void StruWalkerControl_ModelChanged(object sender, System.EventArgs e) {
			// Clearing the selection makes the next run of the combo handler fall back to plane 0
			// of the new model.
			mCurrentPlaneCombo.SelectedIndex = -1;	//will get latest incase it changed structure
		}

		private void StruWalkerControl_UnitsChanged(object sender, System.EventArgs e) {
			UpdateUnits();
		}

		#region Property Grid

		/// <summary>
		/// The grid edits the tool object itself; this handler only flags the document as changed.
		/// </summary>
		private void ClipPlanePropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e) {
			//yes changes have been made
			this.StruWalkerControl.ChangesMade = true;
		}
		#endregion

		#endregion

		#region Dispose and InitializeComponent

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The six combo items get their display text from resources. DropDownList together with
		/// LimitToList keeps the selection to these items, so the index stays within 0 to 5 or is
		/// -1.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClipPlaneToolControl));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem0 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			this.mCurrentPlaneLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
			this.mCurrentPlaneCombo = new TALLENEX.Shared.Controls.ACUltraComboEditor();
			this.mClipPlanePropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mCurrentPlaneCombo)).BeginInit();
			this.SuspendLayout();
			// 
			// mCurrentPlaneLabel
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(appearance4, "appearance4");
			resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
			appearance4.ForceApplyResources = "|FontData";
			this.mCurrentPlaneLabel.Appearance = appearance4;
			resources.ApplyResources(this.mCurrentPlaneLabel, "mCurrentPlaneLabel");
			this.mCurrentPlaneLabel.Name = "mCurrentPlaneLabel";
			// 
			// mCurrentPlaneCombo
			// 
			resources.ApplyResources(this.mCurrentPlaneCombo, "mCurrentPlaneCombo");
			this.mCurrentPlaneCombo.BindingColumnName = null;
			this.mCurrentPlaneCombo.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mCurrentPlaneCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
			this.mCurrentPlaneCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem0.DataValue = "ValueListItem0";
			resources.ApplyResources(valueListItem0, "valueListItem2");
			valueListItem0.ForceApplyResources = "";
			valueListItem1.DataValue = "ValueListItem1";
			resources.ApplyResources(valueListItem1, "valueListItem3");
			valueListItem1.ForceApplyResources = "";
			valueListItem2.DataValue = "ValueListItem2";
			resources.ApplyResources(valueListItem2, "valueListItem4");
			valueListItem2.ForceApplyResources = "";
			valueListItem3.DataValue = "ValueListItem3";
			resources.ApplyResources(valueListItem3, "valueListItem5");
			valueListItem3.ForceApplyResources = "";
			valueListItem4.DataValue = "ValueListItem4";
			resources.ApplyResources(valueListItem4, "valueListItem6");
			valueListItem4.ForceApplyResources = "";
			valueListItem5.DataValue = "ValueListItem5";
			resources.ApplyResources(valueListItem5, "valueListItem7");
			valueListItem5.ForceApplyResources = "";
			this.mCurrentPlaneCombo.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem0,
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
			this.mCurrentPlaneCombo.LimitToList = true;
			this.mCurrentPlaneCombo.Name = "mCurrentPlaneCombo";
			// 
			// mClipPlanePropertyGrid
			// 
			resources.ApplyResources(this.mClipPlanePropertyGrid, "mClipPlanePropertyGrid");
			this.mClipPlanePropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.mClipPlanePropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
			this.mClipPlanePropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
			this.mClipPlanePropertyGrid.Name = "mClipPlanePropertyGrid";
			this.mClipPlanePropertyGrid.ToolbarVisible = false;
			this.mClipPlanePropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ClipPlanePropertyGrid_PropertyValueChanged);
			// 
			// ClipPlaneToolControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mClipPlanePropertyGrid);
			this.Controls.Add(this.mCurrentPlaneCombo);
			this.Controls.Add(this.mCurrentPlaneLabel);
			this.Name = "ClipPlaneToolControl";
			((System.ComponentModel.ISupportInitialize)(this.mCurrentPlaneCombo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
