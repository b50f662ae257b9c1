/*
 * Holds the activation state written into telemetry messages: a status enum exposed to JSON only
 * by its name, plus manager version, token and device details, a report string and a retry
 * counter.
 */
using Newtonsoft.Json;

namespace DALRONORAnalytics.Data
{
    public class LanreLixActivationData
    {
        public enum ActivationStatus
        {
            unknown,
            readyforactivation,
            activationrequestedcmact,
            activationrequesteddongle,
            activationrequestedmixed,
            activationrequestfailure,
            activationrequestsuccess,
            activationpackageready,
            activationpackageuploadstarted,
            activationpackageuploadfailure,
            activationpackageuploadsuccess,
            activationpackageinstallstarted,
            activationpackageinstallsuccess,
            activationpackageinstallfailure,
            activationsuccess,
        }

        /// <summary>
        /// Serialized in place of activation_status, so the JSON carries the enum member name, such
        /// as "activationsuccess", rather than its number.
        /// </summary>
        public string status {
            get {
                return activation_status.ToString();
            }
        }

        [JsonIgnore]
        public ActivationStatus activation_status { get; set; }
        
        public string manager_version { get; set; } = "";
        public LanreLixTokenData token { get; set; } = new LanreLixTokenData();
        public string status_report { get; set; } = "";
        public LanreLixDeviceData device { get; set; } = new LanreLixDeviceData();
        public int trycount { get; set; }

        /// <summary>
        /// Counts activation attempts; nothing in this class resets it.
        /// </summary>
        public void IncrementActivationCount() {
            trycount++;
        }
    }
}
