using CommonObj.model;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one day's play totals like rpTotalByDayObj, adding winning ticket counts and money for
    /// three prize levels named Lot1 to Lot3. Every value is a string mapped by Json.NET and
    /// dropped when null. The class has no base type, so it carries no response code.
    /// </summary>
    public class rpTotalByDayPrizeBoletObj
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
        /// Bound to the key palyerWin exactly as written.
        /// </summary>
        [JsonProperty("palyerWin", NullValueHandling = NullValueHandling.Ignore)]
        public string palyerWin { get; set; }

        [JsonProperty("ticketWin", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketWin { get; set; }

        [JsonProperty("moneyWin", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWin { get; set; }

        /// <summary>
        /// Each ticketWinLotN field pairs with the moneyWinLotN field of the same number. Nothing
        /// here checks that the three levels sum to ticketWin and moneyWin, so report code must not
        /// assume it.
        /// </summary>
        [JsonProperty("ticketWinLot1", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketWinLot1 { get; set; }

        [JsonProperty("moneyWinLot1", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWinLot1 { get; set; }

        [JsonProperty("ticketWinLot2", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketWinLot2 { get; set; }

        [JsonProperty("moneyWinLot2", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWinLot2 { get; set; }

        [JsonProperty("ticketWinLot3", NullValueHandling = NullValueHandling.Ignore)]
        public string ticketWinLot3 { get; set; }

        [JsonProperty("moneyWinLot3", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyWinLot3 { get; set; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
