/*
 * Has the same columns as vw_Promo_Banner: header, button text, banner URL, active flag and
 * creation time, keyed by a string ID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Promo_Product view.
    /// </summary>
    public partial class vw_Promo_Product
    {
        [Key]
        public string ID { get; set; }
        public string Header { get; set; }
        public string ButtonActionText { get; set; }
        public string BannerURL { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
