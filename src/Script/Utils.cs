/*
 * Static helpers that fetch account balances from two external services. getMMBalance sends a GET
 * with Basic authentication built from the configured username and password. It unwraps the
 * service's status/data/message envelope into an OutputModel, with an MMBalanceModel as Data on
 * success. getBRIBalance first obtains a client-credentials token from GetBRIToken. It then signs
 * the inquiry with Secure.BRISignature and sends the token, signature and timestamp as headers. It
 * returns null on any exception rather than an OutputModel.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Model.BRI;
using Talberex.Sec;
using Newtonsoft.Json;

namespace Talberex.Int.Dashboard.Script
{
    public class Utils
    {
        // For get balance
        public class MMOutputModel
        {
            /// <summary>
            /// The lower-case property names match the JSON keys of the service's response
            /// envelope.
            /// </summary>
            public string status { get; set; }
            /// <summary>
            /// Kept as object so it can be parsed a second time into MMBalanceModel once status is
            /// known.
            /// </summary>
            public object data { get; set; }
            public string message { get; set; }
        }

        public class MMBalanceModel
        {
            public string Currency { get; set; }
            public string Balance { get; set; }
            public DateTime? DateUpdated { get; set; }
        }

        private static string MMcredentials()
        {
            string u = KeyModel.MM_USERNAME;
            string p = KeyModel.MM_PASSWORD;
            // This is the standard Basic scheme: the ASCII bytes of "username:password" encoded as
            // base64.
            return Convert.ToBase64String(ASCIIEncoding.ASCII.GetBytes($"{u}:{p}"));
        }

        public static OutputModel getMMBalance()
        {
            OutputModel op = new OutputModel();
            MMOutputModel res;
            MMBalanceModel response;
            try
            {
                var endpoint = "/api/v1/balance";
                WebClient wc = new WebClient();

                wc.Headers["Content-type"] = "application/json";
                wc.Headers[HttpRequestHeader.Authorization] = string.Format("Basic {0}", MMcredentials());
                wc.Encoding = System.Text.Encoding.UTF8;

                // DownloadString throws on a non-success HTTP status, which lands in the catch
                // below.
                string result = wc.DownloadString(KeyModel.MM_URL + endpoint);

                res = JsonConvert.DeserializeObject<MMOutputModel>(result);

                op.Message = res.message;
                op.Status = res.status;

                // The comparison is case-sensitive. On any other status, Data stays unset while
                // Message and Status still carry the service's own values.
                if (res.status.Equals("success"))
                {
                    // Json.NET turns the object field into a JSON token, so ToString gives back
                    // its JSON text for this second deserialization.
                    response = JsonConvert.DeserializeObject<MMBalanceModel>(res.data.ToString());
                    op.Data = response;
                }
            } catch (Exception e)
            {
                // e.ToString includes the exception type and stack trace, not just the message.
                op.Message = e.ToString();
                op.Status = "error";
            }

            return op;
        }

        // BRI API
        private static BRITokenResponse GetBRIToken()
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(KeyModel.URL_BRI_API);
            client.Timeout.Add(new TimeSpan(0, 0, 5));
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

            // ServicePointManager is process-wide, so this setting applies to every later
            // connection in the application, not only to this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The client ID and secret are joined into the form body without URL-encoding, so they
            // must not contain & or =.
            var content = new StringContent("client_id=" + KeyModel.BRI_API_CLIENT_ID + "&client_secret=" + KeyModel.BRI_API_CLIENT_SECRET, UTF8Encoding.UTF8, "application/x-www-form-urlencoded");
            // Result blocks until the response arrives, and a failure surfaces as an
            // AggregateException.
            var response = client.PostAsync("/oauth/client_credential/accesstoken?grant_type=client_credentials", content).Result;

            BRITokenResponse token = JsonConvert.DeserializeObject<BRITokenResponse>(response.Content.ReadAsStringAsync().Result);

            return token;
        }


        public static BRIBalanceResponse getBRIBalance()
        {
            BRITokenResponse token;
            BRIBalanceResponse balance;
            try
            {
                // Build client
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(KeyModel.URL_BRI_API);
                client.Timeout.Add(new TimeSpan(0, 0, 5));
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // Get Token
                var timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                // GetBRIToken has no catch of its own. Any failure there propagates into this try
                // and makes the method return null.
                token = GetBRIToken();

                var endpoint = "/v2/inquiry/" + KeyModel.BRI_API_ACCOUNT;


                // The signed text has the form path=...&verb=GET&token=Bearer
                // <token>&timestamp=...&body=, with an empty body for a GET; it must match the
                // request actually sent.
                var msg = "path=" + endpoint +
                    "&verb=GET" + "&token=Bearer " + token.access_token +
                    "&timestamp=" + timestamp + "&body=";

                // The signature is keyed with the client secret over the message above. The same
                // timestamp string is sent as BRI-Timestamp, so the two must stay identical.
                var sig = Sec.Secure.BRISignature(KeyModel.BRI_API_CLIENT_SECRET, msg);

                // Executed API
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token.access_token);
                client.DefaultRequestHeaders.Add("BRI-Signature", sig);
                client.DefaultRequestHeaders.Add("BRI-Timestamp", timestamp);

                var response = client.GetAsync(endpoint).Result;

                balance = JsonConvert.DeserializeObject<BRIBalanceResponse>(response.Content.ReadAsStringAsync().Result);
            }
            catch (Exception)
            {
                // Every failure, from the token request to parsing, becomes null with no detail,
                // so callers must check for null.
                return null;
            }
            return balance;
        }
    }
}
