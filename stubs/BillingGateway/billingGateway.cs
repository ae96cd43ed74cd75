// Stand-in for the operator's charging servers, which can't be had here: the MPS charging server
// (plain TCP), the billing gateway (SOAP over HTTP) and the wallet API (JSON over HTTP). It is not
// a rebuild of them: it listens on 127.0.0.1 and answers in the shapes that CommonObj reads. It
// answers unpaid: every subscriber is refused or unregistered until a test's own call to setPaid
// marks it paid. A subscriber is known by its number exactly as it arrives in a request.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommonObj.stubs
{
    public class billingGateway : IDisposable
    {
        private class subscriberObj
        {
            public string package;
            public bool walletLocked;
        }

        private readonly ConcurrentDictionary<string, subscriberObj> paidList = new ConcurrentDictionary<string, subscriberObj>();
        private TcpListener mpsListener;
        private HttpListener httpListener;

        public int mpsPort { get; private set; }
        public int httpPort { get; private set; }

        public void setPaid(string msisdn, string package, bool walletLocked)
        {
            paidList[msisdn] = new subscriberObj { package = package, walletLocked = walletLocked };
        }

        public static int getFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void start()
        {
            mpsListener = new TcpListener(IPAddress.Loopback, 0);
            mpsListener.Start();
            mpsPort = ((IPEndPoint)mpsListener.LocalEndpoint).Port;
            Task.Run(acceptMps);

            httpPort = getFreePort();
            httpListener = new HttpListener();
            httpListener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            httpListener.Start();
            Task.Run(acceptHttp);
        }

        public void Dispose()
        {
            mpsListener?.Stop();
            httpListener?.Close();
        }

        // MPS: one ASCII request "requestId=..&msisdn=..&otp=&serviceid=..&subServiceCode=..",
        // one JSON reply, then the connection is closed, since the client reads to the end.
        private async Task acceptMps()
        {
            while (true)
            {
                TcpClient client;
                try { client = await mpsListener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() =>
                {
                    using (client)
                    {
                        var stream = client.GetStream();
                        var buffer = new byte[4096];
                        int read = stream.Read(buffer, 0, buffer.Length);
                        var fields = Encoding.ASCII.GetString(buffer, 0, read).Split('&')
                            .Select(p => p.Split(new[] { '=' }, 2))
                            .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
                        string msisdn = fields.GetValueOrDefault("msisdn", "");
                        bool paid = paidList.ContainsKey(msisdn);
                        var reply = JsonConvert.SerializeObject(new
                        {
                            requestID = fields.GetValueOrDefault("requestId", ""),
                            responseCode = paid ? "0" : "401",
                            msisdn = msisdn,
                            cmd = fields.GetValueOrDefault("subServiceCode", ""),
                            message = paid ? "charged" : "subscriber not paid"
                        });
                        var bytes = Encoding.ASCII.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                });
            }
        }

        private async Task acceptHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await httpListener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => answerHttp(context));
            }
        }

        private void answerHttp(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string reply = null;
            try
            {
                reply = body.TrimStart().StartsWith("<") ? answerSoap(body) : answerWallet(JObject.Parse(body));
            }
            catch (Exception) { }
            context.Response.StatusCode = reply == null ? 400 : 200;
            var bytes = Encoding.UTF8.GetBytes(reply ?? "");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // Billing gateway: the gwOperation envelope, answered with <error>, <description> and <return>.
        private string answerSoap(string body)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(body);
            string wscode = xmlDoc.GetElementsByTagName("wscode").Item(0).InnerText;
            var param = xmlDoc.GetElementsByTagName("param").Cast<XmlElement>()
                .ToDictionary(p => p.GetAttribute("name"), p => p.GetAttribute("value"));
            string error = "0";
            string description = "success";
            string ret;
            if (wscode == "view8585")
            {
                string isdn = param["isdn"];
                if (paidList.TryGetValue(isdn, out var subscriber))
                {
                    ret = isdn + "||||||" + subscriber.package;
                }
                else
                {
                    error = "1";
                    description = "subscriber " + isdn + " not registered";
                    ret = "";
                }
            }
            else
            {
                // charge8585, or any other wscode as a top-up: "msisdn|shortCode|command|1|money|..."
                string[] input = param["input"].Split('|');
                string action = wscode == "charge8585" ? "charged " : "topped up ";
                ret = paidList.ContainsKey(input[0])
                    ? "0|" + action + input[4] + " for " + input[0] + " in " + input.Last()
                    : "55|subscriber " + input[0] + " not paid";
            }
            return "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><Result>"
                + "<error>" + error + "</error><description>" + System.Security.SecurityElement.Escape(description) + "</description>"
                + "<return>" + System.Security.SecurityElement.Escape(ret) + "</return></Result></S:Body></S:Envelope>";
        }

        // Wallet API: a top-up carries functionParams (base64 of {"msisdn":..,"amount":..}); a check
        // carries username, password, msisdn and requestId.
        private string answerWallet(JObject request)
        {
            string requestId = (string)request["requestId"];
            if (request["functionParams"] != null)
            {
                var functionParams = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)request["functionParams"])));
                string msisdn = functionParams["msisdn"].ToString();
                bool paid = paidList.ContainsKey(msisdn);
                return JsonConvert.SerializeObject(new
                {
                    requestId = requestId,
                    status = "200",
                    result = new
                    {
                        phoneNumber = msisdn,
                        transactionId = requestId,
                        responseCode = paid ? "0" : "55",
                        responseDescription = paid ? "topped up " + functionParams["amount"] + " for " + msisdn : "subscriber " + msisdn + " not paid"
                    }
                });
            }
            if (request["username"] != null)
            {
                string msisdn = (string)request["msisdn"];
                paidList.TryGetValue(msisdn, out var subscriber);
                return JsonConvert.SerializeObject(new
                {
                    status = "200",
                    result = new
                    {
                        accountState = subscriber == null ? "0" : subscriber.walletLocked ? "-1" : "1",
                        role = subscriber == null ? null : "EU",
                        msisdn = msisdn
                    }
                });
            }
            return null;
        }
    }
}
