/*
 * Row type for a crypto exchange, the parent that rate and fee rows name through CryptoExchangeID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Crypto_Exchange table.
    /// </summary>
    public partial class tblM_Crypto_Exchange
    {
        /// <summary>
        /// A string key with no generated value, so it must be set before the row is added.
        /// </summary>
        [Key]
        public string CryptoExchangeID { get; set; }
        public string Name { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
