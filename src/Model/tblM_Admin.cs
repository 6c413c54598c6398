/*
 * Row type for a dashboard admin account, with its role reference, active and banned flags, and
 * ban details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Admin table.
    /// </summary>
    public partial class tblM_Admin
    {
        [Key]
        public string AdminID { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Holds a tblM_Admin_Role.RoleID value as a nullable int; no navigation is declared, so
        /// loading the role takes a separate query.
        /// </summary>
        public int? RoleID { get; set; }
        public int? isActive { get; set; }
        public int? isBanned { get; set; }
        public string BannedBy { get; set; }
        public DateTime? DateBanned { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
