using CommonObj.model;
using Newtonsoft.Json;

namespace CommonObj.lotoModel
{
    /// <summary>
    /// Class name differs from the file name.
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
