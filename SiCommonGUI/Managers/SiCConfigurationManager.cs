/*
 * The GUI's configuration manager on SiConfiguration's SiCConfigurationManagerBase. Instance is the base's
 * singleton, the one that SiCConfigurationManagerBase.InitInstance fills in at start-up, so a window asks it for
 * the licence agreement, region and culture of the running product. ApplyStartCultureAndRegion makes the culture
 * and region the program starts with the configuration's current ones.
 */
using SiConfiguration;

namespace SiCommonGUI.Managers
{
    public class SiCConfigurationManager : SiCConfigurationManagerBase
    {
        protected SiCConfigurationManager()
        {
        }

        /// <summary>
        /// The program's entry takes the culture and region from the configuration, or from its own settings where
        /// the configuration has none; such a fallback is stored here, and a culture that differs from the stored one
        /// becomes the language manager's current culture, so every later reader agrees with what the program runs
        /// with. An empty culture and a region that is not a numeric code leave the stored values as they are.
        /// </summary>
        public static void ApplyStartCultureAndRegion(string culture, string region)
        {
            if (!string.IsNullOrEmpty(culture) && culture != Instance.GetCulture())
            {
                Instance.SetCulture(culture);
            }

            int regionCode;
            if (int.TryParse(region, out regionCode) && region != Instance.GetRegion())
            {
                Instance.SetRegion(regionCode);
            }
        }
    }
}
