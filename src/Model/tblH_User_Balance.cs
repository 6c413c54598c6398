/*
 * Row type for a per-user, per-transaction history of amounts, fees, a unique code and balance
 * figures, read and written through TalberexEntities.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblH_User_Balance table.
    /// </summary>
    public partial class tblH_User_Balance
    {
        [Key]
        public string ID { get; set; }
        public string UserID { get; set; }
        public string TransactionID { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// The money columns are nullable doubles, so a SQL sum over them skips nulls, and reading
        /// one in C# needs a null check or GetValueOrDefault.
        /// </summary>
        public double? Amount { get; set; }
        public double? AdminFee { get; set; }
        public int? UniqCode { get; set; }
        public double? Balance { get; set; }
        public double? BalanceHold { get; set; }
        public double? BalancePrevious { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
