/*
 * Row type for a bank account a user registers, with approval and rejection fields recorded on the
 * same row.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User_Bank table.
    /// </summary>
    public partial class tblM_User_Bank
    {
        [Key]
        public string UserBankID { get; set; }
        public string UserID { get; set; }
        /// <summary>
        /// A nullable int matching the type of tblM_Bank.BankID, so it compares to it without
        /// conversion.
        /// </summary>
        public int? BankID { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// isApproved and isRejected are separate columns, so nothing in this type stops both from
        /// being set.
        /// </summary>
        public int? isApproved { get; set; }
        public int? isRejected { get; set; }
        public string ApprovedBy { get; set; }
        public DateTime? ApprovedDate { get; set; }
        public string RejectedBy { get; set; }
        public DateTime? DateRejected { get; set; }
        public string RejectReason { get; set; }
    }
}
