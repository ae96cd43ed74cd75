using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps reSearchDetailBetObj records with Response's code and message. The elements themselves
    /// carry no response code of their own.
    /// </summary>
    public class reSearchDetailBetListObj : Response
    {

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public reSearchDetailBetObj[] list { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
