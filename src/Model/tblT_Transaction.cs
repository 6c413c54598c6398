/*
 * Row type for a user transaction, with product, amount, admin fee, unique code, total, status
 * text and active flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Transaction table.
    /// </summary>
    public partial class tblT_Transaction
    {
        [Key]
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public string ProductID { get; set; }
        public double? Amount { get; set; }
        public double? AdminFee { get; set; }
        public int? UniqCode { get; set; }
        /// <summary>
        /// Total is stored in its own column, and nothing in this type computes it from Amount,
        /// AdminFee and UniqCode.
        /// </summary>
        public double? Total { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
