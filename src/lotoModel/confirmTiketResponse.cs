using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds the reply confirming a ticket: Response's code and message plus request, transaction
    /// and order ids. Json.NET serializes it and omits null members.
    /// </summary>
    public class confirmTiketResponse : Response
    {

        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }


        [JsonProperty("transId", NullValueHandling = NullValueHandling.Ignore)]
        public string transId { set; get; }

        [JsonProperty("orderId", NullValueHandling = NullValueHandling.Ignore)]
        public string orderId { set; get; }

        /// <summary>
        /// A single string, not an array, so any list of ticket ids arrives packed in whatever form
        /// the sender writes into it.
        /// </summary>
        [JsonProperty("listTiketId", NullValueHandling = NullValueHandling.Ignore)]
        public string listTiketId { set; get; }



        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
