/*
 * Row type recording one change to a gold sell price row, keeping the payload before and after the
 * edit.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblH_Gold_Exchange_Price_Update table.
    /// </summary>
    public partial class tblH_Gold_Exchange_Price_Update
    {
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Has the same string type as tblM_Gold_Exchange_Price.ID, but the model declares no
        /// relationship between the two.
        /// </summary>
        public string GoldExchangePriceID { get; set; }
        public string PayloadBefore { get; set; }
        public string PayloadAfter { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
