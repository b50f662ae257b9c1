/*
 * The program's application settings: the region and culture that SiCStartup falls back to where the
 * configuration has none. They are read from the section applicationSettings/prepCheckGUI.Properties.Settings of
 * prepCheck.exe.config, the section under which the configuration manager looks for them too.
 */
using System.Configuration;

namespace PrepCheckGUI.Properties
{
    [SettingsGroupName("prepCheckGUI.Properties.Settings")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("276")]
        public string Region
        {
            get
            {
                return (string)this["Region"];
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("en-US")]
        public string Culture
        {
            get
            {
                return (string)this["Culture"];
            }
        }
    }
}
