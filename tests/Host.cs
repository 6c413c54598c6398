using System.ServiceModel;

namespace Talberex.Int.Dashboard.Tests
{
    /// <summary>
    /// A channel over a service's own contract to its .svc in the running host (bash run.sh start).
    /// </summary>
    public static class Host
    {
        public const string Url = "http://127.0.0.1:8080/";

        public static T Channel<T>(string svc)
        {
            return new ChannelFactory<T>(new BasicHttpBinding(), Url + svc).CreateChannel();
        }
    }
}
