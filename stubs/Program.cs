// Stand-ins for the outside servers the dashboard calls (not the real servers); see README.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Talberex.Stubs
{
    /// <summary>
    /// Stand-ins for the outside servers that the dashboard calls (not the real servers): the
    /// Balance WCF service, Malindo Gateway, BRI's API and FCM, each on its own 127.0.0.1 port.
    /// </summary>
    public static class Program
    {
        public static string Setting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// Appends a line to LOG_DIR/name, where runs and tests read what a stand-in did.
        /// </summary>
        public static void Record(string name, string line)
        {
            lock (typeof(Program))
            {
                File.AppendAllText(Path.Combine(Setting("LOG_DIR"), name), line + "\n");
            }
        }

        public static void Main()
        {
            var balance = BalanceStub.Start(Setting("BALANCE_URL"));
            Listen(Setting("MM_PREFIX"), MalindoStub.Handle);
            Listen(Setting("BRI_PREFIX"), BriStub.Handle);
            Listen(Setting("FCM_PREFIX"), FcmStub.Handle);
            Console.WriteLine("stand-ins listening");
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Listen(string prefix, Action<HttpListenerContext> handle)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { handle(ctx); }
                        catch (Exception e) { Answer(ctx, 500, "{\"error\":\"" + e.Message.Replace("\"", "'") + "\"}"); }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        public static string Body(HttpListenerContext ctx)
        {
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) return r.ReadToEnd();
        }

        public static void Answer(HttpListenerContext ctx, int status, string json)
        {
            byte[] b = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.Close();
        }
    }
}
