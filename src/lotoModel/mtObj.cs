using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one message record: id, subscriber number, text, send and receive times, status and
    /// channel. All are strings mapped by Json.NET with null members omitted, and unlike its list
    /// wrapper it carries no response code.
    /// </summary>
    public class mtObj
    {

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// Times are kept as the strings received, so ordering or comparing them needs parsing into
        /// a date type first.
        /// </summary>
        [JsonProperty("sendTime", NullValueHandling = NullValueHandling.Ignore)]
        public string sendTime { get; set; }

        [JsonProperty("receiveTime", NullValueHandling = NullValueHandling.Ignore)]
        public string receiveTime { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
