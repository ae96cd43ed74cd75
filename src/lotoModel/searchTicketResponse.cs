using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Holds the paging and context for a ticket search: Response's code and message, request id,
    /// term, transaction id and page counters. It carries no tickets itself; searchTicketResult
    /// pairs it with the ticket list.
    /// </summary>
    public class searchTicketResponse : Response
    {

        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }

        [JsonProperty("termObj", NullValueHandling = NullValueHandling.Ignore)]
        public termObj termObj { set; get; }

        /// <summary>
        /// The key here is rowOnPage, unlike rowsOnPage in convertMoneyListObj and paramObjList, so
        /// code shared between these replies must map each name separately. The counters are
        /// strings that need parsing.
        /// </summary>
        [JsonProperty("rowOnPage", NullValueHandling = NullValueHandling.Ignore)]
        public string rowOnPage { set; get; }

        [JsonProperty("totalRow", NullValueHandling = NullValueHandling.Ignore)]
        public string totalRow { set; get; }


        [JsonProperty("totalPage", NullValueHandling = NullValueHandling.Ignore)]
        public string totalPage { set; get; }

        [JsonProperty("seqPage", NullValueHandling = NullValueHandling.Ignore)]
        public string seqPage { set; get; }

        [JsonProperty("transId", NullValueHandling = NullValueHandling.Ignore)]
        public string transId { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
