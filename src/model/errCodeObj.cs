using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds one error code entry: id, the code, six fields msg0 to msg5, a channel and a note. All
    /// are strings that Json.NET maps by name and omits when null.
    /// </summary>
    public class errCodeObj
    {

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { set; get; }

        [JsonProperty("errCode", NullValueHandling = NullValueHandling.Ignore)]
        public string errCode { set; get; }

        /// <summary>
        /// msg0 through msg5 are separate fields rather than an array. Picking one by a number
        /// needs an explicit switch or lookup, and adding a seventh means a new property.
        /// </summary>
        [JsonProperty("msg0", NullValueHandling = NullValueHandling.Ignore)]
        public string msg0 { set; get; }

        [JsonProperty("msg1", NullValueHandling = NullValueHandling.Ignore)]
        public string msg1 { set; get; }

        [JsonProperty("msg2", NullValueHandling = NullValueHandling.Ignore)]
        public string msg2 { set; get; }

        [JsonProperty("msg3", NullValueHandling = NullValueHandling.Ignore)]
        public string msg3 { set; get; }

        [JsonProperty("msg4", NullValueHandling = NullValueHandling.Ignore)]
        public string msg4 { set; get; }

        [JsonProperty("msg5", NullValueHandling = NullValueHandling.Ignore)]
        public string msg5 { set; get; }

        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { set; get; }

        [JsonProperty("note", NullValueHandling = NullValueHandling.Ignore)]
        public string note { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
