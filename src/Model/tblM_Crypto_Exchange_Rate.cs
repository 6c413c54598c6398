/*
 * Row type for a rate attached to one crypto exchange, with its active flag and last-update
 * details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Crypto_Exchange_Rate table.
    /// </summary>
    public partial class tblM_Crypto_Exchange_Rate
    {
        [Key]
        public string ID { get; set; }
        /// <summary>
        /// Refers to tblM_Crypto_Exchange.CryptoExchangeID by value; because it is not the key,
        /// several rate rows can share it.
        /// </summary>
        public string CryptoExchangeID { get; set; }
        public double? Rate { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
