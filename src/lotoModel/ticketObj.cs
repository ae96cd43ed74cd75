using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one ticket line, a code and its money, as strings. For example, code "12" with money
    /// null serializes as {"code":"12"}.
    /// </summary>
    public class ticketObj
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { set; get; }

        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
