/*
 * Describes a gold sell price with its active flag and last update, keyed by string ID;
 * IGoldExchange.updateSellPrice takes this shape as input.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Gold_Exchange_Price view.
    /// </summary>
    public partial class vw_Gold_Exchange_Price
    {
        [Key]
        public string ID { get; set; }
        public double? SellPrice { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
