/*
 * Shows the selected weld's data in a property grid and sends each edit back to the assembly
 * welding model. Weld selection events replace the grid's object, and unit changes from
 * mStruWalkerControl refresh the shown lengths. Edits to some properties rebuild the grid or
 * reload values from the weld. Edits reach the model only after AssemblyWelding has been set and a
 * weld is selected.
 */
using System;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker.Controls
{
  public class WeldControl : BaseToolControl
  {
    WeldInputData mWeldInputData = null;
    AssemblyWelding mAssemblyWelding = null;

    private IContainer components = null;
    private ACPropertyGrid mPropertyGrid;

    public WeldControl()
    {
      InitializeComponent();
      this.mPropertyGrid.ExpandAllGridItems();
    }

    public WeldInputData WeldInputData
    {
      get
      {
        return mWeldInputData;
      }
      set
      {
        // Don't update this if the weld is the same.
        if (mWeldInputData == null || value == null || mWeldInputData.SelectedWeld != value.SelectedWeld)
        {
          // A null on either side always passes the check, which is why OnWeldEvent clears the
          // property before assigning a new wrapper.
          mWeldInputData = value;
          mPropertyGrid.SelectedObject = mWeldInputData;
          mPropertyGrid.ExpandAllGridItems();
        }
      }
    }

    public AssemblyWelding AssemblyWelding
    {
      set
      {
        mAssemblyWelding = value;
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      UpdateUnits();

      if (!DesignMode)
      {
        mStruWalkerControl.UnitsChanged += (x, y) =>
        {
          UpdateUnits();
        };
      }
    }

    /// <summary>
    /// Runs from OnLoad and on every UnitsChanged, then refreshes the grid so the shown values use
    /// the new units and precision.
    /// </summary>
    private void UpdateUnits()
    {
      if (mStruWalkerControl != null)
      {
        WeldInputData._LengthUnits = mStruWalkerControl.Units;
        WeldInputData._ImperialPrecision = mStruWalkerControl.ImperialPrecision;
        mPropertyGrid.Refresh();
      }
    }

    public void OnWeldEvent(object sender, EventArgs e)
    {
      // Events are ignored while this control holds focus. Only the first weld of a selection is
      // shown, and First throws if the list is empty.
      if (!ContainsFocus && e is WeldEventArgs)
      {
        WeldEventArgs weldArgs = e as WeldEventArgs;

        switch (weldArgs.Action)
        {
          case WeldEventArgs.ActionEnum.SelectionChanged:
            WeldInputData = null;
            WeldInputData = new WeldInputData(weldArgs.Welds.First());
            break;
        }
      }
    }

    private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // These attributes change the list of visible attributes.

      if (e.ChangedItem.PropertyDescriptor.Name == "Sides" ||
          e.ChangedItem.PropertyDescriptor.Name == "Stitch" ||
          e.ChangedItem.PropertyDescriptor.Name == "Around" ||
          e.ChangedItem.PropertyDescriptor.Name == "WeldType" ||
          e.ChangedItem.PropertyDescriptor.Name == "SizeDefinition")
      {
        // Reassigning the same object rebuilds the grid so it checks again which properties are
        // visible.
        mPropertyGrid.SelectedObject = mWeldInputData;
        mPropertyGrid.ExpandAllGridItems();
      }

      if (WeldInputData.SelectedWeld != null
        && mAssemblyWelding != null)
      {
        // Edits made under the Above or Below group pass that weld line position, while top-level
        // edits pass null.
        Weld.WeldLinePositionEnum? position = null;
        if (e.ChangedItem.Parent.PropertyDescriptor != null)
        {
          if (e.ChangedItem.Parent.PropertyDescriptor.Name == "Above")
          {
            position = Weld.WeldLinePositionEnum.Above;
          }
          else if (e.ChangedItem.Parent.PropertyDescriptor.Name == "Below")
          {
            position = Weld.WeldLinePositionEnum.Below;
          }
        }

        mAssemblyWelding.ModifyWeldProperty(
          WeldInputData.SelectedWeld, position,
          e.ChangedItem.PropertyDescriptor.Name, e.ChangedItem.Value);

        if (e.ChangedItem.PropertyDescriptor.Name == "Size"
          || e.ChangedItem.PropertyDescriptor.Name == "EffectiveThroat"
          || e.ChangedItem.PropertyDescriptor.Name == "SizeDefinition")
        {
          // When these values are updated, we should update the rest. 
          mWeldInputData.UpdateFromWeld();
          // Reassigning makes the grid reread the values that UpdateFromWeld recomputed.
          mPropertyGrid.SelectedObject = mWeldInputData;
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while the grid is styled and its PropertyValueChanged handler is
    /// attached.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(WeldControl));
      this.mPropertyGrid = new ACPropertyGrid(this.components);
      this.SuspendLayout();
      // 
      // mPropertyGrid
      // 
      this.mPropertyGrid.BackColor = Color.FromArgb(190, 219, 255);
      resources.ApplyResources(this.mPropertyGrid, "mPropertyGrid");
      this.mPropertyGrid.HelpBackColor = SystemColors.Window;
      this.mPropertyGrid.LineColor = Color.FromArgb(221, 231, 238);
      this.mPropertyGrid.Name = "mPropertyGrid";
      this.mPropertyGrid.PropertySort = PropertySort.NoSort;
      this.mPropertyGrid.ToolbarVisible = false;
      this.mPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
      // 
      // WeldControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.mPropertyGrid);
      this.Name = "WeldControl";
      this.ResumeLayout(false);
    }
  }
}
