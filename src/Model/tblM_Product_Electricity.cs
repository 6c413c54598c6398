/*
 * Row type for an electricity product with its name, description, message text and admin fee.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Product_Electricity table.
    /// </summary>
    public partial class tblM_Product_Electricity
    {
        /// <summary>
        /// tblT_Transaction_Electricity.ElectricityID holds this key as a string, but no
        /// relationship is mapped between the two.
        /// </summary>
        [Key]
        public string ElectricityID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
        public double? AdminFee { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
