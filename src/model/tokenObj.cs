using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds the fields of a token record: key, token, user and password, channel, type, subscriber
    /// number and role as strings, plus one untyped payload. All are mapped by Json.NET and dropped
    /// when null.
    /// </summary>
    public class tokenObj
    {

        [JsonProperty("key", NullValueHandling = NullValueHandling.Ignore)]
        public string key { set; get; }
        [JsonProperty("token", NullValueHandling = NullValueHandling.Ignore)]
        public string token { set; get; }
        [JsonProperty("users", NullValueHandling = NullValueHandling.Ignore)]
        public string users { set; get; }
        [JsonProperty("password", NullValueHandling = NullValueHandling.Ignore)]
        public string password { set; get; }
        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { set; get; }
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string type { set; get; }
        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { set; get; }
        [JsonProperty("role", NullValueHandling = NullValueHandling.Ignore)]
        public string role { set; get; }
        /// <summary>
        /// Typed as object. When serialized it writes whatever runtime value was set, and when read
        /// back Json.NET fills it with a JObject, JArray or plain value, so callers must convert it
        /// themselves.
        /// </summary>
        [JsonProperty("obj", NullValueHandling = NullValueHandling.Ignore)]
        public object obj { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
