using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds the detail of one bet: subscriber, lottery and game, channel, ticket id and code, buy
    /// and draw times, stake, winnings and result. Every value is a string mapped by Json.NET, and
    /// any null one is left out when serialized.
    /// </summary>
    public class reSearchDetailBetObj
    {

        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { get; set; }

        [JsonProperty("lottery", NullValueHandling = NullValueHandling.Ignore)]
        public string lottery { get; set; }

        [JsonProperty("game", NullValueHandling = NullValueHandling.Ignore)]
        public string game { get; set; }

        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { get; set; }

        [JsonProperty("ticketId", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketId { get; set; }

        [JsonProperty("ticketCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketCode { get; set; }

        [JsonProperty("buyTime", NullValueHandling = NullValueHandling.Ignore)]
        public string buyTime { get; set; }

        /// <summary>
        /// A string, not a bool, so tests on it compare text and must match the form the sender
        /// uses.
        /// </summary>
        [JsonProperty("isEvening", NullValueHandling = NullValueHandling.Ignore)]
        public string isEvening { get; set; }

        [JsonProperty("drawTime", NullValueHandling = NullValueHandling.Ignore)]
        public string drawTime { get; set; }

        /// <summary>
        /// Stake and winnings are strings. Subtracting money from moneyWin needs both parsed, and a
        /// missing winnings key gives null, not zero.
        /// </summary>
        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { get; set; }

        [JsonProperty("moneyWin", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWin { get; set; }

        [JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
        public string result { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
