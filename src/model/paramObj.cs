using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds one parameter entry: id, code, values, note, status, group code, six display fields, a
    /// game id and a channel. All are strings mapped by Json.NET and dropped when null.
    /// </summary>
    public class paramObj
    {

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { get; set; }

        /// <summary>
        /// values is a single string despite its name; the class itself does no splitting or
        /// parsing.
        /// </summary>
        [JsonProperty("values", NullValueHandling = NullValueHandling.Ignore)]
        public string values { get; set; }

        [JsonProperty("note", NullValueHandling = NullValueHandling.Ignore)]
        public string note { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [JsonProperty("codeGroup", NullValueHandling = NullValueHandling.Ignore)]
        public string codeGroup { get; set; }

        /// <summary>
        /// display0 through display5 are separate properties, not an array. Choosing one by index
        /// takes an explicit switch or map in the caller, and more slots mean new properties.
        /// </summary>
        [JsonProperty("display0", NullValueHandling = NullValueHandling.Ignore)]
        public string display0 { get; set; }

        [JsonProperty("display1", NullValueHandling = NullValueHandling.Ignore)]
        public string display1 { get; set; }

        [JsonProperty("display2", NullValueHandling = NullValueHandling.Ignore)]
        public string display2 { get; set; }

        [JsonProperty("display3", NullValueHandling = NullValueHandling.Ignore)]
        public string display3 { get; set; }

        [JsonProperty("display4", NullValueHandling = NullValueHandling.Ignore)]
        public string display4 { get; set; }

        [JsonProperty("display5", NullValueHandling = NullValueHandling.Ignore)]
        public string display5 { get; set; }

        /// <summary>
        /// gameId and channel are plain strings, so filtering entries by them compares text exactly
        /// as stored.
        /// </summary>
        [JsonProperty("gameId", NullValueHandling = NullValueHandling.Ignore)]
        public string gameId { get; set; }

        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
