namespace TALLENEX.Applications.DrawingViewer.Properties
{
    /// <summary>User settings of the drawing viewer (defaults from Settings.settings).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color BackgroundColour
        {
            get { return ((global::System.Drawing.Color)(this["BackgroundColour"])); }
            set { this["BackgroundColour"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintColour
        {
            get { return ((bool)(this["PrintColour"])); }
            set { this["PrintColour"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowColours
        {
            get { return ((bool)(this["ShowColours"])); }
            set { this["ShowColours"] = value; }
        }
    }
}
