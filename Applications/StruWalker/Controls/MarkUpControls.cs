/*
 * Two small editors for a mark-up. MarkupFileAttributeControl edits the MarkupFileList it is given
 * in place, rebuilding its list box after each add or remove and then raising FilesChanged.
 * MarkUpReplyControl collects a comment and a commentor name and passes them, with the time, to
 * OnSaveClicked as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.BaseControls;

namespace TALLENEX.Applications.StruWalker.Controls.MarkUps
{
    /// <summary>Lists a mark-up's attachments and adds or removes files.</summary>
    public class MarkupFileAttributeControl : BaseControl
    {
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill };
        private readonly Button mAdd = new Button { Text = "Add...", Dock = DockStyle.Bottom };
        private readonly Button mRemove = new Button { Text = "Remove", Dock = DockStyle.Bottom };
        private MarkupFileList mFiles = new MarkupFileList();

        public MarkupFileAttributeControl()
        {
            // The fill control is added first so it takes the space left after the bottom-docked
            // buttons.
            Controls.Add(mList);
            Controls.Add(mRemove);
            Controls.Add(mAdd);
            mAdd.Click += (sender, e) => AddFile();
            mRemove.Click += (sender, e) => RemoveFile();
        }

        public event EventHandler FilesChanged;

        public MarkupFileList FileListAttribute
        {
            get { return mFiles; }
            set
            {
                // A null value becomes a new empty list; otherwise the given list itself is
                // edited, so changes reach the mark-up that holds it.
                mFiles = value ?? new MarkupFileList();
                RefreshList();
            }
        }

        private void AddFile()
        {
            using (var dialog = new OpenFileDialog())
            {
                // A cancelled dialog adds nothing and raises no event.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    mFiles.Attachments.Add(new FileAttribute(dialog.FileName));
                    RefreshList();
                    FilesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void RemoveFile()
        {
            var file = mList.SelectedItem as FileAttribute;
            // Nothing happens without a selection or when the file is no longer in the list.
            if (file != null && mFiles.Attachments.Remove(file))
            {
                RefreshList();
                FilesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RefreshList()
        {
            mList.Items.Clear();
            // The list box is rebuilt from the attachments each time, so it always matches their
            // order.
            mList.Items.AddRange(mFiles.Attachments.Cast<object>().ToArray());
        }
    }

    /// <summary>Takes a reply to a mark-up: the comment and who wrote it.</summary>
    public class MarkUpReplyControl : UserControl
    {
        public delegate void SaveButtonClickedHandler(List<object> data);

        private readonly TextBox mComment = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        /// <summary>
        /// The commentor field starts with the system user name and keeps its text between replies.
        /// </summary>
        private readonly TextBox mCommentor = new TextBox { Dock = DockStyle.Top, Text = Environment.UserName };
        private readonly Button mSave = new Button { Text = "Reply", Dock = DockStyle.Bottom };

        public MarkUpReplyControl()
        {
            Controls.Add(mComment);
            Controls.Add(mCommentor);
            Controls.Add(mSave);
            mSave.Click += (sender, e) => Save();
        }

        /// <summary>Raised with the comment, the commentor and the time.</summary>
        public event SaveButtonClickedHandler OnSaveClicked;

        private void Save()
        {
            // A comment of only whitespace is ignored and raises nothing.
            if (mComment.Text.Trim().Length == 0)
            {
                return;
            }
            // Handlers read the list by position: the comment, then the commentor, then the
            // DateTime.
            OnSaveClicked?.Invoke(new List<object> { mComment.Text, mCommentor.Text, DateTime.Now });
            mComment.Clear();
        }
    }
}
