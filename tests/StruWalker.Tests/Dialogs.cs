using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace StruWalker.Tests
{
    /// <summary>
    /// Answers the modal dialogs the code under test opens, in the order they open. The answer runs from
    /// Application.Idle, which a modal loop raises only once its dialog is shown and waiting for input (never
    /// while a window is still being mapped), so a dialog is answered whole whatever the machine's speed.
    /// A dialog that opens while an answer waits and is not the one expected, or an answer that throws,
    /// cancels that dialog and fails the test at <see cref="Check"/>.
    /// </summary>
    internal static class Dialogs
    {
        private static readonly List<Tuple<Func<Form, bool>, Action<Form>, bool>> Waiting = new List<Tuple<Func<Form, bool>, Action<Form>, bool>>();
        private static readonly HashSet<Form> Answered = new HashSet<Form>();
        private static Exception _failure;

        /// <summary>Answers the next dialog that opens, which must match; with <paramref name="every"/>, every dialog until <see cref="Check"/>.</summary>
        public static void WhenOpens(Func<Form, bool> match, Action<Form> answer, bool every = false)
        {
            if (Waiting.Count == 0)
            {
                Answered.UnionWith(Application.OpenForms.Cast<Form>());
                Application.Idle += OnIdle;
            }
            Waiting.Add(Tuple.Create(match, answer, every));
        }

        public static void WhenOpens<T>(Action<T> answer) where T : Form
        {
            WhenOpens(form => form is T, form => answer((T)form));
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible && !Answered.Contains(form));
            if (dialog == null || Waiting.Count == 0)
            {
                return;
            }
            Answered.Add(dialog);
            Tuple<Func<Form, bool>, Action<Form>, bool> next = Waiting[0];
            if (!next.Item3)
            {
                Waiting.RemoveAt(0);
            }
            try
            {
                if (!next.Item1(dialog))
                {
                    throw new InvalidOperationException("Unexpected dialog " + dialog.GetType().Name + " \"" + dialog.Text + "\"");
                }
                next.Item2(dialog);
            }
            catch (Exception failure)
            {
                _failure = _failure ?? failure;
                Waiting.Clear();
                dialog.DialogResult = DialogResult.Cancel;
            }
            if (Waiting.Count == 0)
            {
                Application.Idle -= OnIdle;
            }
        }

        /// <summary>Throws the first failure to answer, then starts afresh (an answer not used is dropped).</summary>
        public static void Check()
        {
            Exception failure = _failure;
            _failure = null;
            Waiting.Clear();
            Answered.Clear();
            Application.Idle -= OnIdle;
            if (failure != null)
            {
                throw failure;
            }
        }
    }
}
