using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds the summary of one term: id, status, start, end and random dates, and moneyWinner. All
    /// are strings mapped by Json.NET and omitted when null, and the object is nested in the
    /// purchase, list and search replies.
    /// </summary>
    public class termObj
    {

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }


        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [JsonProperty("startDate", NullValueHandling = NullValueHandling.Ignore)]
        public string startDate { get; set; }

        [JsonProperty("endDate", NullValueHandling = NullValueHandling.Ignore)]
        public string endDate { get; set; }

        [JsonProperty("randomDate", NullValueHandling = NullValueHandling.Ignore)]
        public string randomDate { get; set; }

        /// <summary>
        /// An amount kept as text; parse it before any sum.
        /// </summary>
        [JsonProperty("moneyWinner", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWinner { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
