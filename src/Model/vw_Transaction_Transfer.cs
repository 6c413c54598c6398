/*
 * Describes a transfer like tblT_Transaction_Transfer, but with the bank's name instead of BankID,
 * and an active flag and creation time in place of DateModified.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Transaction_Transfer view.
    /// </summary>
    public partial class vw_Transaction_Transfer
    {
        [Key]
        public string TransferID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public double? Amount { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
