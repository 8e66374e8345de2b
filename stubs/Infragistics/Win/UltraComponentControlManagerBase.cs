// Stand-in for the control suite's base of its component managers (outside code not available here): counts nested updates and refreshes the managed controls when the last one ends.

namespace Infragistics.Win
{
    public abstract class UltraComponentControlManagerBase : Component, ISupportInitialize
    {
        internal int UpdateDepth { get; private set; }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        public void BeginUpdate()
        {
            UpdateDepth++;
        }

        public void EndUpdate()
        {
            if (UpdateDepth > 0)
            {
                UpdateDepth--;
            }
            RefreshUI();
        }

        internal abstract void RefreshUI();
    }
}
