/*
 * Row type for a transaction type label, with an active flag and a deletion time and actor.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Transaction_Type table.
    /// </summary>
    public partial class tblM_Transaction_Type
    {
        /// <summary>
        /// A string key set by the inserting code, since EF Core generates nothing for it.
        /// </summary>
        [Key]
        public string ID { get; set; }
        public string Type { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
