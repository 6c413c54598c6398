/*
 * Describes a crypto exchange fee with its active flag and who last updated it, keyed by a string
 * ID separate from CryptoExchangeID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Crypto_Exchange_Fee view.
    /// </summary>
    public partial class vw_Crypto_Exchange_Fee
    {
        [Key]
        public string ID { get; set; }
        public string CryptoExchangeID { get; set; }
        public string Name { get; set; }
        public double? Fee { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
