using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds the reply to a ticket purchase: Response's code and message plus the request id, the
    /// term the tickets fall in, money totals and ids. ToString serializes the whole object, so the
    /// inherited fields appear beside these and any null one is dropped.
    /// </summary>
    public class buyTicketResponse : Response
    {

        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }

        [JsonProperty("termObj", NullValueHandling = NullValueHandling.Ignore)]
        public termObj termObj { set; get; }

        [JsonProperty("isPromotion", NullValueHandling = NullValueHandling.Ignore)]
        public string isPromotion { set; get; }

        /// <summary>
        /// Amounts are strings as received. Sums or comparisons with totalMoneyPromotion and
        /// totalMoneyPayment need parsing first, and a missing key leaves null rather than zero.
        /// </summary>
        [JsonProperty("totalMoney", NullValueHandling = NullValueHandling.Ignore)]
        public string totalMoney { set; get; }

        [JsonProperty("totalMoneyPromotion", NullValueHandling = NullValueHandling.Ignore)]
        public string totalMoneyPromotion { set; get; }

        [JsonProperty("totalMoneyPayment", NullValueHandling = NullValueHandling.Ignore)]
        public string totalMoneyPayment { set; get; }

        [JsonProperty("promotionId", NullValueHandling = NullValueHandling.Ignore)]
        public string promotionId { set; get; }

        [JsonProperty("transId", NullValueHandling = NullValueHandling.Ignore)]
        public string transId { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
