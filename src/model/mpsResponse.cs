using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds a reply with status, message, request id, response code, subscriber number, cmd,
    /// money, source and otpType, all strings mapped by Json.NET and omitted when null. It does not
    /// derive from Response, so its responseCode is its own property, not the inherited one.
    /// </summary>
    public class mpsResponse
    {

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { set; get; }


        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { set; get; }

        /// <summary>
        /// Written with the key requestID, while mpsResponseEx writes requestId. Json.NET falls
        /// back to case-insensitive matching when reading, but output keeps this exact spelling.
        /// </summary>
        [JsonProperty("requestID", NullValueHandling = NullValueHandling.Ignore)]
        public string requestID { set; get; }

        [JsonProperty("responseCode", NullValueHandling = NullValueHandling.Ignore)]
        public string responseCode { set; get; }

        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { set; get; }

        [JsonProperty("cmd", NullValueHandling = NullValueHandling.Ignore)]
        public string cmd { set; get; }

        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { set; get; }

        [JsonProperty("source", NullValueHandling = NullValueHandling.Ignore)]
        public string source { set; get; }

        [JsonProperty("otpType", NullValueHandling = NullValueHandling.Ignore)]
        public string otpType { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
