// Stand-in for the Connect Center service, which takes the notifications that programs send it (here the start
// notification for the auto update) and looks for updates of the product named. A local file stands in for the
// service: each notification is appended to it as one line.
using System;
using System.IO;

namespace ConnectCenter
{
    public static class ConnectCenterService
    {
        // The file that stands in for the service's inbox.
        public static readonly string NotificationFile = Path.Combine(Path.GetTempPath(), "ConnectCenter", "notifications.txt");

        public static void Notify(string notification, int product, string version)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(NotificationFile));
            File.AppendAllText(NotificationFile, string.Format("{0:o}\t{1}\t{2}\t{3}{4}", DateTime.Now, notification, product, version, Environment.NewLine));
        }
    }
}
