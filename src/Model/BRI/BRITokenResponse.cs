/*
 * Token reply holder whose snake_case string properties mirror field names, including access_token
 * and its expiry and issue fields. Values that look numeric, such as expires_in, stay strings, so
 * callers must parse them. The product list appears both as a string and as a string array.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model.BRI
{
    public class BRITokenResponse
    {
        public string refresh_token_expires_in { get; set; }
        public string api_product_list { get; set; }
        public string[] api_product_list_json { get; set; }
        public string organization_name { get; set; }
        public string token_type { get; set; }
        public string issued_at { get; set; }
        public string client_id { get; set; }

        public string access_token { get; set; }

        public string application_name { get; set; }
        public string scope { get; set; }
       public string expires_in { get; set; }
        public string refresh_count { get; set; }
        public string status { get; set; }
    }
}
