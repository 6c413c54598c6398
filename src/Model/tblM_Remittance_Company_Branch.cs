/*
 * Row type for one branch of a remittance company, with its name, active flag and deletion
 * details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Remittance_Company_Branch table.
    /// </summary>
    public partial class tblM_Remittance_Company_Branch
    {
        [Key]
        public string BranchID { get; set; }
        /// <summary>
        /// Holds tblM_Remittance_Company.CompanyID by value and is not the key, so one company can
        /// have many branch rows.
        /// </summary>
        public string CompanyID { get; set; }
        public string Name { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
