/*
 * Envelope for one telemetry line: three type strings plus an arbitrary data payload.
 */
namespace DALRONORAnalytics
{
    public sealed class LanreLixBaseMessage
    {
        public string logtype { get; set; }
        public string actiontype { get; set; }
        public string subtype { get; set; }
        public object data { get; set; }
    }
}
