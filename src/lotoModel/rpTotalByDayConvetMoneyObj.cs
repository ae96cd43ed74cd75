using CommonObj.model;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds one day's money conversion totals: a count and an amount overall, then split into
    /// success, pending and revert. Each pair is strings that Json.NET maps by name and omits when
    /// null.
    /// </summary>
    public class rpTotalByDayConvetMoneyObj
    {

        [JsonProperty("date", NullValueHandling = NullValueHandling.Ignore)]
        public string date { get; set; }

        /// <summary>
        /// total and money are a count and an amount for the same day. Nothing here checks that the
        /// success, pending and revert parts add up to them.
        /// </summary>
        [JsonProperty("total", NullValueHandling = NullValueHandling.Ignore)]
        public string total { get; set; }

        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { get; set; }

        /// <summary>
        /// Each total field pairs with the money field of the same suffix; parse both before any
        /// arithmetic.
        /// </summary>
        [JsonProperty("totalSuccess", NullValueHandling = NullValueHandling.Ignore)]
        public string totalSuccess { get; set; }

        [JsonProperty("moneySuccess", NullValueHandling = NullValueHandling.Ignore)]
        public string moneySuccess { get; set; }

        [JsonProperty("totalPending", NullValueHandling = NullValueHandling.Ignore)]
        public string totalPending { get; set; }

        [JsonProperty("moneyPending", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyPending { get; set; }

        [JsonProperty("totalRevert", NullValueHandling = NullValueHandling.Ignore)]
        public string totalRevert { get; set; }

        [JsonProperty("moneyRevert", NullValueHandling = NullValueHandling.Ignore)]
        public string moneyRevert { get; set; }



        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
