using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds a ticket list reply: Response's code and message, the request id, the term, and
    /// tickets as plain strings.
    /// </summary>
    public class getListTicketResponse : Response
    {

        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }

        [JsonProperty("termObj", NullValueHandling = NullValueHandling.Ignore)]
        public termObj termObj { set; get; }


        /// <summary>
        /// Each ticket is a bare string; a null array omits the key entirely.
        /// </summary>
        [JsonProperty("ticket", NullValueHandling = NullValueHandling.Ignore)]
        public string[] ticket { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
