/*
 * Row type for a remittance entry, the parent that rate and fee rows name through RemittanceID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Remittance table.
    /// </summary>
    public partial class tblM_Remittance
    {
        /// <summary>
        /// A string key without generated values; it must be unique among tracked rows in one
        /// context.
        /// </summary>
        [Key]
        public string RemittanceID { get; set; }
        public string Name { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
