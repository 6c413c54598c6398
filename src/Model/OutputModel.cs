/*
 * Result envelope; Topup and Water set Status to success, failed or error.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class OutputModel
    {
        public string Status { set; get; }
        public dynamic Data { set; get; }
        public string Message { set; get; }
    }
}
