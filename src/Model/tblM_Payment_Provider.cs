/*
 * Row type for a payment provider name, with an active flag and deletion details kept on the row.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Payment_Provider table.
    /// </summary>
    public partial class tblM_Payment_Provider
    {
        [Key]
        public string PaymentProviderID { get; set; }
        public string Provider { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
