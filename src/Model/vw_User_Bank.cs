/*
 * Describes a user's registered bank account, with approval state held in two nullable flags,
 * isApproved and isRejected, plus a rejection reason.
 */
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_User_Bank view.
    /// </summary>
    public partial class vw_User_Bank
    {
        [Key]
        public string UserBankID { get; set; }
        public string UserID { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public int? isApproved { get; set; }
        public int? isRejected { get; set; }
        public string RejectReason { get; set; }
    }
}
