/*
 * Row type linking an electricity purchase to a transaction, a user and an electricity product,
 * with price and status.
 */
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Transaction_Electricity table.
    /// </summary>
    public partial class tblT_Transaction_Electricity
    {
        /// <summary>
        /// A string key separate from TransactionID, set by the inserting code since EF Core
        /// generates none.
        /// </summary>
        [Key]
        public string ElectricityTransactionID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public string ElectricityID { get; set; }
        public double? Price { get; set; }
        public string Status { get; set; }
    }
}
