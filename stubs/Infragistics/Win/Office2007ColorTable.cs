// Stand-in for the control suite's Office2007ColorTable (outside code not available here): holds the colour scheme and tells when it changes.

namespace Infragistics.Win
{
    public static class Office2007ColorTable
    {
        private static Office2007ColorScheme _colorScheme;

        public static event EventHandler ColorSchemeChanged;

        public static Office2007ColorScheme ColorScheme
        {
            get => _colorScheme;
            set
            {
                if (_colorScheme != value)
                {
                    _colorScheme = value;
                    ColorSchemeChanged?.Invoke(null, EventArgs.Empty);
                }
            }
        }
    }
}
