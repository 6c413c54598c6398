/*
 * Row type for an admin role, with an active flag and a deletion time and actor kept on the row
 * itself.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Admin_Role table.
    /// </summary>
    public partial class tblM_Admin_Role
    {
        /// <summary>
        /// An int key that EF Core treats as generated on insert; tblM_Admin.RoleID refers to it by
        /// value.
        /// </summary>
        [Key]
        public int RoleID { get; set; }
        public string Role { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
