using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps one page of convertMoneyObj records with Response's code and message. Each element is
    /// itself a Response, so each may carry its own code beside the page's.
    /// </summary>
    public class convertMoneyListObj : Response
    {


        /// <summary>
        /// Paging counters are strings. Compute with them only after parsing, since an absent key
        /// stays null.
        /// </summary>
        [JsonProperty("rowsOnPage", NullValueHandling = NullValueHandling.Ignore)]
        public string rowsOnPage { set; get; }


        [JsonProperty("seqPage", NullValueHandling = NullValueHandling.Ignore)]
        public string seqPage { set; get; }


        [JsonProperty("totalPage", NullValueHandling = NullValueHandling.Ignore)]
        public string totalPage { set; get; }

        [JsonProperty("totalRow", NullValueHandling = NullValueHandling.Ignore)]
        public string totalRow { set; get; }

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public convertMoneyObj[] list { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
