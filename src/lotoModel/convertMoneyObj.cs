using CommonObj.model;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Describes one money conversion record: sender and receiver accounts, request and top-up
    /// times, status, amount, channels and ids. It derives from Response, so when serialized it can
    /// carry both responseCode/responseMessage and its own errCode/errMsg, and each is dropped when
    /// null.
    /// </summary>
    public class convertMoneyObj : Response
    {

        [JsonProperty("seq", NullValueHandling = NullValueHandling.Ignore)]
        public string seq { set; get; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { set; get; }

        /// <summary>
        /// The keys acountSend and acountRecieve bind only with these exact spellings; JSON using
        /// any other spelling leaves them null.
        /// </summary>
        [JsonProperty("acountSend", NullValueHandling = NullValueHandling.Ignore)]
        public string acountSend { set; get; }

        [JsonProperty("acountRecieve", NullValueHandling = NullValueHandling.Ignore)]
        public string acountRecieve { set; get; }

        [JsonProperty("timeRequest", NullValueHandling = NullValueHandling.Ignore)]
        public string timeRequest { set; get; }

        [JsonProperty("timeTopup", NullValueHandling = NullValueHandling.Ignore)]
        public string timeTopup { set; get; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { set; get; }

        /// <summary>
        /// The amount is kept as text; parse it before summing.
        /// </summary>
        [JsonProperty("money", NullValueHandling = NullValueHandling.Ignore)]
        public string money { set; get; }

        [JsonProperty("channelRequest", NullValueHandling = NullValueHandling.Ignore)]
        public string channelRequest { set; get; }


        [JsonProperty("channelPayment", NullValueHandling = NullValueHandling.Ignore)]
        public string channelPayment { set; get; }

        /// <summary>
        /// Bound to the key reqeustId as written here, not requestId, so payloads must use this
        /// spelling to fill it.
        /// </summary>
        [JsonProperty("reqeustId", NullValueHandling = NullValueHandling.Ignore)]
        public string reqeustId { set; get; }

        [JsonProperty("responseId", NullValueHandling = NullValueHandling.Ignore)]
        public string responseId { set; get; }

        /// <summary>
        /// Separate from the inherited responseCode. The two pairs are filled independently, and
        /// neither is copied into the other.
        /// </summary>
        [JsonProperty("errCode", NullValueHandling = NullValueHandling.Ignore)]
        public string errCode { set; get; }

        [JsonProperty("errMsg", NullValueHandling = NullValueHandling.Ignore)]
        public string errMsg { set; get; }

        [JsonProperty("serviceId", NullValueHandling = NullValueHandling.Ignore)]
        public string serviceId { set; get; }



        public override string ToString()
        {


            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
