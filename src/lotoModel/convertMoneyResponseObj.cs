using CommonObj.model;
using Newtonsoft.Json;
namespace CommonObj.lotoModel
{
    /// <summary>
    /// Adds a payment code to Response's code and message. For example, with only paymentCode set,
    /// ToString yields {"paymentCode":"X"}.
    /// </summary>
    public class convertMoneyResponseObj : Response
    {

        [JsonProperty("paymentCode", NullValueHandling = NullValueHandling.Ignore)]
        public string paymentCode { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
