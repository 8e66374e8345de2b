using System;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Raised by <see cref="ACUltraGrid"/> before a column header caption is localised.
    /// </summary>
    public class BeforeColumnLocalisationEventArgs : EventArgs
    {
        public BeforeColumnLocalisationEventArgs(UltraGridColumn column)
        {
            this.Column = column;
        }

        public UltraGridColumn Column { get; private set; }

        /// <summary>
        /// Set to keep the column's caption as it is.
        /// </summary>
        public bool SkipLocalisation { get; set; }
    }

    /// <summary>
    /// Raised by <see cref="ACUltraGrid"/> after a column header caption was localised.
    /// </summary>
    public class AfterColumnLocalisationEventArgs : EventArgs
    {
        public AfterColumnLocalisationEventArgs(UltraGridColumn column)
        {
            this.Column = column;
        }

        public UltraGridColumn Column { get; private set; }
    }

    public delegate void BeforeColumnHeaderLocalisationEventHandler(object sender, BeforeColumnLocalisationEventArgs e);

    public delegate void AfterColumnHeaderLocalisationEventHandler(object sender, AfterColumnLocalisationEventArgs e);
}
