/*
 * Password change request: the admin id with the current and the new password.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class PasswordChangeModel
    {
        public string AdminID { set; get; }
        public string Password { set; get; }
        public string NewPassword { set; get; }
    }
}
