// Stand-in for FCM's legacy send address (not the real one); see README.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talberex.Stubs
{
    /// <summary>
    /// Stand-in for FCM's legacy send address (not the real one): checks the server key, records
    /// each notification it delivers (token, title, text) in LOG_DIR/fcm.log and answers the
    /// success and failure counts with a result for each registration id.
    /// </summary>
    public static class FcmStub
    {
        public static void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath != "/fcm/send")
            {
                Program.Answer(ctx, 404, "{}");
                return;
            }
            if (ctx.Request.Headers["Authorization"] != "key=" + Program.Setting("FCM_SERVER_KEY"))
            {
                Program.Answer(ctx, 401, "{\"error\":\"Unauthorized\"}");
                return;
            }
            JObject msg = JObject.Parse(Program.Body(ctx));
            var results = new List<object>();
            int success = 0, failure = 0;
            foreach (var id in (JArray)msg["registration_ids"] ?? new JArray())
            {
                string token = (string)id;
                if (string.IsNullOrWhiteSpace(token))
                {
                    failure++;
                    results.Add(new { error = "InvalidRegistration" });
                    continue;
                }
                success++;
                string messageId = "0:" + Guid.NewGuid().ToString("N");
                results.Add(new { message_id = messageId });
                Program.Record("fcm.log", JsonConvert.SerializeObject(new { token = token, title = (string)msg["notification"]?["title"], text = (string)msg["notification"]?["text"] }));
            }
            Program.Answer(ctx, 200, JsonConvert.SerializeObject(new { multicast_id = DateTime.Now.Ticks, success = success, failure = failure, canonical_ids = 0, results = results }));
        }
    }
}
