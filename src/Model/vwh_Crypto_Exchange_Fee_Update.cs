/*
 * Describes one history entry for a crypto exchange fee change, keyed by an int ID, with before
 * and after payload text, time and updater ID and name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vwh_Crypto_Exchange_Fee_Update view.
    /// </summary>
    public partial class vwh_Crypto_Exchange_Fee_Update
    {
        [Key]
        public int ID { get; set; }
        public string CryptoExchangeFeeID { get; set; }
        public string PayloadBefore { get; set; }
        public string PayloadAfter { get; set; }
        public DateTime? DateUpdated { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedByName { get; set; }
    }
}
