using Newtonsoft.Json;


namespace CommonObj.model
{
    /// <summary>
    /// Base reply with a response code and message, serialized by Json.NET with null members
    /// omitted. Many classes in this library derive from it and inherit both fields.
    /// </summary>
    public class Response
    {

        [JsonProperty("responseCode", NullValueHandling = NullValueHandling.Ignore)]
        public string responseCode { get; set; }

        [JsonProperty("responseMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string responseMessage { get; set; }

        public override string ToString()
        {

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// For example, new Response("0", "ok").ToString() gives
        /// {"responseCode":"0","responseMessage":"ok"}.
        /// </summary>
        public Response(string _responseCode, string _responseMessage)
        {
            this.responseCode = _responseCode;
            this.responseMessage = _responseMessage;
        }
        public Response()
        {

        }
    }
}
