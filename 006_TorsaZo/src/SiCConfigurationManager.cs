/*
 * Provides one shared, lazily created object through which callers read and write integer and
 * string settings and clear whole sections. Each call forwards to LanreLixRegistryHelper and
 * passes the section enum's member name as the section string. The first read of Instance creates
 * the object through InitInstance, and every later read returns that same object.
 */
namespace TorsaZo
{
    public class SiCConfigurationManager
    {
        public enum SiEConfigSection
        {
            RememberedAnswers
        }

        private static SiCConfigurationManager instance;
        public static SiCConfigurationManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCConfigurationManager();
            }
        }

        /// <summary>
        /// Private so that an instance is created only through InitInstance.
        /// </summary>
        private SiCConfigurationManager()
        {
        }


        public int GetConfigInt(SiEConfigSection section, string key, int defaultValue)
        {
            // The section string is the enum member's name, for example "RememberedAnswers", so
            // renaming a member changes where its values are stored.
            return LanreLixRegistryHelper.GetConfigInt(section.ToString(), key, defaultValue);
        }

        public void SetConfigInt(SiEConfigSection section, string key, int value)
        {
            LanreLixRegistryHelper.SetConfigInt(section.ToString(), key, value);
        }

        public string GetConfigString(SiEConfigSection section, string key, string defaultValue)
        {
            return LanreLixRegistryHelper.GetConfigString(section.ToString(), key, defaultValue);
        }

        public void SetConfigString(SiEConfigSection section, string key, string value)
        {
            LanreLixRegistryHelper.SetConfigString(section.ToString(), key, value);
        }

        public void CleanConfigurationSection(SiEConfigSection section)
        {
            // Passes only the section name, so the whole section is targeted rather than one value
            // inside it.
            LanreLixRegistryHelper.DeleteConfigKey(section.ToString());
        }

    }
}
