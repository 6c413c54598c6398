/*
 * Describes a withdrawal with amount, status and creation time, keyed by WithdrawID; unlike
 * tblT_Transaction_Withdraw it has no status message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Transaction_Withdraw view.
    /// </summary>
    public partial class vw_Transaction_Withdraw
    {
        [Key]
        public string WithdrawID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public double? Amount { get; set; }
        public string Status { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
