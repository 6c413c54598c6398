using System.Configuration;
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// GLOBAL APPLICATION KEY
    /// </summary>
    public class KeyModel
    {
        public KeyModel()
        {
        }

        /// <summary>
        /// The config file's appSettings value for key where it is set, else the written value.
        /// </summary>
        private static string Setting(string key, string value)
        {
            return ConfigurationManager.AppSettings[key] ?? value;
        }

        /// <summary>
        /// Npgsql connection string for the main database. It is used by the DAL classes
        /// when building their contexts.
        /// </summary>
        public static string DB_CONNECTION_STRING = Setting("DB_CONNECTION_STRING", "Host=dbserver.example;Database=Talberex;Username=dbuser;Password=<DB_PASSWORD>");

        /// <summary>
        /// A separate connection to the fraud management database.
        /// </summary>
        public static string DB_CONNECTION_STRING_FRAUD = @"metadata=res://*/FraudDB.csdl|res://*/FraudDB.ssdl|res://*/FraudDB.msl;provider=System.Data.SqlClient;provider connection string=';data source=dbserver.example;initial catalog=FraudManagement;persist security info=True;user id=dbuser;password=<DB_PASSWORD>;multipleactiveresultsets=True;application name=EntityFramework';";

        //FCM SERVER KEY
        public static string FCMServerApiKey = "<FCM_SERVER_API_KEY>";
        public static string FCMSenderId = "<FCM_SENDER_ID>";

        /// <summary>
        /// FCM's legacy send address.
        /// </summary>
        public static string FCM_URL = Setting("FCM_URL", "https://fcm.googleapis.com/fcm/send");

        /// <summary>
        /// Malindo Gateway
        /// </summary>
        public static string MM_URL = Setting("MM_URL", "https://api-partner.malindogateway.com");

        /// <summary>
        /// Login details for the gateway at MM_URL.
        /// </summary>
        public static string MM_USERNAME = "<MM_USERNAME>";
        public static string MM_PASSWORD = "<MM_PASSWORD>";

        /// <summary>
        /// Bank BRI LIVE
        /// </summary>
        public static string URL_BRI_API = Setting("URL_BRI_API", "https://partner.api.bri.co.id");

        /// <summary>
        /// BRI API account and OAuth client credentials used with URL_BRI_API.
        /// </summary>
        public static string BRI_API_ACCOUNT = "<BRI_API_ACCOUNT>";
        public static string BRI_API_CLIENT_ID = "<BRI_API_CLIENT_ID>";
        public static string BRI_API_CLIENT_SECRET = "<BRI_API_CLIENT_SECRET>";
    }
}
