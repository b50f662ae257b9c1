/*
 * Sends the Connect Center the notifications of the running program. The start notification for the auto update
 * names the product (SiCApplicationInformationManager) and its version (the configuration's), so that the Connect
 * Center can look for updates of it.
 */
using ConnectCenter;
using SiCommonGUI.Managers;
using SiConfiguration;

namespace SiCommonGUI
{
    public class SiConnectCenterNotificationController
    {
        private const string StartNotificationForAutoUpdate = "StartNotificationForAutoUpdate";

        public void SendStartNotificationForAutoUpdate()
        {
            ConnectCenterService.Notify(StartNotificationForAutoUpdate,
                (int)SiCApplicationInformationManager.Instance.Product,
                SiCConfigurationManagerBase.Instance.Version);
        }
    }
}
