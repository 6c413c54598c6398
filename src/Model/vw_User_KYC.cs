/*
 * Describes a user's KYC submission: approval held in isApproved and isRejected flags, with dates
 * for registration, activation and rejection and a rejection reason.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_User_KYC view.
    /// </summary>
    public partial class vw_User_KYC
    {
        [Key]
        public string ID { get; set; }
        public string UserID { get; set; }
        public string Name { get; set; }
        public int? isApproved { get; set; }
        public int? isRejected { get; set; }
        public DateTime? DateRegistered { get; set; }
        public DateTime? DateActivated { get; set; }
        public DateTime? DateRejected { get; set; }
        public string RejectReason { get; set; }
    }
}
