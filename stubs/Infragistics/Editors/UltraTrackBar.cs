// Stand-in for the control suite's track bar (outside code not available here): a WinForms TrackBar with the value range
// named MinValue/MaxValue, tick marks from the tick settings, and the looks the callers set kept.

namespace Infragistics.Win.UltraWinEditors
{
    public enum TrackBarViewStyle { ExtendedColor, Flat, Office2007, Office2010 }
    public enum TrackClickAction { JumpToDrop, LargeChange, LargeIncrement, SnapToDropPosition }

    public class TrackBarTickmarkSettings
    {
        private readonly Action _changed;
        private int _frequency = 1;
        private DefaultableBoolean _visible;

        internal TrackBarTickmarkSettings(Action changed)
        {
            _changed = changed;
        }

        public int Frequency { get => _frequency; set { _frequency = value; _changed(); } }
        public DefaultableBoolean Visible { get => _visible; set { _visible = value; _changed(); } }
    }

    public class TrackBarButtonSettings
    {
        public DefaultableBoolean ShowIncrementButtons { get; set; }
        public DefaultableBoolean ShowMinMaxButtons { get; set; }
    }

    public class UltraTrackBar : System.Windows.Forms.TrackBar, ISupportInitialize
    {
        public UltraTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            TickmarkSettingsMajor = new TrackBarTickmarkSettings(ShowTicks);
            TickmarkSettingsMinor = new TrackBarTickmarkSettings(ShowTicks);
            MidpointSettings = new TrackBarTickmarkSettings(ShowTicks);
            ShowTicks();
        }

        public TrackBarTickmarkSettings TickmarkSettingsMajor { get; }
        public TrackBarTickmarkSettings TickmarkSettingsMinor { get; }
        public TrackBarTickmarkSettings MidpointSettings { get; }
        public TrackBarButtonSettings ButtonSettings { get; } = new TrackBarButtonSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public TrackClickAction TrackClickAction { get; set; }
        public TrackBarViewStyle ViewStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public int MinValue { get => Minimum; set => Minimum = value; }
        public int MaxValue { get => Maximum; set => Maximum = value; }
        public new int Value { get => base.Value; set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public object ValueObject { get => Value; set => Value = Convert.ToInt32(value); }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Ticks show when major or minor tick marks are visible, at the frequency of the visible ones.</summary>
        private void ShowTicks()
        {
            TrackBarTickmarkSettings ticks = TickmarkSettingsMajor.Visible == DefaultableBoolean.True ? TickmarkSettingsMajor
                : TickmarkSettingsMinor.Visible == DefaultableBoolean.True ? TickmarkSettingsMinor : null;
            TickStyle = ticks == null ? TickStyle.None : TickStyle.BottomRight;
            TickFrequency = Math.Max(1, ticks?.Frequency ?? 1);
        }
    }
}
