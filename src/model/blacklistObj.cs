using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds one blacklist entry: id, subscriber number, type and svId, all strings mapped by
    /// Json.NET. ToString emits only the non-null ones, so an entry with just msisdn set serializes
    /// as {"msisdn":"..."}.
    /// </summary>
    public class blacklistObj
    {

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { set; get; }


        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { set; get; }


        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string type { set; get; }


        [JsonProperty("svId", NullValueHandling = NullValueHandling.Ignore)]
        public string svId { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
