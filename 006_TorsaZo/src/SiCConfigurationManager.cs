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

        private SiCConfigurationManager()
        {
        }


        public int GetConfigInt(SiEConfigSection section, string key, int defaultValue)
        {
            return SiCRegistryHelper.GetConfigInt(section.ToString(), key, defaultValue);
        }

        public void SetConfigInt(SiEConfigSection section, string key, int value)
        {
            SiCRegistryHelper.SetConfigInt(section.ToString(), key, value);
        }

        public string GetConfigString(SiEConfigSection section, string key, string defaultValue)
        {
            return SiCRegistryHelper.GetConfigString(section.ToString(), key, defaultValue);
        }

        public void SetConfigString(SiEConfigSection section, string key, string value)
        {
            SiCRegistryHelper.SetConfigString(section.ToString(), key, value);
        }

        public void CleanConfigurationSection(SiEConfigSection section)
        {
            SiCRegistryHelper.DeleteConfigKey(section.ToString());
        }

    }
}
