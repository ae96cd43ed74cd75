using CommonObj.model;

using Newtonsoft.Json;
namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps daily play totals for the reply, one rpTotalByDayObj per row, with Response's code and
    /// message.
    /// </summary>
    public class rpTotalByDayListObj : Response
    {

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public rpTotalByDayObj[] list { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
