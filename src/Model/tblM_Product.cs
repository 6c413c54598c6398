/*
 * Row type for a product, whose string key has the same type as tblT_Transaction.ProductID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Product table.
    /// </summary>
    public partial class tblM_Product
    {
        [Key]
        public string ProductID { get; set; }
        public string Product { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
