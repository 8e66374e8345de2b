/*
 * Keeps per-user settings through the .NET settings system: docked position, size and location of
 * two panels, plus the chosen renderer. Each property reads and writes the base indexer under its
 * own name. When nothing is stored yet, the DefaultSettingValue string is converted to the
 * property's type.
 */
using System.Configuration;
using System.Drawing;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls.Properties
{
    /// <summary>User settings of the StruWalker view: where the clash and viewpoint panels were docked, and the renderer.</summary>
    public sealed class StruWalkerSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized;
        /// Default always returns this one shared wrapper.
        /// </summary>
        private static readonly StruWalkerSettings defaultInstance = (StruWalkerSettings)Synchronized(new StruWalkerSettings());

        public static StruWalkerSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Kept as a plain int with default 3, not as an enum type.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int ClashDockLocationEnum
        {
            // The key must match the property name, since that is the name the setting is
            // registered under.
            get { return (int)this["ClashDockLocationEnum"]; }
            set { this["ClashDockLocationEnum"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300, 300")]
        public Size ClashDockSize
        {
            // The default "300, 300" becomes a Size through its type converter; "0, 0" below
            // becomes a Point the same way.
            get { return (Size)this["ClashDockSize"]; }
            set { this["ClashDockSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point ClashDockPosition
        {
            get { return (Point)this["ClashDockPosition"]; }
            set { this["ClashDockPosition"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int ViewPointsDockLocation
        {
            get { return (int)this["ViewPointsDockLocation"]; }
            set { this["ViewPointsDockLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("300, 300")]
        public Size ViewPointsDockSize
        {
            get { return (Size)this["ViewPointsDockSize"]; }
            set { this["ViewPointsDockSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point ViewPointsDockPosition
        {
            get { return (Point)this["ViewPointsDockPosition"]; }
            set { this["ViewPointsDockPosition"] = value; }
        }

        /// <summary>
        /// "OpenGL" is parsed into the RenderAPI member of that name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("OpenGL")]
        public RenderAPI RenderAPI
        {
            get { return (RenderAPI)this["RenderAPI"]; }
            set { this["RenderAPI"] = value; }
        }
    }
}
