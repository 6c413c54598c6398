/*
 * Row type for a remittance agent tied to a country, with an active flag and deletion details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Remittance_Agent table.
    /// </summary>
    public partial class tblM_Remittance_Agent
    {
        /// <summary>
        /// EF Core generates no value for this string key, so AgentID must be set before the row is
        /// added.
        /// </summary>
        [Key]
        public string AgentID { get; set; }
        public string CountryID { get; set; }
        public string Name { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
