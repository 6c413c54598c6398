/*
 * Holds one top-up's columns for the entity context; every value column is nullable, so a missing
 * amount or paid flag reads as null rather than zero.
 */
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Transaction_Topup table.
    /// </summary>
    public partial class tblT_Transaction_Topup
    {
        /// <summary>
        /// The entity key is TopupID; TransactionID is an ordinary column beside it.
        /// </summary>
        [Key]
        public string TopupID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public string PaymentType { get; set; }
        public string AccountHolder { get; set; }
        public double? Amount { get; set; }
        public double? TotalDestination { get; set; }
        public int? isPaid { get; set; }
        public string Reference { get; set; }
        public string Param1 { get; set; }
        public string Status { get; set; }
        public string StatusMessage { get; set; }
    }
}
