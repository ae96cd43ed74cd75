using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Base reply carrying a list of terms not yet drawn.
    /// </summary>
    public class listTermNotDraw : Response
    {
        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public termNotDraw[] list { set; get; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
