using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one term that has not yet been drawn: its dates, status, id and fields named g1 to g7
    /// and g1Draw to g7Draw, all strings mapped by Json.NET and dropped when null. It has no
    /// ToString override, so calling ToString gives the type name, not JSON. listTermNotDraw still
    /// serializes these objects fully because the serializer reads their properties directly.
    /// </summary>
    public class termNotDraw
    {
        /// <summary>
        /// All the date fields are strings kept as received, so ordering terms by startDate or
        /// endDate requires parsing them into a date type.
        /// </summary>
        [JsonProperty("createDate", NullValueHandling = NullValueHandling.Ignore)]
        public string createDate { get; set; }

        [JsonProperty("startDate", NullValueHandling = NullValueHandling.Ignore)]
        public string startDate { get; set; }

        [JsonProperty("endDate", NullValueHandling = NullValueHandling.Ignore)]
        public string endDate { get; set; }

        [JsonProperty("randomDate", NullValueHandling = NullValueHandling.Ignore)]
        public string randomDate { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        [JsonProperty("g1", NullValueHandling = NullValueHandling.Ignore)]
        public string g1 { get; set; }

        [JsonProperty("g2", NullValueHandling = NullValueHandling.Ignore)]
        public string g2 { get; set; }

        [JsonProperty("g3", NullValueHandling = NullValueHandling.Ignore)]
        public string g3 { get; set; }

        [JsonProperty("g4", NullValueHandling = NullValueHandling.Ignore)]
        public string g4 { get; set; }

        [JsonProperty("g5", NullValueHandling = NullValueHandling.Ignore)]
        public string g5 { get; set; }

        [JsonProperty("g6", NullValueHandling = NullValueHandling.Ignore)]
        public string g6 { get; set; }

        [JsonProperty("g7", NullValueHandling = NullValueHandling.Ignore)]
        public string g7 { get; set; }

        /// <summary>
        /// Each Draw field maps to the key named in its attribute, g1Draw through g7Draw. A payload
        /// lacking one leaves that property null rather than empty.
        /// </summary>
        [JsonProperty("g1Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g1Draw { get; set; }

        [JsonProperty("g2Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g2Draw { get; set; }

        [JsonProperty("g3Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g3Draw { get; set; }

        [JsonProperty("g4Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g4Draw { get; set; }

        [JsonProperty("g5Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g5Draw { get; set; }

        [JsonProperty("g6Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g6Draw { get; set; }

        [JsonProperty("g7Draw", NullValueHandling = NullValueHandling.Ignore)]
        public string g7Draw { get; set; }


    }
}
