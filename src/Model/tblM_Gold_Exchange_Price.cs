/*
 * Row type for a gold sell price, with its active flag and last-update time and actor.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Gold_Exchange_Price table.
    /// </summary>
    public partial class tblM_Gold_Exchange_Price
    {
        [Key]
        public string ID { get; set; }
        /// <summary>
        /// Stored as a nullable double, so a price read back may be null.
        /// </summary>
        public double? SellPrice { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
