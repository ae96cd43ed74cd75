using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Wraps one page of paramObj entries with Response's code and message and string page
    /// counters.
    /// </summary>
    public class paramObjList : Response
    {

        [JsonProperty("rowsOnPage", NullValueHandling = NullValueHandling.Ignore)]
        public string rowsOnPage { set; get; }


        [JsonProperty("seqPage", NullValueHandling = NullValueHandling.Ignore)]
        public string seqPage { set; get; }


        [JsonProperty("totalPage", NullValueHandling = NullValueHandling.Ignore)]
        public string totalPage { set; get; }


        /// <summary>
        /// The C# property is named list, but the JSON key is paramObjList, so payloads using
        /// "list" leave it null.
        /// </summary>
        [JsonProperty("paramObjList", NullValueHandling = NullValueHandling.Ignore)]
        public paramObj[] list { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }


    }
}
