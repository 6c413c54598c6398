/*
 * Describes a water product with name, description, message text, a nullable admin fee and
 * creation time, keyed by the string WaterID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Product_Water view.
    /// </summary>
    public partial class vw_Product_Water
    {
        [Key]
        public string WaterID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        public double? AdminFee { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
