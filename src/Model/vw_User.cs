/*
 * Describes an app user with active, verified and banned flags and join and activation times, and
 * can carry balance and KYC records alongside.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_User view.
    /// </summary>
    public partial class vw_User
    {
        [Key]
        public string UserID { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public int? isActive { get; set; }
        public int? isVerified { get; set; }
        public int? isBanned { get; set; }
        public DateTime? DateJoin { get; set; }
        public DateTime? DateActivated { get; set; }
        /// <summary>
        /// NotMapped keeps Balance and KYC out of the view mapping; they stay null until code
        /// assigns them.
        /// </summary>
        [NotMapped]
        public tblM_User_Balance Balance { get; set; }
        [NotMapped]
        public tblM_User_KYC KYC { get; set; }
    }
}
