using CommonObj.model;

using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps daily money conversion totals with Response's code and message, one
    /// rpTotalByDayConvetMoneyObj per row.
    /// </summary>
    public class rpTotalByDayConvetMoneyListObj : Response
    {

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public rpTotalByDayConvetMoneyObj[] list { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
