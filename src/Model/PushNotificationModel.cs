/*
 * Push request for one user: the user id, a title and a message.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class PushNotificationModel
    {
        public string UserID { set; get; }
        public string Title { set; get; }
        public string Message { set; get; }
    }
}
