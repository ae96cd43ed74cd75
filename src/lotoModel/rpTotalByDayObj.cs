using CommonObj.model;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one day's play totals: players, tickets and money bet, then winners, winning tickets
    /// and money won, plus benefit and sharing amounts. All are strings mapped by Json.NET and
    /// dropped when null.
    /// </summary>
    public class rpTotalByDayObj
    {

        [JsonProperty("date", NullValueHandling = NullValueHandling.Ignore)]
        public string date { get; set; }

        [JsonProperty("player", NullValueHandling = NullValueHandling.Ignore)]
        public string player { get; set; }

        [JsonProperty("ticket", NullValueHandling = NullValueHandling.Ignore)]
        public string ticket { get; set; }

        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { get; set; }

        /// <summary>
        /// Binds only the key palyerWin as spelled; JSON sending another spelling leaves it null.
        /// </summary>
        [JsonProperty("palyerWin", NullValueHandling = NullValueHandling.Ignore)]
        public string palyerWin { get; set; }

        [JsonProperty("ticketWin", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketWin { get; set; }

        [JsonProperty("moneyWin", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWin { get; set; }

        /// <summary>
        /// Figures arrive precomputed as strings; this class derives nothing from money and
        /// moneyWin.
        /// </summary>
        [JsonProperty("benefit", NullValueHandling = NullValueHandling.Ignore)]
        public string benefit { get; set; }

        [JsonProperty("sharing", NullValueHandling = NullValueHandling.Ignore)]
        public string sharing { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
