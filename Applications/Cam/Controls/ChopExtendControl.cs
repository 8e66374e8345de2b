/*
 * Mirrors the chop/extend tool that is active in CamControl as editable boxes. An edit in a box
 * goes through Push, which writes the value into the tool (numbers clamped by Bounded to the
 * tool's own limits), reads every value back with FetchValuesFromTool and repaints CamControl.
 * FetchValuesFromTool sets mFetching while it fills the boxes, so the change events that filling
 * raises do not push the values again. CamControl must be assigned before either direction does
 * anything, and while another tool is active both are skipped.
 */
using System;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.BaseControls;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// Side panel of the chop/extend tool: the extend distances, origins and shift flags of the
    /// active <see cref="ChopExtendTool"/>, typed in instead of dragged.
    /// </summary>
    public class ChopExtendControl : BaseControl
    {
        private readonly NumericUpDown mExtendLeft = NewNumber();
        private readonly NumericUpDown mExtendRight = NewNumber();
        private readonly NumericUpDown mLeftOrigin = NewNumber();
        private readonly NumericUpDown mRightOrigin = NewNumber();
        private readonly CheckBox mShiftLeft = new CheckBox { Text = CamViewerStrings.ChopExtendShiftFeaturesLeftCaption, AutoSize = true };
        private readonly CheckBox mShiftRight = new CheckBox { Text = CamViewerStrings.ChopExtendShiftFeaturesRightCaption, AutoSize = true };
        private readonly CheckBox mLockOrigins = new CheckBox { Text = CamViewerStrings.ChopExtendLockOriginCentreCaption, AutoSize = true };
        /// <summary>
        /// True only while FetchValuesFromTool is writing into the boxes. Push returns early while
        /// it is set, so a fetch cannot re-enter Push through the change events of the boxes it
        /// fills.
        /// </summary>
        private bool mFetching;

        public ChopExtendControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            AddRow(table, CamViewerStrings.ChopExtendLeftAmountCaption, mExtendLeft);
            AddRow(table, CamViewerStrings.ChopExtendLeftOriginCaption, mLeftOrigin);
            AddRow(table, CamViewerStrings.ChopExtendRightAmountCaption, mExtendRight);
            AddRow(table, CamViewerStrings.ChopExtendRightOriginCaption, mRightOrigin);
            AddRow(table, null, mShiftLeft);
            AddRow(table, null, mShiftRight);
            AddRow(table, null, mLockOrigins);
            // Close hands CamControl a new SelectionTool, which replaces the chop/extend tool as
            // the active one.
            Button close = new Button { Text = "Close", AutoSize = true };
            close.Click += (s, e) => CloseTool();
            AddRow(table, null, close);
            Controls.Add(table);

            // Each handler gives Push a setter for one tool value. The numeric ones pass the
            // tool's matching bounds method, so the typed number is clamped before it is set.
            mExtendLeft.ValueChanged += (s, e) => Push(t => t.ExtendLeft = Bounded(t.GetExtendLeftBounds, mExtendLeft));
            mExtendRight.ValueChanged += (s, e) => Push(t => t.ExtendRight = Bounded(t.GetExtendRightBounds, mExtendRight));
            mLeftOrigin.ValueChanged += (s, e) => Push(t => t.ExtendLeftOrigin = Bounded(t.GetExtendLeftOriginBounds, mLeftOrigin));
            mRightOrigin.ValueChanged += (s, e) => Push(t => t.ExtendRightOrigin = Bounded(t.GetExtendRightOriginBounds, mRightOrigin));
            mShiftLeft.CheckedChanged += (s, e) => Push(t => t.ShiftLeftFeatures = mShiftLeft.Checked);
            mShiftRight.CheckedChanged += (s, e) => Push(t => t.ShiftRightFeatures = mShiftRight.Checked);
            mLockOrigins.CheckedChanged += (s, e) => Push(t => t.LockOriginsToCentre = mLockOrigins.Checked);
        }

        public CamControl CamControl { get; set; }

        private ChopExtendTool Tool
        {
            // Null when CamControl is unset or when the active tool is not a ChopExtendTool.
            get { return CamControl == null ? null : CamControl.ActiveUserTool as ChopExtendTool; }
        }

        /// <summary>Shows the active tool's current values.</summary>
        public void FetchValuesFromTool()
        {
            ChopExtendTool tool = Tool;
            if (tool == null)
            {
                return;
            }
            mFetching = true;
            try
            {
                SetNumber(mExtendLeft, tool.ExtendLeft);
                SetNumber(mExtendRight, tool.ExtendRight);
                SetNumber(mLeftOrigin, tool.ExtendLeftOrigin);
                SetNumber(mRightOrigin, tool.ExtendRightOrigin);
                mShiftLeft.Checked = tool.ShiftLeftFeatures;
                mShiftRight.Checked = tool.ShiftRightFeatures;
                mLockOrigins.Checked = tool.LockOriginsToCentre;
            }
            finally
            {
                mFetching = false;
            }
        }

        private void Push(Action<ChopExtendTool> apply)
        {
            ChopExtendTool tool = Tool;
            if (mFetching || tool == null)
            {
                return;
            }
            apply(tool);
            // Reading the values back makes the boxes show what the tool now holds, which differs
            // from the typed number when Bounded clamped it.
            FetchValuesFromTool();
            CamControl.Invalidate();
        }

        private void CloseTool()
        {
            if (CamControl != null)
            {
                CamControl.SelectUserTool(new SelectionTool());
            }
        }

        private static NumericUpDown NewNumber()
        {
            // Range of plus or minus one million, with one decimal place.
            return new NumericUpDown { Minimum = -1000000, Maximum = 1000000, DecimalPlaces = 1, Width = 100 };
        }

        private delegate void Bounds(out double min, out double max);

        /// <summary>The typed value kept within the tool's bounds, as a drag keeps it.</summary>
        private static double Bounded(Bounds bounds, NumericUpDown box)
        {
            double min, max;
            bounds(out min, out max);
            // Example: with bounds 0 to 500, a typed 620 gives 500 and a typed -20 gives 0.
            return Math.Max(min, Math.Min(max, (double)box.Value));
        }

        private static void SetNumber(NumericUpDown box, double value)
        {
            // NumericUpDown.Value throws when it is set outside Minimum..Maximum, so a tool value
            // beyond the box's range is shown at the nearest limit.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            // The post-increment gives the new row's index (the old count) and grows the table by
            // one row.
            int row = table.RowCount++;
            if (caption != null)
            {
                table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                table.Controls.Add(control, 1, row);
            }
            else
            {
                // With no caption the control takes column 0 and spans both columns.
                table.Controls.Add(control, 0, row);
                table.SetColumnSpan(control, 2);
            }
        }
    }
}
