/*
 * Wraps a multi-select open-file dialog and keeps the chosen paths for the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TALLENEX.Applications.Cam.Forms
{
    /// <summary>
    /// First step of interactive batch processing: picks the piece files to process.
    /// </summary>
    public class BatchPreviewForm : Form
    {
        private readonly List<string> mSelectedFiles = new List<string>();

        public List<string> SelectedFiles
        {
            get { return mSelectedFiles; }
        }

        /// <summary>
        /// Declared with new, so this dialog runs only when called through a BatchPreviewForm
        /// reference; through a Form reference, Form.ShowDialog runs instead.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = CamViewerStrings.LoadCamFilter;
                DialogResult result = dialog.ShowDialog();
                // Cleared before the result is checked, so a cancelled dialog leaves the list
                // empty.
                mSelectedFiles.Clear();
                if (result == DialogResult.OK)
                {
                    mSelectedFiles.AddRange(dialog.FileNames);
                }
                return result;
            }
        }
    }
}
