/*
 * Plain data holder with a success flag, a response string and an optional Exception; it has no
 * behaviour of its own.
 */
using System;

namespace Talberex.Int.Dashboard.Model
{
    public class AndroidPushNotificationStatusModel
    {
        public bool Successful { get; set; }
        public string Response { get; set; }
        public Exception Error { get; set; }
    }
}
