namespace Grafik.Properties
{
    /// <summary>
    /// The program's application settings: the colours read through Settings.Default.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Control")]
        public global::System.Drawing.Color BackColor
        {
            get { return (global::System.Drawing.Color)this["BackColor"]; }
            set { this["BackColor"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Window")]
        public global::System.Drawing.Color BackColor2
        {
            get { return (global::System.Drawing.Color)this["BackColor2"]; }
            set { this["BackColor2"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Control")]
        public global::System.Drawing.Color BackColorControl
        {
            get { return (global::System.Drawing.Color)this["BackColorControl"]; }
            set { this["BackColorControl"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("LightGreen")]
        public global::System.Drawing.Color WorkColor
        {
            get { return (global::System.Drawing.Color)this["WorkColor"]; }
            set { this["WorkColor"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("LightSalmon")]
        public global::System.Drawing.Color DyzurColor
        {
            get { return (global::System.Drawing.Color)this["DyzurColor"]; }
            set { this["DyzurColor"] = value; }
        }
    }
}
