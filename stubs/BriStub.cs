// Stand-in for BRI's API (not the real one); see README.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Talberex.Stubs
{
    /// <summary>
    /// Stand-in for BRI's API (not the real one): client-credentials tokens, and the balance
    /// inquiry of the one account it holds, checked by bearer token and BRI-Signature.
    /// </summary>
    public static class BriStub
    {
        /// <summary>
        /// Issued tokens stay valid here until the process ends, even though the token answer
        /// states an expires_in; a restart forgets every issued token.
        /// </summary>
        private static readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();

        public static void Handle(HttpListenerContext ctx)
        {
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
            if (ctx.Request.HttpMethod == "POST" && path == "/oauth/client_credential/accesstoken")
                Token(ctx);
            else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/v2/inquiry/"))
                Inquiry(ctx, path);
            else
                Program.Answer(ctx, 404, "{\"status\":\"not found\"}");
        }

        private static void Token(HttpListenerContext ctx)
        {
            var form = HttpUtility.ParseQueryString(Program.Body(ctx));
            if (ctx.Request.QueryString["grant_type"] != "client_credentials" || form["client_id"] != Program.Setting("BRI_CLIENT_ID") || form["client_secret"] != Program.Setting("BRI_CLIENT_SECRET"))
            {
                Program.Answer(ctx, 401, "{\"status\":\"unauthorized\"}");
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = true;
            Program.Answer(ctx, 200, JsonConvert.SerializeObject(new
            {
                client_id = form["client_id"], access_token = token, token_type = "BearerToken", expires_in = "179999",
                issued_at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), status = "approved"
            }));
        }

        private static void Inquiry(HttpListenerContext ctx, string path)
        {
            string account = path.Substring("/v2/inquiry/".Length);
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            string token = auth.StartsWith("Bearer ") ? auth.Substring(7) : "";
            string timestamp = ctx.Request.Headers["BRI-Timestamp"];
            string message = "path=" + path + "&verb=GET&token=" + auth + "&timestamp=" + timestamp + "&body=";
            string signature;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Program.Setting("BRI_CLIENT_SECRET"))))
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));

            string code;
            if (!tokens.ContainsKey(token)) code = "0101";
            else if (timestamp == null || ctx.Request.Headers["BRI-Signature"] != signature) code = "0102";
            else if (account != Program.Setting("BRI_ACCOUNT")) code = "0103";
            else code = "0100";
            Program.Record("bri.log", account + " " + code);

            if (code != "0100")
            {
                Program.Answer(ctx, 200, JsonConvert.SerializeObject(new { status = false, responseCode = code, responseDescription = "Inquiry failed", data = (object)null }));
                return;
            }
            var data = new
            {
                sourceAccount = account, sourceAccountName = "TALBEREX", sourceAccountStatus = "Rekening Aktif",
                sourceAccountBalace = Program.Setting("BRI_BALANCE"), registrationStatus = "Rekening sudah terdaftar"
            };
            Program.Answer(ctx, 200, JsonConvert.SerializeObject(new { status = true, responseCode = code, responseDescription = "Inquiry Success", data = data }));
        }
    }
}
