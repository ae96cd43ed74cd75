using CommonObj.model;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Pairs a ticket list with its searchTicketResponse. Both derive from Response, so its JSON
    /// can hold a responseCode at the top level and again inside searchInfo, each set
    /// independently.
    /// </summary>
    public class searchTicketResult : Response
    {

        [JsonProperty("listTicket", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> listTicket { set; get; }

        [JsonProperty("searchInfo", NullValueHandling = NullValueHandling.Ignore)]
        public searchTicketResponse searchInfo { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
