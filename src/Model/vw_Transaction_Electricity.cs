/*
 * Describes an electricity purchase by its own ElectricityTransactionID, with the TransactionID
 * and UserID it belongs to, the product name, price, status and creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Transaction_Electricity view.
    /// </summary>
    public partial class vw_Transaction_Electricity
    {
        [Key]
        public string ElectricityTransactionID { get; set; }
        public string TransactionID { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public double? Price { get; set; }
        public string Status { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
