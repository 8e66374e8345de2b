/*
 * Lets the user pick which weld fix steps to run and keeps those choices in static fields, so they
 * carry over to later dialogs and to CreateFixer. The constructor loads the check boxes from the
 * statics, and OnClosing writes them back. OnClickedOk reads the saved insert-missing flag, so it
 * only sees the user's latest choice once the form has closed. When that flag is set, it makes
 * sure weld thickness data exists before CreateFixer builds a WeldFixer from all the static state.
 */
using System.Windows.Forms;

using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using Infragistics.Win.UltraWinDataSource;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Forms
{
    public partial class WeldFixForm : BaseForm
    {
        /// <summary>
        /// Shared by every instance; these initial values apply only until the first dialog closes.
        /// </summary>
        public static bool _ClearWarnings = true;
        public static bool _InsertMissing = true;
        public static bool _Overlapping = true;
        public static bool _MergeMultiple = false;
        public static bool _FilletEdge = true;
        public static bool _TrimClash = true;
        public static bool _NoPartContact = true;
        public static bool _IncompleteWelds = true;
        public static bool _FlangeWebSize = true;
        /// <summary>
        /// Stays null until OnClickedOk runs with insert-missing enabled, so CreateFixer can pass
        /// null here.
        /// </summary>
        public static UltraDataSource _ThicknessData = null;

        StruWalkerControl mStruWalkerControl;

        #region Constructor
        public WeldFixForm(StruWalkerControl struWalkerControl)
        {
            InitializeComponent();

            warningsCheckBox.Checked = _ClearWarnings;
            insertMissingCheckBox.Checked = _InsertMissing;
            overlapCheckBox.Checked = _Overlapping;
            mergeCheckBox.Checked = _MergeMultiple;
            filletEdgeCheckBox.Checked = _FilletEdge;
            trimClashCheckBox.Checked = _TrimClash;
            noPartContactCheckBox.Checked = _NoPartContact;
            mIncompleteWeldsCheckBox.Checked = _IncompleteWelds;
            mFlangeWebSizeCheckBox.Checked = _FlangeWebSize;

            mStruWalkerControl = struWalkerControl;

            mInformationLabel.Text = StruCadSystemStrings.WeldCheckFixToolsInformationCaption;
        }
        #endregion Constructor

        #region Overrides

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Runs on every close, including Cancel, so changed check boxes are kept even when the
            // user cancels.
            _ClearWarnings = warningsCheckBox.Checked;
            _InsertMissing = insertMissingCheckBox.Checked;
            _Overlapping = overlapCheckBox.Checked;
            _MergeMultiple = mergeCheckBox.Checked;
            _FilletEdge = filletEdgeCheckBox.Checked;
            _TrimClash = trimClashCheckBox.Checked;
            _NoPartContact = noPartContactCheckBox.Checked;
            _IncompleteWelds = mIncompleteWeldsCheckBox.Checked;
            _FlangeWebSize = mFlangeWebSizeCheckBox.Checked;
        }
        #endregion Overrides

        public void OnClickedOk()
        {
            // If selected, check that UltraDataSource for weld data is filled
            if (_InsertMissing)
            {
                using (WeldSizeForm weldForm = new WeldSizeForm(mStruWalkerControl))
                {
                    // Always show by structure
                    weldForm.ShowBySizeTable = false;
                    // An empty table means no thicknesses are known, so the user is warned and
                    // given the size dialog to enter them.
                    if (weldForm.DataSource.Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(StruCadSystemStrings.FixMissingWeldThicknessCaption,
                            StruCadSystemStrings.InformationCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        weldForm.ShowDialog();
                    }
                    // Stored whether or not the dialog added rows, so this can still be an empty
                    // table.
                    _ThicknessData = weldForm.DataSource;
                }
            }
        }

        public static WeldFixer CreateFixer()
        {
            return new WeldFixer(_ClearWarnings, _InsertMissing, _Overlapping, _MergeMultiple, _FilletEdge, _TrimClash,
                _NoPartContact, _IncompleteWelds, _FlangeWebSize, _ThicknessData);
        }
    }
}
