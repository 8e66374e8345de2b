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
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };
        private readonly Button _add = new Button { Text = "Add...", Dock = DockStyle.Bottom };
        private readonly Button _remove = new Button { Text = "Remove", Dock = DockStyle.Bottom };
        private MarkupFileList _files = new MarkupFileList();

        public MarkupFileAttributeControl()
        {
            Controls.Add(_list);
            Controls.Add(_remove);
            Controls.Add(_add);
            _add.Click += (sender, e) => AddFile();
            _remove.Click += (sender, e) => RemoveFile();
        }

        public event EventHandler FilesChanged;

        public MarkupFileList FileListAttribute
        {
            get { return _files; }
            set
            {
                _files = value ?? new MarkupFileList();
                RefreshList();
            }
        }

        private void AddFile()
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _files.Attachments.Add(new FileAttribute(dialog.FileName));
                    RefreshList();
                    FilesChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void RemoveFile()
        {
            var file = _list.SelectedItem as FileAttribute;
            if (file != null && _files.Attachments.Remove(file))
            {
                RefreshList();
                FilesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RefreshList()
        {
            _list.Items.Clear();
            _list.Items.AddRange(_files.Attachments.Cast<object>().ToArray());
        }
    }

    /// <summary>Takes a reply to a mark-up: the comment and who wrote it.</summary>
    public class MarkUpReplyControl : UserControl
    {
        public delegate void SaveButtonClickedHandler(List<object> data);

        private readonly TextBox _comment = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly TextBox _commentor = new TextBox { Dock = DockStyle.Top, Text = Environment.UserName };
        private readonly Button _save = new Button { Text = "Reply", Dock = DockStyle.Bottom };

        public MarkUpReplyControl()
        {
            Controls.Add(_comment);
            Controls.Add(_commentor);
            Controls.Add(_save);
            _save.Click += (sender, e) => Save();
        }

        /// <summary>Raised with the comment, the commentor and the time.</summary>
        public event SaveButtonClickedHandler OnSaveClicked;

        private void Save()
        {
            if (_comment.Text.Trim().Length == 0)
            {
                return;
            }
            OnSaveClicked?.Invoke(new List<object> { _comment.Text, _commentor.Text, DateTime.Now });
            _comment.Clear();
        }
    }
}
