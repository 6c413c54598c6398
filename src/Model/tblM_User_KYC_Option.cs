/*
 * Row type for one KYC option value, with an active flag and deletion details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User_KYC_Option table.
    /// </summary>
    public partial class tblM_User_KYC_Option
    {
        [Key]
        public int KYCID { get; set; }
        public string Value { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
