/*
 * Row type for an app user, with name, phone, device token, three status flags, and join and
 * activation times.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User table.
    /// </summary>
    public partial class tblM_User
    {
        /// <summary>
        /// A string key, matched by value in the UserID columns of the balance, bank, KYC,
        /// information flag and transaction rows.
        /// </summary>
        [Key]
        public string UserID { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string DeviceToken { get; set; }
        public int? isActive { get; set; }
        public int? isVerified { get; set; }
        public int? isBanned { get; set; }
        public DateTime? DateJoin { get; set; }
        public DateTime? DateActivated { get; set; }
    }
}
