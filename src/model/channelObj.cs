using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds one channel's settings: id, code and name, partner code, login user and password,
    /// note, timestamp, an authentication flag, an encryption key, a token and an address list. All
    /// are strings mapped by Json.NET, and ToString emits every one that is non-null.
    /// </summary>
    public class channelObj
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { set; get; }


        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { set; get; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string name { set; get; }

        [JsonProperty("partnerCode", NullValueHandling = NullValueHandling.Ignore)]
        public string partnerCode { set; get; }

        [JsonProperty("usersName", NullValueHandling = NullValueHandling.Ignore)]
        public string usersName { set; get; }

        [JsonProperty("password", NullValueHandling = NullValueHandling.Ignore)]
        public string password { set; get; }

        [JsonProperty("note", NullValueHandling = NullValueHandling.Ignore)]
        public string note { set; get; }

        [JsonProperty("sysdate", NullValueHandling = NullValueHandling.Ignore)]
        public string sysdate { set; get; }

        /// <summary>
        /// isAuthen is a string, not a bool, so checks on it compare text and must match the value
        /// as stored.
        /// </summary>
        [JsonProperty("isAuthen", NullValueHandling = NullValueHandling.Ignore)]
        public string isAuthen { set; get; }

        [JsonProperty("keyEncrypt", NullValueHandling = NullValueHandling.Ignore)]
        public string keyEncrypt { set; get; }

        [JsonProperty("token", NullValueHandling = NullValueHandling.Ignore)]
        public string token { set; get; }

        /// <summary>
        /// listIp holds the whole list as a single string, so matching one address against it takes
        /// parsing in whatever format the writer used.
        /// </summary>
        [JsonProperty("listIp", NullValueHandling = NullValueHandling.Ignore)]
        public string listIp { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
