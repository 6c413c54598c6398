/*
 * Holds one transfer's columns for the entity context: the target bank by int BankID and account
 * number, a nullable amount, status text and a nullable modification time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Transaction_Transfer table.
    /// </summary>
    public partial class tblT_Transaction_Transfer
    {
        /// <summary>
        /// TransferID, a string, is the entity key.
        /// </summary>
        [Key]
        public string TransferID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public int? BankID { get; set; }
        public string AccountNumber { get; set; }
        public double? Amount { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
