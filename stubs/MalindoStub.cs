// Stand-in for Malindo Gateway's partner API (not the real one); see README.
using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Talberex.Stubs
{
    /// <summary>
    /// Stand-in for Malindo Gateway's partner API (not the real one): GET /api/v1/balance with
    /// Basic authentication, answering the partner balance it holds (setting MM_BALANCE).
    /// </summary>
    public static class MalindoStub
    {
        public static void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "GET" || ctx.Request.Url.AbsolutePath != "/api/v1/balance")
            {
                Program.Answer(ctx, 404, JsonConvert.SerializeObject(new { status = "failed", data = (object)null, message = "Not found" }));
                return;
            }
            string expected = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(Program.Setting("MM_USERNAME") + ":" + Program.Setting("MM_PASSWORD")));
            if (ctx.Request.Headers["Authorization"] != expected)
            {
                Program.Answer(ctx, 401, JsonConvert.SerializeObject(new { status = "failed", data = (object)null, message = "Invalid username or password" }));
                return;
            }
            var data = new { Currency = "IDR", Balance = Program.Setting("MM_BALANCE"), DateUpdated = DateTime.Now };
            Program.Answer(ctx, 200, JsonConvert.SerializeObject(new { status = "success", data = data, message = "Success get balance" }));
        }
    }
}
