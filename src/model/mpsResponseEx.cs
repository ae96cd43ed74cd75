using Newtonsoft.Json;

namespace CommonObj.model
{
    /// <summary>
    /// Holds a shorter reply of status, message and request id. Unlike mpsResponse, it writes the
    /// key as requestId, so the serialized output of the two differs in that name.
    /// </summary>
    public class mpsResponseEx
    {

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { set; get; }


        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { set; get; }

        [JsonProperty("requestId", NullValueHandling = NullValueHandling.Ignore)]
        public string requestId { set; get; }


        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }
    }
}
