/*
 * Row type for a user's KYC record, with approval, rejection and creation details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User_KYC table.
    /// </summary>
    public partial class tblM_User_KYC
    {
        [Key]
        public string ID { get; set; }
        public string UserID { get; set; }
        /// <summary>
        /// The approval and rejection fields follow the same pattern as tblM_User_Bank, each with
        /// its own actor and time.
        /// </summary>
        public int? isApproved { get; set; }
        public int? isRejected { get; set; }
        public string ApprovedBy { get; set; }
        public DateTime? DateApproved { get; set; }
        public string RejectedBy { get; set; }
        public DateTime? DateRejected { get; set; }
        public string RejectReason { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
