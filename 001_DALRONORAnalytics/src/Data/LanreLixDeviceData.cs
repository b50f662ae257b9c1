/*
 * Plain container for device details serialized inside activation data; strings default to empty
 * and counts to zero, so a fresh instance serializes without nulls.
 */
using Newtonsoft.Json;

namespace DALRONORAnalytics.Data
{
        public class LanreLixDeviceData
        {
            public string status { get; set; } = "";
            public string array { get; set; } = "";
            public int count { get; set; } = 0;
            public string selected { get; set; } = "";
            public string selected_fwversion { get; set; } = "";
            public int selected_iscmact { get; set; } = 0;
            public int product_count { get; set; } = 0;
        }
}
