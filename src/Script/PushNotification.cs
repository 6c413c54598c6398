/*
 * Looks up device tokens in tblM_User and hands them, with a title and text, to Send, which posts
 * one JSON message addressed to all of them and reports the outcome instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using Talberex.Int.Dashboard.Model;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Sends push notifications through FCM's legacy send address (KeyModel.FCM_URL) to the device
    /// tokens stored on tblM_User.
    /// </summary>
    public class PushNotification
    {
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public AndroidPushNotificationStatusModel NotifyUser(PushNotificationModel pnm)
        {
            // Matches the user by UserID only, with no active, verified or banned filter; a user
            // without a stored token gives an empty array, which Send still posts.
            string[] tokens = db.tblM_User.Where(p => p.UserID == pnm.UserID && p.DeviceToken != null).Select(p => p.DeviceToken).ToArray();
            return Send(tokens, pnm.Title, pnm.Message);
        }

        public AndroidPushNotificationStatusModel NotifyAllUser(string title, string message)
        {
            // A broadcast goes only to active, verified, unbanned users that have a token, all in
            // one request.
            string[] tokens = db.tblM_User.Where(p => p.isActive == 1 && p.isVerified == 1 && p.isBanned == 0 && p.DeviceToken != null).Select(p => p.DeviceToken).ToArray();
            return Send(tokens, title, message);
        }

        private AndroidPushNotificationStatusModel Send(string[] tokens, string title, string message)
        {
            AndroidPushNotificationStatusModel result = new AndroidPushNotificationStatusModel();
            try
            {
                FCMMessageModel msg = new FCMMessageModel();
                msg.registration_ids = tokens;
                // registration_ids lists every token, so one POST covers the whole audience.
                msg.notification = new Notification { title = title, text = message };

                WebClient wc = new WebClient();
                wc.Headers["Content-type"] = "application/json";
                wc.Headers[HttpRequestHeader.Authorization] = "key=" + KeyModel.FCMServerApiKey;
                wc.Headers["Sender"] = "id=" + KeyModel.FCMSenderId;
                wc.Encoding = System.Text.Encoding.UTF8;

                result.Response = wc.UploadString(KeyModel.FCM_URL, "POST", JsonConvert.SerializeObject(msg));
                // Successful means only that the POST returned without an exception; the response
                // body is kept as text and not inspected.
                result.Successful = true;
            }
            catch (Exception e)
            {
                // A failure while building or posting the message is returned rather than thrown,
                // with Response holding the exception message.
                result.Successful = false;
                result.Response = e.Message;
                result.Error = e;
            }
            return result;
        }
    }
}
