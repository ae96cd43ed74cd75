using CommonObj.model;
using Newtonsoft.Json;
namespace CommonObj.lotoModel
{
    /// <summary>
    /// Wraps mtObj records with Response's code and message. A null list omits the list key, and an
    /// empty one emits [].
    /// </summary>
    public class mtList : Response
    {

        [JsonProperty("list", NullValueHandling = NullValueHandling.Ignore)]
        public mtObj[] list { get; set; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

    }
}
