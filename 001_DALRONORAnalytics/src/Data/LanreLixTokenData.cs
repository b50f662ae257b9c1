/*
 * Holds token details for activation data; the token status is serialized by its enum name through
 * the read-only status property, while JSON ignores the enum itself.
 */
using Newtonsoft.Json;

namespace DALRONORAnalytics.Data
{
    public class LanreLixTokenData
    {
        public enum TokenStatus
        {
            unknown,
            invalidated,
            validating,
            valid,
            invalid,
        }

        public string status
        {
            get
            {
                return token_status.ToString();
            }
        }

        [JsonIgnore]
        public TokenStatus token_status { get; set; }

        public string code { get; set; } = "";
        public string name { get; set; } = "";
        public string report { get; set; } = "";
    }
}
