/*
 * Holds one withdrawal's columns for the entity context, keyed by the string WithdrawID, with a
 * nullable amount and free-text status and message.
 */
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Transaction_Withdraw table.
    /// </summary>
    public partial class tblT_Transaction_Withdraw
    {
        [Key]
        public string WithdrawID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public double? Amount { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
    }
}
