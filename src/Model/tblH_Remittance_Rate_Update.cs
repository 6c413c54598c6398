/*
 * Row type storing one before-and-after snapshot each time a remittance rate changes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblH_Remittance_Rate_Update table.
    /// </summary>
    public partial class tblH_Remittance_Rate_Update
    {
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Same name and string type as tblM_Remittance_Rate.RateID; EF Core sees no link, so any
        /// join must be written by hand.
        /// </summary>
        public string RateID { get; set; }
        public string PayloadBefore { get; set; }
        public string PayloadAfter { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
