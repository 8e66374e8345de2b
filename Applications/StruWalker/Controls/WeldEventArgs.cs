/*
 * Carries a weld action, and the welds it concerns, to event handlers.
 */
using System;
using System.Collections.Generic;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    public class WeldEventArgs : EventArgs
    {
        public enum ActionEnum
        {
            Add,
            Delete,
            Modify,
            SelectionChanged,
            /// <summary>
            /// eAdd and eUpdate share the values of Add and Modify, so either name compares equal.
            /// </summary>
            eAdd = Add,
            eUpdate = Modify
        }

        public WeldEventArgs(ActionEnum action, IEnumerable<Weld> welds)
        {
            Action = action;
            Welds = new List<Weld>(welds);
        }

        public ActionEnum Action { get; private set; }

        public List<Weld> Welds { get; private set; }
    }
}
