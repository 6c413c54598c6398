/*
 * Row type for a rate attached to a remittance entry, with an active flag and last-update details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Remittance_Rate table.
    /// </summary>
    public partial class tblM_Remittance_Rate
    {
        [Key]
        public string RateID { get; set; }
        /// <summary>
        /// Same string type as tblM_Remittance.RemittanceID; several rate rows may point at one
        /// remittance.
        /// </summary>
        public string RemittanceID { get; set; }
        public double? Rate { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
