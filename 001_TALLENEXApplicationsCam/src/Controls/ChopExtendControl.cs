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
        private readonly NumericUpDown _extendLeft = NewNumber();
        private readonly NumericUpDown _extendRight = NewNumber();
        private readonly NumericUpDown _leftOrigin = NewNumber();
        private readonly NumericUpDown _rightOrigin = NewNumber();
        private readonly CheckBox _shiftLeft = new CheckBox { Text = CamViewerStrings.ChopExtendShiftFeaturesLeftCaption, AutoSize = true };
        private readonly CheckBox _shiftRight = new CheckBox { Text = CamViewerStrings.ChopExtendShiftFeaturesRightCaption, AutoSize = true };
        private readonly CheckBox _lockOrigins = new CheckBox { Text = CamViewerStrings.ChopExtendLockOriginCentreCaption, AutoSize = true };
        private bool _fetching;

        public ChopExtendControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            AddRow(table, CamViewerStrings.ChopExtendLeftAmountCaption, _extendLeft);
            AddRow(table, CamViewerStrings.ChopExtendLeftOriginCaption, _leftOrigin);
            AddRow(table, CamViewerStrings.ChopExtendRightAmountCaption, _extendRight);
            AddRow(table, CamViewerStrings.ChopExtendRightOriginCaption, _rightOrigin);
            AddRow(table, null, _shiftLeft);
            AddRow(table, null, _shiftRight);
            AddRow(table, null, _lockOrigins);
            Button close = new Button { Text = "Close", AutoSize = true };
            close.Click += (s, e) => CloseTool();
            AddRow(table, null, close);
            Controls.Add(table);

            _extendLeft.ValueChanged += (s, e) => Push(t => t.ExtendLeft = Bounded(t.GetExtendLeftBounds, _extendLeft));
            _extendRight.ValueChanged += (s, e) => Push(t => t.ExtendRight = Bounded(t.GetExtendRightBounds, _extendRight));
            _leftOrigin.ValueChanged += (s, e) => Push(t => t.ExtendLeftOrigin = (double)_leftOrigin.Value);
            _rightOrigin.ValueChanged += (s, e) => Push(t => t.ExtendRightOrigin = (double)_rightOrigin.Value);
            _shiftLeft.CheckedChanged += (s, e) => Push(t => t.ShiftLeftFeatures = _shiftLeft.Checked);
            _shiftRight.CheckedChanged += (s, e) => Push(t => t.ShiftRightFeatures = _shiftRight.Checked);
            _lockOrigins.CheckedChanged += (s, e) => Push(t => t.LockOriginsToCentre = _lockOrigins.Checked);
        }

        public CamControl CamControl { get; set; }

        private ChopExtendTool Tool
        {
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
            _fetching = true;
            try
            {
                SetNumber(_extendLeft, tool.ExtendLeft);
                SetNumber(_extendRight, tool.ExtendRight);
                SetNumber(_leftOrigin, tool.ExtendLeftOrigin);
                SetNumber(_rightOrigin, tool.ExtendRightOrigin);
                _shiftLeft.Checked = tool.ShiftLeftFeatures;
                _shiftRight.Checked = tool.ShiftRightFeatures;
                _lockOrigins.Checked = tool.LockOriginsToCentre;
            }
            finally
            {
                _fetching = false;
            }
        }

        private void Push(Action<ChopExtendTool> apply)
        {
            ChopExtendTool tool = Tool;
            if (_fetching || tool == null)
            {
                return;
            }
            apply(tool);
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
            return new NumericUpDown { Minimum = -1000000, Maximum = 1000000, DecimalPlaces = 1, Width = 100 };
        }

        private delegate void Bounds(out double min, out double max);

        /// <summary>The typed value kept within the tool's bounds, as a drag keeps it.</summary>
        private static double Bounded(Bounds bounds, NumericUpDown box)
        {
            double min, max;
            bounds(out min, out max);
            return Math.Max(min, Math.Min(max, (double)box.Value));
        }

        private static void SetNumber(NumericUpDown box, double value)
        {
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            int row = table.RowCount++;
            if (caption != null)
            {
                table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                table.Controls.Add(control, 1, row);
            }
            else
            {
                table.Controls.Add(control, 0, row);
                table.SetColumnSpan(control, 2);
            }
        }
    }
}
