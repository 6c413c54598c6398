/*
 * Message body in FCM's legacy send shape: registration ids, a Notification with title and text,
 * and a dynamic data payload.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class FCMMessageModel
    {
        public string[] registration_ids { get; set; }

        public Notification notification { get; set; }
        public dynamic data { get; set; }
    }

    public class Notification
    {
        public string title { set; get; }
        public string text { set; get; }
    }
}
