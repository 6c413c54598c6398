/*
 * Describes a remittance fee tied to RemittanceID and keyed by RateFeeID, with active flag and
 * last updater; Remittance.updateFee passes it on to GoldExchange.updateFee unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Remittance_Fee view.
    /// </summary>
    public partial class vw_Remittance_Fee
    {
        [Key]
        public string RateFeeID { get; set; }
        public string RemittanceID { get; set; }
        public string Name { get; set; }
        public double? Fee { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
