/*
 * A dialog that edits one object in a property grid. Each constructor takes one of five object
 * kinds, copies unit settings from the CamControl where the object has them, sets a matching
 * caption and hands the object to the grid. The typed properties all read and write the same
 * SelectedObject, and their getters use "as", so only the one matching the current object returns
 * non-null. For hole objects, selection changes and value edits call RefreshVisibleProperties.
 * That method narrows which properties the grid shows to those of the current hole type. Depth
 * edits are also kept within the parent plate's depth.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Shared;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Controls.Resources;

using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Drawing;

using Infragistics.Win.Misc;

namespace TALLENEX.Applications.Cam.Forms
{
	public class PropertiesForm : BaseForm
	{
		public PropertiesForm(CamControl camControl, HoleView hole)
		{
			this.InitializeComponent();

			// The handlers are attached before Hole is assigned, so the SelectedObjectsChanged
			// raised by that assignment already filters the visible properties. The scribe and
			// marking constructors attach no handlers, so their objects are shown unfiltered.
			this.mPropertyGrid.SelectedObjectsChanged += this.PropertyGrid_SelectedObjectsChanged;
			this.mPropertyGrid.PropertyValueChanged += this.PropertyGrid_ValueChanged;

			// Units and precision are copied before the object reaches the grid, so its values are
			// displayed in the control's unit system from the start.
			hole.Units = camControl.Units;
            hole.ImperialPrecision = camControl.ImperialPrecision;

			this.Text = StruCadSystemStrings.HolePropertiesFormCaption;
			this.Hole = hole;
		}
		public PropertiesForm(CamControl camControl, CreateHoleView hole)
		{
			this.InitializeComponent();

			this.mPropertyGrid.SelectedObjectsChanged += this.PropertyGrid_SelectedObjectsChanged;
			this.mPropertyGrid.PropertyValueChanged += this.PropertyGrid_ValueChanged;

			hole.Units = camControl.Units;
            hole.ImperialPrecision = camControl.ImperialPrecision;

			this.Text = StruCadSystemStrings.HoleCreationFormCaption;
			this.Hole = hole;
		}
		public PropertiesForm(CamControl camControl, ScribeText scribeText)
		{
			this.InitializeComponent();

			scribeText.Units = camControl.Units;
			scribeText.ImperialPrecision = camControl.ImperialPrecision;

			this.Text = StruCadSystemStrings.ScribeTextPropertiesFormCaption;
			this.ScribeText = scribeText;
		}
		public PropertiesForm(CamControl camControl, ScribeWWeldMarkingData weldMarkingData)
		{
			this.InitializeComponent();

			this.Text = StruCadSystemStrings.ScribeGroupPropertiesFormCaption;
			this.WeldMarkingData = weldMarkingData;
		}
		public PropertiesForm(CamControl camControl, ScribeLayoutMarkingData layoutMarkingData)
		{
			this.InitializeComponent();

			this.Text = StruCadSystemStrings.ScribeGroupPropertiesFormCaption;
			this.LayoutMarkingData = layoutMarkingData;
		}

		#region Properties and Methods

		public HoleView Hole
		{
			get { return this.mPropertyGrid.SelectedObject as HoleView; }
			set
			{
				// A null value is ignored, and the grid keeps whatever object it already held.
				if (value != null)
					this.mPropertyGrid.SelectedObject = value;
			}
		}

		public CreateHoleView CreateHole
		{
			get { return this.mPropertyGrid.SelectedObject as CreateHoleView; }
			set
			{
				if (value != null)
					this.mPropertyGrid.SelectedObject = value;
			}
		}

		public ScribeText ScribeText
		{
			get { return this.mPropertyGrid.SelectedObject as ScribeText; }
			set
			{
				if (value != null)
					this.mPropertyGrid.SelectedObject = value;
			}
		}

		public ScribeWWeldMarkingData WeldMarkingData
		{
			get { return this.mPropertyGrid.SelectedObject as ScribeWWeldMarkingData; }
			set
			{
				if (value != null)
					this.mPropertyGrid.SelectedObject = value;
			}
		}
		public ScribeLayoutMarkingData LayoutMarkingData
		{
			get { return this.mPropertyGrid.SelectedObject as ScribeLayoutMarkingData; }
			set
			{
				if (value != null)
					this.mPropertyGrid.SelectedObject = value;
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Refreshes the hole type specific properties displayed.
		/// </summary>
		private void RefreshVisibleProperties()
		{
			// The "is" test already rejects null, so only HoleView selections change the filter;
			// other objects leave the attributes as they were.
			if(this.mPropertyGrid.SelectedObject != null && this.mPropertyGrid.SelectedObject is HoleView)
			{
				HoleView hole = this.mPropertyGrid.SelectedObject as HoleView;
				
				HoleType type = hole.HoleType;
				bool isSlot = (type == HoleType.Slot ||
							   type == HoleType.SquareSlot);
				bool isCounter = (type == HoleType.CounterSunk);
				bool isBlind = (type == HoleType.BlindHole);

				// The checks run in the order countersunk, blind, slot, then everything else. Each
				// branch replaces BrowsableAttributes with one attribute, so the grid shows only
				// the properties marked with that hole kind. Any type not listed, Regular
				// included, falls through to the standard set.
				if(isCounter)
				{
					this.mPropertyGrid.BrowsableAttributes = new AttributeCollection(new Attribute[] {
						new CountersunkHoleAttribute( true )
					});
				}
				else if (isBlind)
				{
					this.mPropertyGrid.BrowsableAttributes = new AttributeCollection(new Attribute[] {
						new BlindHoleAttribute( true )
					});
				}
				else if (isSlot)
				{
					this.mPropertyGrid.BrowsableAttributes = new AttributeCollection(new Attribute[] {
						new SlotAttribute( true )
					});
				}
				else
				{
					this.mPropertyGrid.BrowsableAttributes = new AttributeCollection(new Attribute[] {
						new StandardHoleAttribute( true )
					});
				}
			}
		}

		#endregion

		#region events

		private void PropertyGrid_ValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if(this.mPropertyGrid.SelectedObject is HoleView)
			{
				HoleView hole = this.mPropertyGrid.SelectedObject as HoleView;

				if(hole.ParentPiece != null)
				{
					// Only Depth edits are checked. With a plate depth of 20, an entry of 25 or 0
					// is out of range, so the hole becomes Regular with depth 10. An entry of 12
					// is kept.
					if(e.ChangedItem.PropertyDescriptor.Name == "Depth")
					{
						// the depth of the hole cannot exceed the depth of its parent
						double depth = hole.ParentPiece.GetProfileView(hole.Face).PlateDepth;
						if((double)hole.Depth <= 0.0 || (double)hole.Depth >= depth)
						{
							// Because the type becomes Regular, the refresh below switches the
							// grid to the standard-hole properties.
							hole.HoleType = HoleType.Regular;
							hole.Depth = (Length)(0.5 * depth);
						}
					}

					// This runs after any edit, so changing HoleType immediately swaps the visible
					// property set. Holes with no ParentPiece get no check and no refresh.
					this.RefreshVisibleProperties();
				}
			}
		}

		private void PropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{
			this.RefreshVisibleProperties();
		}

		private void PropertiesForm_Load(object sender, EventArgs e)
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This builds the property grid with its toolbar hidden, plus the OK and Cancel buttons.
		/// Their DialogResult values close the dialog, and the form's AcceptButton and CancelButton
		/// map Enter and Escape to them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesForm));
			this.mPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
			this.mOKButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
			this.SuspendLayout();
			// 
			// mPropertyGrid
			// 
			resources.ApplyResources(this.mPropertyGrid, "mPropertyGrid");
			this.mPropertyGrid.BackColor = System.Drawing.Color.FromArgb(190, 219, 255);
			this.mPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.mPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
			this.mPropertyGrid.LineColor = System.Drawing.Color.FromArgb(221, 231, 238);
			this.mPropertyGrid.Name = "mPropertyGrid";
			this.mPropertyGrid.ToolbarVisible = false;
			// 
			// mOKButton
			// 
			resources.ApplyResources(this.mOKButton, "mOKButton");
			this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOKButton.Name = "mOKButton";
			this.mOKButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// mCancelButton
			// 
			resources.ApplyResources(this.mCancelButton, "mCancelButton");
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			// 
			// PropertiesForm
			// 
			this.AcceptButton = this.mOKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOKButton);
			this.Controls.Add(this.mPropertyGrid);
			this.Name = "PropertiesForm";
			this.Load += new System.EventHandler(this.PropertiesForm_Load);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The grid's SelectedObject is the only place the edited object is held; every typed
		/// property reads it back from here.
		/// </summary>
		private TALLENEX.Shared.Controls.ACPropertyGrid mPropertyGrid;
		private TALLENEX.Shared.Controls.ACUltraButton mOKButton;
		private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
	}
}
