using CommonObj.model;

using Newtonsoft.Json;
namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps daily per-prize totals, one rpTotalByDayPrizeBoletObj per row, with Response's code
    /// and message. A null list omits the key.
    /// </summary>
    public class rpTotalByDayPrizwBoletListObj : Response
    {

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public rpTotalByDayPrizeBoletObj[] list { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
