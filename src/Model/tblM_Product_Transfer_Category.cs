/*
 * Row type for a transfer category label with an active flag and creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Product_Transfer_Category table.
    /// </summary>
    public partial class tblM_Product_Transfer_Category
    {
        /// <summary>
        /// A string key with no generated value, set by whichever code inserts the row.
        /// </summary>
        [Key]
        public string ID { get; set; }
        public string Category { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
