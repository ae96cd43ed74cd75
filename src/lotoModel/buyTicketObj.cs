/*
 * Carries a ticket purchase request as JSON: request fields as strings, an array of ticketObj
 * lines and an optional nested buyTicketResponse, all read and written by Json.NET with null
 * members left out.
 */
using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    public class buyTicketObj
    {
        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }

        [JsonProperty("channel", NullValueHandling = NullValueHandling.Ignore)]
        public string channel { set; get; }

        [JsonProperty("msisdn", NullValueHandling = NullValueHandling.Ignore)]
        public string msisdn { set; get; }

        [JsonProperty("language", NullValueHandling = NullValueHandling.Ignore)]
        public string language { set; get; }

        [JsonProperty("gameId", NullValueHandling = NullValueHandling.Ignore)]
        public string gameId { set; get; }

        [JsonProperty("promotionCode", NullValueHandling = NullValueHandling.Ignore)]
        public string promotionCode { set; get; }

        [JsonProperty("token", NullValueHandling = NullValueHandling.Ignore)]
        public string token { set; get; }

        /// <summary>
        /// Each element serializes as its own object. A null array drops the ticket key, while an
        /// empty array still emits "ticket":[].
        /// </summary>
        [JsonProperty("ticket", NullValueHandling = NullValueHandling.Ignore)]
        public ticketObj[] ticket { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

        /// <summary>
        /// When set, the reply is nested under buyTicketResponse in the same JSON, with its
        /// responseCode and responseMessage inside it.
        /// </summary>
        [JsonProperty("buyTicketResponse", NullValueHandling = NullValueHandling.Ignore)]
        public buyTicketResponse buyTicketResponse { set; get; }
    }
}
